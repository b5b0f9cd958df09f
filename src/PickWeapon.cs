/*
 * Keeps one of four weapons either in the player's hand or on its back. Start puts the saved
 * weapon index from PlayerPrefs on the back. Touching a pickup named for a weapon puts that weapon
 * in hand and shows the weapon button. DrawWeapon swaps between hand and back, and change decides
 * the direction: true moves the weapon to the hand, false to the back.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PickWeapon : MonoBehaviour
{

	/// <summary>
	/// Weapon and WeaponOnBack are parallel arrays: indices 0 to 3 are Axe, Spear, Longsword and
	/// Hammer, matching the pickup branches below.
	/// </summary>
	public GameObject[] Weapon;
	public GameObject[] WeaponOnBack;
	public GameObject PickEffect;
	bool holdsWeapon;
	int i;
	public int weaponInHand = -1;
	bool change = true;
	QuestManager Quest;
	
	// Use this for initialization
	void Start ()
	{
		if (PlayerPrefs.GetInt ("Weapon", -1) != -1) {
			Weapon [PlayerPrefs.GetInt ("Weapon")].SetActive (true);
			weaponInHand = PlayerPrefs.GetInt ("Weapon");
			Weapon [weaponInHand].SetActive (false);
			WeaponOnBack [weaponInHand].SetActive (true);
		} else {
			weaponInHand = -1;
		}
		Quest = FindObjectOfType (typeof(QuestManager)) as QuestManager;
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	void OnTriggerEnter (Collider other)
	{
		if ((other.gameObject.name == "Axe") || (other.gameObject.name == "Spear") || (other.gameObject.name == "Longsword") || (other.gameObject.name == "Hammer")) {
			holdsWeapon = false;
			// On break, i keeps the index of the active weapon; holdsWeapon tells that apart from running
			// off the end.
			for (i = 0; i < Weapon.Length; i++) {
								WeaponOnBack [i].SetActive (false);
								if (Weapon [i].activeSelf) {
										holdsWeapon = true;
										break;
								}
						}
			if (holdsWeapon) {
				Weapon [i].SetActive (false);
			}
			if (other.gameObject.name == "Axe") {
				Weapon [0].SetActive (true);
				weaponInHand = 0;
				Destroy (other.gameObject);
			} else if (other.gameObject.name == "Spear") {
				Weapon [1].SetActive (true);
				weaponInHand = 1;
				Destroy (other.gameObject);
			} else if (other.gameObject.name == "Longsword") {
				Weapon [2].SetActive (true);
				weaponInHand = 2;
				print ("Sword" + weaponInHand);
				Destroy (other.gameObject);
			} else if (other.gameObject.name == "Hammer") {
				Weapon [3].SetActive (true);
				weaponInHand = 3;
				Destroy (other.gameObject);
			}
			// Destroy only takes effect at the end of the frame, so the pickup's transform can
			// still be read here.
			Instantiate (PickEffect, other.gameObject.transform.position, other.gameObject.transform.rotation);
		Quest.WeaponBtn.gameObject.SetActive(true);
			// The new weapon is now in hand, so the next DrawWeapon call moves it to the back.
			change = false;
			
		}
	}
	
	
	public void DrawWeapon ()
	{
		GetComponent<Animator>().Play ("Draw Weapon");
		StartCoroutine (waitForWeapon ());
	}
	
	IEnumerator waitForWeapon ()
	{
		Quest.WeaponBtn.interactable=false;
		// The swap happens 0.5 s into the animation, and the button stays off for 2 s in total, so
		// no second swap can start while this coroutine runs.
		yield return new WaitForSeconds (0.5f);
		Weapon [weaponInHand].SetActive (change);
		WeaponOnBack [weaponInHand].SetActive (!change);
		change = !change;
		yield return new WaitForSeconds (1.5f);
		Quest.WeaponBtn.interactable=true;
	}
	
	
}
