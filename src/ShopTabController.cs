/*
 * Builds one shop tab's horizontally scrolling row. ShopItem describes an entry either from a
 * store purchase (InApp) or from a key with a reward callback (Video). Init clears the row's
 * content, widens it to fit every entry, and places one UI/ShopItem prefab per entry from left to
 * right.
 */
using UnityEngine;
using UnityEngine.UI;
using Dordevel;
using Dordevel.Purchasing;

public class ShopTabController : MonoBehaviour {

    public enum ShopItemType {
        InApp,
        Video
    }

    public class ShopItem
    {
        public ShopItemType type;
        public Purchases.Purchase purchase;
        public string key;
        public Sprite icon;
        public Sprite smallIcon;
        public int count;
        public System.Action callback;

        /// <summary>
        /// The key is copied from the purchase title; the callback stays null for store items.
        /// </summary>
        public ShopItem(Purchases.Purchase purchase, Sprite icon, Sprite smallIcon) {
            type = ShopItemType.InApp;

            this.purchase = purchase;
            key = purchase.title;
            this.icon = icon;
            this.count = purchase.count;
            this.smallIcon = smallIcon;
        }

        /// <summary>
        /// Purchase stays null for video entries, so only their key, count and callback are used.
        /// </summary>
        public ShopItem(string key, int count, System.Action callback, Sprite icon, Sprite smallIcon) {
            type = ShopItemType.Video;

            this.key = key;
            this.icon = icon;
            this.count = count;
            this.smallIcon = smallIcon;
            this.callback = callback;
        }
    }

    private ScrollRect m_ScrollRect;

    // Use this for initialization
    public void Init (ShopItem[] list) {
        m_ScrollRect = GetComponentInChildren<ScrollRect>();

        // Destroy takes effect at the end of the frame, so old cards still exist while the new
        // ones are added; the new cards are positioned explicitly, so this does not shift them.
        foreach (Transform child in m_ScrollRect.content.transform) {
            Destroy(child.gameObject);
        }
        
        float itemWidth = 290;
        float itemPartWidth = 250;

        // Each entry takes a 290-unit slot, so three entries make the content 870 wide.
        m_ScrollRect.content.sizeDelta = new Vector2(itemWidth * list.Length, m_ScrollRect.content.sizeDelta.y);
        
        int cnt = 0;

        foreach (ShopItem p in list) {
            GameObject item = Instantiate(Resources.Load("UI/ShopItem")) as GameObject;

            item.transform.SetParent(m_ScrollRect.content.transform);

            item.GetComponent<RectTransform>().localScale = Vector3.one;
            
            item.GetComponent<RectTransform>().pivot = Vector2.zero;
            item.GetComponent<RectTransform>().anchorMin = Vector2.zero; 
            // Cards are anchored to the left edge and stretched vertically, with positions
            // measured from the bottom-left pivot.
            item.GetComponent<RectTransform>().anchorMax = new Vector2(0, 1);
            // A 250-wide card is centered in its 290 slot with 20 on each side: the third card
            // (cnt 2) starts at 2*290+20 = 600.
            item.GetComponent<RectTransform>().anchoredPosition = new Vector2(cnt * itemWidth + (itemWidth - itemPartWidth) / 2, 0);
            item.GetComponent<RectTransform>().sizeDelta = new Vector2(itemPartWidth, m_ScrollRect.content.sizeDelta.y);
                

            item.GetComponent<ShopItemController>().Init(p);

            cnt++;
        }

    }
}
