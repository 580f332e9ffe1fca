/*
 * Runs the menu's account, shop, coupon, case and ad flows end to end through the Play and Engine
 * hosts: each test loads the Menu scene, advances frames, then calls the shop, case and menu
 * components directly. Checks are made on the shown balance texts, on ObscuredPrefs keys, on
 * AndroidMessage.Last and on the ad and billing records. SignedIn sets the account variable before
 * the scene loads, and most tests start from it; the two that use Play.Start instead expect no
 * sign-in. The case tests drive the strip one Engine.Step at a time and read the winning cell with
 * a 2D raycast.
 */
using System;
using System.Linq;
using AppodealAds.Unity.Api;
using CodeStage.AntiCheat.ObscuredTypes;
using PlayFab;
using UnityEngine;
using Xunit;

public class AccountTests
{
    /// <summary>
    /// The account variable has to be set before Engine.Load, since the scene reads it while
    /// loading; two frames then pass before the Shops component is returned.
    /// </summary>
    static Shops SignedIn()
    {
        Play.Reset();
        Environment.SetEnvironmentVariable("GOOGLE_PLAY_ACCOUNT", "player@example.com");
        Engine.Load("Menu");
        Play.Frames(2);
        return Play.Find<Shops>();
    }

    /// <summary>
    /// Expression-bodied, so the lookup runs on every use and always finds the PlayFabShop of the
    /// scene loaded at that moment.
    /// </summary>
    static PlayFabShop Fab => Play.Find<PlayFabShop>();

    [Fact]
    public void GooglePlayAccountSignsInAndShowsBalancesAndItems()
    {
        SignedIn();
        Assert.True(PlayFabClientAPI.IsClientLoggedIn());
        Assert.StartsWith("ID ", PlayFabManager.Instance.PlayFabID.text);
        Assert.False(PlayFabManager.Instance.ButtonConnect.activeSelf);
        Assert.Equal("50000", Fab.m_MyCoinsSC[1].text);
        Assert.Equal("100", Fab.m_MyCoinsCR[0].text);

        // Redeems the coupon, then logs out through PlayFabServer and expects two frames with the
        // singleton's timer at 15 to log the client back in, with the coupon's Car2 still saved.
        Fab.couponsInputField.text = "WELCOME";
        Fab.EnterCoupon();
        PlayFabServer.Logout();
        Play.Find<PlayFabSingleTon>().timer = 15;
        Play.Frames(2);
        Assert.True(PlayFabClientAPI.IsClientLoggedIn());
        Assert.Equal(1, ObscuredPrefs.GetInt("Car2"));
    }

    [Fact]
    public void WithoutAnAccountNothingIsSignedInOrBought()
    {
        // Started without SignedIn, so every buy and case call below is expected to save nothing,
        // open no case and leave the purchase object hidden.
        Play.Start("Menu");
        Play.Frames(2);
        Shops shops = Play.Find<Shops>();
        Assert.False(PlayFabClientAPI.IsClientLoggedIn());
        Assert.True(PlayFabManager.Instance.ButtonConnect.activeSelf);
        shops.BuyCar();
        shops.BuyPlayFabWeapon();
        Play.Find<CaseOpen>().StartSimulate(1);
        Assert.False(ObscuredPrefs.HasKey("Car1"));
        Assert.False(Play.Find<CaseScript>().openCase);
        Assert.False(Play.Find<CaseOpen>().PurshcaeObj.activeSelf);
    }

    [Fact]
    public void ShopPurchasesChargeTheirCurrencyOnce()
    {
        Shops shops = SignedIn();
        // The first BuyCar is expected to cut SC from 50000 to 30000 and hide its button; the
        // repeat call must leave the balance at 30000.
        shops.BuyCar();
        Assert.Equal(1, ObscuredPrefs.GetInt("Car1"));
        Assert.Equal("30000", Fab.m_MyCoinsSC[0].text);
        Assert.False(shops.ButonBuyCar.activeSelf);
        Assert.False(Fab.PurchaseItemLoading.activeSelf);

        shops.BuyCar();
        Assert.Equal("30000", Fab.m_MyCoinsSC[0].text);

        // After switching forward one helicopter, BuyHeli is expected to take CR from 100 to 20;
        // the weapon skin and player are then bought at index 1.
        shops.ShopChangeHeli(1);
        shops.BuyHeli();
        Assert.Equal("20", Fab.m_MyCoinsCR[0].text);
        shops.ShopChangeWeaponSkin(1);
        shops.BuyPlayFabWeapon();
        Assert.Equal(1, ObscuredPrefs.GetInt("P250_Skin2"));
        Assert.True(shops.ButonAcceptWeapon.activeSelf);
        shops.ShopChangePlayer(1);
        shops.BuyPlayer();
        Assert.Equal(1, ObscuredPrefs.GetInt("CurrentPlayer"));

        // With the helicopter switched back, BuyHeli must save no Helicopter1 key, SC must read
        // 15000 and the loading overlay must not be left up.
        shops.ShopChangeHeli(-1);
        shops.BuyHeli();
        Assert.False(ObscuredPrefs.HasKey("Helicopter1"));
        Assert.Equal("15000", Fab.m_MyCoinsSC[0].text);
        Assert.False(Fab.PurchaseItemLoading.activeSelf);

        // The two direct purchases of 1000 SC are expected to lower the shown balance by 1000 in
        // all, 15000 to 14000, once ShowVirtualCurrency refreshes it.
        PlayFabFunction.PurchaseItem("SC", 1000, "Car1");
        PlayFabFunction.PurchaseItem("SC", 1000, "Bike1");
        Fab.ShowVirtualCurrency("SC");
        Assert.Equal("14000", Fab.m_MyCoinsSC[0].text);
    }

    [Fact]
    public void CouponsAndContainersGrantTheirContents()
    {
        SignedIn();
        // An unknown coupon must show a Failed message; WELCOME must name Car2 in its message.
        Fab.couponsInputField.text = "NOPE";
        Fab.EnterCoupon();
        Assert.Equal("Failed", AndroidMessage.Last.title);
        Fab.couponsInputField.text = "WELCOME";
        Fab.EnterCoupon();
        Assert.Equal("Car2", AndroidMessage.Last.message);

        // The container is expected to raise SC from 50000 to 55000, while Bike1 shows up in the
        // prefs only after SetItemsInventory.
        Fab.PurchaContainer("StarterPack");
        Assert.Equal("55000", Fab.m_MyCoinsSC[0].text);
        Assert.False(Fab.PurchaseItemLoading.activeSelf);
        Fab.SetItemsInventory();
        Assert.Equal(1, ObscuredPrefs.GetInt("Bike1"));
    }

    [Fact]
    public void CaseIsBoughtRolledAndTheCellUnderTheMarkerWon()
    {
        SignedIn();
        CaseOpen caseOpen = Play.Find<CaseOpen>();
        CaseScript cases = Play.Find<CaseScript>();
        // Opening case 1 is expected to charge 15000 SC (50000 to 35000), fill 70 cells and parent
        // the spawned case under CENTRBOX.
        caseOpen.StartSimulate(1);
        Assert.Equal("35000", Fab.m_MyCoinsSC[0].text);
        Assert.Equal(70, cases.itemList.Count);
        Assert.True(cases.MenuCase.activeSelf);
        Assert.Equal(caseOpen.CENTRBOX.transform, caseOpen.spawnCase.transform.parent);

        WeaponCaseItem won = RollToTheStop(cases);
        Assert.True(cases.dropPan.activeSelf);
        Assert.Contains("Open", caseOpen.objectGet.GetComponent<Animator>().Triggers);
        // The server inventory must match the won cell: 39000 SC for an SC money prize, 102 CR for
        // any other money prize, otherwise the item itself.
        PlayFabClientAPI.GetUserInventory(new PlayFab.ClientModels.GetUserInventoryRequest(), r =>
        {
            if (won.money && won.wsMoney.virtualCurrency == Money.VirtualCurrency.SC) Assert.Equal(39000, r.VirtualCurrency["SC"]);
            else if (won.money) Assert.Equal(102, r.VirtualCurrency["CR"]);
            else Assert.Contains(r.Inventory, i => i.ItemId == won.wsItem.NameItem);
        }, e => Assert.Fail(e.ErrorMessage));

        // SetActiveTops is expected to add two children to CENTRBOX; RefreshAll and one frame must
        // clear them and the strip and close the case.
        Play.Find<CaseEvent>().SetActiveTops();
        Assert.Equal(2, caseOpen.CENTRBOX.transform.childCount);
        cases.RefreshAll();
        Play.Frames();
        Assert.Equal(0, caseOpen.CENTRBOX.transform.childCount);
        Assert.Equal(0, cases.sp.transform.childCount);
        Assert.False(cases.openCase);

        // After the engine runs on by 40, a second case of the same kind must open and roll to a
        // stop again.
        Engine.Run(40f);
        caseOpen.StartSimulate(1);
        RollToTheStop(cases);
    }

    /// <summary>Steps until the strip stops and the case closes; returns the cell that was under the marker.</summary>
    static WeaponCaseItem RollToTheStop(CaseScript cases)
    {
        WeaponCaseItem under = null;
        // The raycast runs before each step, so under keeps the cell seen in the last frame before
        // MenuCase closed; the 3000-step cap makes a strip that never stops fail the assertions
        // instead of hanging.
        for (int i = 0; i < 3000 && cases.MenuCase.activeSelf; i++)
        {
            // Cast straight up from the case's position; with nothing hit the collider is null and
            // ?. yields null.
            under = Physics2D.Raycast(cases.transform.position, Vector2.up).collider?.GetComponent<WeaponCaseItem>();
            Engine.Step();
        }
        Assert.Equal(0f, cases.scrollSpeed);
        Assert.False(cases.MenuCase.activeSelf);
        return under;
    }

    [Fact]
    public void CasePricesAndTheAdCase()
    {
        SignedIn();
        CaseOpen caseOpen = Play.Find<CaseOpen>();
        // Case 3 is expected to cost 25 CR (100 to 75); after RefreshAll, case 5 must neither open
        // nor charge and must leave the purchase object hidden.
        caseOpen.StartSimulate(3);
        Assert.Equal("75", Fab.m_MyCoinsCR[0].text);
        Assert.True(Play.Find<CaseScript>().openCase);
        Play.Find<CaseScript>().RefreshAll();
        caseOpen.StartSimulate(5);
        Assert.False(Play.Find<CaseScript>().openCase);
        Assert.Equal("75", Fab.m_MyCoinsCR[0].text);
        Assert.False(caseOpen.PurshcaeObj.activeSelf);

        // Case 0 opens only once a rewarded video is loaded, and must leave SC at 50000.
        caseOpen.StartSimulate(0);
        Assert.False(Play.Find<CaseScript>().openCase);
        Appodeal.Load(Appodeal.REWARDED_VIDEO);
        caseOpen.StartSimulate(0);
        Assert.True(Play.Find<CaseScript>().openCase);
        Assert.Equal("50000", Fab.m_MyCoinsSC[0].text);
    }

    [Fact]
    public void OwnedCaseItemPaysCoinsInstead()
    {
        SignedIn();
        CaseScript cases = Play.Find<CaseScript>();
        Fab.couponsInputField.text = "WELCOME";
        Fab.EnterCoupon();
        // Car2 is already owned from the coupon, so the case item is expected to pay 3000 SC
        // instead (50000 to 53000); the unowned Bike2 is granted.
        cases.PurchaseItem("FM", 0, "Car2", "Car");
        Fab.ShowVirtualCurrency("SC");
        Assert.Equal("53000", Fab.m_MyCoinsSC[0].text);
        cases.PurchaseItem("FM", 0, "Bike2", "Bikes");
        Assert.Equal(1, ObscuredPrefs.GetInt("Bike2"));
    }

    [Fact]
    public void RewardedVideosPayAndLoadedAdsShow()
    {
        SignedIn();
        MainMenu menu = Play.Find<MainMenu>();
        // Without a loaded rewarded video the bonus pays nothing; with one it is expected to add 1
        // CR, and BonusMoneySC 3500 SC.
        menu.BonusCrystal();
        Assert.Equal("100", Fab.m_MyCoinsCR[0].text);
        Appodeal.Load(Appodeal.REWARDED_VIDEO);
        menu.BonusCrystal();
        Assert.Equal("101", Fab.m_MyCoinsCR[0].text);
        Appodeal.Load(Appodeal.REWARDED_VIDEO);
        menu.BonusMoneySC();
        Assert.Equal("53500", Fab.m_MyCoinsSC[0].text);

        // Shown is expected to stay at 2 while no interstitial or skippable video is loaded, and
        // to grow by exactly one, of either kind, once both are.
        menu.PlayReklama();
        Assert.Equal(2, Appodeal.Shown.Count);
        Appodeal.Load(Appodeal.INTERSTITIAL);
        Appodeal.Load(Appodeal.SKIPPABLE_VIDEO);
        menu.PlayReklama();
        Assert.Equal(3, Appodeal.Shown.Count);
        Assert.Contains(Appodeal.Shown[2], new[] { Appodeal.INTERSTITIAL, Appodeal.SKIPPABLE_VIDEO });
    }

    [Fact]
    public void StoreForMoneyChecksSignInBillingAndOwnership()
    {
        Play.Start("Menu");
        Play.Frames();
        ItemsPurshase store = Play.Find<ItemsPurshase>();
        // Before sign-in the store must refuse with the sign-in message; after it, with billing
        // not inited, with the inited message.
        store.BuyMoney1lvl();
        Assert.Equal("IsClient dont LoggedIn Google Play Services (PlayFab)", AndroidMessage.Last.message);

        SignedIn();
        store = Play.Find<ItemsPurshase>();
        store.BuyCrystals2lvl();
        Assert.Equal("PaymnetManagerExample not yet inited", AndroidMessage.Last.message);
        // The flag is static, so the finally block resets it to keep later tests from starting
        // with billing inited.
        GPaymnetManagerExample.isInited = true;
        try
        {
            store.BuyPackShop();
            Assert.Equal("shoppack", AndroidInAppPurchaseManager.Client.Requested.Last());
            // Consuming must fail until the product is marked purchased, and must remove it from
            // the inventory once it is.
            store.ConsumeProductMoney3lvl();
            Assert.Equal("You do not own product to consume it", AndroidMessage.Last.message);
            AndroidInAppPurchaseManager.Client.Inventory.MarkPurchased("money3lvl");
            store.ConsumeProductMoney3lvl();
            Assert.False(AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased("money3lvl"));
        }
        finally { GPaymnetManagerExample.isInited = false; }
    }
}
