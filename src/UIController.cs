/*
 * In-game HUD. GetInstance finds the scene's UIController or instantiates the UI/FightUI resource,
 * then Init seeds the coin and crystal counters. UpdateUI refreshes ammo, level and experience,
 * health and shield, and money, reading PlayerInfo and GameController's local player. The
 * joysticks are fetched lazily from the children. ShowPause logs an analytics event and opens the
 * pause dialog.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Weapons;
using Dordevel;

public class UIController : MonoBehaviour {
    private static UIController  instance = null;
    public Text currentAmmoValue;
    public Text levelInfo;
    public Counter currentCoinsValue;
    public Counter currentCrystalsValue;
    public Image currentWeaponIcon;
    public Image currentShieldValue;
    public Image currentHealthValue;
    public Image currentExperienceValue;
    public DamageUIController damage;
    /// <summary>
    /// Last level seen by UpdateLevelInfo, or -1 before the first update.
    /// </summary>
    public int level = -1;
    VirtualJoystick m_JoystickMove;
    VirtualJoystick m_JoystickLook;

    /// <summary>
    /// Children are searched including inactive ones. Index 1 is the move stick and index 0 the
    /// look stick, so the order of the two joysticks in the hierarchy decides which is which.
    /// </summary>
    public VirtualJoystick joystickMove {
        get {
            if (m_JoystickMove == null) {
                m_JoystickMove = GetComponentsInChildren<VirtualJoystick>(true)[1];
            }
            return m_JoystickMove;
        }
    }

    public VirtualJoystick joystickLook {
        get {
            if (m_JoystickLook == null) {
                m_JoystickLook = GetComponentsInChildren<VirtualJoystick>(true)[0];
            }
            return m_JoystickLook;
        }
    }

    static public UIController CreateInstance() {
        GameObject go = Instantiate(Resources.Load("UI/FightUI")) as GameObject;
        return go.GetComponent<UIController>();
    }

    /// <summary>
    /// Init runs only when the instance is first found or created, not on later calls that return
    /// the cached one.
    /// </summary>
    static public UIController GetInstance() {
        if (instance == null) {
            instance = FindObjectOfType<UIController>();
            if (instance != null) {
                instance.Init();
            }

        }
        if (instance == null) {
            instance = UIController.CreateInstance();
            if (instance != null) {
                instance.Init();
            }
        }

        return instance;
    }

    public void Init() {
        // Init force-sets the counters to the stored values, while UpdateMoneyInfo later assigns
        // number instead.
        currentCoinsValue.ForceSetNumber((long)PlayerInfo.Get(PlayerInfo.Param.Coins,false));
        currentCrystalsValue.ForceSetNumber((long)PlayerInfo.Get(PlayerInfo.Param.Crystals,false));
        currentCoinsValue.SetFormatter(Utils.FormatPrice);
        currentCrystalsValue.SetFormatter(Utils.FormatPrice);
    }

    public void UpdateUI() {
        UpdateAmmo();
        UpdateLevelInfo();
        UpdateHealthAndShield();
        UpdateMoneyInfo();
    }

    public void UpdateLevelInfo() {
        long exp = (long) PlayerInfo.Get(PlayerInfo.Param.Experience,false);
        PlayerLevels.LevelInfo curr = PlayerLevels.GetLevel(exp);
        PlayerLevels.LevelInfo next = PlayerLevels.GetNextLevel(exp);
        // Levels are stored from 0 and shown from 1.
        levelInfo.text = Localizator.s("LVL.") + " " + (curr.level+1);
        // level starts at -1, so only the first update logs no level-up.
        if (level >= 0 && level != curr.level) {
            Analytics.LogEvent("player_levelup", new Dictionary<string, object> { { "PlayerLevel", curr.level } });
        }
        level = curr.level;
        // Progress inside the current level: with curr.exp 100, next.exp 300 and exp 150, the bar
        // fills to 0.25.
        currentExperienceValue.fillAmount = (float)(exp - curr.exp) / (next.exp - curr.exp);
    }

    public void UpdateAmmo() {
		
        // Does nothing until the local player exists.
        if (GameController.instance.me != null) {
			
            WeaponInfo currInfo = GameController.instance.me.weaponInfo;
           
			        
            currentWeaponIcon.sprite = currInfo.sprite;
            if (currInfo.type != Weapons.Type.Chainsaw) {
                currentAmmoValue.gameObject.SetActive(true);
                // Ammo is always shown against 20 with two digits; the chainsaw shows no count.
                currentAmmoValue.text = GameController.instance.me.weaponAmmo.ToString("00") + "/20";
            }
            else {
                currentAmmoValue.gameObject.SetActive(false);
            }
        }
    }

    public void UpdateHealthAndShield() {
        if (GameController.instance.me != null) {
            // Fill amounts are fractions of the full values in Constants, so health of 50 out of
            // 100 shows half.
            currentHealthValue.fillAmount =
                GameController.instance.me.health/Constants.PLAYER_HEALTH;
            currentShieldValue.fillAmount =
                GameController.instance.me.shield/Constants.PLAYER_SHIELD;
        }
    }

    public void Hurt() {
        if (damage != null) {
            damage.Show();
        }
    }

    public void UpdateMoneyInfo() {
        currentCoinsValue.number = (long) PlayerInfo.Get(PlayerInfo.Param.Coins,false);
        currentCrystalsValue.number = (long)PlayerInfo.Get(PlayerInfo.Param.Crystals, false);
    }

    /// <summary>
    /// Logs coins, crystals, experience, level id and kills (0 without a local player) before
    /// pausing.
    /// </summary>
    public void ShowPause() {
        Dictionary<string, object> _params = new Dictionary<string, object>();
        _params.Add("Coins", PlayerInfo.Get(PlayerInfo.Param.Coins, false));
        _params.Add("Crystals", PlayerInfo.Get(PlayerInfo.Param.Crystals, false));
        _params.Add("Experience", PlayerInfo.Get(PlayerInfo.Param.Experience, false));
        _params.Add("Level", MatchInfo.instance.levelId);
        _params.Add("KillEnemies", GameController.instance.me != null ? GameController.instance.me.kills : 0);
        Analytics.LogEvent("button_pause", _params);

        Dordevel.SoundManager.Play("click");
        // Offline, time stops and the dialog's callback restores a time scale of 1. Online, the
        // time scale is left untouched.
        if (PhotonNetwork.offlineMode) {
            Time.timeScale = 0;
            PauseDialog.Show(() => { Time.timeScale = 1; });
        }
        else {
            PauseDialog.Show(null);
        }


    }
}
