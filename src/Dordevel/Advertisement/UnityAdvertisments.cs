using System;
using UnityEngine;

namespace Dordevel.Advertisement
{
    // Inside the namespace, so that Advertisement names the ads service rather than this namespace.
    using UnityEngine.Advertisements;

    /// <summary>
    /// Rewarded videos: the callback gets the key back only when the video was watched to the end.
    /// </summary>
    public class UnityAdvertisments : MonoBehaviour
    {
        private const string REWARDED_PLACEMENT = "rewardedVideo";

        public string GameId;

        private bool m_Enabled;

        public void SetEnabledAd(bool enabled)
        {
            m_Enabled = enabled;
            if (enabled && !Advertisement.isInitialized)
                Advertisement.Initialize(GameId, false);
        }

        public void PlayVideoAd(string key, Action<string> callback)
        {
            if (!m_Enabled || !Advertisement.IsReady(REWARDED_PLACEMENT))
            {
                Debug.Log("Rewarded video is not ready");
                return;
            }

            Advertisement.Show(REWARDED_PLACEMENT, new ShowOptions
            {
                resultCallback = result =>
                {
                    if (result == ShowResult.Finished && callback != null)
                        callback(key);
                }
            });
        }
    }
}
