// Stands in for UnityEngine.Advertisements, the video ads service: ready once initialised, and every video is watched to the end.
using System;

namespace UnityEngine.Advertisements
{
    /// <summary>
    /// IsReady ignores the placement and is true once initialised, while the real service checks
    /// whether that placement's ad has loaded.
    /// </summary>
    public enum ShowResult { Finished, Skipped, Failed }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static bool isInitialized { get; private set; }

        public static void Initialize(string gameId, bool testMode)
        {
            isInitialized = true;
        }

        public static bool IsReady(string placementId = null)
        {
            return isInitialized;
        }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            if (isInitialized)
                Debug.Log("[ads] video shown: " + placementId);
            if (showOptions != null && showOptions.resultCallback != null)
                showOptions.resultCallback(isInitialized ? ShowResult.Finished : ShowResult.Failed);
        }
    }
}
