/*
 * Runs a single shared dialog that confirms a chosen level. Show makes sure an instance exists,
 * first searching the scene and then loading a prefab, then fills in the title and logo and
 * activates it. Play charges 10 energy, sets up an offline two-player match for the stored level
 * and loads the GameLoader scene. Without enough energy it hides the dialog and offers the shop
 * instead.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Dordevel;

public class LevelConfirmDialog : MonoBehaviour {
	/// <summary>
	/// Set lazily by GenerateWindow and shared by all the static methods.
	/// </summary>
	private static LevelConfirmDialog instance = null;
	private Levels.LevelInfo m_Level;
	public Text title;
	public Image logo;
	public ButtonWithIcon playButton;
	
	void Awake () {
		GenerateWindow();
		// Hiding at startup goes through HideInstance, so the click sound plays here too.
		Hide();
	}

	public static void Show(Levels.LevelInfo level) {
		GenerateWindow();
		
		instance.m_Level = level;
		instance.title.text = level.GetTitle();
		instance.logo.sprite = level.GetSprite();
		// Activate the panel
		instance.gameObject.SetActive(true);
		// The cost label of 10 matches the energy check in StartMatch, so change both together.
		instance.playButton.SetText(Localizator.s("PLAY"), Color.white, ResourceLoader.Get(ResourceLoader.Icon.Energy), 10.ToString());
	}
	public static void GenerateWindow() {
		if (instance == null)
		{
			instance = FindObjectOfType<LevelConfirmDialog>();
			
			if (instance == null) {
				// Falls back to the prefab under Resources when no dialog exists in the scene.
				GameObject g = Instantiate(Resources.Load("UI/LevelConfirmDialog") as GameObject);
				instance = g.GetComponent<LevelConfirmDialog>();
			}
		}
	}
	public static void Hide() {
		
		if (instance != null)
			instance.HideInstance();
	}
	public void HideInstance() {
		SoundManager.Play ("click");
		gameObject.SetActive (false);
	}
	public void Play() {
        StartMatch();
	}
    void StartMatch() {
        SoundManager.Play("click");
        int energy = (int)PlayerInfo.Get(PlayerInfo.Param.Energy);
        // Exactly 10 energy is enough to start.
        if (energy >= 10) {
            int energyAmount = 10;
            PlayerInfo.Add(PlayerInfo.Param.Energy, -energyAmount);
            // m_Level must already have been set by Show before Play is pressed.
            MatchInfo.instance.Default().SetConnectionType(MatchInfo.ConnectionType.Offline).SetMaxPlayers(2).SetMinPlayers(2).SetLevel(m_Level.id);
            SceneManager.LoadScene("GameLoader");
        }
        else {
            HideInstance();
            Popup.Show(PopupBuilder.Create().SetTitle(Localizator.s("NOT_ENOUGHT_ENERGY")).SetText(Localizator.s("would_like_to_buy_energy")).SetFirstButton(Localizator.s("OPEN SHOP"), () => {
                ShopDialog.Show(null, 1);
            }).SetCloseButton(true).SetCanBackgroundClose(true));
        }
    }
}
