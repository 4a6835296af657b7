/*
 * Checks the menu scene on the same Play harness: tests move between screens with tap and key
 * commands, then read MenuController's current screen, on-screen texts, sprite names, PlayerInfo
 * balances and logged lines. Menu reloads the scene and runs one frame, which is how re-entering
 * the menu is simulated; AfterTutorial plays the first session far enough that the menu opens at
 * the lab. Lit reads one pip of a weapon's upgrade progress row. The expected figures follow from
 * fresh-start defaults (150 coins, 5 crystals, 30 energy) and the costs the tests exercise.
 */
using System;
using System.Globalization;
using Dordevel;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
    static int Screen { get { return MenuController.instance.currentScreen; } }

    static void Menu() { Engine.LoadScene("Menu"); Engine.Frame(); }

    /// <summary>The player's first session: tutorial left, the menu opens the lab from the map.</summary>
    void AfterTutorial() { Do("tap StartScreen StartButton\nwait 1\ntap GameController LeaveGame\nwait 1"); }

    /// <summary>
    /// Pips are the progress object's children counted from 0, and a pip counts as lit when its
    /// Image is enabled.
    /// </summary>
    static bool Lit(string progress, int pip) { return Host.Find(progress).transform.GetChild(pip).GetComponent<Image>().enabled; }

    [Fact]
    public void ServicesAreSetUpOnceAcrossMenuLoads()
    {
        // The services are already set up by the start in the Play constructor; reloading the menu
        // must keep the same AdMob object and leave exactly one AdMob object and one purchaser in
        // the scene.
        var admob = ADS.admob;
        Assert.True(admob != null && ADS.unityAds != null && ADS.purchases != null);
        Assert.True(UnityEngine.Advertisements.Advertisement.isInitialized);
        Menu();
        Assert.Same(admob, ADS.admob);
        Assert.True(admob != null);
        Assert.Single(UnityEngine.Object.FindObjectsOfType<Dordevel.Advertisement.AdmobAdvertisments>());
        Assert.Single(UnityEngine.Object.FindObjectsOfType<Dordevel.Purchasing.Purchaser>());
    }

    [Fact]
    public void NavigationKeepsHistoryClosesTheShopFirstAndSwitchesMusic()
    {
        // Entering the menu starts the menu loop once; screen 1 switches to the shop loop, and
        // coming back to screen 0 starts the menu loop a second time.
        Assert.Equal(1, Count("[sound] menu (loop)"));
        Do("tap Menu GoNextScreen");
        Assert.Equal(1, Screen);
        Assert.Equal(1, Count("[sound] shop (loop)"));
        // Escape first closes the open shop and leaves the screen at 1.
        Do("tap WorldScreen ShowShop\nkey Escape");
        Assert.False(ShopDialog.IsVisible());
        Assert.Equal(1, Screen);
        // From screen 3 Escape returns to 1, the screen it was opened from, not to 2; one more
        // Escape goes back to 0, and none of this quits.
        Do("tap Menu GoToScreen 3\nkey Escape");
        Assert.Equal(1, Screen);
        Do("key Escape");
        Assert.Equal(0, Screen);
        Assert.Equal(2, Count("[sound] menu (loop)"));
        Assert.DoesNotContain("[quit]", log);
    }

    [Fact]
    public void StartScreenGoesOnToTheMapAfterTheTutorialAndOpensTheStore()
    {
        // The more-games button opens a store link, which the harness logs as a [url] line.
        Do("tap StartScreen MoreGamesButton");
        Assert.Contains("[url] market://search?q=Selrarel", log);
        AfterTutorial();
        // After the tutorial has been left, Start from the start screen goes to the world map
        // (screen 1) and stays in the Menu scene instead of starting a match.
        Do("key Escape\nkey Escape\ntap StartScreen StartButton");
        Assert.Equal(1, Screen);
        Assert.Equal("Menu", Engine.activeScene);
    }

    [Fact]
    public void WorldMapShowsPointsByStateAndOpensDialogShopAndComingSoon()
    {
        // With level 1 completed the map shows level1-1 completed, level1-2 opened and level1-3
        // locked by sprite, and only the opened point enables its child sprite.
        Levels.SetCompleted(1);
        Do("tap Menu GoToScreen 1");
        Assert.Equal(5, UnityEngine.Object.FindObjectsOfType<LevelPointAtMap>().Length);
        Assert.Equal("Region1", Host.Find("level2-2").transform.parent.name);
        Assert.Equal("point_completed", Host.Find("level1-1").GetComponent<Image>().sprite.name);
        Assert.Equal("point_opened", Host.Find("level1-2").GetComponent<Image>().sprite.name);
        Assert.Equal("point_locked", Host.Find("level1-3").GetComponent<Image>().sprite.name);
        Assert.True(Host.Find("level1-2").GetComponent<LevelPointAtMap>().childSprite.enabled);
        Assert.False(Host.Find("level1-1").GetComponent<LevelPointAtMap>().childSprite.enabled);
        // Level 1's dialog is titled Outskirts; multiplayer is not available and answers with the
        // coming-soon popup.
        Do("tap level1-1 OnClick");
        Assert.Equal("Outskirts", Find<LevelConfirmDialog>().title.text);
        Do("tap WorldScreen ShowShop");
        Assert.True(ShopDialog.IsVisible());
        Do("key Escape\ntap WorldScreen ShowMultiplayer");
        Assert.Equal("COMING SOON", Find<Popup>().title.text);
    }

    [Fact]
    public void LevelDialogPlaySpendsTenEnergyAndStartsTheLevel()
    {
        // Play spends 10 of the default 30 energy and reaches level 1 through the loader within
        // one second.
        Do("tap Menu GoToScreen 1\ntap level1-1 OnClick\ntap LevelConfirmDialog Play\nwait 1");
        Assert.Equal(20, Get(PlayerInfo.Param.Energy));
        Assert.Equal("level1-1", Engine.activeScene);
        Assert.Equal(1, MatchInfo.instance.levelId);
        Assert.Empty(errors);
    }

    [Fact]
    public void HeroScreenShowsLevelProgressAndStats()
    {
        // 200 experience lies in player level 1 (100 to 299), shown as LEVEL: 2, and the bar is
        // (200 - 100) / (300 - 100) = 0.5 of the way to the next boundary.
        PlayerInfo.Add(PlayerInfo.Param.Experience, 200);
        Do("tap Menu GoToScreen 3");
        Assert.Equal("LEVEL: 2", Text("HeroLevel"));
        Assert.Equal(0.5f, Host.Find("ExpBar").GetComponent<Image>().fillAmount, 3);
        Assert.Equal(new[] { "5.2", "110", "55" }, new[] { Text("Speed"), Text("Health"), Text("Armor") });
    }

    [Fact]
    public void LabUpgradesForCoinsThenCrystalsUpToTheDoneMark()
    {
        AfterTutorial();
        Assert.Equal(2, Screen);
        Assert.Equal("Upgrade your weapons in the lab.", Text("TutorialLabel"));
        // The first machine-gun upgrade costs 100 of the default 150 coins, leaving 50; pip 1
        // lights and the button shows the next price, 300.
        Do("tap LabScreen OnWeaponClick 1");
        Assert.Equal(50, Get(PlayerInfo.Param.Coins));
        Assert.Equal(1, PlayerInfo.GetWeaponLevel(Weapons.Type.MachineGun).level);
        Assert.True(Lit("MachineGunProgress", 1));
        Assert.False(Lit("MachineGunProgress", 2));
        Assert.Equal("300", Host.Find("MachineGunUpgrade").GetComponentInChildren<Text>().text);
        // Within 1.1 s of this first-session upgrade the menu moves on to the map; the later
        // upgrade leaves it on the lab.
        Do("wait 1.1");
        Assert.Equal(1, Screen);
        // From level 2 the next price is negative (see the rules tests) and is paid in crystals:
        // the default 5 plus 5 are all spent, reaching level 3, where the Done mark replaces the
        // Upgrade button and pip 3 lights.
        PlayerInfo.SetWeaponLevel(Weapons.Type.MachineGun, 2);
        PlayerInfo.Add(PlayerInfo.Param.Crystals, 5);
        Do("tap Menu GoToScreen 2\ntap LabScreen OnWeaponClick 1");
        Assert.Equal(0, Get(PlayerInfo.Param.Crystals));
        Assert.True(Active("MachineGunDone"));
        Assert.False(Active("MachineGunUpgrade"));
        Assert.True(Lit("MachineGunProgress", 3));
        Do("wait 1.1");
        Assert.Equal(2, Screen);
    }

    [Fact]
    public void TopPanelShowsBalancesInShortForm()
    {
        // Totals with the defaults: 994 + 5 = 999 crystals shown in full, 1350 + 150 = 1500 coins
        // shown as 1.5K, 1234537 + 30 = 1234567 energy shown as 1.23M.
        PlayerInfo.Add(PlayerInfo.Param.Crystals, 994);
        PlayerInfo.Add(PlayerInfo.Param.Coins, 1350);
        PlayerInfo.Add(PlayerInfo.Param.Energy, 1234537);
        Do("tap Menu GoToScreen 1");
        Assert.Equal(new[] { "999", "1.5K", "1.23M" }, new[] { Text("Crystals"), Text("Coins"), Text("Energy") });
    }

    [Fact]
    public void EnergyIsRefilledForTimeAwayFromTheMenu()
    {
        // The stamp is backdated by 359 s, just under two of the 180 s energy intervals: one point
        // is added (30 to 31) and the stamp moves forward by exactly 180, keeping the extra 179 s
        // toward the next point.
        int stamp = (int)(DateTime.Now - new DateTime(2000, 1, 1)).TotalSeconds - 359;
        PlayerPrefs.SetInt("lastAddedEnergy", stamp);
        MenuController.SetDefaultScreen(1);
        Menu();
        Assert.Equal(31, Get(PlayerInfo.Param.Energy));
        Assert.Equal("31", Text("Energy"));
        Assert.Equal(stamp + 180, PlayerPrefs.GetInt("lastAddedEnergy"));
    }

    [Fact]
    public void InterstitialOnEveryThirdMenuEntryAndNoAndroidAdWithoutDevice()
    {
        // The Play constructor's start is menu entry 1 and adCnt is reset there, so entries 2 to 6
        // give running counts 0, 1, 1, 1, 2: the interstitial shows on entries 3 and 6.
        string shown = "";
        for (int entry = 2; entry <= 6; entry++)
        {
            Engine.LoadScene("Menu");
            Do("wait 0.1");
            shown += Count("[ads] interstitial shown");
        }
        Assert.Equal("01112", shown);
        // The renvanexAds provider reports no ad ready.
        Assert.False(ADS.renvanexAds.isAdReady);
    }

    [Fact]
    public void PopupShowsItsPartsAndRunsItsCallbacks()
    {
        Do("tap Menu GoToScreen 1\ntap WorldScreen ShowMultiplayer");
        Popup popup = Find<Popup>();
        Assert.Equal("Multiplayer battles will be here soon.", popup.text.text);
        Assert.Equal("OK", popup.button1.label.text);
        Assert.True(popup.closeButton.activeSelf);
        Assert.False(popup.button2.gameObject.activeSelf);
        // Button index 3 closes this popup, which was shown with background closing allowed.
        Do("tap Popup ButtonClick 3");
        Assert.False(Popup.IsVisible());

        bool second = false;
        // SetCanBackgroundClose(false) without SetCloseButton hides the close button; each Show
        // reuses the same Popup object, which is why popup still refers to the visible one.
        Popup.Show(PopupBuilder.Create().SetFirstButton("A", null, ResourceLoader.Get(ResourceLoader.Icon.Coin), "7")
            .SetSecondButton("B", () => second = true).SetCanBackgroundClose(false));
        Assert.Equal("7", popup.button1.value.text);
        Assert.Equal("Coin", popup.button1.icon.sprite.name);
        Assert.False(popup.closeButton.activeSelf);
        Popup.Show(PopupBuilder.Create().SetFirstButton("A").SetSecondButton("B", () => second = true)
            .SetCanBackgroundClose(false).SetCloseButton());
        Assert.True(popup.closeButton.activeSelf);
        // With background closing off, index 3 is ignored even though the close button is shown;
        // button 2 runs its callback and closes.
        Do("tap Popup ButtonClick 3");
        Assert.True(Popup.IsVisible());
        Do("tap Popup ButtonClick 2");
        Assert.True(second);
        Assert.False(Popup.IsVisible());

        // A first-button callback that shows a new popup leaves that new popup visible with its
        // own text, and its Yes button then closes it.
        Popup.Show(PopupBuilder.Create().SetFirstButton("A", () => PopupBuilder.Create().SetText("Sure?").SetFirstButton("Yes").Show()));
        Do("tap Popup ButtonClick 1");
        Assert.True(Popup.IsVisible());
        Assert.Equal("Sure?", popup.text.text);
        Do("tap Popup ButtonClick 1");
        Assert.False(Popup.IsVisible());

        // Removing 150 coins leaves 0, short of the 100 upgrade, so the lab shows its refusal
        // popup; index 0 closes it and logs the fail-upgrade-close event.
        PlayerInfo.Add(PlayerInfo.Param.Coins, -150);
        Do("tap Menu GoToScreen 2\ntap LabScreen OnWeaponClick 1\ntap Popup ButtonClick 0");
        Assert.False(Popup.IsVisible());
        Assert.Contains("[analytics] weapon_fail_upgrade_close", log);
    }

    [Fact]
    public void TextsAreRussianOnARussianSystem()
    {
        Do("tap Menu GoToScreen 3");
        Assert.Equal("LEVEL: 1", Text("HeroLevel"));
        CultureInfo culture = CultureInfo.CurrentUICulture;
        try
        {
            // The culture is changed only around the reload and restored in finally, so later code
            // keeps the original language; texts follow the culture the menu was loaded under.
            CultureInfo.CurrentUICulture = new CultureInfo("ru-RU");
            Menu();
            Assert.Equal("ИГРАТЬ", Text("StartLabel"));
            Do("tap Menu GoToScreen 3");
            Assert.Equal("УРОВЕНЬ: 1", Text("HeroLevel"));
        }
        finally { CultureInfo.CurrentUICulture = culture; }
    }

    [Fact]
    public void MenuRefusalsLockedLevelShortEnergyShortMoneyAndQuit()
    {
        // Escape on screen 0 quits the game.
        Do("key Escape");
        Assert.Contains("[quit]", log);
        // Tapping a locked level opens no dialog.
        Do("tap Menu GoToScreen 1\ntap level1-2 OnClick");
        Assert.False(Active("LevelConfirmDialog"));

        // 30 - 25 = 5 energy is short of the 10 a level costs: Play is refused, nothing is spent,
        // and the popup's first button opens the shop on tab 1.
        PlayerInfo.Add(PlayerInfo.Param.Energy, -25);
        Do("tap level1-1 OnClick\ntap LevelConfirmDialog Play");
        Assert.Equal("Menu", Engine.activeScene);
        Assert.Equal(5, Get(PlayerInfo.Param.Energy));
        Assert.Equal("NOT ENOUGH ENERGY", Find<Popup>().title.text);
        Do("tap Popup ButtonClick 1");
        Assert.True(Find<ShopDialog>().tabs[1].gameObject.activeSelf);

        // 150 - 100 = 50 coins cannot pay the 100 upgrade, and the popup leads to shop tab 2.
        PlayerInfo.Add(PlayerInfo.Param.Coins, -100);
        Do("key Escape\ntap Menu GoToScreen 2\ntap LabScreen OnWeaponClick 1");
        Assert.Equal("NOT ENOUGH MONEY", Find<Popup>().title.text);
        Do("tap Popup ButtonClick 1");
        Assert.True(Find<ShopDialog>().tabs[2].gameObject.activeSelf);
        // At level 2 the upgrade needs the 10 crystals spent in the lab test, and only the default
        // 5 are held, so the popup leads to tab 0 while coins and level stay as they were.
        PlayerInfo.SetWeaponLevel(Weapons.Type.MachineGun, 2);
        Do("key Escape\ntap Menu GoToScreen 2\ntap LabScreen OnWeaponClick 1\ntap Popup ButtonClick 1");
        Assert.True(Find<ShopDialog>().tabs[0].gameObject.activeSelf);
        Assert.Equal(50, Get(PlayerInfo.Param.Coins));
        Assert.Equal(2, PlayerInfo.GetWeaponLevel(Weapons.Type.MachineGun).level);
    }
}
