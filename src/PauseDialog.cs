/*
 * Runs a single shared pause dialog, found or created the same way as the other dialogs. Show
 * stores an optional callback, sets the restart cost label, activates the dialog, loads the
 * sliders from SoundManager and shows the top panel. Hiding, a successful restart and going to the
 * menu each run the stored callback before doing their own work. Moving a slider writes its value
 * straight back to SoundManager.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Dordevel;

using System.Collections.Generic;

public class PauseDialog : MonoBehaviour {
	private static PauseDialog instance = null;
	// The action that will be called
	private System.Action m_Callback;

    public Slider sound;
    public Slider music;

	public ButtonWithIcon retryButton;

	void Awake () {
		GenerateWindow();
		// The callback is still null at this point, so this only plays the click and hides the
		// panels.
		Hide();
	}

	// The callback parameter is optional
	public static void Show(System.Action callback = null)
	{
		GenerateWindow();

		// This replaces any earlier callback, and calling Show with no argument clears it.
		instance.m_Callback = callback;
		instance.retryButton.SetText(Localizator.s("RESTART"), Color.white, ResourceLoader.Get (ResourceLoader.Icon.Energy), 10.ToString());

        instance.gameObject.SetActive(true);
        // The sliders are reloaded on every Show, so they pick up levels changed elsewhere.
        instance.sound.value = SoundManager.GetSoundLevel();
        instance.music.value = SoundManager.GetMusicLevel();

		PanelManager.GetInstance (typeof (TopPanel)).Show ();
	}

	public static void GenerateWindow() {
		if (instance == null)
		{
			instance = FindObjectOfType<PauseDialog>();
			
			if (instance == null) {
				GameObject g = Instantiate(Resources.Load("UI/PauseDialog") as GameObject);
				instance = g.GetComponent<PauseDialog>();
			}
		}
	}

	public static void Hide() {
		if (instance != null)
			instance.HideInstance();
	}
	public void HideInstance() {
		// The callback runs before the dialog and the top panel are hidden.
		if (m_Callback != null)
			m_Callback();
		
		SoundManager.Play ("click");
		gameObject.SetActive (false);

		// This pairs with the top panel shown in Show.
		PanelManager.GetInstance (typeof (TopPanel)).Hide ();
	}

	public void Restart() {
		SoundManager.Play ("click");
        
        int energy = (int)PlayerInfo.Get(PlayerInfo.Param.Energy);
        // This 10 must match the cost label set in Show.
        if (energy >= 10) {
            // Runs only when the restart goes ahead; a refused restart leaves the dialog open.
            if (m_Callback != null)
                m_Callback();

            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("Coins", PlayerInfo.Get(PlayerInfo.Param.Coins));
            parameters.Add("Crystals", PlayerInfo.Get(PlayerInfo.Param.Crystals));
            parameters.Add("Experience", PlayerInfo.Get(PlayerInfo.Param.Experience));
            parameters.Add("Level", MatchInfo.instance.levelId);
            // Analytics are read before energy is deducted.
            parameters.Add("KillEnemies", GameController.instance.me != null ? GameController.instance.me.kills : 0);
            Analytics.LogEvent("button_restart", parameters);
            int energyAmount = 10;
            PlayerInfo.Add(PlayerInfo.Param.Energy, -energyAmount);
			// The scene reloads with the dialog still active, after the callback has already run.
			SceneManager.LoadScene("GameLoader");
		} else {
			Popup.Show(PopupBuilder.Create().SetTitle(Localizator.s("NOT_ENOUGHT_ENERGY")).SetText(Localizator.s("would_like_to_buy_energy")).SetFirstButton(Localizator.s("OPEN SHOP"), () => {
				// Opens the shop with argument 1, the same value LevelConfirmDialog uses for its
				// energy popup.
				ShopDialog.Show(null, 1);
				
			}).SetCloseButton(true).SetCanBackgroundClose(true));
		}
	}

	public void GoMenu() {
		if (m_Callback != null)
			m_Callback();

		SoundManager.Play ("click");
        // The dialog itself is not hidden here; only the callback and the click run before
        // leaving.
        GameController.instance.LeaveGame();
    }

    public void OnSoundChange()
    {
        // Bound to the slider's change event, so each move writes through at once.
        SoundManager.SetSoundLevel(sound.value);
    }

    public void OnMusicChange()
    {
        SoundManager.SetMusicLevel(music.value);
    }
}
