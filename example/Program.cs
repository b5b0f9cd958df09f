/*
 * Runs one scripted session and prints what the scripts did: HUD bars, saved, drawn and picked
 * weapons, sinking objects with their camera and collider switches, energy drain and the quest
 * failing. Every Play call advances the one shared clock, so the times in the messages count from
 * the start.
 */
using System.Linq;
using UnityEngine;
using static System.Console;

// The host's part: builds the scene, plays each job and prints what the scripts did.
GameScene scene = new GameScene();
QuestManager quest = scene.quest;
HealthBarCanvasC hud = scene.hud;
// Index 1 is the Spear model.
PlayerPrefs.SetInt("Weapon", 1); // saved by an earlier game
scene.status.health = 40;
scene.Play(10);
WriteLine($"HUD at 0.25 s: HP bar {hud.hpBar.fillAmount:F2} toward 0.4, HP {hud.hpText.text}, MP {hud.mpText.text}");
WriteLine($"Saved weapon 1: {Weapons()}");
scene.pick.DrawWeapon();
scene.Play(20);
Write($"{scene.player.GetComponent<Animator>().state}: at 0.5 s {Weapons()}, button enabled {quest.WeaponBtn.interactable}");
// 60 more frames makes 2 s after the draw, when the tests expect the button back.
scene.Play(60);
WriteLine($", at 2 s {quest.WeaponBtn.interactable}");
GameObject axe = scene.Pickup("Axe");
scene.Play(1);
WriteLine($"Axe picked: {Weapons()}, pickup gone {!axe}, effect at {At(GameObject.FindWithTag("Effect"))}, button shown {quest.WeaponBtn.gameObject.activeSelf}");
DestroyObjectC boat = scene.Sink("Boat1", 6f);
scene.Play(1);
Write($"Boat1: {Cameras()}, colliders {Colliders()}");
scene.Play(100);
WriteLine($", at 2.5 s {Colliders()}");
scene.Play(100);
Write($"  at 200 frames: {Cameras()}, boat at {At(boat.gameObject)}");
scene.Play(40);
WriteLine($", at 6 s destroyed {!boat}");
DestroyObjectC mermaid = scene.Sink("EvilMermaid", 6f), crate = scene.Sink("Crate", 1f);
// 41 frames is one past 1 s, the crate's duration; the tests expect it alive at 40.
scene.Play(41);
Write($"EvilMermaid at 1 s: {Cameras()}, at {At(mermaid.gameObject)}, colliders {Colliders()}; Crate destroyed {!crate}");
scene.Play(200);
WriteLine($"; at 6 s destroyed {!mermaid}, {Cameras()}");
Write($"Energy drained in 10 s walking {Drain():F4}");
quest.pauseEnergy = true;
Write($", paused {Drain():F4}");
quest.pauseEnergy = false;
PlayerMecanimAnimationC.isRunning = true;
Write($", running {Drain():F4}");
hud.IncreaseEnergy(0.05f);
WriteLine($"; 0.05 added: {hud.mpBar.fillAmount:F4}");
// 100 s of running, enough for the bar to empty and trigger the fail.
scene.Play(4000);
WriteLine($"Empty: fail panel {quest.FailPanel.activeSelf}, time scale {Time.timeScale}, dead pose at {At(quest.PlayerDeadPos.gameObject)}");
// Two frames, as in the tests, cover the player's removal and the HUD's response.
Object.Destroy(scene.player);
scene.Play(2);
WriteLine($"Player gone: HUD removed {!hud}");

string At(GameObject g) => $"({g.transform.position.x:F1}, {g.transform.position.y:F1}, {g.transform.position.z:F1})";
string Cameras() => $"main camera {quest.MainCam.activeSelf}, close-up {scene.closeUp.activeSelf}";
string Active(GameObject[] models) => string.Join(" ", models.Where(m => m.activeSelf).Select(m => m.name));
string Weapons() => $"hand [{Active(scene.pick.Weapon)}] back [{Active(scene.pick.WeaponOnBack)}]";
string Colliders() => string.Join(" ", new[] { scene.water1, scene.water2, scene.upstop }.Select(g => g.GetComponent<BoxCollider>().enabled));
float Drain()
{
	float before = hud.mpBar.fillAmount;
	// 400 frames is 10 s of game time; the scene keeps playing, so each call moves the clock on.
	scene.Play(400);
	return before - hud.mpBar.fillAmount;
}
