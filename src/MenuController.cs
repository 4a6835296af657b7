/*
 * Drives the main menu: a list of screen controllers shown one at a time, a back stack of earlier
 * screen ids, menu and shop music switching, and the escape key as back. Start sets player
 * defaults and shows an ad on some visits. It then opens the default screen, or the tutorial
 * screen once. Finally it starts a coroutine that grants one energy per 180 seconds elapsed and
 * keeps the last grant time in PlayerPrefs. The static instance is looked up lazily in the scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using Dordevel;

public class MenuController : MonoBehaviour {
    public int currentScreen { get; private set; }
    public IScreenController[] screens;
    List<int> screenStack = new List<int>();
    private static MenuController m_Instance = null;
    public static MenuController instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = FindObjectOfType<MenuController>();
            }
            return m_Instance;
        }
    }

    /// <summary>
    /// Screen that the next Start opens. It is static, so it persists across loads of the menu
    /// scene.
    /// </summary>
    private static int m_DefaultScreen = 0;
    /// <summary>
    /// Counts menu starts for the whole run. The 3rd, 6th, 9th and later multiples of 3 show the
    /// first ad, and the 4th, 8th and so on show the second ad when it is ready. Start 12 is a
    /// multiple of both and takes the first branch.
    /// </summary>
    private static int adCnt;
    private long lastAddedEnergy;
    public UnityEngine.UI.Text label;
    static public string GetSceneName() {
        return "Menu";
    }

    static public void SetDefaultScreen(int defaultScreen) {
        m_DefaultScreen = defaultScreen;
    }
    // Use this for initialization
    void Start () {
        PlayerInfo.SetDefaults();
        adCnt++;
        if (adCnt % 3 == 0) {
            ADS.admob.Show(0f);
        } else if (adCnt % 4 == 0 && ADS.renvanexAds.isAdReady) {
            Dordevel.DordevelAds.ShowAd();
        }
        GoToScreen(m_DefaultScreen);
        // Runs once, after the main tutorial flag is set and before the menu tutorial flag is: it
        // opens screen 2 and shows a tutorial label.
        if (PlayerPrefs.GetInt("tutorial", 0) != 0 && PlayerPrefs.GetInt("tutorial_menu", 0) == 0) {
            PlayerPrefs.SetInt("tutorial_menu", 1);
            GoToScreen(2);
            label.gameObject.SetActive(true);
            label.text = Localizator.s("tutorial_6");
        }

        lastAddedEnergy = PlayerPrefs.GetInt("lastAddedEnergy",0);
        StartCoroutine(CheckEnergy());
    }

    /// <summary>
    /// Whole seconds since a fixed local-time reference, stored in PlayerPrefs as an int.
    /// </summary>
    private long getCurrentTime() {
        return (long)((DateTime.Now - new DateTime(2000, 1, 1)).TotalSeconds);
    }

    IEnumerator CheckEnergy() {
        while (true) {
            long currTimeStamp = getCurrentTime();
            // Example: a stamp of 1000 and a current time of 1500 give a count of 2. The stamp
            // becomes 1360, and 140 seconds carry over. The top panel is redrawn only if it is
            // already showing.
            if (currTimeStamp >= lastAddedEnergy + 180) {
                if (lastAddedEnergy > 0) {
                    long count = (currTimeStamp - lastAddedEnergy)/180;
                    // The stamp moves on by the seconds paid for, so leftover seconds count
                    // towards the next energy.
                    lastAddedEnergy += count * 180;
                    PlayerPrefs.SetInt("lastAddedEnergy", (int)lastAddedEnergy);
                    PlayerInfo.Add(PlayerInfo.Param.Energy,count);
                    if (PanelManager.GetInstance(typeof(TopPanel)).IsVisible()) {
                        PanelManager.GetInstance(typeof(TopPanel)).Show();
                    }
                } else {
                    // The first stamp is kept in the field too, so energy is granted during this visit.
                    lastAddedEnergy = currTimeStamp;
                    PlayerPrefs.SetInt("lastAddedEnergy",(int)currTimeStamp);
                }

            }
            // Checks every 180 seconds while the menu is alive, so a grant can arrive up to that
            // long after it is due.
            yield return new WaitForSeconds(180);
        }
    }

    // Update is called once per frame
    void Update () {
        if (Input.GetKeyUp(KeyCode.Escape)) {
            GoPrevScreen();
        }
    }

    public void GoToScreen(int id) {
        GoToScreen(id,true);
    }

    /// <summary>
    /// Screen 0 plays the menu track and any other screen plays the shop track. The current screen
    /// is pushed only when it changes and toStack is true, so GoPrevScreen can pop without pushing
    /// again.
    /// </summary>
    public void GoToScreen(int id,bool toStack) {
        label.gameObject.SetActive(false);
        if(id != 0) {
            Dordevel.SoundManager.Stop("menu");
            Dordevel.SoundManager.Play("shop",true,false);
        }
        else {
            Dordevel.SoundManager.Play("menu",true,false);
            Dordevel.SoundManager.Stop("shop");
        }

        Dordevel.SoundManager.Play("click");
        HideAll();
        if(currentScreen != id && toStack) {
            screenStack.Add(currentScreen);
        }
        // An out-of-range id falls back to screen 0.
        if(id >= 0 && id < screens.Length) {
            screens[id].Show();
            currentScreen = id;
        }
        else if(screens.Length > 0) {
            screens[0].Show();
            currentScreen = 0;
        }
    }
    public void GoNextScreen() {
        if(currentScreen + 1 < screens.Length) {
            GoToScreen(currentScreen + 1);
        }
    }

    /// <summary>
    /// Back order: close an open shop dialog, else pop the stack, else step to the previous index,
    /// and on screen 0 with an empty stack, quit the app.
    /// </summary>
    public void GoPrevScreen() {
        if (ShopDialog.IsVisible()) {
            ShopDialog.Hide();
        }
        else
            if(screenStack.Count > 0) {
                GoToScreen(screenStack[screenStack.Count - 1],false);
                screenStack.RemoveAt(screenStack.Count-1);
                return;
            }
            else
                if (currentScreen - 1 >= 0) {
                    GoToScreen(currentScreen - 1);
                }
                else {
                    Application.Quit();
                }
    }

    /// <summary>
    /// Null entries in screens are skipped.
    /// </summary>
    void HideAll(){
        foreach(IScreenController screen in screens) {
            if(screen != null) {
                screen.Hide();
            }
        }
    }
}
