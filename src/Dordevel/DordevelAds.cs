/*
 * Bridges the game to a native Android object. At Start, the component keeps itself across scene
 * loads and stores the current Unity activity, and the static calls below invoke methods by name
 * on that activity. Each call is skipped while the activity is still null. Native messages arrive
 * at the public string handlers, which decode them and raise static events. OnGUI can draw a
 * placeholder ad whose Close button raises the same AdClosed event as the native "ad_closed"
 * message, and every event starts with an empty handler so it can be raised without a null check.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Dordevel
{
    [Serializable]
    public class RenvanexButton
    {
        public Texture2D Texture;
        public String Text;
    }

    public class DordevelAds : MonoBehaviour
    {
        /// <summary>
        /// Stays null until a button message carrying both a text and an image key has been
        /// decoded, and is replaced by each later valid one.
        /// </summary>
        public static RenvanexButton SeeAlsoButton;

        private static DordevelAds instance;
        private static AndroidJavaObject DordevelSDKObject;

        static bool DummyAdShow = false;

        public static event Action AdClosed = () => { };
        public static event Action AdLeftApplication = () => { };
        public static event Action ButtonLoaded = () => { };
        public static event Action PushReceived = () => { };

        public bool isAdReady
        {
            get
            {
                if (DordevelSDKObject != null)
                {
                    // Queries the native side on every read; reads false before Start has stored
                    // the activity.
                    return DordevelSDKObject.Call<Boolean>("isAdReady");
                }

                return false;
            }
        }

        /// <summary>
        /// The static field keeps the first component that read this property, so later readers on
        /// other components get that first one back.
        /// </summary>
        public DordevelAds Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = this;
                }
                return instance;
            }
        }

        private void Start()
        {
            DontDestroyOnLoad(gameObject);
            InitRenvanexSDK();
        }

        private void InitRenvanexSDK()
        {
            // The static methods below call methods on this activity by name, so the activity
            // class must define LoadButton, RunButtonAction, ShowAd and isAdReady.
            AndroidJavaClass DordevelSDKClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            DordevelSDKObject = DordevelSDKClass.GetStatic<AndroidJavaObject>("currentActivity");
        }

        /// <summary>
        /// Only "ad_closed" is recognised; any other text is logged as an error, which is printed
        /// only when DordevelSettings.Logging is on.
        /// </summary>
        public void MessageHandler(string message)
        {
            switch (message)
            {
                case "ad_closed":
                    AdClosed();
                    break;
                default:
                    Debug.LogError("Unhandled message : " + message);
                    break;
            }
        }

        public void ButtonReceiver(String buttonData)
        {
            // Expects a JSON object such as {"text": ..., "image": ...}; anything that does not
            // decode to an object leaves data null and the button is dropped.
            var data = MiniJSON.Json.Deserialize(buttonData) as Dictionary<string, object>;
            if (data == null)
            {
                Debug.LogError("Error decode json");
                return;
            }

            RenvanexButton button = new RenvanexButton();

            object text;
            if (data.TryGetValue("text", out text))
            {
                // A text value that is not a string leaves Text null without an error.
                button.Text = text as String;
            }
            else
            {
                Debug.LogError("ButtonText Parse Error");
                return;
            }

            object image;
            if (data.TryGetValue("image", out image))
            {
                // The 1x1 size is a placeholder; LoadImage resizes the texture to the decoded
                // image, and on failure the placeholder is still assigned below.
                Texture2D tex = new Texture2D(1,1, TextureFormat.ARGB32, false);

                // Convert.FromBase64String throws on text that is not valid Base64, and on null,
                // which it receives when the image value is not a string.
                Byte[] imgBytes = Convert.FromBase64String(image as string);

                if (imgBytes != null)
                {
                    if (!tex.LoadImage(imgBytes))
                    {
                        Debug.LogError("ButtonImage Load Error");    
                    }
                }

                button.Texture = tex;
            }
            else
            {
                Debug.LogError("ButtonImage Parse Error");
                return;
            }

            // Reached only when both keys were present; either early return above leaves the
            // previous button in place and ButtonLoaded unraised.
            SeeAlsoButton = button;

            ButtonLoaded();
        }

        public void PushReceiver(System.String message)
        {
            Debug.Log("PushReceived : " + message);

            PushReceived();
        }

        public static void LoadButton()
        {
            if (DordevelSDKObject != null)
            {
                DordevelSDKObject.Call("LoadButton");
            }
        }

        public static void RunButtonAction()
        {
            if (DordevelSDKObject != null)
            {
                DordevelSDKObject.Call("RunButtonAction");
            }
        }

        public static void ShowAd()
        {
            if (DordevelSDKObject != null)
            {
                DordevelSDKObject.Call("ShowAd");
            }
        }

        public void OnGUI()
        {
            if (DummyAdShow)
            {
                // The box covers the middle 80% of the screen: on 1920x1080 it sits at (192,108)
                // with size 1536x864, and the button below at (384,648) is 1152x108.
                GUI.Box(new Rect(Screen.width / 10, Screen.height / 10, 0.8f * Screen.width, 0.8f * Screen.height), "Dordevel waz here");
                if (GUI.Button(new Rect(Screen.width / 5, 3 * Screen.height / 5, 0.6f * Screen.width, 0.1f * Screen.height), "Close"))
                {
                    DummyAdShow = false;
                    AdClosed();
                }
            }
        }
    }
}
