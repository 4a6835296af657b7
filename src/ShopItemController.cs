/*
 * Shows one shop entry. Init fills the icons and the localized title and count, and it shows
 * either the buy button or the video button depending on the item's type. Buy and ShowVideo then
 * act only for their matching type.
 */
using UnityEngine;
using UnityEngine.UI;
using Dordevel.Purchasing;
using Dordevel;

public class ShopItemController : MonoBehaviour {

    public GameObject buttonBuy;
    public GameObject buttonVideo;

    public Image icon;
    public Image smallIcon;
    public Text title;
    public Text count;
    public Text price;

    private ShopTabController.ShopItem m_Item;
	 
    public void Init(ShopTabController.ShopItem item) {
        m_Item = item;
        icon.sprite = item.icon;
        smallIcon.sprite = item.smallIcon;
        title.text = Localizator.s(item.key);
        count.text = item.count.ToString();

        switch (item.type)
        {
            case ShopTabController.ShopItemType.InApp:
                // The price label is the localized "BUY" text, then a space, then the store price
                // string.
                price.text = Localizator.s("BUY") + " " + item.purchase.priceStr;

                buttonBuy.SetActive(true);
                buttonVideo.SetActive(false);
                break;
            case ShopTabController.ShopItemType.Video:
                buttonBuy.SetActive(false);
                buttonVideo.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// The product is requested by the purchase title, which is also this item's key.
    /// </summary>
    public void Buy()
    {
        if (m_Item.type == ShopTabController.ShopItemType.InApp)
            ADS.purchases.BuyProductID(m_Item.purchase.title);
    }

    public void ShowVideo() {
        if (m_Item.type == ShopTabController.ShopItemType.Video)
            ADS.unityAds.PlayVideoAd(m_Item.key, (s) => {
                if(m_Item.key == s) {
                    m_Item.callback();
                    PanelManager.GetInstance(typeof(TopPanel)).Show();
                }
            });
    }

}
