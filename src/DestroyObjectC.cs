/*
 * Destroys this object after duration seconds. For objects tagged Boat1 or EvilMermaid, it hides
 * the QuestManager's main camera and orbits a separate close-up camera around the object until
 * count reaches 5, then restores the main camera. OnDestroy also restores it if the close-up is
 * cut short. Boat1 additionally disables the water and Upstop colliders, and Wait re-enables them.
 */
using System.Collections;
using UnityEngine;

public class DestroyObjectC : MonoBehaviour
{
	public float duration;

	public GameObject Camera;

	public GameObject Water1;

	public GameObject Water2;

	private QuestManager Quest;

	private float count;

	private bool closeUpRunning = true;

	private void Start()
	{
		Destroy(gameObject, duration);
		Quest = FindObjectOfType(typeof(QuestManager)) as QuestManager;
		if (gameObject.tag == "Boat1")
		{
			Quest.MainCam.SetActive(false);
			if (Quest.currentPlayer != 2)
			{
				GameObject.FindGameObjectWithTag("Water1").GetComponent<BoxCollider>().enabled = false;
				GameObject.FindGameObjectWithTag("Water2").GetComponent<BoxCollider>().enabled = false;
			}
			GameObject.FindGameObjectWithTag("Upstop").GetComponent<BoxCollider>().enabled = false;
			StartCoroutine(Wait());
		}
	}

	private void Update()
	{
		if ((gameObject.tag == "Boat1" || gameObject.tag == "EvilMermaid") && closeUpRunning)
		{
			// Count grows per frame, not per second, so 5 is reached after 200 frames (about 3.3 s
			// at 60 fps).
			count += 0.025f;
			if (Quest.currentQuest != 7)
			{
				// Sinks at 7.5 units per second along local down, except in quest 7.
				GetComponent<CharacterController>().Move(transform.TransformDirection(Vector3.down) * 7.5f * Time.deltaTime);
			}
			Quest.MainCam.SetActive(false);
			Camera.SetActive(true);
			Camera.transform.LookAt(transform.position);
			Camera.transform.RotateAround(transform.position, Vector3.down, 15f * Time.deltaTime);
		}
		if (count >= 5f && closeUpRunning)
		{
			closeUpRunning = false;
			Quest.MainCam.SetActive(true);
			Camera.SetActive(false);
		}
	}

	private void OnDestroy()
	{
		// Destroyed during the close-up: the main camera comes back.
		if (count > 0f && closeUpRunning)
		{
			Quest.MainCam.SetActive(true);
			Camera.SetActive(false);
		}
	}

	private IEnumerator Wait()
	{
		// This only resumes if the object outlives 2.5 seconds, since Destroy stops its
		// coroutines.
		yield return new WaitForSeconds(2.5f);
		Quest.MainCam.SetActive(true);
		if (Quest.currentPlayer != 2)
		{
			GameObject.FindGameObjectWithTag("Water1").GetComponent<BoxCollider>().enabled = true;
			GameObject.FindGameObjectWithTag("Water2").GetComponent<BoxCollider>().enabled = true;
		}
		GameObject.FindGameObjectWithTag("Upstop").GetComponent<BoxCollider>().enabled = true;
	}
}
