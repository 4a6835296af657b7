/*
 * Builds one named, scene-surviving object carrying AdMob, Unity Ads, purchasing and DordevelAds
 * components and publishes them through static fields. Awake finds the object by name first, so
 * later instances add nothing.
 */
using UnityEngine;
using Dordevel;
using GoogleMobileAds.Api;
using Dordevel.Advertisement;
using Dordevel.Purchasing;

public class ADS : MonoBehaviour {
    private const string ADS_OBJECT_NAME = "ADS_OBJECT";

    public static AdmobAdvertisments admob;
    public static UnityAdvertisments unityAds;
    public static Purchaser purchases;
    public static DordevelAds renvanexAds;

    // Use this for initialization
    void Awake () {
        GameObject adsObject = GameObject.Find(ADS_OBJECT_NAME);
        // Only the first Awake creates components; later ones leave the static fields as they were
        // already set.
        if (adsObject == null) {
            adsObject = new GameObject();
            adsObject.name = ADS_OBJECT_NAME;
            admob = adsObject.AddComponent<AdmobAdvertisments>();
            admob.Init(true, false);
            
            unityAds = adsObject.AddComponent<UnityAdvertisments>();
            unityAds.GameId = "YOUR_UNITY_ADS_GAME_ID";
            unityAds.SetEnabledAd(true);

            purchases = adsObject.AddComponent<Purchaser>();
            renvanexAds = adsObject.AddComponent<DordevelAds>();
            DontDestroyOnLoad(adsObject);
        }
    }

}
