using UnityEngine;
using UnityEngine.UI;

public class QuestManager : MonoBehaviour
{
	public GameObject MainCam;
	public GameObject[] Player;
	public int currentPlayer;
	public int currentQuest;
	public bool pauseEnergy;
	public Transform PlayerDeadPos;
	public Button WeaponBtn;
	public GameObject FailPanel;

	// The quest is lost: the fail screen shows and game time stops.
	public void onFail()
	{
		FailPanel.SetActive(true);
		Time.timeScale = 0f;
	}
}
