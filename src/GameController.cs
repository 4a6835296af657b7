/*
 * Start chooses the path: offline, the player is spawned at once; online, it connects, and the
 * Photon callbacks chain from the master connection to a random room, or to a new room sized by
 * MatchInfo.maxPlayers when joining fails. While waiting, CountWaiting ticks once a second and
 * raises the popup's counter. Both it and OnJoinedRoom call StartIfRoomFull, which starts the
 * match when enough players are in. StartMatch is virtual, so a subclass can add rules once the
 * local player exists.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Runs a match: offline it starts at once, online it waits in a room for MatchInfo's minimum of
/// players. The local player appears where this object stands.
/// </summary>
public class GameController : MonoBehaviour {
    public static GameController instance { get; private set; }

    public PlayerBase me;

    private int m_WaitSeconds;

    private void Awake() {
        instance = this;
    }

    private void Start() {
        PhotonNetwork.offlineMode = MatchInfo.instance.connectionType == MatchInfo.ConnectionType.Offline;
        if (PhotonNetwork.offlineMode) {
            StartMatch();
        } else {
            PhotonNetwork.ConnectUsingSettings("1.0");
            FindingOpponentPopup.instance.Show(Localizator.s("searching_opponent"));
            // The method is named by string here and in CancelInvoke, so renaming it silently
            // stops the timer.
            InvokeRepeating("CountWaiting", 1f, 1f);
        }
    }

    private void OnConnectedToMaster() {
        PhotonNetwork.JoinRandomRoom();
    }

    private void OnPhotonRandomJoinFailed(object[] codeAndMsg) {
        RoomOptions options = new RoomOptions();
        options.MaxPlayers = (byte)MatchInfo.instance.maxPlayers;
        PhotonNetwork.CreateRoom(null, options, TypedLobby.Default);
    }

    private void OnJoinedRoom() {
        StartIfRoomFull();
    }

    private void CountWaiting() {
        FindingOpponentPopup.instance.SetCounter(++m_WaitSeconds);
        StartIfRoomFull();
    }

    private void StartIfRoomFull() {
        // A set me is what keeps a second caller, a later tick or the join callback, from starting
        // the match again.
        if (me == null && PhotonNetwork.room != null && PhotonNetwork.room.PlayerCount >= MatchInfo.instance.minPlayers) {
            CancelInvoke("CountWaiting");
            FindingOpponentPopup.instance.Hide();
            StartMatch();
        }
    }

    protected virtual void StartMatch() {
        me = PhotonNetwork.Instantiate("Player", transform.position, Quaternion.identity, 0).GetComponent<PlayerBase>();
        FollowCamera.GetInstance().SetTarget(me.transform);
        UIController.GetInstance().UpdateUI();
    }

    public List<PlayerBase> GetPlayers() {
        return new List<PlayerBase>(FindObjectsOfType<PlayerBase>());
    }

    /// <summary>
    /// Bots still alive: a killed one stays in the scene until the end of the frame.
    /// </summary>
    public List<BotController> GetBots() {
        List<BotController> bots = new List<BotController>();
        foreach (BotController bot in FindObjectsOfType<BotController>()) {
            if (bot.health > 0) bots.Add(bot);
        }
        return bots;
    }

    public void LeaveGame() {
        if (PhotonNetwork.room != null) PhotonNetwork.LeaveRoom();
        // Time.timeScale carries over scene loads, so a match left while paused would otherwise
        // leave the menu frozen.
        Time.timeScale = 1;
        MenuController.SetDefaultScreen(1);
        SceneManager.LoadScene(MenuController.GetSceneName());
    }
}
