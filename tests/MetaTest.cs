/*
 * Plays the stage scene's challenges, titles, player info, spaceships and gacha through TestGame
 * commands, checking both screen dumps and the _2048User, challenge, title, skill and gacha
 * singletons. Move swipes until the move counter rises by one, which one test uses to complete a
 * challenge. Owned sums item counts and owned spaceships, so a spin can be shown to have paid
 * something without knowing what it picked. Gacha tests wait 15 s after a spin, then close
 * CashItemResultDlg and SpaceshipGetDlg before going on.
 */
using UnityEngine;
using Xunit;

/// <summary>Challenges, titles, my info, spaceships and the gacha, played from the board.</summary>
public class MetaTest
{
	/// <summary>Swipes until the board moves once.</summary>
	static void Move(TestGame game)
	{
		// Tries the four directions in turn, at most eight swipes with half a second of game time
		// each, and stops once the move count changes. Exactly one move must have happened.
		int moves = CSingleton<_2048User>.Instance.m_moveCount.Get();
		string[] ways = { "left", "up", "right", "down" };
		for (int i = 0; i < 8 && CSingleton<_2048User>.Instance.m_moveCount.Get() == moves; i++)
			game.Run("swipe " + ways[i % 4], "wait 0.5");
		Assert.Equal(moves + 1, CSingleton<_2048User>.Instance.m_moveCount.Get());
	}

	[Fact]
	public void RepeatChallengeDoneByAMovePaysItsGemsOnceAndReopensTheList()
	{
		TestGame game = StageTest.StartStage();
		// 199 puts the block-move repeat challenge one short of its 200 goal, so a single move
		// completes it.
		CSingleton<_2048ChallengeManager>.Instance.m_repeatChallangeCurCount.Set((int)eCHALLENGE_TYPE.BLOCK_MOVE, 199);
		Assert.False(game.Active("BtnChallenge/Noti"));
		Move(game);
		// Completion pops a clickable complete dialog and lights the challenge button's dot.
		Assert.Contains("_2048ChallengeCompleteDlg(Clone) (button)", game.Show());
		Assert.True(game.Active("BtnChallenge/Noti"));

		string list = game.Run("click _2048ChallengeCompleteDlg(Clone)", "click PlayBaseDlg(Clone)/BtnChallenge", "show");
		Assert.DoesNotContain("_2048ChallengeCompleteDlg", list);
		Assert.Contains("ChallengeDlg(Clone)/Tabs/BtnRepeatOn", list);
		Assert.Contains("ChallengeSubList(Clone)/Gauge/LbNum = 200/200", list);
		Assert.True(game.Active("Tabs/NotiRepeat"));
		long gems = CSingleton<_2048User>.Instance.m_gem.Get();
		// Claiming pays 5 gems, closes the list and shows the reward result.
		string paid = game.Run("click ChallengeSubList(Clone)/BtnReward", "show");
		Assert.Equal(gems + 5, CSingleton<_2048User>.Instance.m_gem.Get());
		Assert.DoesNotContain("ChallengeDlg(Clone)", paid);
		Assert.Contains("CashItemResultDlg(Clone)/Reward/Item1/LbValue", paid);

		// Closing the result reopens the list on the repeat tab with the gauge reset to 0/200, no
		// reward button and the dot off.
		string reopened = game.Run("click CashItemResultDlg(Clone)/BtnOK", "show");
		Assert.Contains("ChallengeDlg(Clone)/Tabs/BtnRepeatOn", reopened);
		Assert.Contains("ChallengeSubList(Clone)/Gauge/LbNum = 0/200", reopened);
		Assert.DoesNotContain("BtnReward", reopened);
		Assert.False(game.Active("BtnChallenge/Noti"));
		Assert.Equal(gems + 5, CSingleton<_2048User>.Instance.m_gem.Get());
		Assert.Empty(game.Errors);
	}

	[Fact]
	public void GoldForTwoRepeatsAtOnceWaitsAsTwoRewardsAndTheRestCarriesOver()
	{
		TestGame game = StageTest.StartStage();
		// Adds 100000 - start + 1234 gold, so the coin challenge reads 101,234 whatever it held
		// before: twice the 50,000 goal plus 1,234.
		long start = CSingleton<_2048ChallengeManager>.Instance.m_repeatChallangeCurCount.Get((int)eCHALLENGE_TYPE.GET_COIN);
		CSingleton<_2048User>.Instance.m_money.Add(100000 - start + 1234);
		string list = game.Run("click PlayBaseDlg(Clone)/BtnChallenge", "show");
		Assert.Contains("ChallengeSubList(Clone)#4/Gauge/LbNum = 101,234/50,000", list);
		long gems = CSingleton<_2048User>.Instance.m_gem.Get();
		// Each claim subtracts one goal, from 101,234 to 51,234 to 1,234. The two claims pay 5
		// gems each, and the 1,234 left cannot be claimed.
		string once = game.Run("click ChallengeSubList(Clone)#4/BtnReward", "click CashItemResultDlg(Clone)/BtnOK", "show");
		Assert.Contains("ChallengeSubList(Clone)#4/Gauge/LbNum = 51,234/50,000", once);
		string twice = game.Run("click ChallengeSubList(Clone)#4/BtnReward", "click CashItemResultDlg(Clone)/BtnOK", "show");
		Assert.Contains("ChallengeSubList(Clone)#4/Gauge/LbNum = 1,234/50,000", twice);
		Assert.DoesNotContain("BtnReward", twice);
		Assert.Equal(gems + 10, CSingleton<_2048User>.Instance.m_gem.Get());
		Assert.Empty(game.Errors);
	}

	[Fact]
	public void VideoCompletesTheFirstVideoChallengeAndItsNextGradeTakesItsPlace()
	{
		TestGame game = StageTest.StartStage();
		// A free spin after a video, given 15 s to finish, counts as one watched video. The result
		// and ship dialogs are closed before the dot is checked.
		game.Run("click PlayBaseDlg(Clone)/BtnGacha", "click GambleDlg(Clone)/BtnFree", "click MessageBoxDlg(Clone)/ModeYesNo/BtnYes", "wait 15");
		game.Run("click CashItemResultDlg(Clone)/BtnOK", "click SpaceshipGetDlg(Clone)/BtnOK", "click GambleDlg(Clone)/BtnClose");
		Assert.True(game.Active("BtnChallenge/Noti"));

		// The one-time tab lists Watch 1 videos in row #6 with a reward. Claiming pays 10 gems and
		// replaces the row with Watch 5 videos, which has nothing to claim.
		string one = game.Run("click PlayBaseDlg(Clone)/BtnMenu", "click MenuDlg(Clone)/BtnChallenge", "click ChallengeDlg(Clone)/Tabs/BtnOne", "show");
		Assert.Contains("Tabs/BtnOneOn", one);
		Assert.Contains("ChallengeSubList(Clone)#6/LbTitle = Watch 1 videos", one);
		Assert.DoesNotContain("Watch 5 videos", one);
		Assert.Contains("ChallengeSubList(Clone)#6/BtnReward", one);
		long gems = CSingleton<_2048User>.Instance.m_gem.Get();
		string next = game.Run("click ChallengeSubList(Clone)#6/BtnReward", "click CashItemResultDlg(Clone)/BtnOK", "show");
		Assert.Equal(gems + 10, CSingleton<_2048User>.Instance.m_gem.Get());
		Assert.Contains("Tabs/BtnOneOn", next);
		Assert.Contains("ChallengeSubList(Clone)#6/LbTitle = Watch 5 videos", next);
		Assert.DoesNotContain("Watch 1 videos", next);
		Assert.DoesNotContain("BtnReward", next);

		// The same video also counts toward the repeat challenge, shown as 1/3.
		string repeat = game.Run("click ChallengeDlg(Clone)/Tabs/BtnRepeat", "show");
		Assert.Contains("Watch 3 videos", repeat);
		Assert.Contains("ChallengeSubList(Clone)#3/Gauge/LbNum = 1/3", repeat);
		Assert.Empty(game.Errors);
	}

	[Fact]
	public void TitleListShowsEveryTitleFromTheBoardTheMenuAndMyInfo()
	{
		TestGame game = StageTest.StartStage();
		// The list has eight titles, the last needing 2,000,000 and paying 200 cash, and a ninth
		// row must not exist.
		string titles = game.Run("click PlayBaseDlg(Clone)/BtnTitle", "show");
		Assert.Contains("PlayTitleDlg(Clone)/Current/LbTitleName = Settler", titles);
		Assert.Contains("PlayTitleSubList(Clone)#2/LbTitle = Village Chief", titles);
		Assert.Contains("PlayTitleSubList(Clone)#8/LbValue = 2,000,000", titles);
		Assert.Contains("PlayTitleSubList(Clone)#8/LbCash = 200", titles);
		Assert.DoesNotContain("PlayTitleSubList(Clone)#9", titles);

		// Opening titles from the menu closes the menu, and opening them from my info closes my
		// info, so only the title dialog remains.
		string menu = game.Run("click PlayTitleDlg(Clone)/BtnClose", "click PlayBaseDlg(Clone)/BtnMenu", "click MenuDlg(Clone)/BtnPlayerTitle", "show");
		Assert.DoesNotContain("MenuDlg(Clone)", menu);
		Assert.Contains("PlayTitleDlg(Clone)/Current/LbTitleName = Settler", menu);
		string info = game.Run("click PlayTitleDlg(Clone)/BtnClose", "click PlayBaseDlg(Clone)/BtnMyInfo", "click MyInfoDlg(Clone)/BtnTitle", "show");
		Assert.DoesNotContain("MyInfoDlg(Clone)", info);
		Assert.Contains("PlayTitleDlg(Clone)/LbTitle", info);
		Assert.Empty(game.Errors);
	}

	[Fact]
	public void MyInfoFromTheMenuShowsLevelTitleShipBuffsAndSkills()
	{
		TestGame game = StageTest.StartStage();
		string info = game.Run("click PlayBaseDlg(Clone)/BtnMenu", "click MenuDlg(Clone)/BtnMyInfo", "show");
		// A new player shows level 1, no experience, the Settler title, the starter ship with its
		// +5% merge gold buff, a +0% ship gold bonus, and skills in slots 1 and 4.
		Assert.Contains("MyInfoDlg(Clone)/LbLevel = 1", info);
		Assert.Contains("MyInfoDlg(Clone)/ExpBar/LbExp = 0/", info);
		Assert.Contains("MyInfoDlg(Clone)/LbTitleName = Settler", info);
		Assert.Contains("MyInfoDlg(Clone)/Ship/LbSpaceName = Starter Ship", info);
		Assert.Contains("MyInfoDlg(Clone)/Buff/LbCOMBINEGOLD = +5%", info);
		Assert.Contains("MyInfoDlg(Clone)/Buff/LbGOLDSPACESHIPBONUS = +0%", info);
		Assert.Contains("MyInfoDlg(Clone)/Skills/Skill1/LbName = Bomb", info);
		Assert.Contains("MyInfoDlg(Clone)/Skills/Skill4/LbName = Gold Buff", info);
		Assert.DoesNotContain("MyInfoDlg", game.Run("click MyInfoDlg(Clone)/BtnClose", "show"));
		Assert.Empty(game.Errors);
	}

	[Fact]
	public void SpaceshipListEquipsAnOwnedShipAndClosesBackToMyInfo()
	{
		TestGame game = StageTest.StartStage();
		// Marks ship 2 as owned once. Changing the count opens the get dialog, which is closed
		// first.
		CSingleton<_2048TitleManager>.Instance.m_listGotSpaceShip.Set(2, 1); // owns the miner too
		string list = game.Run("click SpaceshipGetDlg(Clone)/BtnOK", "click PlayBaseDlg(Clone)/BtnSpaceShip", "show");
		// Two of eight ships are owned, and the equipped starter shows its detail and check mark.
		Assert.Contains("SpaceShipDlg(Clone)/LbSpaceShipCount = 2 / 8", list);
		Assert.Contains("SpaceShipDlg(Clone)/Detail/LbSpaceShipName = Starter Ship", list);
		Assert.Contains("SpaceShipDlg(Clone)/Detail/LbDesc = Merge gold +5%", list);
		Assert.Contains("SpaceShipSubList(Clone)/SpaceshipFrame/Check = v", list);

		// Selecting row #2 equips ship 2. Splitting on the check text gives two parts, so exactly
		// one row is checked.
		string equipped = game.Run("click SpaceShipSubList(Clone)#2", "click SpaceShipDlg(Clone)/Detail/BtnSelect", "show");
		Assert.Equal(2, CSingleton<_2048User>.Instance.m_curSpaceShip.Get());
		Assert.Contains("SpaceShipDlg(Clone)/Detail/LbSpaceShipName = Gold Miner", equipped);
		Assert.Contains("SpaceShipSubList(Clone)#2/SpaceshipFrame/Check = v", equipped);
		Assert.Equal(2, equipped.Split("Check = v").Length);
		// Closing the list returns to my info, which now shows the new ship.
		string back = game.Run("click SpaceShipDlg(Clone)/BtnClose", "show");
		Assert.DoesNotContain("SpaceShipDlg", back);
		Assert.Contains("MyInfoDlg(Clone)/Ship/LbSpaceName = Gold Miner", back);
		Assert.Empty(game.Errors);
	}

	[Fact]
	public void NewShipOpensTheGetDialogARepeatComposesAndBothRaiseTheBuff()
	{
		TestGame game = StageTest.StartStage();
		PlayerPrefsSaveArray<int> ships = CSingleton<_2048TitleManager>.Instance.m_listGotSpaceShip;
		// As the gacha's spaceship reward does.
		ships.Set(2, ships.Get(2) + 1);
		string got = game.Show();
		Assert.Contains("SpaceshipGetDlg(Clone)/BtnOK", got);
		// The first copy of ship 2 sets the gold ship buff to 1000. Buff values use units where
		// 2000 shows as +20%, so this is +10%.
		Assert.Equal(1000, CSingleton<SkillManager2>.Instance.GetBuffValue(e2048SKILL_TYPE.GOLDSPACESHIPBONUS));

		game.Run("click SpaceshipGetDlg(Clone)/BtnOK");
		// A second copy opens the compose dialog first, showing one star before and two after. The
		// get dialog follows only after OK, and the buff doubles to 2000.
		ships.Set(2, ships.Get(2) + 1);
		string compose = game.Show();
		Assert.Contains("ComposeDlg(Clone)/Before/Stars/Star1 = *", compose);
		Assert.DoesNotContain("ComposeDlg(Clone)/Before/Stars/Star2", compose);
		Assert.Contains("ComposeDlg(Clone)/After/Stars/Star2 = *", compose);
		Assert.DoesNotContain("SpaceshipGetDlg", compose);
		Assert.Contains("SpaceshipGetDlg(Clone)/BtnOK", game.Run("click ComposeDlg(Clone)/BtnOK", "show"));
		Assert.Equal(2000, CSingleton<SkillManager2>.Instance.GetBuffValue(e2048SKILL_TYPE.GOLDSPACESHIPBONUS));
		string info = game.Run("click SpaceshipGetDlg(Clone)/BtnOK", "click PlayBaseDlg(Clone)/BtnMyInfo", "show");
		Assert.Contains("MyInfoDlg(Clone)/Buff/LbGOLDSPACESHIPBONUS = +20%", info);
		Assert.Empty(game.Errors);
	}

	[Fact]
	public void FreeSpinAfterAVideoPaysOnceThenWaitsForItsDelay()
	{
		TestGame game = StageTest.StartStage();
		// Counts the videos already shown, so only the one from this spin is compared.
		int videos = UnityEngine.Advertisements.Advertisement.shown.Count;
		string box = game.Run("click PlayBaseDlg(Clone)/BtnGacha", "click GambleDlg(Clone)/BtnFree", "show");
		// The free button asks before the video and reads ready. Yes plays one video, pays
		// something, and starts a countdown shown from 03 : 59.
		Assert.Contains("MessageBoxDlg(Clone)/LbNotify = Watch a video for a free spin?", box);
		Assert.Contains("GambleDlg(Clone)/BtnFree/LbNoChargeTime = Free spin ready", box);
		int before = Owned();
		game.Run("click MessageBoxDlg(Clone)/ModeYesNo/BtnYes", "wait 15");
		Assert.Equal(videos + 1, UnityEngine.Advertisements.Advertisement.shown.Count);
		Assert.True(Owned() > before);
		Assert.Contains("GambleDlg(Clone)/BtnFree/LbNoChargeTime = 03 : 59 :", game.Show());

		// Pressing free again during the countdown opens no prompt and plays no video.
		game.Run("click CashItemResultDlg(Clone)/BtnOK", "click SpaceshipGetDlg(Clone)/BtnOK", "click GambleDlg(Clone)/BtnFree");
		Assert.DoesNotContain("MessageBoxDlg", game.Show());
		Assert.Equal(videos + 1, UnityEngine.Advertisements.Advertisement.shown.Count);
		Assert.Empty(game.Errors);
	}

	/// <summary>Items and spaceships the player holds, all counted.</summary>
	static int Owned()
	{
		_2048User user = CSingleton<_2048User>.Instance;
		int count = user.GetItemCount(eSAVE_ITEM.BOMB_ITEM) + user.GetItemCount(eSAVE_ITEM.AUTO_PLAY_SKILL_ITEM)
			+ user.GetItemCount(eSAVE_ITEM.UPGRADE_BUILDING_ITEM) + user.GetItemCount(eSAVE_ITEM.GOLD_EXP_BUFF_ITEM);
		// Spaceship indices 0 to 99 are summed as owned counts.
		for (int i = 0; i < 100; i++)
			count += CSingleton<_2048TitleManager>.Instance.m_listGotSpaceShip.Get(i);
		return count;
	}

	[Fact]
	public void GoldSpinTakesItsCostAndPaysAWeightedPick()
	{
		TestGame game = StageTest.StartStage();
		long cost = _2048GachaManager.Instance.GOLD_GACHA_COST;
		// Gold is one more than the cost, so a spin leaves exactly 1 and pays something.
		CSingleton<_2048User>.Instance.m_money.Set(cost + 1);
		int before = Owned();
		Assert.Contains("GambleDlg(Clone)/BtnGold (button)", game.Run("click PlayBaseDlg(Clone)/BtnGacha", "show"));
		game.Run("click GambleDlg(Clone)/BtnGold", "wait 15");
		Assert.Equal(1, CSingleton<_2048User>.Instance.m_money.Get());
		Assert.True(Owned() > before);

		// Too little gold now: the dialog opens with the spin button off and nothing is taken.
		string poor = game.Run("click CashItemResultDlg(Clone)/BtnOK", "click SpaceshipGetDlg(Clone)/BtnOK", "click GambleDlg(Clone)/BtnClose",
			"click PlayBaseDlg(Clone)/BtnGacha", "click GambleDlg(Clone)/BtnGold", "wait 15", "show");
		Assert.Contains("GambleDlg(Clone)/BtnGoldOff (button)", poor);
		Assert.DoesNotContain("GambleDlg(Clone)/BtnGold (button)", poor);
		Assert.Equal(1, CSingleton<_2048User>.Instance.m_money.Get());
		Assert.Empty(game.Errors);
	}

	[Fact]
	public void GemSpinAsksFirstAndTakesGemsOnlyOnYes()
	{
		TestGame game = StageTest.StartStage();
		int cost = _2048GachaManager.Instance.GEM_GACHA_COST;
		// Gems are exactly the cost. The prompt names the cost, No takes nothing, and Yes takes
		// all of it and pays something.
		CSingleton<_2048User>.Instance.m_gem.Set(cost);
		string box = game.Run("click PlayBaseDlg(Clone)/BtnGacha", "click GambleDlg(Clone)/BtnGem", "show");
		Assert.Contains("MessageBoxDlg(Clone)/LbNotify = Spin for " + cost + " gems?", box);
		game.Run("click MessageBoxDlg(Clone)/ModeYesNo/BtnNo", "wait 15");
		Assert.Equal(cost, CSingleton<_2048User>.Instance.m_gem.Get());

		int before = Owned();
		game.Run("click GambleDlg(Clone)/BtnGem", "click MessageBoxDlg(Clone)/ModeYesNo/BtnYes", "wait 15");
		Assert.Equal(0, CSingleton<_2048User>.Instance.m_gem.Get());
		Assert.True(Owned() > before);
		Assert.Empty(game.Errors);
	}
}
