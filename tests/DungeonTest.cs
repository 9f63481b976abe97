/*
 * These tests drive the lobby scene through TestGame scripts: each one starts the scene, adds one
 * knight to CharManager, opens the dungeon tab, then clicks UI paths, waits game time and checks
 * both the shown UI text and the singletons' state. OpenDungeons is always called first.
 * PlaceKnight seats the knight through the soldier list. Monster reads a room's first enemy.
 * KnightsBlow sets both sides' stats and polls until one blow lands.
 */
using Xunit;

public class DungeonTest
{
	/// <summary>The RPG scene with one hired knight (arranged; hiring is the inn's job), on the DUNGEON tab.</summary>
	static TestGame OpenDungeons(out PlayerSoldier knight)
	{
		TestGame game = TestGame.Start("Scenes/LobbyScene");
		game.Run("wait 0.5");
		knight = new PlayerSoldier("knight", 1, 1);
		CSingleton<CharManager>.Instance.AddSoldier(knight);
		game.Run("press TabDungeon");
		return game;
	}

	/// <summary>Puts the knight in the room of the dungeon on that row ("" the first, "#2" the second) through its soldier list.</summary>
	static void PlaceKnight(TestGame game, string row = "")
	{
		// Opens that row's soldier list and picks its first entry; the 0.3-second wait lets the
		// room fill before callers read it.
		game.Run("click DungeonSubList(Clone)" + row + "/BtnSoldier", "click SoldierSubList(Clone)/BtnSelect", "wait 0.3");
	}

	static CharBase Monster(int dungeon)
	{
		// Rooms are numbered from 1, matching list rows. Each call reads the batch again, so after
		// a kill it returns the replacement monster, not the old one.
		return CSingleton<DungeonManager>.Instance.GetBattleRoom(dungeon).m_enemyBatch.GetBattleCharByIndex(0).m_charBase;
	}

	/// <summary>HP the monster loses to the knight's next blow, with both sides' stats set for it.</summary>
	static long KnightsBlow(TestGame game, PlayerSoldier knight, long damage, int critical, int monsterLevel, long defence)
	{
		CharBase monster = Monster(1);
		knight.m_damage = damage;
		knight.m_criticalRate = critical;
		// Held fixed so that only the critical rate passed in decides whether the critical case
		// traced in the blow test applies.
		knight.m_criticalDamage = 15000;
		monster.m_level = monsterLevel;
		monster.m_defence = defence;
		// Resetting HP to 1000 on every call makes the return value one blow's damage rather than
		// the total so far.
		monster.m_hp = monster.m_maxHP = 1000;
		// Polls for at most 3 seconds and stops at the first HP change; if no blow lands, the
		// result is 0.
		for (int i = 0; i < 30 && monster.m_hp == 1000; i++) game.Run("wait 0.1");
		return 1000 - monster.m_hp;
	}

	[Fact]
	public void ListShowsEachDungeonItsDetailAndTheSoldierListPutsASoldierInItsRoom()
	{
		PlayerSoldier knight;
		TestGame game = OpenDungeons(out knight);
		string list = game.Show();
		Assert.Contains("DungeonSubList(Clone)/LbDungeonName = Goblin Cave", list);
		Assert.Contains("DungeonSubList(Clone)#2/LbComment = The orc king's fortress", list);
		string detail = game.Run("click DungeonSubList(Clone)/BtnDetail", "show");
		Assert.Contains("DungeonDetailInfoDlg(Clone)/LbDungeonComment = A cave full of goblins", detail);
		Assert.DoesNotContain("DungeonDetailInfoDlg", game.Run("click DungeonDetailInfoDlg(Clone)/BtnClose", "show"));
		Assert.Contains("SoldierSubList(Clone)/Slot/LbName = Knight", game.Run("click DungeonSubList(Clone)/BtnSoldier", "show"));
		string room = game.Run("click SoldierSubList(Clone)/BtnSelect", "wait 0.3", "show");
		Assert.DoesNotContain("SoldierListDlg", room);
		// The room holds the very object added in OpenDungeons, so later stat changes on the
		// knight reach the battle.
		Assert.Same(knight, CSingleton<DungeonManager>.Instance.GetBattleRoom(1).m_playerBatch.GetBattleCharByIndex(0).m_charBase);
		Assert.Contains("Soldier/HPBar/LbNum = 10,000/10,000", room);
		Assert.Contains("Enemy/HPBar/LbNum = 50/50", room);
		// A seated soldier drops out of the list.
		Assert.DoesNotContain("Knight", game.Run("click DungeonSubList(Clone)/BtnSoldier", "show"));
		Assert.Empty(game.Errors);
	}

	[Fact]
	public void LevelUpRaisesTheDungeonLevelForMoneyAndMonstersComeAtIt()
	{
		PlayerSoldier knight;
		TestGame game = OpenDungeons(out knight);
		CSingleton<PlayerRepository>.Instance.AddMoney(150);
		// 150 gold pays one level-up: the check below shows it costs 100, leaving 50.
		game.Run("click DungeonSubList(Clone)/BtnLevelUp");
		Assert.Equal(2, CSingleton<PlayerRepository>.Instance.GetDungeonLevel(1));
		Assert.Equal(50, CSingleton<PlayerRepository>.Instance.GetMoney());
		// With only 50 left, this second click changes neither the level nor the money.
		game.Run("click DungeonSubList(Clone)/BtnLevelUp");
		Assert.Equal(2, CSingleton<PlayerRepository>.Instance.GetDungeonLevel(1));
		Assert.Equal(50, CSingleton<PlayerRepository>.Instance.GetMoney());
		PlaceKnight(game);
		Assert.Equal(2, Monster(1).GetLevel());
		// A level 1 monster shows 50 HP; at level 2 it has 100.
		Assert.Equal(100, Monster(1).m_maxHP);
		Assert.Empty(game.Errors);
	}

	[Fact]
	public void ABeatenMonsterPaysGoldAndExpAndTheNextComes()
	{
		PlayerSoldier knight;
		TestGame game = OpenDungeons(out knight);
		PlaceKnight(game);
		CharBase first = Monster(1);
		// At 1 HP the knight's next blow kills; the loop waits at most 3 seconds for it.
		first.m_hp = 1;
		for (int i = 0; i < 30 && !first.IsDie(); i++) game.Run("wait 0.1");
		// The extra 0.2 seconds gives the replacement monster time to appear.
		string row = game.Run("wait 0.2", "show");
		Assert.Equal(20, CSingleton<PlayerRepository>.Instance.GetMoney());
		Assert.Equal(10, knight.m_exp);
		Assert.Equal(1, knight.GetLevel());
		Assert.NotSame(first, Monster(1));
		Assert.Contains("Soldier/ExpBar/LbNum = 10/100", row);
		Assert.Contains("Enemy/HPBar/LbNum = 50/50", row);
		Assert.Empty(game.Errors);
	}

	[Fact]
	public void BlowDamageIsCutByDefenceRaisedByACriticalAndCutByTheTargetsLevelLead()
	{
		PlayerSoldier knight;
		TestGame game = OpenDungeons(out knight);
		// The battle's base rate plus DEX 5 / 20 * 100.
		Assert.Equal(500, knight.m_criticalRate);
		PlaceKnight(game);
		// 10 * 10 / (10 + 5)
		Assert.Equal(6, KnightsBlow(game, knight, 10, 0, 1, 5));
		// 10 + 150% = 25, then 25 * 25 / (25 + 5)
		Assert.Equal(20, KnightsBlow(game, knight, 10, 10000, 1, 5));
		// A lead of 3 levels: the level 3 row, 15%.
		Assert.Equal(85, KnightsBlow(game, knight, 100, 0, 4, 0));
		Assert.Empty(game.Errors);
	}

	[Fact]
	public void AFallenSoldierLeavesTheRoomAndTheMonsterStays()
	{
		PlayerSoldier knight;
		TestGame game = OpenDungeons(out knight);
		PlaceKnight(game);
		CharBase monster = Monster(1);
		// At 1 HP the goblin's first blow fells the knight.
		knight.m_hp = 1;
		game.Run("wait 1");
		Assert.True(knight.IsDie());
		Assert.Equal(0, CSingleton<DungeonManager>.Instance.GetBattleRoom(1).m_playerBatch.GetCharCount());
		Assert.Same(monster, Monster(1));
		// A fallen soldier is back in the list and can be placed again.
		Assert.Contains("SoldierSubList(Clone)/Slot/LbName = Knight", game.Run("click DungeonSubList(Clone)/BtnSoldier", "show"));
		Assert.Empty(game.Errors);
	}

	[Fact]
	public void MonsterSkillsBuffDefenceAndAttackForTheirTimeAndStealHp()
	{
		PlayerSoldier knight;
		TestGame game = OpenDungeons(out knight);
		PlaceKnight(game, "#2");
		CharBase orc = Monster(2);
		// Thick hide: level 3 defence 18 + 20%.
		Assert.Equal(21, orc.m_defence);
		// Polls up to 10 seconds until the first skill spends MP from the starting 50.
		for (int i = 0; i < 100 && orc.m_mp == 50; i++) game.Run("wait 0.1");
		// War cry: 10 MP for 5 seconds of 30% more attack.
		Assert.Equal(40, orc.m_mp);
		game.Run("wait 2");
		// 45 raised 30% is 58.5, shown as 58, so the fraction is dropped.
		Assert.Equal(58, orc.m_damage);
		game.Run("wait 3.2");
		// About 5.2 seconds after the cry the buff has ended and attack is back to its base.
		Assert.Equal(45, orc.m_damage);
		// Blood thirst: 20% of each blow dealt comes back as HP.
		orc.m_hp = 500;
		game.Run("wait 3");
		Assert.True(orc.m_hp > 500);
		Assert.Empty(game.Errors);
	}

	[Fact]
	public void ASoldierInARoomRecoversMpAndHpEveryFiveSeconds()
	{
		PlayerSoldier knight;
		TestGame game = OpenDungeons(out knight);
		PlaceKnight(game);
		knight.m_mp = 0;
		knight.m_hp = 5000;
		knight.m_recoveryTime.SetEndTime();
		// 5.2 seconds covers one five-second recovery tick, so MP goes from 0 to exactly 15.
		game.Run("wait 5.2");
		// 1% of 1,500 MP and of 10,000 HP, less the goblin's blows.
		Assert.Equal(15, knight.m_mp);
		Assert.True(knight.m_hp > 5000);
		Assert.Empty(game.Errors);
	}
}
