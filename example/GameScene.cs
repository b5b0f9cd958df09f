/*
 * Builds a fresh scene wired for the scripts. A QuestManager holds the camera, player, dead-pose
 * marker, weapon button and fail panel. The player carries status, animator and weapon picker, and
 * a HUD has bars and texts. There are also three tagged colliders and a hidden close-up camera.
 * Pickup and Sink stage events, and Play advances the shared static engine frame by frame.
 */
using UnityEngine;
using UnityEngine.UI;

// The game's scene, wired as the scripts expect and played at 40 frames a second.
public class GameScene
{
	public QuestManager quest;
	public GameObject player, closeUp, water1, water2, upstop;
	public StatusC status;
	public PickWeapon pick;
	public HealthBarCanvasC hud;

	public GameScene()
	{
		// Engine lists, PlayerPrefs, time scale and isRunning are static, so each scene first
		// clears what an earlier one left.
		Engine.Reset();
		PlayerMecanimAnimationC.isRunning = false;
		quest = new GameObject("QuestManager").AddComponent<QuestManager>();
		quest.MainCam = new GameObject("Main Camera");
		quest.PlayerDeadPos = new GameObject("PlayerDeadPos").transform;
		quest.WeaponBtn = Hidden("WeaponBtn").AddComponent<Button>();
		quest.FailPanel = Hidden("FailPanel");
		player = new GameObject("Player") { tag = "Player" };
		// Apart from the pickup spot (1, 0, 2), so positions show whether something lands at the
		// player or the item.
		player.transform.position = new Vector3(3f, 0f, 4f);
		quest.Player = new[] { player };
		status = player.AddComponent<StatusC>();
		player.AddComponent<Animator>();
		pick = player.AddComponent<PickWeapon>();
		pick.Weapon = Models();
		pick.WeaponOnBack = Models();
		pick.PickEffect = Hidden("PickEffect");
		pick.PickEffect.tag = "Effect";
		hud = new GameObject("HUD").AddComponent<HealthBarCanvasC>();
		hud.hpBar = new GameObject("HP Bar").AddComponent<Image>();
		hud.mpBar = new GameObject("MP Bar").AddComponent<Image>();
		hud.hpText = new GameObject("HP Text").AddComponent<Text>();
		hud.mpText = new GameObject("MP Text").AddComponent<Text>();
		water1 = Collider("Water1");
		water2 = Collider("Water2");
		upstop = Collider("Upstop");
		closeUp = Hidden("Close-up Camera");
	}

	static GameObject Hidden(string name)
	{
		GameObject hidden = new GameObject(name);
		hidden.SetActive(false);
		return hidden;
	}

	static GameObject Collider(string tag)
	{
		GameObject collider = new GameObject(tag) { tag = tag };
		collider.AddComponent<BoxCollider>();
		return collider;
	}

	/// <summary>
	/// Order fixes the indexes the tests check: Axe 0, Spear 1, Hammer 3.
	/// </summary>
	static GameObject[] Models() => System.Array.ConvertAll(new[] { "Axe", "Spear", "Longsword", "Hammer" }, Hidden);

	// The player walks into an item, as the physics tells it.
	public GameObject Pickup(string name)
	{
		GameObject item = new GameObject(name);
		item.transform.position = new Vector3(1f, 0f, 2f);
		// Reflection calls OnTriggerEnter on each player component at once, outside any frame, in
		// place of a physics contact.
		player.SendMessage("OnTriggerEnter", item.AddComponent<BoxCollider>());
		return item;
	}

	public DestroyObjectC Sink(string tag, float duration)
	{
		DestroyObjectC script = new GameObject(tag) { tag = tag }.AddComponent<DestroyObjectC>();
		script.gameObject.AddComponent<CharacterController>();
		script.duration = duration;
		script.Camera = closeUp;
		return script;
	}

	public void Play(int frames)
	{
		for (int i = 0; i < frames; i++)
			Engine.Step(1f / 40f);
	}
}
