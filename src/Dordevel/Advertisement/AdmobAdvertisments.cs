/*
 * Keeps one interstitial ad loaded and shows it on request after a delay. Init stores the test
 * flag and, when enabled, calls Load. Load replaces any earlier ad, hooks a close handler that
 * calls Load again, and requests an ad. Show only schedules ShowLoaded, which shows a ready ad or
 * otherwise reloads.
 */
using GoogleMobileAds.Api;
using UnityEngine;

namespace Dordevel.Advertisement
{
    /// <summary>
    /// Interstitial ads: one is kept loaded, shown on request, and the next one is loaded when it closes.
    /// </summary>
    public class AdmobAdvertisments : MonoBehaviour
    {
        private const string AD_UNIT_ID = "YOUR_INTERSTITIAL_AD_UNIT_ID";
        private const string TEST_DEVICE_ID = "YOUR_TEST_DEVICE_ID";

        private bool m_TestMode;
        private InterstitialAd m_Interstitial;

        /// <summary>Disabled, nothing is loaded and Show does nothing.</summary>
        public void Init(bool enabled, bool testMode)
        {
            m_TestMode = testMode;
            if (enabled)
                Load();
        }

        public void Show(float delay)
        {
            // Invoke finds ShowLoaded by name, so renaming that method breaks delayed shows.
            if (m_Interstitial != null)
                Invoke("ShowLoaded", delay);
        }

        private void ShowLoaded()
        {
            // A request that finds the ad still loading is dropped; a fresh load starts instead.
            if (m_Interstitial.IsLoaded())
                m_Interstitial.Show();
            else
                Load();
        }

        private void Load()
        {
            // The previous ad is destroyed before it is replaced.
            if (m_Interstitial != null)
                m_Interstitial.Destroy();

            m_Interstitial = new InterstitialAd(AD_UNIT_ID);
            m_Interstitial.OnAdClosed += (sender, args) => Load();
            m_Interstitial.OnAdFailedToLoad += (sender, args) => Debug.LogError("Interstitial failed to load: " + args.Message);

            AdRequest.Builder builder = new AdRequest.Builder();
            if (m_TestMode)
                builder = builder.AddTestDevice(TEST_DEVICE_ID);
            m_Interstitial.LoadAd(builder.Build());
        }

        private void OnDestroy()
        {
            if (m_Interstitial != null)
                m_Interstitial.Destroy();
        }
    }
}
