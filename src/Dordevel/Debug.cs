using System;

namespace Dordevel
{
    /// <summary>
    /// Shadows UnityEngine.Debug inside Dordevel so all logging can be switched off by one setting.
    /// </summary>
    public static class Debug
    {
        public static void Log(String message)
        {
            if (DordevelSettings.Logging)
                UnityEngine.Debug.Log(message);
        }

        public static void LogError(System.Object message)
        {
            if (DordevelSettings.Logging)
                UnityEngine.Debug.LogError(message);
        }
    }

}
