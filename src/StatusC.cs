/*
 * Player stats defaulting to 100; tests set health and mana directly.
 */
using UnityEngine;

public class StatusC : MonoBehaviour
{
	public int health = 100;
	public int maxHealth = 100;
	public float mana = 100f;
	public int maxMana = 100;
	public int exp;
	public int maxExp = 100;
}
