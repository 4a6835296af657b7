/*
 * Runs the weapon upgrade screen, with one slot per weapon type. Show rebuilds every slot from the
 * stored weapon level: a price with a coin or crystal icon, or a done marker, plus a row of level
 * pips. OnWeaponClick picks the currency from the sign of the price and checks the balance. It
 * then pays, raises the level by one and calls Show again to refresh. When funds are short it
 * offers a shop popup instead.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Dordevel;


public class LabScreenController : IScreenController {

    /// <summary>
    /// Index i stands for (Weapons.Type)i. Show indexes weaponsDone and weaponsProgress with the
    /// same i, so they need at least as many entries as this array.
    /// </summary>
    public GameObject[] weaponButtons;
    public GameObject[] weaponsDone;

    /// <summary>
    /// This and the icon array are reallocated and refilled on every Show.
    /// </summary>
    Text[] weaponsPricesText;
    Image[] weaponsPricesIcon;
    public Transform[] weaponsProgress;

    public override void OnAppears() {
        PanelManager.GetInstance(typeof(TopPanel)).Show();
    }

    public override void OnDissappears() {
    }

    public override void Show() {
        base.Show();

        weaponsPricesText = new Text[weaponButtons.Length];
        weaponsPricesIcon = new Image[weaponButtons.Length];
        for (int i = 0; i < weaponButtons.Length; ++i) {
            weaponsPricesText[i] = weaponButtons[i].GetComponentInChildren<Text>();
            // The price icon must sit on the button's first child transform.
            weaponsPricesIcon[i] = weaponButtons[i].transform.GetChild(0).GetComponent<Image>();
            WeaponLevel.WeaponLevelInfo info = PlayerInfo.GetWeaponLevel((Weapons.Type)i);
            // A weapon with no level info is skipped entirely, so its button and pips keep
            // whatever state they last had.
            if (info != null) {
                if (info.CanUpgrade()) {
                    weaponButtons[i].SetActive(true);
                    weaponsDone[i].SetActive(false);
                    // The sign of the price picks the currency: zero or more means coins, negative
                    // means crystals. The text shows the magnitude, so -25 appears as "25" with
                    // the crystal icon.
                    int price = info.GetNextPrice();
                    weaponsPricesText[i].text = Mathf.Abs(info.GetNextPrice()).ToString();
                    if (price >= 0) {
                        weaponsPricesIcon[i].sprite = ResourceLoader.Get(ResourceLoader.Icon.Coin);
                    } else {
                        weaponsPricesIcon[i].sprite = ResourceLoader.Get(ResourceLoader.Icon.Crystal);
                    }
                } else {
                    weaponButtons[i].SetActive(false);
                    weaponsDone[i].SetActive(true);
                }

                for (int j = 0; j < weaponsProgress[i].childCount; ++j) {
                    // Pip j is lit when j <= level. Level 0 lights the first pip and level 2
                    // lights the first three.
                    weaponsProgress[i].GetChild(j).GetComponent<Image>().enabled = j <= info.level;
                }
            }
        }
    }

    public void OnWeaponClick(int weapon) {

        // isFirst is true only on the first click ever, and the flag is set whether or not the
        // upgrade succeeds.
        bool isFirst = PlayerPrefs.GetInt("firstLab", 0) == 0;
        PlayerPrefs.SetInt("firstLab", 1);
        Weapons.Type type = (Weapons.Type) weapon;
        WeaponLevel.WeaponLevelInfo info = PlayerInfo.GetWeaponLevel(type);
        int price = info.GetNextPrice();

        // A crystal price is negative and is checked as -price. Price -25 needs at least 25
        // crystals.
        if ((price >= 0 && PlayerInfo.Get(PlayerInfo.Param.Coins) >= price) || 
            (price < 0 && PlayerInfo.Get(PlayerInfo.Param.Crystals) >= -price) ) {
            // If the player can pay but the weapon can no longer upgrade, nothing happens: no
            // sound, no popup, no charge.
            if (info.CanUpgrade()) {
                SoundManager.Play("Powerup");
                if (price >= 0) {
                    PlayerInfo.Add(PlayerInfo.Param.Coins, -price);
                } else {
                    // The price is already negative here, so adding it subtracts crystals.
                    PlayerInfo.Add(PlayerInfo.Param.Crystals, price);
                }
                int weaponLvl = PlayerInfo.GetWeaponLevel(type).level + 1;
                PlayerInfo.SetWeaponLevel(type, weaponLvl);
                // Show redraws prices, icons and pips for the new level, and the top panel is
                // shown again so it updates the balances.
                Show();
                PanelManager.GetInstance(typeof(TopPanel)).Show();
                
                if (isFirst) {
                    // After the first upgrade ever, GoPrev returns to the previous screen one
                    // second later.
                    Invoke("GoPrev", 1f);
                }
                // The balances are read after the deduction, so they log what remains.
                Analytics.LogEvent("weapon_upgrade", new Dictionary<string, object>() {
                    { "NewGunLevel", weaponLvl},
                    { "Coins", PlayerInfo.Get(PlayerInfo.Param.Coins)},
                    { "Crystals", PlayerInfo.Get(PlayerInfo.Param.Crystals)},
                    { "LastLevel", Levels.GetLastOpened() },
                    { "PlayerLevel", PlayerLevels.GetLevel((long)PlayerInfo.Get(PlayerInfo.Param.Experience)).level }
                });
            }
        } else {
            SoundManager.Play("click");
            Popup.Show(PopupBuilder.Create().SetTitle(Localizator.s("NOT_ENOUGHT_MONEY")).SetText(Localizator.s("would_like_to_buy")).SetFirstButton(Localizator.s("OPEN SHOP"), () => {
                // The shop gets 2 for a coin price and 0 for a crystal price.
                ShopDialog.Show(null, price >= 0 ? 2 : 0);
                Analytics.LogEvent("weapon_fail_upgrade_shop");
            }).SetCloseButton(true, () => {
                Analytics.LogEvent("weapon_fail_upgrade_close");
            }).SetCanBackgroundClose(true));
            Analytics.LogEvent("weapon_fail_upgrade", new Dictionary<string, object>() {
                { "Coins", PlayerInfo.Get(PlayerInfo.Param.Coins)},
                { "Crystals", PlayerInfo.Get(PlayerInfo.Param.Crystals)},
                { "LastLevel", Levels.GetLastOpened() },
                { "PlayerLevel", PlayerLevels.GetLevel((long)PlayerInfo.Get(PlayerInfo.Param.Experience)).level }
            });
        }
    }

    /// <summary>
    /// Reached only through Invoke by its string name, so renaming it breaks the delayed call
    /// without a compile error.
    /// </summary>
    void GoPrev() {
        MenuController.instance.GoPrevScreen();
    }
}
