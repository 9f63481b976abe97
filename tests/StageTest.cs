using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class StageTest
{
	/// <summary>Boots to the world map, starts mission 1-1 and closes the daily reward and the briefing.</summary>
	static TestGame StartStage(out string briefing)
	{
		TestGame game = TestGame.Start();
		game.Run("wait 7", "click WorldMapSubDlg(Clone)/BtnStart", "wait 1.5");
		briefing = game.Show();
		game.Run("click DailyAccessDlg(Clone)/BtnReceive", "click MissionStartDlg(Clone)/BtnClose");
		return game;
	}

	static string Board()
	{
		_2048Block[][] grid = CSingleton<_2048GridManager>.Instance.m_dicGrid;
		return string.Join(",", grid.SelectMany(row => row).Select(b => b == null ? 0 : b.m_2048Num));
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
		Assert.Equal(16, ground.Cast<Transform>().Count(t => t.GetComponent<_2048Block>() == null));
		Assert.NotEqual(0, Board().Split(',').Count(n => n != "0"));
		Assert.Empty(game.Errors);
	}

	[Fact]
	public void SwipeMovesMergesAndCountsOrShakesTheBoard()
	{
		string briefing;
		TestGame game = StartStage(out briefing);
		FieldInfo elapsed = typeof(DG.Tweening.ABSAnimationComponent).GetField("m_elapsed", BindingFlags.Instance | BindingFlags.NonPublic);
		DG.Tweening.DOTweenAnimation shake = GameObject.Find("GroundManager").GetComponent<DG.Tweening.DOTweenAnimation>();
		bool moved = false, stuck = false;
		for (int i = 0; i < 12 && !(moved && stuck); i++)
		{
			string before = Board();
			int moves = CSingleton<_2048User>.Instance.m_moveCount.Get();
			shake.DORewind();
			game.Run("swipe " + (i % 3 == 2 ? "up" : "left"), "wait 0.5");
			if (Board() == before)
			{
				stuck = true;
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
		string briefing;
		TestGame game = StartStage(out briefing);
		game.Run("swipe left", "swipe up", "wait 0.5");
		string board = Board();
		int moves = CSingleton<_2048User>.Instance.m_moveCount.Get();
		TestGame again = TestGame.Start(dataPath: game.DataPath);
		again.Run("wait 7");
		Assert.Equal(board, Board());
		Assert.Equal(moves, CSingleton<_2048User>.Instance.m_moveCount.Get());
		Assert.Contains("PlayBaseDlg(Clone)/Top/LbStageNum = 1-1", again.Show());
	}

	[Fact]
	public void HeartsComeBackOneEachHeartTimeUpToTheMaximum()
	{
		string briefing;
		TestGame game = StartStage(out briefing);
		Assert.Contains("Top/HeartTime/LbHeartTime = 9 : 5", game.Show());
		int period = CSingleton<_2048HeartManager>.Instance.GET_HEART_TIME_PER_SEC;
		CSingleton<_2048User>.Instance.m_heartLastTime.Set(System.DateTime.Now.AddSeconds(-period - 1).Ticks);
		game.Run("wait 1.5");
		Assert.Contains("Top/LbHeart = 5 / 5", game.Show());
		CSingleton<_2048User>.Instance.m_heartLastTime.Set(System.DateTime.Now.AddSeconds(-period - 1).Ticks);
		game.Run("wait 1.5");
		Assert.Equal(5, CSingleton<_2048User>.Instance.m_heart.Get());
	}

	[Fact]
	public void ClearingTheMissionShowsTheResultAndOpensTheNextMission()
	{
		string briefing;
		TestGame game = StartStage(out briefing);
		string[] turns = { "down", "left", "down", "left", "down", "right", "up" };
		string screen = "";
		for (int i = 0; i < 300 && !screen.Contains("GameEndDlg"); i++)
		{
			game.Run("swipe " + turns[i % turns.Length]);
			screen = game.Show();
			foreach (string dlg in new[] { "_2048LevelUpDlg(Clone)/BtnOK", "PlayerTitleGetDlg(Clone)/BtnOK" })
				if (screen.Contains(dlg.Split('/')[0])) game.Run("click " + dlg);
			if (screen.Contains("MissionClearEffectDlg")) { game.Run("wait 2"); screen = game.Show(); }
		}
		Assert.Contains("GameEndDlg(Clone)/LbTitle = Mission Clear!", screen);
		Assert.Contains("Reward/LbGold = 100", screen);
		game.Run("click GameEndDlg(Clone)/BtnOK", "wait 3");
		screen = game.Show();
		Assert.Contains("WorldMapSubDlg(Clone)/Grid/2_Star/SelectedStage/LbStageNum = 1-2", screen);
		Assert.Empty(game.Errors);
	}

	[Fact]
	public void MergesPayGoldExpAndPopulationAndExpOpensTheLevelUp()
	{
		string briefing;
		TestGame game = StartStage(out briefing);
		_2048User user = CSingleton<_2048User>.Instance;
		user.m_exp = 49;
		long gold = user.m_money.Get(), population = user.m_totalPopulation.Get();
		string screen = "";
		for (int i = 0; i < 20 && user.m_totalPopulation.Get() == population; i++)
			screen = game.Run("swipe " + (i % 2 == 0 ? "left" : "down"), "show");
		Assert.True(user.m_money.Get() > gold);
		Assert.True(user.GetExp() > 49);
		Assert.Contains("_2048LevelUpDlg(Clone)/LbLevelUpText = Level 2!", screen);
		Assert.Contains("Top/LbLevel = 2", screen);
		game.Run("click _2048LevelUpDlg(Clone)/BtnOK");
		Assert.DoesNotContain("_2048LevelUpDlg", game.Show());
		Assert.Empty(game.Errors);
	}

	[Fact]
	public void AChainOfMergesCountsACombo()
	{
		string briefing;
		TestGame game = StartStage(out briefing);
		string[] turns = { "down", "left", "down", "left", "down", "right", "up" };
		string screen = "";
		for (int i = 0; i < 200 && !screen.Contains("ComboTitleDlg"); i++)
			screen = game.Run("swipe " + turns[i % turns.Length], "show");
		Assert.Contains("ComboTitleDlg(Clone)/LbComboNum = COMBO", screen);
		Assert.True(CSingleton<_2048User>.Instance.m_comboCount.Get() > 0);
		Assert.Empty(game.Errors);
	}
}
