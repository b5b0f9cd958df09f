using UnityEngine;
using UnityEngine.UI;

public class HealthBarCanvasC : MonoBehaviour
{
    private QuestManager manager;
    public Image hpBar;                                          // Reference to health bar image UI
    public Image mpBar;                                          // Reference to mana bar image UI
    public Text hpText;                                          // UI Text component for HP text   
    public Text mpText;                                          // UI Text component for MP text
    public Text lvText;
    public GameObject player;
    /// <summary>
    /// Start keeps this HUD alive across scene loads, falls back to the object tagged Player when
    /// none is assigned, starts the mana bar full and caches the QuestManager that Update reads
    /// every frame.
    /// </summary>
    void Start()
    {
        DontDestroyOnLoad(transform.gameObject);
        if (!player)
        {
            player = GameObject.FindWithTag("Player");
        }
        mpBar.fillAmount = 1f;
        manager = FindObjectOfType(typeof(QuestManager)) as QuestManager;
    }

    void Update()
    {
        // If the player object is gone, the HUD destroys itself instead of reading stats from it.
        if (!player)
        {
            Destroy(this.gameObject);
            return;
        }
        StatusC status = player.GetComponent<StatusC>();
        int maxHp = status.maxHealth;
        float hp = status.health;
        int maxMp = status.maxMana;
        int mp = Mathf.FloorToInt(status.mana);
        int exp = status.exp;
        float nextLvExp = status.maxExp;

        // Health fraction, e.g. 50 health of 100 max gives 0.5.
        float targetHpFill = hp / maxHp;
        float targetEnergyFill = (float)mp / maxMp;
        float targetLvFill = exp / nextLvExp;


        // The bar moves toward the target at one full bar per unscaled second and is clamped so it
        // never overshoots. Going from 1.0 to 0.5 takes half a second, and it still moves while
        // timeScale is 0.
        if (targetHpFill > hpBar.fillAmount)
        {
            hpBar.fillAmount += 1 * Time.unscaledDeltaTime;

            if (hpBar.fillAmount > targetHpFill)
                hpBar.fillAmount = targetHpFill;
        }

        if (targetHpFill < hpBar.fillAmount)
        {
            hpBar.fillAmount -= 1 * Time.unscaledDeltaTime;

            if (hpBar.fillAmount < targetHpFill)
                hpBar.fillAmount = targetHpFill;

        }

        // The energy bar drains on its own fill, not on status.mana: a full bar lasts 100 scaled
        // seconds while running or 400 otherwise.
        if (!manager.pauseEnergy)
        {
            if (mpBar.fillAmount > 0)
            {
                if (PlayerMecanimAnimationC.isRunning)
                    mpBar.fillAmount -= 0.01f * Time.deltaTime;
                else
                    mpBar.fillAmount -= 0.0025f * Time.deltaTime;
            }
            else if (mpBar.fillAmount <= 0)
            {
                // Once energy is empty, the current player's pose is stored as the death position
                // before onFail is called.
                manager.PlayerDeadPos.position = manager.Player[manager.currentPlayer].transform.position;
                manager.PlayerDeadPos.rotation = manager.Player[manager.currentPlayer].transform.rotation;
                manager.onFail();
            }
        }

        if (hpText)
        {
            hpText.text = hp.ToString() + "/" + maxHp.ToString();
        }

        if (mpText)
        {
            mpText.text = mp.ToString() + "/" + maxMp.ToString();
        }
    }
    public void IncreaseEnergy(float amount)
    {
        // The value is added straight to the fill, which Unity's Image clamps to the range 0 to 1.
        mpBar.fillAmount += amount;
    }
}
