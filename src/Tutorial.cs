/*
 * Runs the tutorial as a chain of steps, each started once a polled condition holds. Step2, called
 * from outside, waits for the player to switch from the chainsaw. Then it waits for the coin count
 * to change, shows the panels and spawns the enemy five seconds later. Once the enemy is gone, it
 * declares victory and logs analytics. Each step calls CancelInvoke before scheduling the next
 * poll, so only one poll runs at a time.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Tutorial : MonoBehaviour {

    public Text label;
    public GameObject jLook;
    public GameObject lPanel;
    public GameObject cPanel;
    public GameObject rPanel;
    public GameObject lInfo;
    public GameObject enemy;

    /// <summary>
    /// Snapshot taken once the gun check passes; any later change, up or down, advances the
    /// tutorial.
    /// </summary>
    private int lastCoins = 0;
    
    void Start () {
        jLook.SetActive(false);
        lPanel.SetActive(false);
        cPanel.SetActive(false);
        rPanel.SetActive(false);
        lInfo.SetActive(false);

        SetLabel(Localizator.s("tutorial_1"));
    }

    void SetLabel(string text) {
        label.text = text;
    }

    public void Step2()
    {
        SetLabel(Localizator.s("tutorial_2"));
        // Polls every half second until the player holds something other than the chainsaw.
        InvokeRepeating("CheckGun", 0.5f, 0.5f);

    }

    public void CheckGun()
    {
        if(GameController.instance.me.weapon != Weapons.Type.Chainsaw)
        {
            // CancelInvoke with no arguments stops every pending Invoke on this component.
            CancelInvoke();
            SetLabel(Localizator.s("tutorial_3"));
            jLook.SetActive(true);

            lastCoins = (int)PlayerInfo.Get(PlayerInfo.Param.Coins);
            InvokeRepeating("CheckCoins", 0.5f, 0.5f);
        }
    }

    public void CheckCoins() {
        if(lastCoins != (int)PlayerInfo.Get(PlayerInfo.Param.Coins))
        {
            CancelInvoke();
            SetLabel(Localizator.s("tutorial_4"));
            lPanel.SetActive(true);
            cPanel.SetActive(true);
            rPanel.SetActive(true);
            lInfo.SetActive(true);
            // The enemy appears five seconds after the panels are shown.
            Invoke("SpawnEnemy", 5f);
        }
    }

    public void SpawnEnemy() {
        enemy.SetActive(true);
        SetLabel(Localizator.s("tutorial_5"));
        // The first check comes after 1 second, then every 3 seconds.
        InvokeRepeating("CheckEnemy", 1.0f, 3.0f);
    }

    public void CheckEnemy() {
        // Relies on Unity's null comparison, which holds once the enemy object has been destroyed.
        if(enemy == null) {
            CancelInvoke();
            ((OfflineGameController)GameController.instance).Victory();

            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("Coins", PlayerInfo.Get(PlayerInfo.Param.Coins));
            parameters.Add("Crystals", PlayerInfo.Get(PlayerInfo.Param.Crystals));
            parameters.Add("Experience", PlayerInfo.Get(PlayerInfo.Param.Experience));

            Analytics.LogEvent("tutorial_finished", parameters);
        }
    }
}
