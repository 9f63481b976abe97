/*
 * Checks the 2048 stage's skills (bomb, auto play, upgrade, gold and exp buffs), the airship and
 * UFO rewards, the menu's restart and leave, reset, the daily reward and block help. Each test
 * starts a fresh stage with StageTest.StartStage or TestGame.Start and sets the board and the
 * user's items, gems, gold or hearts directly. It then drives the UI with TestGame.Run commands
 * ("click", "press", "swipe", "wait", "show") and asserts on the shown screen text, the grid and
 * the saved counts. Grid and User are the same CSingleton instances the running game uses, so a
 * test sets every value it depends on before it acts.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BoardTest
{
	static _2048User User { get { return CSingleton<_2048User>.Instance; } }
	static _2048GridManager Grid { get { return CSingleton<_2048GridManager>.Instance; } }

	const string Play = "UI Root/MiddleDlgManager/PlayBaseDlg(Clone)/";

	[Fact]
	public void TheBombTakesAnItemOrGemsClearsSmallBlocksAndPaysGold()
	{
		TestGame game = StageTest.StartStage();
		StageTest.SetBoard(game, 2, 4, 8, 32);
		User.SaveItemCount(eSAVE_ITEM.BOMB_ITEM, 1);
		long gold = User.m_money.Get();
		game.Run("click Skills/BtnBomb");
		// The board string lists all 16 cells, so the expected one is the four set values followed
		// by 12 zeros. The bomb clears the 2, 4 and 8 and keeps the 32 in its fourth cell.
		Assert.Equal("0,0,0,32" + string.Concat(Enumerable.Repeat(",0", 12)), StageTest.Board());
		Assert.Equal(0, User.GetItemCount(eSAVE_ITEM.BOMB_ITEM));
		// Gold rises by 1 + 2 + 4 = 7 for the three cleared blocks, which is not their face
		// values.
		Assert.Equal(gold + 1 + 2 + 4, User.m_money.Get());
		StageTest.SetBoard(game, 2, 32);
		User.m_gem.Set(25);
		// The first bomb used up the only item, so this bomb is paid in gems: 25 - 20 leaves 5. It
		// also clears the 2 that SetBoard put at [0][0].
		game.Run("click Skills/BtnBomb");
		Assert.Equal(5, User.m_gem.Get());
		Assert.Null(Grid.m_dicGrid[0][0]);
		Assert.Empty(game.Errors);
	}

	[Fact]
	public void WithTooFewGemsTheBombOffersTheShop()
	{
		TestGame game = StageTest.StartStage();
		StageTest.SetBoard(game, 2, 32);
		User.SaveItemCount(eSAVE_ITEM.BOMB_ITEM, 0);
		// 19 gems is one short of the 20 a bomb costs above, so a shop prompt appears instead. The
		// board and the gems stay as they were.
		User.m_gem.Set(19);
		string screen = game.Run("click Skills/BtnBomb", "show");
		Assert.Contains("MessageBoxDlg(Clone)/LbNotify = Not enough gems. Go to the shop?", screen);
		Assert.Contains("MessageBoxDlg(Clone)/ModeYesNo/BtnYes/LbYes = Shop", screen);
		Assert.Equal(2, Grid.m_dicGrid[0][0].m_2048Num);
		Assert.Equal(19, User.m_gem.Get());
	}

	[Fact]
	public void TheGameOverOfferBombsTheBoardAndPlayGoesOn()
	{
		TestGame game = StageTest.StartStage();
		// Fills all 16 cells, with n / 4 as the row and n % 4 as the column. The parity of row +
		// column alternates 2 and 4 like a checkerboard, so no neighbours match, and cell 15 holds
		// a 32. A full board with no merge makes the next swipe end in the bomb offer.
		for (int n = 0; n < 16; n++) { Grid.DestroyBlock(n / 4, n % 4); Grid.AddNewBlock(n, n == 15 ? 32 : (n / 4 + n % 4) % 2 == 0 ? 2 : 4); }
		User.SaveItemCount(eSAVE_ITEM.BOMB_ITEM, 1);
		string screen = game.Run("swipe left", "show");
		Assert.Contains("BombMessageDlg(Clone)/LbText = Use a bomb item?", screen);
		screen = game.Run("click BombMessageDlg(Clone)/BtnBomb", "show");
		Assert.DoesNotContain("BombMessageDlg", screen);
		// After the bomb only one block is left anywhere on the 4x4 grid.
		Assert.Equal(1, Grid.m_dicGrid.SelectMany(r => r).Count(b => b != null));
		Assert.Equal(0, User.GetItemCount(eSAVE_ITEM.BOMB_ITEM));
		int moves = Grid.m_moveCount;
		game.Run("swipe up", "wait 0.5");
		// One more move is counted after the bomb, so the stage was not ended.
		Assert.Equal(moves + 1, Grid.m_moveCount);
		Assert.Empty(game.Errors);
	}

	[Fact]
	public void AutoPlayWithTooFewGemsDoesNothingElseBuysTurnsAndMovesTheBoardUntilTheyRunOut()
	{
		TestGame game = StageTest.StartStage();
		User.SaveItemCount(eSAVE_ITEM.AUTO_PLAY_SKILL_ITEM, 0);
		User.m_gem.Set(9);
		// With no item and 9 gems, auto play neither charges nor moves the board during two
		// seconds.
		game.Run("click Skills/BtnAutoPlay", "wait 2");
		Assert.Equal(9, User.m_gem.Get());
		Assert.Equal(0, Grid.m_moveCount);
		User.m_gem.Set(15);
		string screen = game.Run("click Skills/BtnAutoPlay", "show");
		// 15 - 10 leaves 5, so auto play costs 10 gems and gives 10 turns.
		Assert.Equal(5, User.m_gem.Get());
		Assert.Contains("Skills/BtnAutoPlay/LbTurn = 10", screen);
		game.Run("wait 1.2");
		Assert.True(game.Active(Play + "Skills/BtnAutoPlay/Using"));
		int moves = Grid.m_moveCount;
		Assert.InRange(moves, 1, 3);
		// Each automatic move spends one turn, so the turns left equal 10 minus the moves made so
		// far.
		Assert.Equal(10 - moves, User.GetItemCount(eSAVE_ITEM.AUTO_PLAY_SKILL_TURN));
		game.Run("wait 15");
		Assert.Equal(0, User.GetItemCount(eSAVE_ITEM.AUTO_PLAY_SKILL_TURN));
		Assert.False(CSingleton<SkillManager2>.Instance.IsUsing(e2048SKILL_TYPE.AUTO_PLAY));
		// After all turns run out the skill is off, and exactly 10 moves were made, one per turn
		// bought.
		Assert.Equal(10, Grid.m_moveCount);
		Assert.Empty(game.Errors);
	}

	[Fact]
	public void UpgradeDoublesAPressedBlockOnceForAnItem()
	{
		TestGame game = StageTest.StartStage();
		StageTest.SetBoard(game, 4);
		User.SaveItemCount(eSAVE_ITEM.UPGRADE_BUILDING_ITEM, 2);
		game.Run("click Skills/BtnUpgrade");
		Assert.True(game.Active(Play + "Skills/BtnUpgrade/Using"));
		game.Run("press BlockObj(Clone)");
		Assert.Equal(8, Grid.m_dicGrid[0][0].m_2048Num);
		// One upgrade doubles 4 to 8 and takes one of the two items. The Using marker then turns
		// off, so each further upgrade needs a new click.
		Assert.Equal(1, User.GetItemCount(eSAVE_ITEM.UPGRADE_BUILDING_ITEM));
		Assert.False(game.Active(Play + "Skills/BtnUpgrade/Using"));
		game.Run("click Skills/BtnUpgrade", "press BlockObj(Clone)");
		// Upgrading the 8 is refused, as the next test also shows, and no item is taken for it.
		Assert.Equal(8, Grid.m_dicGrid[0][0].m_2048Num);
		Assert.Equal(1, User.GetItemCount(eSAVE_ITEM.UPGRADE_BUILDING_ITEM));
		Assert.Empty(game.Errors);
	}

	[Fact]
	public void UpgradePaysGemsAndStopsBelowTheMissionsBiggestBlock()
	{
		TestGame game = StageTest.StartStage();
		User.SaveItemCount(eSAVE_ITEM.UPGRADE_BUILDING_ITEM, 0);
		User.m_gem.Set(30);
		StageTest.SetBoard(game, 8);
		game.Run("click Skills/BtnUpgrade", "press BlockObj(Clone)");
		Assert.Equal(8, Grid.m_dicGrid[0][0].m_2048Num);
		// The refused upgrade of an 8 spends none of the 30 gems.
		Assert.Equal(30, User.m_gem.Get());
		StageTest.SetBoard(game, 2);
		// Only a press follows, so the skill stayed selected after the refusal. Upgrading the 2 to
		// 4 then costs all 30 gems.
		game.Run("press BlockObj(Clone)");
		Assert.Equal(4, Grid.m_dicGrid[0][0].m_2048Num);
		Assert.Equal(0, User.m_gem.Get());
	}

	[Fact]
	public void TheGoldBuffShowsItsIconWhileTurnsLastAndRaisesMergeGold()
	{
		TestGame game = StageTest.StartStage();
		User.SaveItemCount(eSAVE_ITEM.GOLD_EXP_BUFF_ITEM, 1);
		StageTest.SetBoard(game, 2, 2);
		long gold = User.m_money.Get();
		game.Run("swipe left", "wait 0.5");
		// The gold from one plain 2 + 2 merge, used as the base for the buffed merge below.
		long plain = User.m_money.Get() - gold;
		string screen = game.Run("click Skills/BtnGoldBuff", "show");
		Assert.Equal(0, User.GetItemCount(eSAVE_ITEM.GOLD_EXP_BUFF_ITEM));
		Assert.Contains("Skills/BtnGoldBuff/LbTurn = 10", screen);
		Assert.True(game.Active(Play + "GoldBuffIcon"));
		StageTest.SetBoard(game, 2, 2);
		gold = User.m_money.Get();
		game.Run("swipe left", "wait 0.5");
		// The same merge under the gold buff pays twice the plain amount.
		Assert.Equal(2 * plain, User.m_money.Get() - gold);
		User.SaveItemCount(eSAVE_ITEM.GOLD_EXP_BUFF_TURN, 1);
		// The buff is set to its last turn and the skill manager is initialised again. The next
		// swipe is then expected to end the buff and hide its icon.
		CSingleton<SkillManager2>.Instance.Init();
		game.Run("swipe right", "wait 0.5");
		Assert.False(game.Active(Play + "GoldBuffIcon"));
		Assert.Empty(game.Errors);
	}

	[Fact]
	public void WithNoItemABuffCostsGemsAfterYes()
	{
		TestGame game = StageTest.StartStage();
		User.SaveItemCount(eSAVE_ITEM.GOLD_EXP_BUFF_ITEM, 0);
		User.m_gem.Set(60);
		string screen = game.Run("click Skills/BtnGoldBuff", "show");
		Assert.Contains("MessageBoxDlg(Clone)/LbNotify = Use 50 gems?", screen);
		game.Run("click MessageBoxDlg(Clone)/ModeYesNo/BtnYes");
		// Yes charges 50 gems: 60 - 50 = 10.
		Assert.Equal(10, User.m_gem.Get());
		Assert.True(game.Active(Play + "GoldBuffIcon"));
		User.SaveItemCount(eSAVE_ITEM.UPGRADE_BUILDING_ITEM, 0);
		User.m_gem.Set(60);
		game.Run("click Skills/BtnExpBuff", "click MessageBoxDlg(Clone)/ModeYesNo/BtnNo");
		// No charges nothing and does not start the exp buff.
		Assert.Equal(60, User.m_gem.Get());
		Assert.False(game.Active(Play + "ExpBuffIcon"));
		game.Run("click Skills/BtnExpBuff", "click MessageBoxDlg(Clone)/ModeYesNo/BtnYes");
		Assert.Equal(10, User.m_gem.Get());
		Assert.True(game.Active(Play + "ExpBuffIcon"));
		User.m_gem.Set(49);
		// With 49 gems, fewer than the 50 a buff costs, no prompt opens at all, unlike the bomb,
		// which offers the shop.
		Assert.DoesNotContain("MessageBoxDlg", game.Run("click Skills/BtnGoldBuff", "show"));
	}

	[Fact]
	public void AnAirshipComesEveryAirshipMoveCountAndTenPressesPayAPerfectBonus()
	{
		TestGame game = StageTest.StartStage();
		StageTest.SetBoard(game, 2);
		// One below AIRSHIP_MOVE_COUNT, so the single swipe reaches the count and brings the
		// airship.
		Grid.m_moveCount = Grid.AIRSHIP_MOVE_COUNT - 1;
		game.Run("swipe right", "wait 0.5");
		Assert.NotNull(GameObject.Find("UI Root/MiddleDlgManager/Airport(Clone)"));
		long gold = User.m_money.Get();
		for (int i = 0; i < 10; i++) game.Run("press Airport(Clone)");
		// Ten presses pay 100 each, 1000 in all, plus a perfect bonus of 50 percent of that, 500,
		// for 1500.
		Assert.Equal(gold + 10 * 100 + 10 * 100 * 50 / 100, User.m_money.Get());
		game.Run("wait 1", "press Airport(Clone)");
		// A press after the wait pays nothing more: the total stays 1500, and the last rising
		// label shows the bonus.
		Assert.Equal(gold + 1500, User.m_money.Get());
		Assert.Equal("Bonus +500", GameObject.Find("UI Root/MiddleDlgManager/Airport(Clone)/TapNumRising(Clone)/LbNum").GetComponent<UILabel>().text);
		Assert.Empty(game.Errors);
	}

	[Fact]
	public void EveryGemMoveCountTheAirshipPaysGemsInstead()
	{
		TestGame game = StageTest.StartStage();
		StageTest.SetBoard(game, 2);
		Grid.m_moveCount = Grid.AIRSHIP_GEM_MOVE_COUNT - 1;
		long gem = User.m_gem.Get(), gold = User.m_money.Get();
		game.Run("swipe right", "wait 0.5", "press Airport(Clone)", "press Airport(Clone)");
		// At AIRSHIP_GEM_MOVE_COUNT two presses pay one gem each and no gold.
		Assert.Equal(gem + 2, User.m_gem.Get());
		Assert.Equal(gold, User.m_money.Get());
	}

	[Fact]
	public void TheUfoAppearsAfterTheIntervalAndPaysGemsForAVideo()
	{
		TestGame game = StageTest.StartStage();
		Assert.False(game.Active(Play + "UFO/Sheep"));
		// Sets the UFO's wait time to 301 so that a 0.2 second wait is enough for the sheep to
		// show.
		GameObject.Find(Play + "UFO").GetComponent<_2048UFO>().m_waitTime.Set(5 * 60 + 1);
		game.Run("wait 0.2");
		Assert.True(game.Active(Play + "UFO/Sheep"));
		long gem = User.m_gem.Get();
		int videos = UnityEngine.Advertisements.Advertisement.shown.Count;
		string screen = game.Run("press UFO", "show");
		Assert.Contains("MessageBoxDlg(Clone)/LbNotify = Watch a video and get 30 gems?", screen);
		Assert.False(game.Active(Play + "UFO/Sheep"));
		game.Run("click MessageBoxDlg(Clone)/ModeYesNo/BtnYes");
		// Yes shows exactly one video and pays 30 gems. Pressing the UFO already hid the sheep.
		Assert.Equal(videos + 1, UnityEngine.Advertisements.Advertisement.shown.Count);
		Assert.Equal(gem + 30, User.m_gem.Get());
		Assert.Empty(game.Errors);
	}

	[Fact]
	public void TheMenuRestartsTheStageForItsHeartsOrLeavesItAsFailed()
	{
		TestGame game = StageTest.StartStage();
		string screen = game.Run("click BtnMenu", "show");
		// The menu shows a restart cost of one heart, and closing it removes the menu.
		Assert.Contains("MenuDlg(Clone)/BtnRestart/LbRestartHeart = 1", screen);
		Assert.DoesNotContain("MenuDlg", game.Run("click MenuDlg(Clone)/BtnClose", "show"));
		game.Run("swipe left", "wait 0.5", "click BtnMenu", "click MenuDlg(Clone)/BtnRestart");
		// Restarting after a move opens the game over dialog marked as a restart.
		Assert.True(CSingleton<DlgManager>.Instance.GetDlg(eDLG_TYPE._2048GAMEOVER_DLG).GetComponent<_2048GameOverDlg>().m_isRestart);
		game.Run("click _2048GameOverDlg(Clone)/BtnOK", "wait 2", "click GameEndDlg(Clone)/BtnOK", "wait 3");
		screen = game.Show();
		// After the restart the hearts read 3 of 5 and the move counter is back at 0.
		Assert.Contains("Top/LbHeart = 3 / 5", screen);
		Assert.Contains("Top/LbMoveCount = 0", screen);
		game.Run("click BtnMenu", "click MenuDlg(Clone)/BtnWorld", "click _2048GameOverDlg(Clone)/BtnOK", "wait 2");
		// Leaving through the world button goes through the same game over dialog and ends as a
		// failed mission.
		Assert.Contains("GameEndDlg(Clone)/LbTitle = Mission Failed", game.Show());
		Assert.Empty(game.Errors);
	}

	[Fact]
	public void WithTooFewHeartsTheMenuRestartOffersAVideoForHearts()
	{
		TestGame game = StageTest.StartStage();
		User.m_heart.Set(0);
		string screen = game.Run("click BtnMenu", "click MenuDlg(Clone)/BtnRestart", "show");
		Assert.Contains("MessageBoxDlg(Clone)/LbNotify = Watch a video and get 3 hearts?", screen);
		// With no hearts the restart opens no game over dialog and offers a video instead. Yes
		// sets the hearts to 3.
		Assert.DoesNotContain("_2048GameOverDlg", screen);
		game.Run("click MessageBoxDlg(Clone)/ModeYesNo/BtnYes");
		Assert.Equal(3, User.m_heart.Get());
	}

	[Fact]
	public void ResetClearsProgressAndReloads()
	{
		TestGame game = StageTest.StartStage();
		game.Run("swipe left", "swipe up", "wait 0.5");
		User.m_money.Set(5000);
		// The seven-second wait lets the reload reach the world map again with the gold cleared.
		game.Run("click BtnReset", "wait 7");
		Assert.Equal(0, User.m_money.Get());
		Assert.Contains("WorldMapSubDlg", game.Show());
		Assert.Empty(game.Errors);
	}

	[Fact]
	public void TheDailyRewardIsGivenOnceADayOrTwiceAfterAVideo()
	{
		TestGame game = TestGame.Start();
		// Seven seconds covers the boot to the world map (2 + 1.5 + 3 seconds in BootTest).
		// Starting a stage then opens the daily reward.
		game.Run("wait 7", "click WorldMapSubDlg(Clone)/BtnStart", "wait 1.5");
		Assert.Contains("DailyAccessDlg(Clone)/BtnAds", game.Show());
		long gold = User.m_money.Get(), gem = User.m_gem.Get();
		int videos = UnityEngine.Advertisements.Advertisement.shown.Count;
		string screen = game.Run("click DailyAccessDlg(Clone)/BtnAds", "show");
		Assert.Equal(videos + 1, UnityEngine.Advertisements.Advertisement.shown.Count);
		Assert.DoesNotContain("DailyAccessDlg(Clone)/BtnAds", screen);
		Assert.Contains("DailyAccessDlg(Clone)/Reward1/LbBonus = +", screen);
		// The combined gold and gem gain from the video alone; it must be positive.
		long once = User.m_money.Get() - gold + User.m_gem.Get() - gem;
		Assert.True(once > 0);
		game.Run("click DailyAccessDlg(Clone)/BtnReceive");
		// Receiving after the video doubles the reward: the total gain is twice the video's share.
		Assert.Equal(2 * once, User.m_money.Get() - gold + User.m_gem.Get() - gem);
		Assert.DoesNotContain("DailyAccessDlg", game.Show());
		game.Run("click MissionStartDlg(Clone)/BtnClose", "click BtnMenu", "click MenuDlg(Clone)/BtnWorld", "click _2048GameOverDlg(Clone)/BtnOK", "wait 2",
			"click GameEndDlg(Clone)/BtnOK", "wait 3", "click WorldMapSubDlg(Clone)/BtnStart", "wait 1.5");
		// Leaving the stage and starting again on the same run does not show the daily reward a
		// second time.
		Assert.DoesNotContain("DailyAccessDlg", game.Show());
		Assert.Empty(game.Errors);
	}

	[Fact]
	public void BlockHelpShowsTheBlocksLevels()
	{
		TestGame game = StageTest.StartStage();
		StageTest.SetBoard(game, 2, 8);
		game.Run("click BtnBlockHelp");
		Assert.True(Grid.m_dicGrid[0][1].m_spBlockLevelBg.gameObject.activeInHierarchy);
		// The 8 at [0][1] shows level 3, since 8 = 2^3. A second click hides the level again.
		Assert.Equal("3", Grid.m_dicGrid[0][1].m_lbBlockLevel.text);
		game.Run("click BtnBlockHelp");
		Assert.False(Grid.m_dicGrid[0][1].m_spBlockLevelBg.gameObject.activeInHierarchy);
		Assert.Empty(game.Errors);
	}
}
