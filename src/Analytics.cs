using System.Collections.Generic;

/// <summary>
/// The game's analytics calls, handed on to the analytics service.
/// </summary>
public static class Analytics
{
    public static void LogEvent(string name, Dictionary<string, object> parameters = null)
    {
        UnityEngine.Analytics.Analytics.CustomEvent(name, parameters);
    }

    public static void Transaction(string productId, decimal price, string currency, string receipt)
    {
        UnityEngine.Analytics.Analytics.Transaction(productId, price, currency, receipt, null);
    }
}
