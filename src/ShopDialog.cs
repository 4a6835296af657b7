/*
 * Drives a single shop window that is found in the scene or instantiated from the UI/ShopDialog
 * prefab. Awake fills every tab with its items and then hides the window. Show reopens it on a
 * chosen tab, stores an optional callback and logs an analytics event. HideInstance runs that
 * callback, plays a click, hides the window and logs a close event. The static m_Window is the
 * current tab index, shared by Show, TabClick and Update.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Dordevel;
using Dordevel.Purchasing;

public class ShopDialog : MonoBehaviour
{
    private System.Action m_Callback;

    public ShopTabController[] tabs;
    public Image[] tabs_buttons;

    public Sprite tab_active;
    public Sprite tab_inactive;

    public Sprite[] smallIcons;

    /// <summary>
    /// Indexes tabs, tabs_buttons and smallIcons alike, so those arrays must be at least as long as
    /// any tab index used.
    /// </summary>
    private static int m_Window;

    private static ShopDialog instance = null; //singleton

    void Awake()
    {
        GenerateWindow();

        // Works through instance rather than this; GenerateWindow finds this same component
        // through FindObjectOfType when it is the active one in the scene.
        for (int i = 0; i < instance.tabs.Length; i++)
        {
            List<ShopTabController.ShopItem> items = new List<ShopTabController.ShopItem>();

            // Tab 1 starts with a video entry granting 5 energy and tab 2 with one granting 50
            // coins, both ahead of that tab's purchases.
            if(i == 1)
            {
                items.Add(new ShopTabController.ShopItem("free_energy", 5,
                () => {
                    PlayerInfo.Add(PlayerInfo.Param.Energy, 5);
                },
                Resources.Load<Sprite>("Shop/free_energy"),
                instance.smallIcons[i]));
            }

            if (i == 2)
            {
                items.Add(new ShopTabController.ShopItem("free_money", 50,
                () => {
                    PlayerInfo.Add(PlayerInfo.Param.Coins, 50);
                },
                Resources.Load<Sprite>("Shop/free_money"),
                instance.smallIcons[i]));
            }

            for (int j = 0; j < Purchases.list.Length; j++)
            {
                // Each purchase lands on the tab whose index equals its group, so a group with no
                // matching tab index is shown nowhere.
                if (Purchases.list[j].group == i) {
                    items.Add(new ShopTabController.ShopItem(Purchases.list[j], Purchases.list[j].GetSprite(), instance.smallIcons[i]));
                }
            }

            instance.tabs[i].Init(items.ToArray());
        }

        // Starts hidden, without Hide's callback, click sound and close event.
        instance.gameObject.SetActive(false);
    }

    /// <summary>
    /// A null callback clears any callback stored by an earlier Show.
    /// </summary>
    public static void Show(System.Action callback = null, int window = 0) {
        GenerateWindow();

        instance.m_Callback = callback;
		instance.gameObject.SetActive(true);

        m_Window = window;

        instance.TabClick(window);

		Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("LastLevel", Levels.GetLastOpened());
		Analytics.LogEvent("button_shop_open", parameters);
    }

    /// <summary>
    /// Static and public, so it shadows Unity's per-frame Update and reapplies the current tab each
    /// frame while the object is active; TabClick records the tab a player picks.
    /// </summary>
    public static void Update() {
        instance.TabClick(m_Window);
    }

    public static void GenerateWindow()
    {
        // Lookup order: the cached instance, then an active object in the scene, then a fresh copy
        // of the prefab.
        if (instance == null) {
            instance = FindObjectOfType<ShopDialog>();
            if (instance == null) {
                GameObject go = Instantiate(Resources.Load("UI/ShopDialog")) as GameObject;
                instance = go.GetComponent<ShopDialog>();
            }
        }
    }

    public static void Hide() {
        if (instance != null) {
            instance.HideInstance();
        }
    }

    public void HideInstance()
    {
        // Runs before the window is deactivated and before the close event is logged.
        if (m_Callback != null) {
            m_Callback();
        }

		SoundManager.Play("click");
        gameObject.SetActive(false);
        
		Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("LastLevel", Levels.GetLastOpened());
		Analytics.LogEvent("button_shop_close", parameters);
    }

    /// <summary>
    /// False when no instance has been found or created yet.
    /// </summary>
    public static bool IsVisible()
    {
        if (instance != null) {
            return instance.gameObject.activeSelf;
        }

        return false;
    }

    /// <summary>
    /// Resets all buttons and the other tabs so exactly one tab is active, without toggling it.
    /// </summary>
    public void TabClick(int i)
    {
        foreach (var tb in tabs_buttons) {
            tb.sprite = tab_inactive;
        }

        // Throws if i is outside either array; it also records i so that Update keeps reapplying
        // this tab.
        tabs_buttons[i].sprite = tab_active;
        m_Window = i;

        // Tabs are compared by reference, so every tab other than tabs[i] is switched off.
        foreach(var tab in tabs)
            if (tab != tabs[i]) tab.gameObject.SetActive(false);

        tabs[i].gameObject.SetActive(true);
    }
}
