/*
 * Holds one static running flag, which the example and tests set directly.
 */
using UnityEngine;

public class PlayerMecanimAnimationC : MonoBehaviour
{
	public static bool isRunning;
}
