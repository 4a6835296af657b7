using System.Collections.Generic;
using UnityEngine;
using Dordevel;

/// <summary>
/// An offline level: won when the scene's EnemySpawner has no waves left and no bot is alive (the
/// tutorial has no spawner and calls Victory itself), lost when the local player dies.
/// </summary>
public class OfflineGameController : GameController {
    private EnemySpawner m_Spawner;
    private bool m_Over;
    private bool m_WasClear;

    protected override void StartMatch() {
        base.StartMatch();
        m_Spawner = FindObjectOfType<EnemySpawner>();
        if (m_Spawner != null) InvokeRepeating("CheckVictory", 1f, 1f);
    }

    private void CheckVictory() {
        // The field must be clear on two checks in a row: the spawner's last wave may come a
        // moment after HasWaves has turned false.
        bool clear = !m_Spawner.HasWaves() && GetBots().Count == 0;
        if (clear && m_WasClear) Victory();
        m_WasClear = clear;
    }

    public void Victory() {
        if (m_Over) return;
        Levels.SetCompleted(MatchInfo.instance.levelId);
        Analytics.LogEvent("level_victory", Results());
        End("VICTORY", "victory_text");
    }

    public void Defeat() {
        if (m_Over) return;
        Analytics.LogEvent("level_defeat", Results());
        End("DEFEAT", "defeat_text");
    }

    private Dictionary<string, object> Results() {
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("Level", MatchInfo.instance.levelId);
        parameters.Add("KillEnemies", me != null ? me.kills : 0);
        return parameters;
    }

    private void End(string title, string text) {
        m_Over = true;
        CancelInvoke("CheckVictory");
        Popup.Show(PopupBuilder.Create().SetTitle(Localizator.s(title)).SetText(Localizator.s(text))
            .SetFirstButton(Localizator.s("TO MENU"), LeaveGame).SetCanBackgroundClose(false));
    }
}
