/*
 * Checks each script's job in a fresh scene: xUnit builds a new instance per test, so the
 * inherited GameScene constructor runs each time. Frames are 1/40 s, so Play(40) is one second of
 * game time.
 */
using UnityEngine;
using Xunit;
using static Xunit.Assert;

// A new scene for each test, run one at a time: the engine's state is static.
public class JobTests : GameScene
{
	bool On(GameObject g) => g.GetComponent<BoxCollider>().enabled;

	[Fact]
	public void HealthBarSlidesOnUnscaledTime()
	{
		status.health = 50;
		// Expected as 30 in the text, so the fraction is dropped.
		status.mana = 30.7f;
		Time.timeScale = 0f;
		Play(10);
		// 10 frames give 0.75 and 30 give 0.5 even with game time stopped.
		Equal(0.75f, hud.hpBar.fillAmount, 3);
		Play(20);
		Equal(0.5f, hud.hpBar.fillAmount, 3);
		Equal("50/100 30/100", hud.hpText.text + " " + hud.mpText.text);
	}

	[Fact]
	public void EmptyEnergyFailsTheQuest()
	{
		Play(400);
		quest.pauseEnergy = true;
		Play(400);
		quest.pauseEnergy = false;
		PlayerMecanimAnimationC.isRunning = true;
		Play(400);
		hud.IncreaseEnergy(0.1f);
		// The three 10 s spans together are expected to drain 0.125 before the 0.1 top-up.
		Equal(0.975f, hud.mpBar.fillAmount, 4);
		Play(40 * 97);
		False(quest.FailPanel.activeSelf);
		Play(40);
		True(quest.FailPanel.activeSelf);
		Equal(0f, Time.timeScale);
		// 4 is the player's starting z.
		Equal(4f, quest.PlayerDeadPos.position.z);
	}

	[Fact]
	public void HudGoesWithThePlayer()
	{
		Play(2);
		True(hud);
		Object.Destroy(player);
		Play(2);
		False(hud);
	}

	[Fact]
	public void PickupPutsWeaponInHand()
	{
		Play(1);
		Equal(-1, pick.weaponInHand);
		GameObject axe = Pickup("Axe");
		// Already true before a frame: the pickup acts inside the SendMessage call.
		True(pick.Weapon[0].activeSelf);
		Play(1);
		False(axe);
		// 2 is the pickup's z, so the effect appears at the item, not the player.
		Equal(2f, GameObject.FindWithTag("Effect").transform.position.z);
		True(quest.WeaponBtn.gameObject.activeSelf);
		Pickup("Hammer");
		False(pick.Weapon[0].activeSelf);
		GameObject rock = Pickup("Rock");
		Play(1);
		True(rock && pick.Weapon[3].activeSelf);
	}

	[Theory, InlineData(2), InlineData(-1)]
	public void SavedWeaponGoesOnTheBack(int saved)
	{
		PlayerPrefs.SetInt("Weapon", saved);
		Play(1);
		Equal(saved, pick.weaponInHand);
		for (int i = 0; i < 4; i++)
			Equal(i == saved, pick.WeaponOnBack[i].activeSelf && !pick.Weapon[i].activeSelf);
	}

	[Fact]
	public void DrawWeaponSwapsHandAndBack()
	{
		PlayerPrefs.SetInt("Weapon", 1);
		Play(1);
		pick.DrawWeapon();
		Equal("Draw Weapon", player.GetComponent<Animator>().state);
		Play(19);
		True(pick.WeaponOnBack[1].activeSelf);
		Play(1);
		True(pick.Weapon[1].activeSelf && !pick.WeaponOnBack[1].activeSelf);
		Play(59);
		// Frame 79 after the draw; the button returns at 80, which is 2 s.
		False(quest.WeaponBtn.interactable);
		Play(1);
		True(quest.WeaponBtn.interactable);
		pick.DrawWeapon();
		Play(20);
		True(pick.WeaponOnBack[1].activeSelf && !pick.Weapon[1].activeSelf);
		Pickup("Axe");
		pick.DrawWeapon();
		Play(20);
		// After the axe pickup, drawing puts the axe on the back and leaves no spear there.
		True(pick.WeaponOnBack[0].activeSelf && !pick.WeaponOnBack[1].activeSelf);
	}

	[Fact]
	public void BoatSinksUnderTheCloseUpButNotInQuestSeven()
	{
		DestroyObjectC boat = Sink("Boat1", 6f);
		Play(1);
		False(quest.MainCam.activeSelf || On(water1) || On(water2) || On(upstop));
		Play(100);
		True(On(water1) && On(water2) && On(upstop));
		Play(98);
		True(closeUp.activeSelf);
		Play(1);
		True(quest.MainCam.activeSelf && !closeUp.activeSelf);
		// -37.5 after 5 s here and -7.5 after 1 s for the mermaid both fit a sink of 7.5 units a
		// second.
		Equal(-37.5f, boat.transform.position.y, 2);
		Play(41);
		False(boat);
		quest.currentQuest = 7;
		quest.currentPlayer = 2;
		boat = Sink("Boat1", 6f);
		Play(10);
		Equal(0f, boat.transform.position.y);
		// In quest 7 as player 2 the boat stays put and Upstop stays off.
		True(On(water1) && On(water2) && !On(upstop));
	}

	[Fact]
	public void MermaidSinksAndOtherObjectsAreJustDestroyed()
	{
		DestroyObjectC mermaid = Sink("EvilMermaid", 6f), crate = Sink("Crate", 1f);
		Play(40);
		True(closeUp.activeSelf && On(water1) && On(upstop) && crate);
		Equal(-7.5f, mermaid.transform.position.y, 2);
		Equal(0f, crate.transform.position.y);
		Play(1);
		False(crate);
		Play(200);
		False(mermaid);
		Sink("EvilMermaid", 1f);
		Play(41);
		True(quest.MainCam.activeSelf && !closeUp.activeSelf);
	}
}
