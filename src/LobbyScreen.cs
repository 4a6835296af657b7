/*
 * Screen controller whose StartMatch sets the shared MatchInfo to a two-player,
 * join-random-or-create match on level 0, then loads the GameLoader scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LobbyScreen : IScreenController {
    public void StartMatch() {
        MatchInfo.instance.Default()
            .SetConnectionType(MatchInfo.ConnectionType.JoinRandomOrCreate)
            .SetMaxPlayers(2)
            .SetMinPlayers(2)
            .SetLevel(0);
        SceneManager.LoadScene("GameLoader");
    }

    public override void OnAppears() {
        
    }

    public override void OnDissappears() {
        
    }
}
