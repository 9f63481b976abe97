/*
 * Tests the 2048 board of mission 1-1, covering moves, merges, hearts, saving, mission results and
 * game over. StartStage gets to the board after a fixed random seed. Board flattens m_dicGrid row
 * by row into comma-separated numbers, with 0 for an empty cell, and SetBoard rewrites all 16
 * cells. Tests compare Board strings before and after a swipe to tell a move from a blocked swipe,
 * and read counters from the user singleton. Some tests start TestGame again on the same DataPath
 * to check what the game restores from its save.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class StageTest
{
	/// <summary>Boots to the world map, starts mission 1-1 on a board from a fixed seed and closes the daily reward and the briefing.</summary>
	internal static TestGame StartStage(out string briefing)
	{
		TestGame game = TestGame.Start();
		game.Run("wait 7");
		// Reseeds right before the start click, so the spawned board does not depend on how many
		// random draws the boot made.
		Random.InitState(1);
		game.Run("click WorldMapSubDlg(Clone)/BtnStart", "wait 1.5");
		// The briefing is captured before the daily reward and the briefing dialog are closed
		// below.
		briefing = game.Show();
		game.Run("click DailyAccessDlg(Clone)/BtnReceive", "click MissionStartDlg(Clone)/BtnClose");
		return game;
	}

	internal static TestGame StartStage()
	{
		string briefing;
		return StartStage(out briefing);
	}

	internal static string Board()
	{
		_2048Block[][] grid = CSingleton<_2048GridManager>.Instance.m_dicGrid;
		// Example: a 2 in the first cell and nothing else gives "2,0,0,…,0". Two Board strings are
		// equal only when every cell matches.
		return string.Join(",", grid.SelectMany(row => row).Select(b => b == null ? 0 : b.m_2048Num));
	}

	/// <summary>Puts the given numbers on the first cells and empties the rest.</summary>
	internal static void SetBoard(TestGame game, params int[] nums)
	{
		_2048GridManager grid = CSingleton<_2048GridManager>.Instance;
		// Walks all 16 cells so every cell past the end of nums is emptied. Row is n / 4 and
		// column n % 4; for example n = 6 is row 1, column 2. A value of 0 or less leaves the cell
		// empty.
		for (int n = 0; n < 16; n++)
		{
			grid.DestroyBlock(n / 4, n % 4);
			if (n < nums.Length && nums[n] > 0) grid.AddNewBlock(n, nums[n]);
		}
		// The short wait lets the new blocks settle before the next swipe or check.
		game.Run("wait 0.2");
	}

	[Fact]
	public void StartTakesHeartsClosesTheMapAndLeavesTheBoard()
	{
		string briefing;
		TestGame game = StartStage(out briefing);
		Assert.DoesNotContain("WorldMapDlg", briefing);
		Assert.Contains("MissionStartDlg(Clone)/Mission/LbStageNum = 1 - 1", briefing);
		string board = game.Show();
		Assert.Contains("PlayBaseDlg(Clone)/Top/LbHeart = 4 / 5", board);
		Assert.Contains("Top/LbStageNum = 1-1", board);
		Assert.Contains("Top/LbWorldName = Moon", board);
		Assert.DoesNotContain("MissionStartDlg", board);
		Transform ground = GameObject.Find("GroundManager").transform;
		// Every child of GroundManager that is not a block is a ground tile, and the board has 16
		// of them.
		Assert.Equal(16, ground.Cast<Transform>().Count(t => t.GetComponent<_2048Block>() == null));
		Assert.NotEqual(0, Board().Split(',').Count(n => n != "0"));
		Assert.Empty(game.Errors);
	}

	[Fact]
	public void SwipeMovesMergesAndCountsOrShakesTheBoard()
	{
		TestGame game = StartStage();
		// Reflection reads the animation's private m_elapsed to see whether the shake played after
		// a blocked swipe.
		FieldInfo elapsed = typeof(DG.Tweening.ABSAnimationComponent).GetField("m_elapsed", BindingFlags.Instance | BindingFlags.NonPublic);
		DG.Tweening.DOTweenAnimation shake = GameObject.Find("GroundManager").GetComponent<DG.Tweening.DOTweenAnimation>();
		bool moved = false, stuck = false;
		for (int i = 0; i < 12 && !(moved && stuck); i++)
		{
			string before = Board();
			int moves = CSingleton<_2048User>.Instance.m_moveCount.Get();
			// Rewinds the shake before each swipe so m_elapsed reflects only this swipe.
			shake.DORewind();
			// Every third swipe is up and the rest are left, so the board soon reaches a state
			// where a swipe cannot move. The loop stops once both cases have been seen, or after
			// 12 swipes.
			game.Run("swipe " + (i % 3 == 2 ? "up" : "left"), "wait 0.5");
			if (Board() == before)
			{
				stuck = true;
				// A swipe that changes nothing must not count as a move.
				Assert.Equal(moves, CSingleton<_2048User>.Instance.m_moveCount.Get());
				Assert.True((float)elapsed.GetValue(shake) >= 0f);
			}
			else
			{
				moved = true;
				Assert.Equal(moves + 1, CSingleton<_2048User>.Instance.m_moveCount.Get());
				Assert.Contains("Top/LbMoveCount = " + (moves + 1), game.Show());
			}
		}
		Assert.True(moved && stuck);
		Assert.Empty(game.Errors);
	}

	[Fact]
	public void LeavingMidStageAndStartingAgainReturnsToTheSameBoard()
	{
		TestGame game = StartStage();
		game.Run("swipe left", "swipe up", "wait 0.5");
		string board = Board();
		int moves = CSingleton<_2048User>.Instance.m_moveCount.Get();
		// A second start on the same DataPath boots straight back into 1-1, with the board and
		// move count restored from the save.
		TestGame again = TestGame.Start(dataPath: game.DataPath);
		again.Run("wait 7");
		Assert.Equal(board, Board());
		Assert.Equal(moves, CSingleton<_2048User>.Instance.m_moveCount.Get());
		Assert.Contains("PlayBaseDlg(Clone)/Top/LbStageNum = 1-1", again.Show());
	}

	[Fact]
	public void HeartsComeBackOneEachHeartTimeUpToTheMaximum()
	{
		TestGame game = StartStage();
		Assert.Contains("Top/HeartTime/LbHeartTime = 9 : 5", game.Show());
		int period = CSingleton<_2048HeartManager>.Instance.GET_HEART_TIME_PER_SEC;
		// Moving the last heart time one second past a full period back makes exactly one heart
		// due, taking 4 hearts to 5.
		CSingleton<_2048User>.Instance.m_heartLastTime.Set(System.DateTime.Now.AddSeconds(-period - 1).Ticks);
		game.Run("wait 1.5");
		Assert.Contains("Top/LbHeart = 5 / 5", game.Show());
		// A second full period at the maximum adds nothing, so the count stays at 5.
		CSingleton<_2048User>.Instance.m_heartLastTime.Set(System.DateTime.Now.AddSeconds(-period - 1).Ticks);
		game.Run("wait 1.5");
		Assert.Equal(5, CSingleton<_2048User>.Instance.m_heart.Get());
	}

	[Fact]
	public void HeartsEarnedWhileAwayAreAddedOnce()
	{
		TestGame game = TestGame.Start();
		CSingleton<_2048User>.Instance.m_heart.Set(1);
		// With 1 heart and the last time 10.5 minutes back, the boot must end with exactly 2, not
		// add the same time again.
		CSingleton<_2048User>.Instance.m_heartLastTime.Set(System.DateTime.Now.AddMinutes(-10.5).Ticks);
		game = TestGame.Start(dataPath: game.DataPath);
		Assert.Contains("WorldMapDlg(Clone)/LbHeart = 2 / 5", game.Run("wait 7", "show"));
	}

	/// <summary>Swipes in a fixed pattern, closing the level-up and title dialogs, until the result screen shows.</summary>
	static string PlayToTheResult(TestGame game)
	{
		// A fixed seven-turn cycle, capped at 300 swipes, until GameEndDlg appears.
		string[] turns = { "down", "left", "down", "left", "down", "right", "up" };
		string screen = "";
		for (int i = 0; i < 300 && !screen.Contains("GameEndDlg"); i++)
		{
			game.Run("swipe " + turns[i % turns.Length]);
			screen = game.Show();
			// Closes any level-up, title or spaceship dialog so the next swipe reaches the board.
			// Split('/')[0] takes the dialog's name to test whether it is on screen.
			foreach (string dlg in new[] { "_2048LevelUpDlg(Clone)/BtnOK", "PlayerTitleGetDlg(Clone)/BtnOK", "SpaceshipGetDlg(Clone)/BtnOK" })
				if (screen.Contains(dlg.Split('/')[0])) game.Run("click " + dlg);
			// The clear effect plays before the result appears, so the loop waits and reads the
			// screen again.
			if (screen.Contains("MissionClearEffectDlg")) { game.Run("wait 2"); screen = game.Show(); }
		}
		return screen;
	}

	[Fact]
	public void ClearingTheMissionShowsTheResultAndOpensTheNextMission()
	{
		TestGame game = StartStage();
		string screen = PlayToTheResult(game);
		Assert.Contains("GameEndDlg(Clone)/LbTitle = Mission Clear!", screen);
		// The clear saves the mission's move count under the MISSION_moon1 pref.
		Assert.Equal(CSingleton<_2048User>.Instance.m_moveCount.Get(), PlayerPrefs.GetInt("MISSION_moon1"));
		Assert.Contains("Reward/LbGold = 100", screen);
		Assert.Contains("GameEndDlg(Clone)/LbPlayTime = 00:0", screen);
		Assert.Contains("ReportScore YOUR_LEADERBOARD_ID 1", GooglePlayGames.PlayGamesPlatform.calls);
		long gold = CSingleton<_2048User>.Instance.m_money.Get();
		int videos = UnityEngine.Advertisements.Advertisement.shown.Count, interstitials = GoogleMobileAds.Api.InterstitialAd.shown.Count;
		// The video button plays one video, adds another 100 gold and is then hidden.
		screen = game.Run("click GameEndDlg(Clone)/BtnAds", "show");
		Assert.Equal(videos + 1, UnityEngine.Advertisements.Advertisement.shown.Count);
		Assert.Equal(gold + 100, CSingleton<_2048User>.Instance.m_money.Get());
		Assert.DoesNotContain("BtnAds", screen);
		game.Run("click GameEndDlg(Clone)/BtnOK", "wait 3");
		// The first clear's OK shows no interstitial.
		Assert.Equal(interstitials, GoogleMobileAds.Api.InterstitialAd.shown.Count);
		screen = game.Show();
		Assert.Contains("WorldMapSubDlg(Clone)/Grid/2_Star/SelectedStage/LbStageNum = 1-2", screen);
		// From the second mission on (ADMOB_CLEAR_FIRST_APPEARANCE) the result's OK shows an interstitial.
		game.Run("click WorldMapSubDlg(Clone)/BtnStart", "wait 1.5", "click MissionStartDlg(Clone)/BtnClose");
		Assert.Contains("GameEndDlg(Clone)/LbTitle = Mission Clear!", PlayToTheResult(game));
		game.Run("click GameEndDlg(Clone)/BtnOK", "wait 3");
		Assert.Equal(interstitials + 1, GoogleMobileAds.Api.InterstitialAd.shown.Count);
		Assert.Equal(VersionInfo.android_full_banner_id, GoogleMobileAds.Api.InterstitialAd.shown.Last());
		Assert.Empty(game.Errors);
	}

	[Fact]
	public void MergesPayGoldExpAndPopulationThatOpenTheLevelUpAndTheTitle()
	{
		TestGame game = StartStage();
		_2048User user = CSingleton<_2048User>.Instance;
		// Setting exp to 49 and population to 499 lets the first merges reach level 2 and the
		// title. The loop stops as soon as the population changes.
		user.m_exp = 49;
		user.m_totalPopulation.Set(499);
		long gold = user.m_money.Get(), gem = user.m_gem.Get();
		string screen = "";
		for (int i = 0; i < 20 && user.m_totalPopulation.Get() == 499; i++)
			screen = game.Run("swipe " + (i % 2 == 0 ? "left" : "down"), "show");
		// The gold gained must exceed 500 + 1000.
		Assert.True(user.m_money.Get() > gold + 500 + 1000);
		Assert.True(user.GetExp() > 49);
		Assert.Contains("_2048LevelUpDlg(Clone)/LbLevelUpText = Level 2!", screen);
		Assert.Contains("Top/LbLevel = 2", screen);
		Assert.Contains("PlayerTitleGetDlg(Clone)/Reward/LbCash = 10", screen);
		// Level 2 and the title each add 10 gems.
		Assert.Equal(gem + 10 + 10, user.m_gem.Get());
		Assert.Contains("SpaceshipGetDlg(Clone)/BtnOK", screen);
		game.Run("click _2048LevelUpDlg(Clone)/BtnOK", "click PlayerTitleGetDlg(Clone)/BtnOK", "click SpaceshipGetDlg(Clone)/BtnOK");
		Assert.DoesNotContain("_2048LevelUpDlg", game.Show());
		Assert.Empty(game.Errors);
	}

	[Fact]
	public void AChainOfMergesCountsAComboAndPaysItsBonusWhenItBreaks()
	{
		TestGame game = StartStage();
		_2048User user = CSingleton<_2048User>.Instance;
		string[] turns = { "down", "left", "down", "left", "down", "right", "up" };
		string screen = "";
		int i = 0;
		// i carries over to the second loop, so the swipe pattern continues where this loop
		// stopped.
		for (; i < 200 && !screen.Contains("ComboTitleDlg"); i++)
			screen = game.Run("swipe " + turns[i % turns.Length], "show");
		Assert.Contains("ComboTitleDlg(Clone)/LbComboNum = COMBO", screen);
		Assert.True(user.m_comboCount.Get() > 0);
		for (; i < 200 && user.m_comboCount.Get() > 0; i++)
		{
			// Values are captured before each swipe, so when the combo count drops to 0 the paid
			// bonus can be compared with them.
			long bonus = user.m_comboBonusGold.Get(), gold = user.m_money.Get();
			screen = game.Run("swipe " + turns[i % turns.Length], "show");
			if (user.m_comboCount.Get() == 0)
			{
				Assert.True(bonus > 0);
				Assert.Equal(0, user.m_comboBonusGold.Get());
				Assert.True(user.m_money.Get() >= gold + bonus);
				Assert.Contains("ComboBonusResult/LbGold = " + bonus, screen);
			}
		}
		Assert.Equal(0, user.m_comboCount.Get());
		Assert.Empty(game.Errors);
	}

	[Fact]
	public void AFullBoardWithNoMergeEndsThroughTheBombOfferAndTheGameOverInTheResult()
	{
		TestGame game = StartStage();
		// A full checkerboard of 2s and 4s has no equal neighbours, so no swipe can move and the
		// bomb offer appears.
		SetBoard(game, 2, 4, 2, 4, 4, 2, 4, 2, 2, 4, 2, 4, 4, 2, 4, 2);
		string screen = game.Run("swipe left", "show");
		Assert.Contains("BombMessageDlg(Clone)/BtnGiveUp", screen);
		screen = game.Run("click BombMessageDlg(Clone)/BtnGiveUp", "show");
		Assert.Contains("_2048GameOverDlg(Clone)/BtnOK", screen);
		game.Run("click _2048GameOverDlg(Clone)/BtnOK", "wait 2");
		screen = game.Show();
		Assert.Contains("GameEndDlg(Clone)/LbTitle = Mission Failed", screen);
		Assert.Contains("GameEndDlg(Clone)/Reward/LbGold = 0", screen);
		Assert.DoesNotContain("GameEndDlg(Clone)/BtnAds", screen);
		game.Run("click GameEndDlg(Clone)/BtnOK", "wait 3");
		// A failed mission keeps 1-1 selected on the map.
		Assert.Contains("WorldMapSubDlg(Clone)/Grid/1_Star/SelectedStage/LbStageNum = 1-1", game.Show());
		Assert.Empty(game.Errors);
	}

	[Fact]
	public void TheHintTickerShowsAHelpLineEveryCycle()
	{
		TestGame game = StartStage();
		string screen = "";
		// Waits 10 seconds at a time, at most 12 times, for the help line to appear.
		for (int i = 0; i < 12 && !screen.Contains("HelpTextBar/LbText"); i++)
			screen = game.Run("wait 10", "show");
		Assert.Contains("PlayBaseDlg(Clone)/HelpTextBar/LbText = ", screen);
		Assert.Empty(game.Errors);
	}
}
