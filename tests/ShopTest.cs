/*
 * Exercises the shop end to end: each test boots a fresh game through TestGame, clicks dialog
 * paths and checks the text dump that Run and Show return. Gem prices are checked against the
 * user's counters on the singleton. Cash buys go through StandardPurchasingModule: its purchases
 * list records the requested product ids, and payNextPurchase makes the next request come back
 * paid. Without that flag a cash buy is left unpaid and grants nothing. Every test calls
 * TestGame.Start directly or through a helper, so statics and save data never carry over between
 * tests.
 */
using System.Linq;
using IgaworksUnityAOS;
using UnityEngine.Purchasing;
using Xunit;

public class ShopTest
{
	/// <summary>
	/// Reads the singleton on every access instead of keeping it, so after TestGame.Start resets
	/// the statics it returns the new game's user.
	/// </summary>
	static _2048User User { get { return CSingleton<_2048User>.Instance; } }
	static bool Ended(eEVENT_TYPE type) { return CSingleton<_2048EventManager>.Instance.IsEndEvent(type); }

	/// <summary>Boots to the world map and opens the shop there.</summary>
	static TestGame OpenShop()
	{
		TestGame game = TestGame.Start();
		// The 7-second wait lets the boot reach the world map before its shop button is clicked.
		game.Run("wait 7", "click WorldMapDlg(Clone)/BtnShop");
		return game;
	}

	[Fact]
	public void ShopListsCashAndGemItemsForThePlayersLevelWithBanners()
	{
		TestGame game = OpenShop();
		string cash = game.Show();
		Assert.Contains("Grid/_2048ShopSubList(Clone)/LbTitle = Level-up Pack", cash);
		// A "#6" suffix picks the sixth sibling of that name in the dump, while the bare name
		// picks the first.
		Assert.Contains("Grid/_2048ShopSubList(Clone)#6/LbInfo = x500 + 50", cash);
		Assert.Contains("BtnBuy/LbCost = 0.99$", cash);
		Assert.Contains("PromotionGrid/_2048ShopSubPromotionList(Clone)#2/LbName = Starter Pack", cash);
		// The cash tab opens first and leaves out the gold rows that are priced in gems.
		Assert.DoesNotContain("5,000 Gold", cash);
		string gem = game.Run("click _2048ShopDlg(Clone)/Tabs/BtnGem", "show");
		Assert.Contains("LbTitle = 5,000 Gold", gem);
		Assert.Contains("BtnBuy/LbCost = 30Gem", gem);
		Assert.DoesNotContain("30,000 Gold", gem); // opens at level 3
		Assert.DoesNotContain("100 Gems", gem);
		// After the switch, the cash tab is listed as a clickable button, so the player can switch
		// back.
		Assert.Contains("Tabs/BtnCash (button)", gem);
		Assert.Empty(game.Errors);
	}

	[Fact]
	public void GemButtonOnTheBoardOpensTheGemItemsWhoseBuyAsksNothingWithTooFewGemsElseGrantsTheItemsAndTakesTheGems()
	{
		string briefing;
		// Starts on the mission board, so the path under test is the board's gem button rather
		// than the map's shop button.
		TestGame game = StageTest.StartStage(out briefing);
		long gold = User.m_money.Get();
		string shown = game.Run("click PlayBaseDlg(Clone)/BtnGem", "show");
		Assert.Contains("_2048ShopSubList(Clone)/LbTitle = 5,000 Gold", shown);
		Assert.DoesNotContain("_2048ShopSubList(Clone)/LbTitle = 100 Gems", shown);
		// A fresh user has too few gems for the 50-gem item, so Buy opens no confirmation at all.
		Assert.DoesNotContain("MessageBoxDlg", game.Run("click _2048ShopSubList(Clone)/BtnBuy", "show"));
		// Worked numbers: 0 + 60 = 60 gems is enough; after the buy 60 − 50 = 10 remain, as
		// checked below.
		User.m_gem.Add(60);
		string ask = game.Run("click _2048ShopSubList(Clone)/BtnBuy", "show");
		Assert.Contains("MessageBoxDlg(Clone)/LbNotify = Buy 5,000 Gold for 50 gems?", ask);
		// Gold stays unchanged while the confirmation is open; it is granted only on Yes.
		Assert.Equal(gold, User.m_money.Get());
		string result = game.Run("click MessageBoxDlg(Clone)/ModeYesNo/BtnYes", "show");
		Assert.Equal(gold + 5000, User.m_money.Get());
		Assert.Equal(10, User.m_gem.Get());
		Assert.Contains("CashItemResultDlg(Clone)/LbBaseNoti = Purchase complete!", result);
		Assert.Contains("CashItemResultDlg(Clone)/Reward/Item1/LbValue = x5,000", result);
		Assert.Contains("GEM_BUY", UnityEngine.Analytics.Analytics.events);
		Assert.Empty(game.Errors);
	}

	[Fact]
	public void CashBuysAreAnsweredUnpaidAndGrantNothing()
	{
		TestGame game = OpenShop();
		// Counts taken before the clicks let Skip look only at entries made by this test.
		int purchases = StandardPurchasingModule.purchases.Count, calls = IgaworksUnityPluginAOS.calls.Count;
		// The row's Buy and the Buy inside its detail dialog each request levelup_pack. Neither
		// request is paid, so no result dialog opens, the event stays open, the buy mark is not
		// saved and the plugin gets no purchase call.
		string shown = game.Run("click _2048ShopSubList(Clone)/BtnBuy", "click _2048ShopSubList(Clone)/BtnDetail",
			"click LevelPackDlg(Clone)/BtnBuy", "show");
		Assert.Equal(new[] { "levelup_pack", "levelup_pack" }, StandardPurchasingModule.purchases.Skip(purchases));
		Assert.DoesNotContain("CashItemResultDlg", shown);
		Assert.Contains("LevelPackDlg(Clone)/BtnBuy (button)", shown);
		Assert.False(Ended(eEVENT_TYPE.LEVELUP_PACKAGE));
		Assert.False(_2048EventManager.m_shopBuySave.IsSave(4));
		Assert.DoesNotContain(IgaworksUnityPluginAOS.calls.Skip(calls), c => c.StartsWith("purchase"));
		Assert.Empty(game.Errors);
	}

	[Fact]
	public void PaidLevelUpPackLetsEachReachedLevelBeClaimedOnce()
	{
		string briefing;
		TestGame game = StageTest.StartStage(out briefing);
		// BtnComment on the level-up row opens LevelPackDlg. Before the pack is bought it has no
		// claim buttons.
		string before = game.Run("click PlayBaseDlg(Clone)/BtnShop", "click _2048ShopSubList(Clone)/BtnComment", "show");
		Assert.Contains("LevelPackDlg(Clone)/BtnBuy/LbCost = 4.99$", before);
		Assert.DoesNotContain("BtnGet", before);
		StandardPurchasingModule.payNextPurchase = true;
		string bought = game.Run("click LevelPackDlg(Clone)/BtnClose", "click _2048ShopSubList(Clone)/BtnBuy", "show");
		// A paid buy ends the LEVELUP_PACKAGE event, takes the pack's row out of the shop list and
		// reports the purchase to the plugin.
		Assert.True(Ended(eEVENT_TYPE.LEVELUP_PACKAGE));
		Assert.Contains("CashItemResultDlg(Clone)/LbComment = Gems and items at every level milestone.", bought);
		Assert.DoesNotContain("Grid/_2048ShopSubList(Clone)/LbTitle = Level-up Pack", bought);
		Assert.Contains(IgaworksUnityPluginAOS.calls, c => c.StartsWith("purchase levelup_pack"));
		// Raising the level after the purchase makes two milestones reachable, which the dialog
		// shows as two Get buttons.
		User.m_level = 4;
		long gem = User.m_gem.Get();
		string pack = game.Run("click CashItemResultDlg(Clone)/BtnOK", "click _2048ShopDlg(Clone)/BtnClose", "click PlayBaseDlg(Clone)/BtnLevelUpPack", "show");
		Assert.Contains("LevelPackDlg(Clone)/BtnOK (button)", pack);
		Assert.Equal(2, pack.Split('\n').Count(l => l.EndsWith("/BtnGet (button)")));
		string claimed = game.Run("click LevelPackSubList(Clone)/BtnGet", "click CashItemResultDlg(Clone)/BtnOK", "click LevelPackSubList(Clone)#2/BtnGet", "show");
		// The two claims add 50 and 100 gems, save marks 0 and 1, and turn both rows to Claimed.
		Assert.Equal(gem + 50 + 100, User.m_gem.Get());
		Assert.DoesNotContain("/BtnGet (button)", claimed);
		Assert.Equal(2, claimed.Split('\n').Count(l => l.EndsWith("/LbGot = Claimed")));
		Assert.True(_2048EventManager.m_levelUpPackage.IsSave(0) && _2048EventManager.m_levelUpPackage.IsSave(1));
		Assert.Empty(game.Errors);
	}

	[Fact]
	public void PackageBannerOpensTheDetailAndAPaidBuyGrantsItsItems()
	{
		TestGame game = OpenShop();
		string detail = game.Run("click PromotionGrid/_2048ShopSubPromotionList(Clone)#2", "show");
		Assert.Contains("ShopPackageDlg(Clone)/LbTitle = Starter Pack", detail);
		Assert.Contains("ShopPackageDlg(Clone)/Grid/ShopPackageSubList(Clone)/LbDescript = Gems x300", detail);
		Assert.Contains("ShopPackageDlg(Clone)/BtnBuy/LbCost = 2.99$", detail);
		StandardPurchasingModule.payNextPurchase = true;
		string result = game.Run("click ShopPackageDlg(Clone)/BtnBuy", "show");
		// Exact totals hold because the fresh user starts with none of these; the result dialog
		// lists the bombs as its sixth item.
		Assert.Equal(300, User.m_gem.Get());
		Assert.Equal(10000, User.m_money.Get());
		Assert.Equal(5, User.GetItemCount(eSAVE_ITEM.BOMB_ITEM));
		Assert.Contains("CashItemResultDlg(Clone)/Reward/Item6/LbValue = x5", result);
		Assert.DoesNotContain("Grid/_2048ShopSubList(Clone)/LbTitle = Starter Pack", result);
		Assert.Empty(game.Errors);
	}

	[Fact]
	public void PaidAdsRemoveAndAdPassSaveTheirMarks()
	{
		TestGame game = OpenShop();
		string comment = game.Run("click _2048ShopSubList(Clone)#3/BtnComment", "show");
		Assert.DoesNotContain("LevelPackDlg", comment); // only the level-up pack has a comment
		StandardPurchasingModule.payNextPurchase = true;
		// The third row's detail first opens the ads-remove dialog. Once that is paid, the same
		// row's detail opens the ad pass instead, as the second run shows.
		string ads = game.Run("click _2048ShopSubList(Clone)#3/BtnDetail", "show", "click ShopAdsRemoveDlg(Clone)/BtnBuy", "click CashItemResultDlg(Clone)/BtnOK");
		Assert.Contains("ShopAdsRemoveDlg(Clone)/LbTitle = Remove Ads", ads);
		Assert.True(Ended(eEVENT_TYPE.ADS_REMOVE));
		StandardPurchasingModule.payNextPurchase = true;
		string pass = game.Run("click _2048ShopSubList(Clone)#3/BtnDetail", "show", "click ShopRewardAdsPassDlg(Clone)/BtnBuy");
		Assert.Contains("ShopRewardAdsPassDlg(Clone)/LbTitle = Ad Pass", pass);
		Assert.True(Ended(eEVENT_TYPE.REWARD_ADS_PASS));
		// The paid ad pass sets the ads manager's pass flag, switches AdMob off and closes its
		// dialog.
		Assert.True(CSingleton<AdsManager>.Instance.m_bIsPass_byFinish);
		Assert.False(AdMobManager.Instance.bIsUseAdMob);
		Assert.DoesNotContain("ShopRewardAdsPassDlg", game.Show());
		Assert.Empty(game.Errors);
	}

	[Fact]
	public void ShopPopupBuysItsPackOnlyWhenPaid()
	{
		TestGame game = TestGame.Start();
		game.Run("wait 7");
		// Its opener, the start window of the tutorial, is not this area's: the popup is opened as it does.
		ShopPopupDlg popup = CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE.SHOP_POPUP) as ShopPopupDlg;
		// The popup is filled from the shop manager's popup data. The first unpaid click leaves
		// gems at 0; the paid click then grants 300.
		popup.SetData(CSingleton<_2048ShopManager>.Instance.GetShopPopupData());
		game.Run("click ShopPopupDlg(Clone)/BtnBuy");
		Assert.Equal(0, User.m_gem.Get());
		StandardPurchasingModule.payNextPurchase = true;
		string shown = game.Run("click ShopPopupDlg(Clone)/BtnBuy", "show");
		Assert.Equal(300, User.m_gem.Get());
		Assert.Contains("CashItemResultDlg(Clone)/Reward/Item1/LbValue = x300", shown);
		// After the buy the popup data still names the level-up pack.
		Assert.Equal("LEVELUP PACK", CSingleton<_2048ShopManager>.Instance.GetShopPopupData().ItemCode);
		Assert.Empty(game.Errors);
	}
}
