/*
 * Shows one shared modal popup whose content comes from a PopupBuilder. Callers chain the
 * builder's setters, then call Show, which hands the builder to the static Popup.Show. Popup.Show
 * finds or creates the single Popup instance, fills or hides the title, text and two buttons, lays
 * out the first button and activates the popup. The builder stays in a static field, so
 * ButtonClick later reads the callbacks of the popup shown most recently. GeneratePopup sets up
 * instance before it is used, and both Awake and Show call it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Dordevel {
    public class Popup : MonoBehaviour {
        public ButtonWithIcon button1;
        public ButtonWithIcon button2;
        public GameObject panel;
        public GameObject closeButton;
        public Text title;
        public Text text;
        /// <summary>
        /// Sentinel meaning the first button's original anchored x has not been captured yet.
        /// GeneratePopup records it once, and Show reuses it to put that button back in place in
        /// the two-button layout.
        /// </summary>
        private static float origOffset = Single.MaxValue;

        /// <summary>
        /// The one popup that all static methods act on, either found in the scene or instantiated
        /// from the UI/Popup resource.
        /// </summary>
        private static Popup instance;
        /// <summary>
        /// Builder of the popup shown last. ButtonClick reads its buttons and flags, and each Show
        /// replaces it.
        /// </summary>
        private static PopupBuilder popupBuilder;

        /// <summary>
        /// Registers the scene's popup as the instance and captures the button offset before any
        /// layout change, then starts hidden.
        /// </summary>
        void Awake() {
            GeneratePopup();
            Hide();
        }

        /// <summary>
        /// A null title, text or button hides that element, so anything the builder leaves unset
        /// does not show content from the previous popup.
        /// </summary>
        public static void Show(PopupBuilder popupBuilder) {
            Popup.popupBuilder = popupBuilder;
            Popup.GeneratePopup();

            if (popupBuilder.title == null) {
                instance.title.gameObject.SetActive(false);
            }
            else {
                instance.title.gameObject.SetActive(true);
                instance.title.text = popupBuilder.title;
            }
            if (popupBuilder.text == null) {
                instance.text.gameObject.SetActive(false);
            }
            else {
                instance.text.gameObject.SetActive(true);
                instance.text.text = popupBuilder.text;
            }
            if (popupBuilder.button1 == null) {
                instance.button1.gameObject.SetActive(false);
            }
            else {
                instance.button1.gameObject.SetActive(true);
                instance.button1.SetText(popupBuilder.button1.label,popupBuilder.button1.valueColor, popupBuilder.button1.icon,
                popupBuilder.button1.value);
            }
            // With one button, button1 is centred with pivot x 0.5 at anchored x 0. With two, its
            // pivot x becomes 1 and it goes back to origOffset, so its right edge sits at the
            // captured x.
            if (popupBuilder.button2 == null) {
                instance.button2.gameObject.SetActive(false);
                instance.closeButton.gameObject.SetActive(true);
                instance.button1.GetComponent<RectTransform>().pivot = new Vector2(0.5f, instance.button1.GetComponent<RectTransform>().pivot.y);
                instance.button1.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, instance.button1.GetComponent<RectTransform>().anchoredPosition.y);

            }
            else {
                instance.button2.gameObject.SetActive(true);
                instance.button2.SetText(popupBuilder.button2.label,popupBuilder.button2.valueColor,popupBuilder.button2.icon,
                    popupBuilder.button2.value);
                instance.button1.GetComponent<RectTransform>().pivot = new Vector2(1, instance.button1.GetComponent<RectTransform>().pivot.y);
                instance.button1.GetComponent<RectTransform>().anchoredPosition = new Vector2(origOffset, instance.button1.GetComponent<RectTransform>().anchoredPosition.y);

            }
            // Runs after the button layout, so closeButtonEnabled decides in both branches.
            instance.closeButton.gameObject.SetActive(popupBuilder.closeButtonEnabled);

            instance.gameObject.SetActive(true);
        }

        /// <summary>
        /// Reports whether the popup object itself is active, and returns false when no instance
        /// exists yet.
        /// </summary>
        public static bool IsVisible() {
            if (instance != null && instance.gameObject.activeSelf) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Prefers a Popup already in the scene and instantiates the prefab only when none is
        /// found. Once instance is set, later calls skip the lookup.
        /// </summary>
        public static void GeneratePopup() {
            if (instance == null) {
                instance = FindObjectOfType<Popup>();
                if (instance == null) {
                    GameObject popup = Instantiate(Resources.Load("UI/Popup") as GameObject);
                    instance = popup.GetComponent<Popup>();
                }
            }
            // Captures the first button's x while the sentinel is still in place. After that the
            // sentinel no longer matches, so the value is kept.
            if (origOffset == float.MaxValue) {
                origOffset = instance.button1.GetComponent<RectTransform>().anchoredPosition.x;
            }
        }

        /// <summary>
        /// Ids 1 and 2 are the two buttons, 3 is the background and any other id is the close
        /// button. The click sound plays for every id, even when the click is then ignored.
        /// </summary>
        public void ButtonClick(int id) {
            Dordevel.SoundManager.Play("click");
            switch (id) {
                case 1:
                    // A button closes the popup even without a callback; hiding comes first, so a
                    // callback may open a new popup.
                    if(popupBuilder.button1 != null) {
                        Hide();
                        if (popupBuilder.button1.callback != null) popupBuilder.button1.callback();
                    }
                    break;
                case 2:
                    if (popupBuilder.button2 != null) {
                        Hide();
                        if (popupBuilder.button2.callback != null) popupBuilder.button2.callback();
                    }
                    break;
                // A background click closes the popup only when the close button is enabled and
                // background closing is allowed. A fresh builder has the close button disabled and
                // background closing allowed.
                case 3:
                    if (popupBuilder.closeButtonEnabled && popupBuilder.canBackgroundClose) {
                        Hide();
                        if (popupBuilder.buttonClose != null && popupBuilder.buttonClose.callback != null) {
                            popupBuilder.buttonClose.callback();
                        }
                    }
                    break;
                // Any id other than 1 to 3 acts as the close button and runs the close callback
                // given to SetCloseButton.
                default:
                    if (popupBuilder.closeButtonEnabled) {
                        Hide();
                        if (popupBuilder.buttonClose != null && popupBuilder.buttonClose.callback != null) {
                            popupBuilder.buttonClose.callback();
                        }
                    }
                    
                    break;
            }
        }


        /// <summary>
        /// Does nothing when no instance exists yet.
        /// </summary>
        public static void Hide() {
            if (instance != null) {
                instance.gameObject.SetActive(false);
            }
        }

    }


    /// <summary>
    /// Fluent settings for one popup. Each setter returns the same builder, so calls chain, as in
    /// PopupBuilder.Create().SetTitle(...).SetFirstButton(...).Show().
    /// </summary>
    public class PopupBuilder {
        public string text { get; private set; }
        public string title { get; private set; }
        public ButtonInfo button1 { get; private set; }
        public ButtonInfo button2 { get; private set; }
        public ButtonInfo buttonClose { get; private set; }
        public bool closeButtonEnabled { get; private set; }
        public bool canBackgroundClose { get; private set; }

        /// <summary>
        /// Value color that each new button starts with; the ValueColor setters override it.
        /// </summary>
        private Color defaultValueColor = Color.white;

        /// <summary>
        /// Private, so instances come only from Create. A fresh builder has no content, no close
        /// button and background closing allowed.
        /// </summary>
        private PopupBuilder() {
            this.text = null;
            this.title = null;
            this.button1 = null;
            this.button2 = null;
            this.closeButtonEnabled = false;
            this.canBackgroundClose = true;
            
        }

        public static PopupBuilder Create() {
            return new PopupBuilder();
        }

        public PopupBuilder SetText(string text) {
            this.text = text;
            return this;
        }

        public PopupBuilder SetTitle(string title) {
            this.title = title;
            return this;
        }

        public PopupBuilder SetFirstButton(string label, Action callback = null, Sprite icon = null, string value = null) {
            button1 = new ButtonInfo();
            this.button1.label = label;
            this.button1.callback = callback;
            this.button1.icon = icon;
            this.button1.value = value;
            this.button1.valueColor = defaultValueColor;
            return this;
        }

        /// <summary>
        /// Must follow SetFirstButton, because only that call creates button1.
        /// </summary>
        public PopupBuilder SetFirstButtonValueColor(Color cl) {
            this.button1.valueColor = cl;
            return this;
        }

        /// <summary>
        /// Adding a second button switches Popup.Show to the two-button layout.
        /// </summary>
        public PopupBuilder SetSecondButton(string label, Action callback = null, Sprite icon = null, string value = null) {
            button2 = new ButtonInfo();
            this.button2.label = label;
            this.button2.callback = callback;
            this.button2.icon = icon;
            this.button2.value = value;
            this.button2.valueColor = defaultValueColor;
            return this;
        }

        /// <summary>
        /// Must follow SetSecondButton, because only that call creates button2.
        /// </summary>
        public PopupBuilder SetSecondButtonValueColor(Color cl) {
            this.button2.valueColor = cl;
            return this;
        }
        /// <summary>
        /// Always creates buttonClose, so the callback is stored even when disabled. With isEnabled
        /// false, the close button is hidden and neither it nor the background closes the popup.
        /// </summary>
        public PopupBuilder SetCloseButton(bool isEnabled = true, Action callback = null) {
            closeButtonEnabled = isEnabled;
            buttonClose = new ButtonInfo();
            buttonClose.callback = callback;
            return this;
        }

        /// <summary>
        /// Only takes effect when the close button is enabled, because ButtonClick checks both
        /// flags for id 3.
        /// </summary>
        public PopupBuilder SetCanBackgroundClose(bool canClose = true) {
            canBackgroundClose = canClose;
            return this;
        }

        public void Show() {
            Popup.Show(this);
        }

        /// <summary>
        /// Data for one button: label, color, icon and value go to ButtonWithIcon.SetText, and
        /// callback runs after the popup hides.
        /// </summary>
        public class ButtonInfo {
            public string label;
            public string value;
            public Sprite icon;
            public Action callback;
            public Color valueColor;
        }
    } 

}
