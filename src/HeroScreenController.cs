/*
 * Shows the player's current level, progress toward the next level and that level's stats, taken
 * from stored experience. Each Show logs an analytics event carrying the level. Appearing also
 * shows the shared top panel.
 */
using Dordevel;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UI;

public class HeroScreenController : IScreenController {

    public Image progressBarExp;
    public Text levelInfo;

    public Text speed;
    public Text health;
    public Text armor;
    
    public override void Show() {
        base.Show();

        long exp = (long)PlayerInfo.Get(PlayerInfo.Param.Experience);
        PlayerLevels.LevelInfo info = PlayerLevels.GetLevel(exp);
        PlayerLevels.LevelInfo nextInfo = PlayerLevels.GetNextLevel(exp);
        Analytics.LogEvent("button_hero_screen", new Dictionary<string, object>() {
            { "PlayerLevel", info.level }
        });
        
        // This is the fraction of the way between the two level thresholds. For example, exp 150
        // with thresholds 100 and 300 gives 50/200 = 0.25. The float cast keeps the division from
        // truncating.
        progressBarExp.fillAmount = (exp - info.exp)/((float)(nextInfo.exp - info.exp));
        // The shown level is one-based, so stored level 0 displays as 1.
        levelInfo.text = Localizator.s("LEVEL:") + " " + (info.level+1);

        speed.text = info.speed.ToString();
        health.text = info.health.ToString();
        armor.text = info.shield.ToString();
    }

    public override void OnAppears() {
        PanelManager.GetInstance(typeof(TopPanel)).Show();
    }

    public override void OnDissappears() {
    }

}
