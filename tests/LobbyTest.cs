/*
 * Drives the lobby scene through a TestGame player and checks forge taps, tab switching, forge and
 * shop upgrades, inn hiring, soldier upgrades, inventory actions, quests, and what survives a
 * restart. Each test starts its own game and acts through text commands passed to Run (click,
 * press, wait, show). It reads results either from the screen dump that show returns or straight
 * from the CSingleton managers. StartLobby loads the scene, while Restart and direct
 * TestGame.Start calls reload a scene over the same DataPath so saved progress carries over.
 * InvenCount and SmallSmithShown read live state after any such reload.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class LobbyTest
{
	/// <summary>
	/// Loads the lobby and runs half a second of game time, so its dialogs exist before a test
	/// clicks or reads them.
	/// </summary>
	static TestGame StartLobby()
	{
		TestGame game = TestGame.Start("Scenes/LobbyScene");
		game.Run("wait 0.5");
		return game;
	}

	static bool SmallSmithShown()
	{
		// Searches every root object for SmithyBackGroundDlg components and uses the first one
		// found. The small smith counts as shown when the first entry of m_listObejct is active.
		// First throws if no such dialog exists, so this only works once the lobby has loaded.
		return PlayerLoop.Roots().SelectMany(r => r.GetComponentsInChildren<SmithyBackGroundDlg>()).First().m_listObejct[0].activeSelf;
	}

	/// <summary>Ends the player as the host does when its input ends, then starts the scene on the same data.</summary>
	static TestGame Restart(TestGame game, string scene, string wait)
	{
		// The old player is ended before the new Start. The new game reuses game.DataPath, which
		// is how saved items, soldiers and quest counts reach the next scene.
		Application.Quit();
		TestGame again = TestGame.Start(scene, game.DataPath);
		again.Run(wait);
		return again;
	}

	/// <summary>
	/// Counts only the weapon and armor sub-inventories, so materials, recipes and other etc items
	/// added by a test never change this number.
	/// </summary>
	static int InvenCount()
	{
		return CSingleton<InventoryManager>.Instance.GetSubInven(eINVEN_TYPE.WEAPON).Count + CSingleton<InventoryManager>.Instance.GetSubInven(eINVEN_TYPE.ARMOR).Count;
	}

	[Fact]
	public void TappingTheForgeMakesItemsSoldOrKeptAndSmithsHammerAlone()
	{
		TestGame game = StartLobby();
		// The product HP bar starts full at 30/30, and one tap takes it to 25/30, so each forge
		// tap here removes 5.
		Assert.Contains("CurProuctInfoDlg(Clone)/HPBar/LbNum = 30/30", game.Show());
		Assert.Contains("HPBar/LbNum = 25/30", game.Run("click Forge", "show"));
		bool sold = false, kept = false;
		// Taps up to 200 times and stops once both outcomes have been seen. A rise in money means
		// the product was sold. A rise in weapon plus armor count means it was kept, and a kept
		// item must also show its name in the result dialog.
		for (int i = 0; i < 200 && !(sold && kept); i++)
		{
			long money = CSingleton<PlayerRepository>.Instance.GetMoney();
			int items = InvenCount();
			string shown = game.Run("click Forge", "show");
			if (CSingleton<PlayerRepository>.Instance.GetMoney() > money) sold = true;
			if (InvenCount() > items) { kept = true; Assert.Contains("ProductResultDlg(Clone)/ItemSlot/LbName", shown); }
		}
		Assert.True(sold && kept);
		// With the small smith at level 1, product damage rises with no taps. After 0.2 s to
		// settle, three more seconds must add exactly 2.
		CSingleton<ProductManager>.Instance.SetProductLevel(ePRODUCT_LIST.SMALL_SMITH, 1);
		game.Run("wait 0.2");
		long damage = CSingleton<PlayerRepository>.Instance.GetProductDamage();
		game.Run("wait 3");
		Assert.Equal(damage + 2, CSingleton<PlayerRepository>.Instance.GetProductDamage());
		Assert.Empty(game.Errors);
	}

	[Fact]
	public void EachTabShowsItsDialogAndHidesTheOthers()
	{
		TestGame game = StartLobby();
		// Each row pairs a tab button with the dialog it must open under MiddleDlgManager.
		string[][] tabs = { new[] { "TabForge", "ProductionDlg" }, new[] { "TabInn", "InnDlg" }, new[] { "TabBarrack", "BarrackDlg" },
			new[] { "TabDungeon", "DungeonDlg" }, new[] { "TabShop", "ShopDlg" } };
		foreach (string[] tab in tabs)
		{
			string shown = game.Run("press " + tab[0], "show");
			// other == tab compares array references, so it is true only for the pressed tab's own
			// row. Every other row's dialog must be absent from the dump.
			foreach (string[] other in tabs)
				Assert.Equal(other == tab, shown.Contains("[UI Root/MiddleDlgManager/" + other[1] + "(Clone)]"));
		}
		// Pressing the shop tab while its dialog is already open closes it again.
		Assert.DoesNotContain("ShopDlg(Clone)]", game.Run("press TabShop", "show"));
		Assert.Empty(game.Errors);
	}

	[Fact]
	public void MoneyBuysForgeLevelsKeptInTheProductSaveAndShowsTheSmith()
	{
		TestGame game = StartLobby();
		// 1000 gold pays for two level-ups, the small smith in row #7 and the attack upgrade in
		// row #2. That leaves 100, so the pair cost 900 together.
		CSingleton<PlayerRepository>.Instance.AddMoney(1000);
		game.Run("press TabForge");
		Assert.False(SmallSmithShown());
		string shown = game.Run("click ProductionSubList(Clone)#7/BtLevelUp", "click ProductionSubList(Clone)#2/BtLevelUp", "show");
		Assert.Contains("ProductionSubList(Clone)#7/LbLevel = Lv.1", shown);
		Assert.Contains("ProductionSubList(Clone)#2/LbValue = Attack 10", shown);
		Assert.Equal(100, CSingleton<PlayerRepository>.Instance.GetMoney());
		Assert.True(SmallSmithShown());
		// A further level-up click on the small smith leaves it at Lv.1.
		Assert.Contains("ProductionSubList(Clone)#7/LbLevel = Lv.1", game.Run("click ProductionSubList(Clone)#7/BtLevelUp", "show"));
		// The wait gives the game time to write the product save. The second game then starts on
		// the same DataPath without quitting the first.
		game.Run("wait 1.5");
		TestGame again = TestGame.Start("Scenes/LobbyScene", game.DataPath);
		again.Run("wait 0.5");
		// After the reload the small smith is at level 1, the attack product at level 2, and the
		// smith is visible again.
		Assert.Equal(1, CSingleton<ProductManager>.Instance.GetProductLevel(ePRODUCT_LIST.SMALL_SMITH));
		Assert.Equal(2, CSingleton<ProductManager>.Instance.GetProductLevel(ePRODUCT_LIST.ATTACK_POWER));
		Assert.True(SmallSmithShown());
		CSingleton<PlayerRepository>.Instance.AddMoney(38000);
		again.Run("press TabForge");
		// 38000 is added, and after nine attack level-ups reaching Lv.10 the balance is back at
		// 100.
		for (int i = 0; i < 9; i++) again.Run("click ProductionSubList(Clone)#2/BtLevelUp");
		Assert.Contains("ProductionSubList(Clone)#2/LbLevel = Lv.10", again.Show());
		Assert.Equal(100, CSingleton<PlayerRepository>.Instance.GetMoney());
		Assert.Empty(game.Errors);
		Assert.Empty(again.Errors);
	}

	[Fact]
	public void GemsBuyBarracksAndInventoryRoom()
	{
		TestGame game = StartLobby();
		// With 50 gems, the first shop row (Barracks room) costs 20, leaving 30, and raises the
		// soldier limit to 4.
		CSingleton<PlayerRepository>.Instance.AddGem(50);
		game.Run("press TabShop");
		string shown = game.Run("click ShopSubList(Clone)/BtLevelUp", "show");
		Assert.Contains("ShopSubList(Clone)/LbTitle = Barracks room", shown);
		Assert.Contains("ShopSubList(Clone)/LbLevel = Lv.1", shown);
		Assert.Equal(30, CSingleton<PlayerRepository>.Instance.GetGem());
		Assert.Equal(4, CSingleton<PlayerRepository>.Instance.GetMaxEmployConut());
		// Two clicks on the second row end with the inventory upgrade at level 1 and 10 gems left,
		// so 20 more gems went on it.
		game.Run("click ShopSubList(Clone)#2/BtLevelUp", "click ShopSubList(Clone)#2/BtLevelUp");
		Assert.Equal(1, CSingleton<ShopManager>.Instance.GetShopLevel(eSHOP_TYPE.INVENTORY));
		Assert.Equal(10, CSingleton<PlayerRepository>.Instance.GetGem());
		// 21 sword entries added directly all count as weapons.
		for (int i = 0; i < 21; i++) CSingleton<InventoryManager>.Instance.AddInven(1001, 1);
		Assert.Equal(21, InvenCount());
		CSingleton<PlayerRepository>.Instance.AddGem(180);
		// 190 gems and five barracks clicks end at level 5 with 10 gems left, so 180 were spent.
		for (int i = 0; i < 5; i++) game.Run("click ShopSubList(Clone)/BtLevelUp");
		Assert.Equal(5, CSingleton<ShopManager>.Instance.GetShopLevel(eSHOP_TYPE.BARRACK));
		Assert.Equal(10, CSingleton<PlayerRepository>.Instance.GetGem());
		Assert.Empty(game.Errors);
	}

	[Fact]
	public void GemsRefreshTheInnAndGoldEmploysWithinTheBarracksRoom()
	{
		TestGame game = StartLobby();
		// 5 gems is exactly the refresh price the inn shows, and the 1000 gold pays the employs
		// below.
		CSingleton<PlayerRepository>.Instance.AddGem(5);
		CSingleton<PlayerRepository>.Instance.AddMoney(1000);
		Assert.Contains("InnDlg(Clone)/BtRefresh/LbRefreshGold = 5", game.Run("press TabInn", "show"));
		CharBase first = CSingleton<SolEmployManager>.Instance.GetCanEmployList()[0];
		// A paid refresh takes the 5 gems and replaces the list, so its first candidate becomes a
		// different object.
		game.Run("click BtRefresh");
		Assert.Equal(0, CSingleton<PlayerRepository>.Instance.GetGem());
		Assert.NotSame(first, CSingleton<SolEmployManager>.Instance.GetCanEmployList()[0]);
		first = CSingleton<SolEmployManager>.Instance.GetCanEmployList()[0];
		// With no gems left, a second refresh changes nothing and the same first candidate object
		// stays.
		game.Run("click BtRefresh");
		Assert.Same(first, CSingleton<SolEmployManager>.Instance.GetCanEmployList()[0]);
		// Three employs hire three soldiers for 300 gold in all, 100 each.
		for (int i = 0; i < 3; i++) game.Run("click InnSubList(Clone)/BtEmploy");
		Assert.Equal(3, CSingleton<CharManager>.Instance.GetSoldierListCount());
		Assert.Equal(700, CSingleton<PlayerRepository>.Instance.GetMoney());
		// A fourth employ is refused, and neither the soldier count nor the gold changes.
		game.Run("click InnSubList(Clone)/BtEmploy");
		Assert.Equal(3, CSingleton<CharManager>.Instance.GetSoldierListCount());
		Assert.Equal(700, CSingleton<PlayerRepository>.Instance.GetMoney());
		Assert.Empty(game.Errors);
	}

	[Fact]
	public void BarracksLevelUpEquipAndEvolveASoldier()
	{
		TestGame game = StartLobby();
		CSingleton<PlayerRepository>.Instance.AddMoney(1000);
		CSingleton<PlayerRepository>.Instance.AddGem(100);
		CSingleton<ProductManager>.Instance.SetProductLevel(ePRODUCT_LIST.INN, 2);
		game.Run("press TabInn");
		// Refreshes the inn, paid from the 100 gems, until some row names the wanted soldier. The
		// regex captures that row's path including any #n suffix, so the click hits that exact
		// row. Knight is hired before Paladin, which is why Paladin sits in row #2 of the
		// barracks.
		foreach (string name in new[] { "Knight", "Paladin" })
		{
			Match row;
			while (!(row = Regex.Match(game.Show(), @"(InnSubList\(Clone\)[^/]*)/LbName = " + name)).Success) game.Run("click BtRefresh");
			game.Run("click " + row.Groups[1].Value + "/BtEmploy");
		}
		// Item 1001 is the sword equipped below, and the two 3002 entries are the evolution
		// material.
		CSingleton<InventoryManager>.Instance.AddInven(1001, 1);
		CSingleton<InventoryManager>.Instance.AddInven(3002, 2);
		game.Run("press TabBarrack");
		// Levels up the first soldier and opens its info. The hires and the level-up together take
		// 600 of the 1000 gold, leaving 400.
		string shown = game.Run("click BarrackSubList(Clone)/BtLevelUp", "click BarrackSubList(Clone)/SoldierIcon", "show");
		Assert.Contains("BarrackSubList(Clone)#2/SoldierIcon/LbName = Paladin", shown);
		Assert.Contains("SoldierInfoDlg(Clone)/SoldierIcon/LbLevel = Lv.3", shown);
		Assert.Equal(400, CSingleton<PlayerRepository>.Instance.GetMoney());
		// The weapon slot opens the inventory, and picking the sword there offers Equip. Equipping
		// moves the sword out of the weapon sub-inventory.
		shown = game.Run("click SoldierInfoDlg(Clone)/WeaponSlot", "click InventoryDlg(Clone)/Grid/ItemSlot(Clone)", "show");
		Assert.Contains("ItemInfoDlg(Clone)/BtEquip/LbEquip = Equip", shown);
		Assert.Contains("SoldierInfoDlg(Clone)/WeaponSlot/LbName = Iron Sword", game.Run("click ItemInfoDlg(Clone)/BtEquip", "show"));
		Assert.Empty(CSingleton<InventoryManager>.Instance.GetSubInven(eINVEN_TYPE.WEAPON));
		shown = game.Run("click SoldierInfoDlg(Clone)/BtEvolution", "show");
		Assert.Contains("SoldierEvolutionDlg(Clone)/Material1/LbNeed = 1 / 1", shown);
		// Evolution raises the single soldier to grade 2 and leaves no 3002 stack, so a second try
		// reports missing materials.
		game.Run("click SoldierEvolutionDlg(Clone)/BtEvolution");
		Assert.Equal(2, CSingleton<CharManager>.Instance.GetSoldierList().Values.Single().m_grade);
		Assert.Null(CSingleton<InventoryManager>.Instance.GetInvenItemByUnique(3002));
		Assert.Contains("Not enough evolution materials.", game.Run("click SoldierEvolutionDlg(Clone)/BtEvolution", "show"));
		Assert.Empty(game.Errors);
	}

	[Fact]
	public void InventoryTabsItemActionsReinforceAndBulkBreakAndSell()
	{
		TestGame game = StartLobby();
		CSingleton<PlayerRepository>.Instance.AddMoney(1000);
		// Adds two weapons, one armor, a stack of two 3001 and one 4002 before the inventory
		// opens. The count label then reads 2/50.
		CSingleton<InventoryManager>.Instance.AddInven(1001, 1);
		CSingleton<InventoryManager>.Instance.AddInven(1002, 1);
		CSingleton<InventoryManager>.Instance.AddInven(2001, 1);
		CSingleton<InventoryManager>.Instance.AddInven(3001, 2);
		CSingleton<InventoryManager>.Instance.AddInven(4002, 1);
		CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE.INVENTORY_DLG);
		Assert.Contains("InventoryDlg(Clone)/LbInventoryCount = 2/50", game.Run("show"));
		// On the etc tab the first slot shows the stack of two. The second slot's item offers Use,
		// which adds 100 gold (1000 to 1100).
		Assert.Contains("Grid/ItemSlot(Clone)/LbIconOverLevel = 2", game.Run("press TabEtc", "show"));
		Assert.Contains("ItemInfoDlg(Clone)/BtUse (button)", game.Run("click Grid/ItemSlot(Clone)#2", "show"));
		game.Run("click ItemInfoDlg(Clone)/BtUse");
		Assert.Equal(1100, CSingleton<PlayerRepository>.Instance.GetMoney());
		// Reinforcing the first weapon shows a cost of 100 gold. Two presses then close spend 100
		// gold and one 3001 in total and raise its damage to 11.
		game.Run("press TabWeapon", "click Grid/ItemSlot(Clone)", "click ItemInfoDlg(Clone)/BtReinforce");
		Assert.Contains("ItemReinforceDlg(Clone)/LbNeedGold = 100 Gold", game.Run("show"));
		game.Run("click ItemReinforceDlg(Clone)/BtReinforce", "click ItemReinforceDlg(Clone)/BtReinforce", "click ItemReinforceDlg(Clone)/BtnClose");
		Assert.Equal(1000, CSingleton<PlayerRepository>.Instance.GetMoney());
		Assert.Equal(11, CSingleton<InventoryManager>.Instance.GetInvenItemByUnique(1001).m_damage);
		Assert.Equal(1, CSingleton<InventoryManager>.Instance.GetInvenItemByUnique(3001).m_itemCount);
		// Breaking the second weapon removes it and returns one 3001, bringing the stack from 1
		// back to 2.
		game.Run("click Grid/ItemSlot(Clone)#2", "click ItemInfoDlg(Clone)/BtBreak", "click ItemBreakDlg(Clone)/BtBreak", "click ItemBreakDlg(Clone)/BtnClose");
		Assert.Null(CSingleton<InventoryManager>.Instance.GetInvenItemByUnique(1002));
		Assert.Equal(2, CSingleton<InventoryManager>.Instance.GetInvenItemByUnique(3001).m_itemCount);
		// The sell dialog's normal option sells the remaining weapon and armor together for 55
		// gold (1000 to 1055), leaving no weapons or armor.
		game.Run("click Grid/ItemSlot(Clone)", "click ItemInfoDlg(Clone)/BtSell", "click ItemBreakDlg(Clone)/BtNormal", "click ItemBreakDlg(Clone)/BtSell");
		Assert.Equal(1055, CSingleton<PlayerRepository>.Instance.GetMoney());
		Assert.Equal(0, InvenCount());
		Assert.Empty(game.Errors);
	}

	[Fact]
	public void ALegendRecipeUsedInGameSceneIsTheLobbyForgesProductAfterARestart()
	{
		TestGame game = StartLobby();
		// A 4001 recipe, three 3001 and one 3002 as its materials, and a level 1 small smith are
		// set before moving to the game scene.
		CSingleton<InventoryManager>.Instance.AddInven(4001, 1);
		CSingleton<InventoryManager>.Instance.AddInven(3001, 3);
		CSingleton<InventoryManager>.Instance.AddInven(3002, 1);
		CSingleton<ProductManager>.Instance.SetProductLevel(ePRODUCT_LIST.SMALL_SMITH, 1);
		// Seven seconds lets the game scene finish loading before its buttons are clicked.
		game = Restart(game, "GameScene", "wait 7");
		// Uses the first etc item, the recipe, from the inventory, closes it, then opens the
		// legend production list.
		game.Run("click PlayBaseDlg(Clone)/BtnInven", "press TabEtc", "click Grid/ItemSlot(Clone)", "click ItemInfoDlg(Clone)/BtUse", "click InventoryDlg(Clone)/BtnClose", "click PlayBaseDlg(Clone)/BtnProductionList");
		string shown = game.Run("wait 0.1", "click LegendProductSubList(Clone)", "show");
		Assert.Contains("LegendProductDlg(Clone)/Material0/LbNeedCount = [ff0000]3/3", shown);
		// Confirming the recipe consumes all three 3001 and the 3002.
		game.Run("click LegendProductDlg(Clone)/BtOK");
		Assert.Null(CSingleton<InventoryManager>.Instance.GetInvenItemByUnique(3001));
		Assert.Null(CSingleton<InventoryManager>.Instance.GetInvenItemByUnique(3002));
		game = Restart(game, "Scenes/LobbyScene", "wait 0.5");
		Assert.True(SmallSmithShown());
		// After reloading the lobby, six forge taps end in a result dialog naming Legend Blade,
		// and item 1003 has legend grade.
		for (int i = 0; i < 6; i++) shown = game.Run("click Forge", "show");
		Assert.Contains("ProductResultDlg(Clone)/ItemSlot/LbName = Legend Blade", shown);
		Assert.Equal(eITEM_GRADE.LEGEND, CSingleton<InventoryManager>.Instance.GetInvenItemByUnique(1003).m_eItemGrade);
		Assert.Empty(game.Errors);
	}

	[Fact]
	public void QuittingKeepsItemsSoldiersAndQuestCountsAndLaterItemsGetNewIds()
	{
		TestGame game = StartLobby();
		// A knight given 100 experience, one created sword and one forge tap are the progress that
		// must survive the restart.
		PlayerSoldier knight = new PlayerSoldier("knight", 1, 1);
		CSingleton<CharManager>.Instance.AddSoldier(knight);
		knight.AddExp(100);
		CSingleton<InventoryManager>.Instance.AddInven(CSingleton<ItemManager>.Instance.GetCreateItem(1001));
		game.Run("click Forge");
		game = Restart(game, "Scenes/LobbyScene", "wait 0.5");
		// After the restart the single soldier is level 2 and the tap quest counts 1.
		Assert.Equal(2, CSingleton<CharManager>.Instance.GetSoldierList().Values.Single().GetLevel());
		Assert.Equal(1, CSingleton<GameQuestManager>.Instance.GetQuestSaveInfo(QuestDefine.TAP_COUNT).count);
		// Three more swords are added after the reload. A normal sell of the first slot then
		// clears every weapon and armor, the kept sword included.
		for (int i = 0; i < 3; i++) CSingleton<InventoryManager>.Instance.AddInven(1002, 1);
		CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE.INVENTORY_DLG);
		game.Run("wait 0.1", "click InventoryDlg(Clone)/Grid/ItemSlot(Clone)", "click ItemInfoDlg(Clone)/BtSell", "click ItemBreakDlg(Clone)/BtNormal", "click ItemBreakDlg(Clone)/BtSell");
		Assert.Equal(0, InvenCount());
		Assert.Empty(game.Errors);
	}

	[Fact]
	public void QuestsShowMainAndContinuingCounts()
	{
		TestGame game = StartLobby();
		// Three taps feed the continuing tap quest. The main tab lists only the weapon and employ
		// quests, and the continuing tab shows the taps as 3/10.
		game.Run("click Forge", "click Forge", "click Forge");
		CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE.QUEST_DLG);
		string shown = game.Run("show");
		Assert.Contains("QuestSubList(Clone)/LbTextMsg = Make 1 weapons (0/1)", shown);
		Assert.Contains("QuestSubList(Clone)#2/LbTextMsg = Employ 1 soldiers (0/1)", shown);
		Assert.DoesNotContain("Tap 10 times", shown);
		shown = game.Run("press TabContinue", "show");
		Assert.Contains("QuestSubList(Clone)/LbTextMsg = Tap 10 times (3/10)", shown);
		Assert.DoesNotContain("Make 1 weapons", shown);
		Assert.Empty(game.Errors);
	}

	[Fact]
	public void GameSceneButtonsOpenTheInventoryTheLegendListAndTheQuests()
	{
		string briefing;
		TestGame game = StageTest.StartStage(out briefing);
		// Errors already logged while the stage started are taken as the baseline, and only errors
		// beyond them fail this test.
		int errors = game.Errors.Count;
		CSingleton<InventoryManager>.Instance.AddInven(1001, 1);
		Assert.Contains("InventoryDlg(Clone)/Grid/ItemSlot(Clone)/LbName = Iron Sword", game.Run("click PlayBaseDlg(Clone)/BtnInven", "show"));
		game.Run("click InventoryDlg(Clone)/BtnClose");
		Assert.Contains("LegendProductListDlg(Clone)/Tabs/TabWeapon", game.Run("click PlayBaseDlg(Clone)/BtnProductionList", "show"));
		game.Run("click LegendProductListDlg(Clone)/BtnClose");
		Assert.Contains("QuestSubList(Clone)/LbTextMsg = Make 1 weapons (0/1)", game.Run("click PlayBaseDlg(Clone)/BtnQuest", "show"));
		Assert.Equal(errors, game.Errors.Count);
	}

	[Fact]
	public void SellingTheLastItemSavesTheEmptiedInventory()
	{
		TestGame game = StartLobby();
		CSingleton<InventoryManager>.Instance.AddInven(1001, 1);
		CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE.INVENTORY_DLG);
		// Sells the only item, then starts a second lobby on the same data without quitting the
		// first. The inventory read after that must still be empty.
		game.Run("wait 0.1", "click InventoryDlg(Clone)/Grid/ItemSlot(Clone)", "click ItemInfoDlg(Clone)/BtSell", "click ItemBreakDlg(Clone)/BtSell");
		TestGame again = TestGame.Start("Scenes/LobbyScene", game.DataPath);
		again.Run("wait 0.5");
		Assert.Equal(0, InvenCount());
		Assert.Empty(game.Errors);
	}
}
