/*
 * Tests the world map page: browsing planets, buying Mars with gold, the star reward and starting
 * a mission with too few hearts. Boot can write cleared moon missions and gold into the save and
 * then start again on the same DataPath, so the map is built from that saved state. Dump paths on
 * the page are written relative to Page.
 */
using UnityEngine;
using Xunit;

public class WorldMapTest
{
	const string Page = "WorldMapSubDlg(Clone)/";

	/// <summary>Boots to the world map; with moves, first saves the moon's three missions cleared in those moves and the gold, then starts again.</summary>
	static TestGame Boot(long gold = 0, params int[] moves)
	{
		TestGame game = TestGame.Start();
		game.Run("wait 7");
		if (moves.Length == 0) return game;
		_2048QuestManager quest = CSingleton<_2048QuestManager>.Instance;
		// Marks the first moves.Length moon missions cleared, then saves each one's move count
		// under the key the quest manager builds for it.
		quest.GM_Command_SetClearMission("moon", moves.Length);
		for (int i = 0; i < moves.Length; i++)
			PlayerPrefs.SetInt(quest.GetClearMoveCount_SaveString(quest.GetMissionData("moon", i + 1)), moves[i]);
		CSingleton<_2048User>.Instance.m_money.Set(gold);
		// The restart is needed so the map reads the cleared missions and gold back from the save.
		game = TestGame.Start(dataPath: game.DataPath);
		game.Run("wait 7");
		return game;
	}

	[Fact]
	public void BrowsingShowsEachPlanetOpenOrLockedWithItsCostAndEachMissionsHeartsRewardsAndStars()
	{
		TestGame game = Boot(0, 25, 70, 120);
		string screen = game.Show();
		Assert.Contains(Page + "StarCount/LbStarSum = 7 / 6", screen);
		Assert.Contains(Page + "Grid/3_Star/SelectedStage/LbStageNum = 1-3", screen);
		Assert.Contains("Grid/3_Star/Reward/LbReward = 400", screen);
		Assert.Contains("Grid/3_Star/Reward/LbRewardExp = 40", screen);
		// Mission 1 saved with 25 moves shows all three stars; mission 2 with 70 shows two.
		Assert.True(game.Active(Page + "Grid/1_Star/StageImg/StarAll/Star3"));
		Assert.False(game.Active(Page + "Grid/2_Star/StageImg/StarAll/Star3"));
		Assert.True(game.Active(Page + "Grid/2_Star/StageImg/StarAll/Star2"));
		screen = game.Run("click " + Page + "BtnRight", "wait 1", "show");
		Assert.Contains(Page + "LbWorldName = Mars", screen);
		Assert.Contains(Page + "WorldLock/MustClearLastMap/LbMapCost = 5,000", screen);
		Assert.Contains(Page + "Grid/2_Star/SpHeart/LbHeart = 2", screen);
		// A locked planet shows no star count.
		Assert.DoesNotContain("StarCount", screen);
		screen = game.Run("click " + Page + "BtnRight", "wait 1", "show");
		Assert.Contains(Page + "LbWorldName = Candy Planet", screen);
		// The last planet has no right button, and the first planet has no left button.
		Assert.DoesNotContain(Page + "BtnRight", screen);
		screen = game.Run("click " + Page + "BtnLeft", "wait 1", "click " + Page + "BtnLeft", "wait 1", "show");
		Assert.Contains(Page + "LbWorldName = Moon", screen);
		Assert.DoesNotContain(Page + "BtnLeft", screen);
		Assert.Empty(game.Errors);
	}

	[Fact]
	public void BuyingAPlanetTakesTheGoldAndOpensItWithItsEffect()
	{
		TestGame game = Boot(6000, 40, 80, 140);
		game.Run("click " + Page + "BtnRight", "wait 1");
		string screen = game.Run("click " + Page + "WorldLock/BtnBuyMap", "show");
		Assert.Contains("MapBuyMessageDlg(Clone)/LbText2 = Pay 5,000 gold to open Mars?", screen);
		screen = game.Run("click MapBuyMessageDlg(Clone)/BtnOK", "show");
		// Worked numbers: 6000 − 5000 = 1000 gold left after opening Mars.
		Assert.Equal(1000, CSingleton<_2048User>.Instance.m_money.Get());
		Assert.Contains("MessageBoxDlg(Clone)/LbNotify = Mars is now open!", screen);
		Assert.Contains(Page + "StarCount/LbStarSum = 0 / 6", screen);
		Assert.DoesNotContain("WorldLock", screen);
		Assert.DoesNotContain("MapBuyMessageDlg", screen);
		Assert.Empty(game.Errors);
	}

	[Fact]
	public void APlanetCannotBeBoughtBeforeThePreviousIsClearedOrWithTooLittleGold()
	{
		// One boot has enough gold but only two missions cleared; the other has three cleared but
		// is one gold short. Both leave Mars locked with no buy button.
		foreach (TestGame game in new[] { Boot(9000, 40, 80), Boot(4999, 40, 80, 140) })
		{
			string screen = game.Run("click " + Page + "BtnRight", "wait 1", "show");
			Assert.Contains(Page + "WorldLock/MustClearLastMap/LbNotice = Not open yet", screen);
			Assert.DoesNotContain("BtnBuyMap", screen);
			Assert.False(CSingleton<_2048MapManager>.Instance.IsBuyMap("mars"));
		}
	}

	[Fact]
	public void StartWithTheNextPlanetBuyableOffersItAndCancelStartsTheMission()
	{
		TestGame game = Boot(6000, 40, 80, 140);
		// With Mars buyable, Start first offers to open it. Cancel goes on to mission 1-3 without
		// spending gold.
		string screen = game.Run("click " + Page + "BtnStart", "show");
		Assert.Contains("MapBuyMessageDlg(Clone)/LbText1 = Open Mars?", screen);
		screen = game.Run("click MapBuyMessageDlg(Clone)/BtnCancel", "wait 1.5", "show");
		Assert.DoesNotContain("WorldMapDlg", screen);
		Assert.Contains("MissionStartDlg(Clone)/Mission/LbStageNum = 1 - 3", screen);
		Assert.Equal(6000, CSingleton<_2048User>.Instance.m_money.Get());
		Assert.False(CSingleton<_2048MapManager>.Instance.IsBuyMap("mars"));
	}

	[Fact]
	public void TheStarRewardPaysItsCoinsAndGemsOnce()
	{
		TestGame game = Boot(0, 25, 70, 120);
		_2048User user = CSingleton<_2048User>.Instance;
		string screen = game.Run("click " + Page + "BtnStarReward", "show");
		Assert.Contains("StarResultDlg(Clone)/LbStarCount = 7 / 6", screen);
		Assert.Contains("StarResultDlg(Clone)/Reward/LbGold = 1,000", screen);
		Assert.Contains("StarResultDlg(Clone)/Reward/LbGem = 10", screen);
		// Confirming pays the star reward of 1,000 gold and 10 gems once; opening it again shows
		// only the disabled OK.
		screen = game.Run("click StarResultDlg(Clone)/BtnOK", "show");
		Assert.Contains("CashItemResultDlg", screen);
		Assert.Equal(1000, user.m_money.Get());
		Assert.Equal(10, user.m_gem.Get());
		Assert.False(game.Active(Page + "BtnStarReward/Noti"));
		screen = game.Run("click " + Page + "BtnStarReward", "show");
		Assert.DoesNotContain("StarResultDlg(Clone)/BtnOK (button)", screen);
		Assert.Contains("StarResultDlg(Clone)/BtnOKOff", screen);
		Assert.Equal(1000, user.m_money.Get());
		Assert.Empty(game.Errors);
	}

	[Fact]
	public void TooFewHeartsOfferAVideoThatGivesHearts()
	{
		TestGame game = Boot();
		_2048User user = CSingleton<_2048User>.Instance;
		user.m_heart.Set(0);
		// Setting the last heart time to now keeps a heart from coming back during the test.
		user.m_heartLastTime.Set(System.DateTime.Now.Ticks);
		int videos = UnityEngine.Advertisements.Advertisement.shown.Count;
		string screen = game.Run("click " + Page + "BtnStart", "show");
		Assert.Contains("MessageBoxDlg(Clone)/LbNotify = Watch a video and get 3 hearts?", screen);
		game.Run("click MessageBoxDlg(Clone)/ModeYesNo/BtnYes");
		Assert.Equal(videos + 1, UnityEngine.Advertisements.Advertisement.shown.Count);
		// The video gives 3 hearts, and the start then takes one, leaving 2.
		Assert.Equal(3, user.m_heart.Get());
		screen = game.Run("click " + Page + "BtnStart", "wait 1.5", "show");
		Assert.DoesNotContain("WorldMapDlg", screen);
		Assert.Equal(2, user.m_heart.Get());
		Assert.Empty(game.Errors);
	}

	[Fact]
	public void WithAdsRemovedTooFewHeartsPlayTheVideoAndStartAtOnce()
	{
		TestGame game = Boot();
		_2048User user = CSingleton<_2048User>.Instance;
		user.m_heart.Set(0);
		user.m_heartLastTime.Set(System.DateTime.Now.Ticks);
		UnityEngine.Purchasing.StandardPurchasingModule.payNextPurchase = true;
		// Buys ads_remove directly through the purchaser with the next purchase paid. Start with
		// no hearts then goes through without a message box and ends with 2 hearts.
		CompleteProject._2048Purchaser.kProductIDConsumable = "ads_remove";
		CSingleton<CompleteProject._2048Purchaser>.Instance.BuyConsumable();
		game.Run("click CashItemResultDlg(Clone)/BtnOK");
		string screen = game.Run("click " + Page + "BtnStart", "wait 1.5", "show");
		Assert.DoesNotContain("MessageBoxDlg", screen);
		Assert.DoesNotContain("WorldMapDlg", screen);
		Assert.Equal(2, user.m_heart.Get());
	}

	[Fact]
	public void ClosingTheMapBriefsTheMissionsBuildingsGoldAndExp()
	{
		TestGame game = Boot();
		string screen = game.Run("click " + Page + "BtnStart", "wait 1.5", "show");
		Assert.Contains("MissionStartDlg(Clone)/LbRewardGold = 100", screen);
		Assert.Contains("MissionStartDlg(Clone)/LbRewardExp = 10", screen);
		GameObject building = game.Player.FindObject("MissionStartDlg(Clone)/Mission/Slot1/SpBuilding");
		// The first slot's sprite name is "moon_" plus the tile value of the level-4 building, and
		// the second slot is inactive.
		Assert.Equal("moon_" + CSingleton<_2048MapManager>.Instance.GetBuildingData_ByLevel(4).TileValue, building.GetComponent<UISprite>().spriteName);
		Assert.False(game.Active("MissionStartDlg(Clone)/Mission/Slot2"));
		Assert.Empty(game.Errors);
	}

	[Fact]
	public void TheShopButtonOpensTheShop()
	{
		TestGame game = Boot();
		// The shop dialog opens under MiddleDlgManager.
		Assert.Contains("[UI Root/MiddleDlgManager/_2048ShopDlg(Clone)]", game.Run("click " + Page + "BtnShop", "show"));
		Assert.Empty(game.Errors);
	}
}
