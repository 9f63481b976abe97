using UnityEngine;

/// <summary>
/// Root of LobbyScene (the RPG): creates the scene objects the dialogs find by name, initialises
/// the RPG singletons, places the smithy, the tab bar and the product info, ticks the
/// non-MonoBehaviour managers, hands a tap on the forge to ProductManager and saves the RPG when
/// the application pauses or quits.
/// </summary>
public class LobbySceneRoot : MonoBehaviour
{
	static bool m_isRpgInitialized = false;

	void Awake()
	{
		GameSceneRoot.CreateUIRoot();
		// The notices of a scene loaded before are gone with it.
		CSingleton<MessageManager>.Instance.Init();
		GameSceneRoot.InitBaseManagers();

		// Placed first: ProductManager's save reading shows the bought smiths on it.
		GameObject smithy = GameObject.Instantiate(Resources.Load("Object/Dlg/SmithyBackGroundDlg") as GameObject);
		smithy.GetComponentInChildren<UIButton>().onClick.Add(new EventDelegate(this, "OnClickForge"));

		InitRpgManagers();
		GameObject.Instantiate(Resources.Load("Object/Dlg/CurProuctInfoDlg") as GameObject);
		GameObject.Instantiate(Resources.Load("Object/Dlg/BottomMenuDlg") as GameObject);
	}

	/// <summary>
	/// Battle constants and attack types before the char and item tables, items before the saved
	/// soldiers and inventory that hold them, the forge last. GameScene calls it too for its
	/// inventory, crafting and quest buttons.
	/// </summary>
	public static void InitRpgManagers()
	{
		if (m_isRpgInitialized)
			return;
		m_isRpgInitialized = true;
		CSingleton<OptionManager>.Instance.Initialize();
		CSingleton<BattleManager>.Instance.Initialize();
		CSingleton<ItemManager>.Instance.Initialize();
		new Table_EQUIP_LEVEL_PANALTY();
		CSingleton<CharManager>.Instance.Initialize();
		CSingleton<ItemMakingManager>.Instance.Initialize();
		CSingleton<SolEmployManager>.Instance.Initialize();
		CSingleton<GameQuestManager>.Instance.Initialize();
		CSingleton<GameQuestManager>.Instance.ReadXML();
		CSingleton<ShopManager>.Instance.Initialize();
		CSingleton<DungeonManager>.Instance.Initialize();
		CSingleton<InventoryManager>.Instance.Load();
		CSingleton<ProductManager>.Instance.Initialize();
	}

	/// <summary>
	/// Writes what the RPG holds only in memory: items, soldiers with their level and equipment,
	/// quest counts and the forge's product.
	/// </summary>
	public static void SaveRpg()
	{
		CSingleton<InventoryManager>.Instance.Save();
		CSingleton<CharManager>.Instance.Save();
		CSingleton<GameQuestManager>.Instance.WriteXML();
		CSingleton<ProductManager>.Instance.WriteXML();
	}

	void OnApplicationPause(bool pause)
	{
		if (pause)
			SaveRpg();
	}

	void OnApplicationQuit()
	{
		SaveRpg();
	}

	public void OnClickForge()
	{
		CSingleton<GameQuestManager>.Instance.AddQuestSaveInfoCount(QuestDefine.TAP_COUNT, 1);
		CSingleton<ProductManager>.Instance.OnClickAttack(CSingleton<ProductManager>.Instance.GetTapAttackPower());
	}

	void Update()
	{
		PlayTime.Update();
		CSingleton<ProductManager>.Instance.Update();
		CSingleton<GameQuestManager>.Instance.Update();
		CSingleton<DungeonManager>.Instance.Update();

		if (Input.GetKeyDown(KeyCode.Escape))
		{
			CSingleton<DlgManager>.Instance.LastDlgClose();
		}
	}
}
