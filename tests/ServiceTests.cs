/*
 * Runs the game through scripted taps and waits from the Play base, then checks stored values,
 * on-screen labels, the log and the error list. The shop test walks through tabs, rewarded videos
 * and store purchases. The bridge test sends device messages to ADS_OBJECT and counts how often
 * its events fire. The purchase test calls the service directly, and the sound test checks volumes
 * and looping after screen changes.
 */
using System;
using System.Linq;
using Dordevel;
using UnityEngine;
using Xunit;

/// <summary>The shop, the Android bridge, the purchase service and the sound manager.</summary>
public class ServiceTests : Play
{
    /// <summary>
    /// Reads each shop card's count label, in the order FindObjectsOfType returns the cards, so a
    /// whole tab can be compared as one array.
    /// </summary>
    static string[] Cards()
    {
        return UnityEngine.Object.FindObjectsOfType<ShopItemController>().Select(c => c.count.text).ToArray();
    }

    [Fact]
    public void ShopTabsPayVideosAndGrantApprovedPacks()
    {
        Do("tap Menu GoToScreen 1\ntap WorldScreen ShowShop");
        Assert.Equal(new[] { "150", "500", "2500", "10000" }, Cards());
        Do("tap ShopDialog TabClick 1\nwait 0.1");
        Assert.Equal(new[] { "5", "50", "250", "750", "2500" }, Cards());
        Assert.True(Active("VideoButton"));
        Do("tap ShopItem ShowVideo");
        Assert.Equal(35, Get(PlayerInfo.Param.Energy));
        Assert.Equal("35", Text("Energy"));

        Do("tap ShopDialog TabClick 2");
        Assert.Equal(new[] { "50", "100", "500", "2500", "10000" }, Cards());
        Do("tap ShopItem ShowVideo");
        Assert.Equal("200", Text("Coins"));
        // While purchases are not approved, buying the second card leaves coins at 200. Once the
        // static flag is set, the same buy adds that card's 100, giving 300.
        Do("tap ShopItem:1 Buy");
        Assert.Equal(200, Get(PlayerInfo.Param.Coins));
        UnityEngine.Purchasing.UnityPurchasing.approvePurchases = true;
        Do("tap ShopItem:1 Buy");
        Assert.Equal(300, Get(PlayerInfo.Param.Coins));
        Assert.Equal("300", Text("Coins"));
        Assert.Empty(errors);
    }

    [Fact]
    public void AndroidBridgeTakesTheDevicesMessages()
    {
        int loaded = 0, pushed = 0, closed = 0;
        // The counters record how often each static event fires. The finally block detaches these
        // same handlers so that later tests do not increment them.
        Action onLoaded = () => loaded++, onPush = () => pushed++, onClosed = () => closed++;
        DordevelAds.ButtonLoaded += onLoaded;
        DordevelAds.PushReceived += onPush;
        DordevelAds.AdClosed += onClosed;
        try
        {
            byte[] png = new byte[24];
            new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 0x0D, 0x0A, 0x1A, 0x0A, 0, 0, 0, 13, (byte)'I', (byte)'H', (byte)'D', (byte)'R', 0, 0, 0, 2, 0, 0, 0, 3 }.CopyTo(png, 0);
            // The image field carries a 24-byte header as base64, and the next lines check the
            // height of the texture built from it.
            Do("tap ADS_OBJECT ButtonReceiver {\"text\":\"Play_more\",\"image\":\"" + Convert.ToBase64String(png) + "\"}");
            Assert.Equal(1, loaded);
            Assert.Equal("Play_more", DordevelAds.SeeAlsoButton.Text);
            Assert.Equal(3, DordevelAds.SeeAlsoButton.Texture.height);
            Assert.Empty(errors);

            // Truncated JSON must leave the loaded count and the button text unchanged and add
            // exactly one decode error.
            Do("tap ADS_OBJECT ButtonReceiver {\"text\":");
            Assert.Equal(1, loaded);
            Assert.Equal("Play_more", DordevelAds.SeeAlsoButton.Text);
            Assert.Equal(new[] { "Error decode json" }, errors);

            // Of these messages, only ad_closed raises AdClosed, and ad_opened ends up as the last
            // unhandled-message error.
            Do("tap ADS_OBJECT PushReceiver hello\ntap ADS_OBJECT MessageHandler ad_closed\ntap ADS_OBJECT MessageHandler ad_opened");
            Assert.Equal(1, pushed);
            Assert.Contains("PushReceived : hello", log);
            Assert.Equal(1, closed);
            Assert.Equal("Unhandled message : ad_opened", errors.Last());
        }
        finally
        {
            DordevelAds.ButtonLoaded -= onLoaded;
            DordevelAds.PushReceived -= onPush;
            DordevelAds.AdClosed -= onClosed;
        }
    }

    [Fact]
    public void PurchaseServiceBuysRestoresAndRefusesUnknownIds()
    {
        // Without approval the buy fails, so crystals stay at 5 and a PurchaseFail analytics line
        // is logged.
        ADS.purchases.BuyProductID("crystal_pack_150");
        Assert.Equal(5, Get(PlayerInfo.Param.Crystals));
        Assert.Contains(log, l => l.StartsWith("[analytics] PurchaseFail Item=crystal_pack_150 "));

        UnityEngine.Purchasing.UnityPurchasing.approvePurchases = true;
        // With approval the pack adds 150, so 5 becomes 155.
        ADS.purchases.BuyProductID("crystal_pack_150");
        Assert.Equal(155, Get(PlayerInfo.Param.Crystals));
        Assert.Contains("[analytics] transaction crystal_pack_150 0 ", log);
        Assert.Contains(log, l => l.StartsWith("[analytics] Purchase Item=crystal_pack_150 "));

        // Records the log length so that only lines written for the unknown id are searched for
        // analytics.
        int lines = log.Count;
        ADS.purchases.BuyProductID("crystal_pack_7");
        Assert.Equal(155, Get(PlayerInfo.Param.Crystals));
        Assert.DoesNotContain(log.Skip(lines), l => l.StartsWith("[analytics]"));

        ADS.purchases.RestorePurchases();
        Assert.StartsWith("RestorePurchases FAIL. Not supported", log.Last());
        // Restore is refused on the default platform, and switching to iPhone reaches the
        // continuing path, which logs False.
        Application.platform = RuntimePlatform.IPhonePlayer;
        ADS.purchases.RestorePurchases();
        Assert.StartsWith("RestorePurchases continuing: False", log.Last());
    }

    [Fact]
    public void SoundLevelsApplyMusicLoopsAndIsNotRestarted()
    {
        // Levels set before the screen changes must still apply to the shop music and click
        // sources found afterward.
        SoundManager.SetMusicLevel(0.2f);
        SoundManager.SetSoundLevel(0.7f);
        Do("tap StartScreen StartButton\nwait 1\ntap GameController LeaveGame\nwait 1\ntap Menu GoToScreen 3");
        AudioSource[] sources = GameObject.Find("SoundManager").GetComponents<AudioSource>();
        AudioSource shop = sources.Single(s => s.clip.name == "shop"), click = sources.Single(s => s.clip.name == "click");
        Assert.True(shop.loop && shop.isPlaying);
        Assert.Equal(0.2f, shop.volume);
        Assert.Equal(0.7f, click.volume);
        // The shop loop is logged only once, so returning to the screen does not restart it, while
        // the taps log more than two clicks.
        Assert.Equal(1, Count("[sound] shop (loop)"));
        Assert.True(Count("[sound] click") > 2);
    }
}
