/*
 * Tests menu flows: choosing and buying scenes, moving between scenes through Loading, buying and
 * picking shop items and vehicles, the paid special offer, the skip-level reward ad and the rate
 * page. Helpers wire the list makers with a template row and a RectTransform parent, and Click
 * calls a row's button listeners directly. Results are read back from the user record and the game
 * data through Main.Sington(), and from MasterAudio.PlayedSounds, Application.loadedLevelName and
 * Loading.loadName after enough frames for scene changes to finish. From the asserts, the user
 * starts with 500 coins, Scene1 costs 300, Trashmaster1 costs 400 and Item1 costs 200.
 */
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using GameDataEditor;
using PromotSystem;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Scene choice, shop and garage lists, special offer, skipping a level, rating.</summary>
public class MenuTests : WorldTest
{
    /// <summary>
    /// Looked up through Main.Sington() on each access, so an assert sees the values stored by a
    /// preceding click.
    /// </summary>
    static GDEUserDataData User { get { return Main.Sington().GetUserData(); } }

    static T Data<T>(string key) where T : new()
    {
        T data;
        // The TryGetCustom result is discarded, so each test relies on the key existing in the
        // game data.
        Main.Sington().GetGameDate().TryGetCustom(key, out data);
        return data;
    }

    static RectTransform Plane()
    {
        // Rows are created under this RectTransform.
        return new GameObject("Plane", typeof(RectTransform)).GetComponent<RectTransform>();
    }

    static SceneSelect MakeSceneSelect()
    {
        var maker = new GameObject("Maker").AddComponent<LevelListMaker>();
        // The template row carries the RectTransform, Button and SceneButton components that each
        // scene row is copied with.
        maker.copyobj = new GameObject("SceneButton", typeof(RectTransform), typeof(Button), typeof(SceneButton));
        maker.plane = Plane();
        var select = new GameObject("SceneSelect").AddComponent<SceneSelect>();
        select.sceneCreator = maker;
        select.info = new GameObject("Info").AddComponent<Text>();
        return select;
    }

    /// <summary>A list whose rows show their price text on the row itself.</summary>
    static ItemListCtrl MakeItemList()
    {
        var row = new GameObject("Row", typeof(RectTransform), typeof(Button), typeof(ItemBuyButton));
        // The price label is the row's own Text, which is what Prices reads.
        row.GetComponent<ItemBuyButton>().priceText = row.AddComponent<Text>();
        var list = new GameObject("List").AddComponent<ItemListCtrl>();
        list.copyobj = row;
        list.plane = Plane();
        return list;
    }

    static string[] Prices(ItemListCtrl list)
    {
        // Labels in the order of list.list, not of the scene hierarchy.
        return list.list.ConvertAll(row => row.GetComponent<Text>().text).ToArray();
    }

    static void Click(GameObject row)
    {
        // Invoking onClick runs the listeners without any pointer event.
        row.GetComponent<Button>().onClick.Invoke();
    }

    [Fact]
    public void SceneSelect_MakesOneButtonPerScene_ShowsTheChosenInfo_AndBuysAnother()
    {
        SceneSelect select = MakeSceneSelect();
        // Two frames give the maker time to build the rows and the info text time to fill.
        Frames(2);
        List<GameObject> rows = select.sceneCreator.list;
        Assert.Equal(new[] { "Scene0", "Scene1" }, rows.ConvertAll(r => r.GetComponent<SceneButton>().data.Key));
        Assert.Equal("City streets by day.", select.info.text);

        // Buying Scene1 costs 300 (500 - 300 = 200), selects it, unlocks it and switches the info
        // text.
        Click(rows[1]);
        Assert.Equal("Scene1", User.nowScene);
        Assert.Equal(200, User.money);
        Assert.True(Data<GDESceneDataData>("Scene1").isunlcok);
        Assert.Equal("Desert roads at dusk.", select.info.text);
    }

    [Fact]
    public void SceneButton_WithoutEnoughCoins_ChangesNothing()
    {
        // 299 is one coin short of Scene1's 300.
        User.money = 299;
        SceneSelect select = MakeSceneSelect();
        Frames(2);
        Click(select.sceneCreator.list[1]);
        Assert.Equal("Scene0", User.nowScene);
        Assert.Equal(299, User.money);
        Assert.False(Data<GDESceneDataData>("Scene1").isunlcok);
        // A refused purchase is expected to play no sound.
        Assert.Empty(MasterAudio.PlayedSounds);
    }

    [Fact]
    public void SceneSelect_Next_GoesToGarageThroughLoading()
    {
        MakeSceneSelect().OnNext();
        // 25 frames cover the transition, ending in Loading with Garage queued.
        Frames(25);
        Assert.Equal("Loading", Application.loadedLevelName);
        Assert.Equal("Garage", Loading.loadName);
    }

    [Fact]
    public void SceneChange_WhileOneIsPending_IsIgnored()
    {
        SceneSelect select = MakeSceneSelect();
        select.OnBack();
        Frames(5);
        // OnNext arrives while the OnBack change to Cover is still pending, so it is expected to
        // be dropped and Cover is still expected to load.
        select.OnNext();
        Frames(50);
        Assert.Equal("Cover", Application.loadedLevelName);
    }

    [Theory]
    [InlineData("Garage", "Loading")]
    [InlineData("ingame", "Loading")]
    [InlineData("Cover", "Cover")]
    public void ShopBack_ReturnsToTheSceneLeft(string left, string expectedLevel)
    {
        // Loading Shop first makes Shop the current level. Clearing loadName keeps a value from an
        // earlier test from satisfying the assert.
        Application.LoadLevel("Shop");
        ChangeScene.lastSceneName = left;
        Loading.loadName = null;
        new GameObject("Shop").AddComponent<Shop>().Back();
        Frames(25);
        Assert.Equal(expectedLevel, Application.loadedLevelName);
        // Garage and ingame are reached through Loading with loadName set to them, while Cover
        // loads directly and leaves loadName null.
        Assert.Equal(expectedLevel == "Loading" ? left : null, Loading.loadName);
    }

    [Fact]
    public void VehicleList_RebuildsRows_BuysALockedVehicle_AndPicksVehicles()
    {
        ItemListCtrl list = MakeItemList();
        var cars = new List<GDETrashmasterData> { Data<GDETrashmasterData>("Trashmaster0"), Data<GDETrashmasterData>("Trashmaster1") };
        list.CreatList(cars, 0);
        // The repeat call must replace the rows, because only two buttons are expected under the
        // plane.
        list.CreatList(cars, 0);
        Frames(1);
        Assert.Equal(2, list.plane.GetComponentsInChildren<ItemBuyButton>().Length);
        Assert.Equal(new[] { "in use", "400" }, Prices(list));

        // Buying car 1 costs 400 (500 - 400 = 100) and makes it the current car, so the labels
        // become "owned" and "in use".
        Click(list.list[1]);
        Assert.Equal(100, User.money);
        Assert.Equal("1", User.nowcar);
        Assert.True(Data<GDETrashmasterData>("Trashmaster1").isunlcok);
        Assert.Equal(new[] { "owned", "in use" }, Prices(list));

        // Switching back to an owned car costs nothing and adds no sound, so a single Buy is
        // expected in total.
        Click(list.list[0]);
        Assert.Equal("0", User.nowcar);
        Assert.Equal(100, User.money);
        Assert.Equal(new[] { "Buy" }, MasterAudio.PlayedSounds);
    }

    [Fact]
    public void ItemBuy_WithoutEnoughCoins_ChangesNothing_UntilCoinsAreGained()
    {
        User.money = 150;
        ItemListCtrl list = MakeItemList();
        list.CreatList(new List<GDEItemData> { Data<GDEItemData>("Item1") });
        Frames(1);
        Click(list.list[0]);
        Assert.Equal(150, User.money);
        Assert.False(Data<GDEItemData>("Item1").isunlcok);
        Assert.Equal(new[] { "200" }, Prices(list));

        // Gaining 50 brings 150 to exactly the 200 price, so the next click succeeds and leaves 0.
        new GameObject("Shop").AddComponent<Shop>().gainCoins(50);
        Assert.Equal(200, User.money);
        Click(list.list[0]);
        Assert.Equal(0, User.money);
        Assert.True(Data<GDEItemData>("Item1").isunlcok);
        Assert.Equal(new[] { "owned" }, Prices(list));
        Assert.Equal(new[] { "Buy", "Buy" }, MasterAudio.PlayedSounds);
    }

    static SpecialOffer MakeOffer()
    {
        var offer = new GameObject("Offer").AddComponent<SpecialOffer>();
        // The offer is expected to add AddCoin and close interstitials only once payment is
        // reported.
        offer.key = "coins1000";
        offer.AddCoin = 1000;
        offer.removeAd = true;
        return offer;
    }

    [Fact]
    public void SpecialOffer_Unpaid_GivesNothing_AndStays()
    {
        SpecialOffer offer = MakeOffer();
        offer.ClickBuy();
        Frames(1);
        Assert.Equal(500, User.money);
        // Unity's overloaded != on a component tests whether it is still alive, so the offer must
        // not be destroyed.
        Assert.True(offer != null);
        Assert.False(SDKManager.Instance().interstitialsClosed);
    }

    [Fact]
    public void SpecialOffer_Paid_CreditsOnce_ClosesAds_AndIsRemoved()
    {
        // This switch makes the SDK report the purchase as paid.
        SDKManager.AnswerPaidForTests = true;
        SpecialOffer offer = MakeOffer();
        offer.ClickBuy();
        Frames(2);
        // 500 + 1000, credited once across two frames.
        Assert.Equal(1500, User.money);
        Assert.True(SDKManager.Instance().interstitialsClosed);
        // Unity's == null is true for a destroyed component, so the offer is expected to destroy
        // itself.
        Assert.True(offer == null);
    }

    static RewardWatchAdButton MakeSkipButton()
    {
        var go = new GameObject("SkipLevel");
        var button = go.AddComponent<RewardWatchAdButton>();
        // The skip component and the reward button share one object and are linked explicitly.
        go.AddComponent<WatchADsToSkipLevel>().watchADToSkipLevel = button;
        return button;
    }

    [Fact]
    public void SkipLevelAd_UnlocksTheNextLevel_AndReloadsThroughLoading()
    {
        Application.LoadLevel("ingame");
        RewardWatchAdButton button = MakeSkipButton();
        // The time scale is set to 0 so the assert on Time.timeScale can show that skipping
        // restores it to 1.
        TimeManager.scale = 0;
        Frames(1);
        button.OnClick();
        // The next level is unlocked and becomes current, moving from 0 to 1, before any frame
        // runs.
        Assert.True(Main.Sington().GetNowLevelData(1).isunlcok);
        Assert.Equal(1, User.nowlevel);
        Assert.Equal(1f, Time.timeScale);
        Frames(25);
        Assert.Equal("Loading", Application.loadedLevelName);
        Assert.Equal("ingame", Loading.loadName);
    }

    [Fact]
    public void SkipLevelAd_AtTheLastLevel_GoesToCover()
    {
        Application.LoadLevel("ingame");
        // Level 2 is the last level, since GetNowLevelData(3) returns null. The level stays at 2
        // and Loading is sent to Cover.
        User.nowlevel = 2;
        RewardWatchAdButton button = MakeSkipButton();
        Frames(1);
        button.OnClick();
        Frames(25);
        Assert.Equal(2, User.nowlevel);
        Assert.Equal("Loading", Application.loadedLevelName);
        Assert.Equal("Cover", Loading.loadName);
    }

    [Fact]
    public void RatePage_OpensTheBundlesMarketPage_AndTurnsThePromptOffUntilReset()
    {
        // Cleared so the assert sees only this call's URL.
        PromotPlatForm.LastOpenedUrl = null;
        var app = new GameObject("AppInfos").AddComponent<AppInfos>();
        app.ShowGameRatePage();
        Assert.Equal("market://details?id=com.example.motorbike", PromotPlatForm.LastOpenedUrl);
        // A second AppInfos reports the prompt disabled, so that state is shared rather than held
        // per instance.
        Assert.True(new GameObject("Other").AddComponent<AppInfos>().IsRatemeDisabled);
        app.ResetRateme();
        Assert.False(app.IsRatemeDisabled);
    }

    [Fact]
    public void RatePage_WithAConfiguredUrl_OpensThatUrl()
    {
        var app = new GameObject("AppInfos").AddComponent<AppInfos>();
        // A set appMarkDetailUrl replaces the default market link.
        app.appMarkDetailUrl = "https://example.com/motorbike";
        app.ShowGameRatePage();
        Assert.Equal("https://example.com/motorbike", PromotPlatForm.LastOpenedUrl);
    }
}
