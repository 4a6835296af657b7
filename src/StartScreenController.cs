/*
 * Start screen: the first StartButton press sets the tutorial flag and sends the player into an
 * offline two-player match on level 0, and later presses move to the next menu screen. The top
 * panel is hidden whenever this screen appears.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StartScreenController : IScreenController {
    public void MoreGamesButton() {
        // Opens a store search page.
        Application.OpenURL("market://search?q=Selrarel");
    }

    public void StartButton() {
        if (PlayerPrefs.GetInt("tutorial", 0) == 0) {
            PlayerPrefs.SetInt("tutorial", 1);
            MatchInfo.instance.Default()
            .SetConnectionType(MatchInfo.ConnectionType.Offline)
            .SetMaxPlayers(2)
            .SetMinPlayers(2)
            .SetLevel(0);
            SceneManager.LoadScene("GameLoader");
        } else {
            MenuController.instance.GoNextScreen();
        }

    }


    public override void OnAppears() {
        PanelManager.GetInstance(typeof(TopPanel)).Hide();
    }

    public override void OnDissappears() {
    }
}
