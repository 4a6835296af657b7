using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Starts the game as the example does (a fresh start: engine, PlayerPrefs and the scripts'
/// statics cleared), records what it logs, and runs typed commands.
/// </summary>
public abstract class Play : IDisposable
{
    protected readonly List<string> log = new List<string>();
    protected readonly List<string> errors = new List<string>();

    protected Play()
    {
        Application.logMessageReceived += OnLog;
        Application.platform = RuntimePlatform.Android;
        MenuController.SetDefaultScreen(0);
        typeof(MenuController).GetField("adCnt", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
        UnityEngine.Purchasing.UnityPurchasing.approvePurchases = false;
        Host.Start();
    }

    void OnLog(string message, string stack, LogType type)
    {
        log.Add(message);
        if (type == LogType.Error) errors.Add(message);
    }

    public virtual void Dispose()
    {
        Application.logMessageReceived -= OnLog;
    }

    /// <summary>Runs commands, one a line, as typed into the example.</summary>
    protected void Do(string commands)
    {
        foreach (string line in commands.Split('\n')) Host.Execute(line, s => log.Add(s));
    }

    protected static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

    protected static float Get(PlayerInfo.Param p) { return PlayerInfo.Get(p, false); }

    protected static string Text(string objectName) { return Host.Find(objectName).GetComponent<UnityEngine.UI.Text>().text; }

    protected static bool Active(string objectName)
    {
        GameObject go = GameObject.Find(objectName) ?? GameObject.Find(objectName + "(Clone)");
        return go != null;
    }

    protected int Count(string logLine) { return log.FindAll(l => l == logLine).Count; }
}
