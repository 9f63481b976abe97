/*
 * Keeps every open dialog by type, along with the prefab paths used to create dialogs and the
 * shared UI font. Initialize sets the font from the font entries, then fills the path table. A
 * dialog enters m_dlgList only through its own InitDlgBase, called from AddDlg. It leaves through
 * RemoveDlg when it is destroyed. LoadDlg instantiates a prefab and then looks up the dialog that
 * the new object registered. ShowDlg and LoadDlg reactivate a registered dialog instead of making
 * a second one. Dialogs flagged to close on back key are also kept in opening order, and
 * LastDlgClose closes the most recent one.
 */
using UnityEngine;
using System.Collections.Generic;

public class DlgManager : CSingleton<DlgManager>
{
	public Font m_font = null;
	
	/// <summary>
	/// Font entries keyed by country name, plus a "COMMON" fallback; AddFontData keeps the first
	/// entry for each key.
	/// </summary>
	Dictionary<string, SYSTEM_FONT> m_listFontData = new Dictionary<string, SYSTEM_FONT>();
	/// <summary>
	/// Includes hidden dialogs, since hiding only deactivates the object.
	/// </summary>
	Dictionary<eDLG_TYPE, DlgBase> m_dlgList= new Dictionary<eDLG_TYPE, DlgBase>();
	Dictionary<eDLG_TYPE, string> m_dlgPrefepList = new Dictionary<eDLG_TYPE, string>();
	/// <summary>
	/// Back-key dialogs in the order they registered; the last entry is the next one to close.
	/// </summary>
	List<DlgBase> m_listOrder = new List<DlgBase>();

	private DlgManager()
	{}
	
	/// <summary>
	/// Call once. A second call would throw in LoadDlgPath because those keys already exist.
	/// SetFont runs first and reads m_listFontData, so font entries must be added before this.
	/// </summary>
	public bool Initialize()
	{
		Table_SYSTEM_FONT table = new Table_SYSTEM_FONT();
		SetFont();
		LoadDlgPath();
		return true;
	}

	public int GetOpenDlgCount()
	{
		// Counts registered dialogs, including hidden ones.
		return m_dlgList.Count;
	}
	
	public void AddFontData(SYSTEM_FONT data)
	{
		if(m_listFontData.ContainsKey(data.Country) == false)
		{
			m_listFontData.Add(data.Country, data);
		}
	}

	public void SetFont()
	{
		string fontPath = "Font/";
		
		// Picks the entry for the current language name. Without one it uses "COMMON", and the
		// lookup throws if that entry is also missing.
		if(m_listFontData.ContainsKey(CSingleton<LanguageManager>.Instance.GetLanguage().ToString()) == true)
		{
			fontPath += m_listFontData[CSingleton<LanguageManager>.Instance.GetLanguage().ToString()].FileName;
		}
		else
		{
			fontPath += m_listFontData["COMMON"].FileName;
		}
		
		m_font = ResourceLoad.LoadFont(fontPath);
	}
	
	public void AddDlg(DlgBase dlg)
	{
		// Dictionary.Add throws on a second dialog of the same type.
		m_dlgList.Add(dlg.GetDlgType(), dlg);
		
		// BackKey 면 따로 리스트에 넣어준다
		if(dlg.m_bBackKeyClose)
		{
			m_listOrder.Add(dlg);
		}
	}
	
	public DlgBase GetDlg(eDLG_TYPE type)
	{
		if(m_dlgList.ContainsKey(type)==false)
			return null;

		return m_dlgList[type];
	}
	
	public void RemoveDlg(DlgBase dlg)
	{
		DlgBase registered;
		// Unregisters only when the stored dialog is this one, so a stale instance of the same
		// type cannot remove the current one. A repeat call for the same dialog is a no-op.
		if(m_dlgList.TryGetValue(dlg.GetDlgType(), out registered) && registered == dlg)
			m_dlgList.Remove(dlg.GetDlgType());
		
		// BlckKey 라면 당연히 오더리스트에서도 지워줘야한다
		if(dlg.m_bBackKeyClose)
		{
			for(int i = 0; i <m_listOrder.Count; i++)
			{
				if(dlg == m_listOrder[i])
				{
					m_listOrder.RemoveAt(i);
					break;
				}
			}
		}
	}

	////뒤로가기 버튼으로 Dlg를 닫으면 true를 반환한다.
	////닫은것이 없다면 false를 반환
	public bool LastDlgClose()
	{
		// Returns false when no back-key dialog is open.
		if(m_listOrder.Count <= 0)
			return false;

		int iLastIndex = m_listOrder.Count - 1;
		// Close destroys the dialog, and its OnDestroy removes it from m_listOrder through
		// RemoveDlg.
		m_listOrder[iLastIndex].Close();
		return true;
	}
	
	public void Close(eDLG_TYPE type)
	{
		DlgBase dlg = GetDlg(type);
		if(dlg == null)
		{
			return;
		}
		// Unregisters right away, because Destroy in Close only takes effect at the end of the
		// frame. The later OnDestroy call to RemoveDlg then finds nothing to remove.
		RemoveDlg(dlg);
		dlg.Close();
	}
	
	public DlgBase ShowDlg(eDLG_TYPE type, bool isShow = true)
	{
		DlgBase dlg = GetDlg(type);
		
		if(dlg != null)
		{
			// Hiding keeps the dialog registered. Showing it again returns the same instance with
			// its state kept.
			dlg.gameObject.SetActive(isShow);
			dlg.OnActive(isShow);
			return m_dlgList[type];
		}
		else if(isShow == false)
			return null;

		dlg = LoadDlg(type);
		return dlg;
	}
	
	public DlgBase LoadDlg(eDLG_TYPE type)
	{
		DlgBase dlg = GetDlg(type);
		
		// An already registered dialog is reactivated and gets OnActive(true) instead of being
		// instantiated again.
		if(dlg != null)
		{
			dlg.gameObject.SetActive(true);
			dlg.OnActive(true);
			return dlg;
		}
		
		// Types with no prefab path give null.
		if(m_dlgPrefepList.ContainsKey(type) == false)
			return null;
		
		GameObject loadDlg = Resources.Load(m_dlgPrefepList[type]) as GameObject;
		
		if(loadDlg == null)
		{
			MessageManager.LogError(string.Format("Not Exist Dlg {0}", m_dlgPrefepList[type]));
			return null;
		}
		
		// The new dialog's Awake runs during Instantiate when the prefab is active, and calls
		// InitDlgBase, which registers it in m_dlgList. The lookup below depends on that.
		loadDlg = GameObject.Instantiate(loadDlg) as GameObject;
		
		// If the prefab did not register under this type, null is returned even though the object
		// was created.
		if(m_dlgList.ContainsKey(type) == false)
			return null;
		
		// Newly created dialogs also get OnActive(true), the same as reactivated ones.
		m_dlgList[type].OnActive(true);
		return m_dlgList[type];
	}
	
	private void LoadDlgPath()
	{
		// Maps each dialog type to a prefab path under Resources. A type missing here cannot be
		// opened through LoadDlg or ShowDlg.
		m_dlgPrefepList.Add(eDLG_TYPE.GAME_LOGO_DLG,			"Object/Dlg/2048/GameLogoDlg");
		m_dlgPrefepList.Add(eDLG_TYPE.LOADING_DLG,				"Object/Dlg/LoadingDlg");
		m_dlgPrefepList.Add(eDLG_TYPE.MESSAGEBOX_DLG,			"Object/Dlg/MessageBoxDlg");
		m_dlgPrefepList.Add(eDLG_TYPE.ITEMINFO_DLG,				"Object/Dlg/Item/ItemInfoDlg");
		m_dlgPrefepList.Add(eDLG_TYPE.INVENTORY_DLG,			"Object/Dlg/Item/InventoryDlg");
		m_dlgPrefepList.Add(eDLG_TYPE.ITEM_REINFORCE_DLG,		"Object/Dlg/Item/ItemReinforceDlg");
		m_dlgPrefepList.Add(eDLG_TYPE.ITEMBEAK_DLG,				"Object/Dlg/Item/ItemBreakDlg");
		m_dlgPrefepList.Add(eDLG_TYPE.LEGEND_PRODUCT_DLG,		"Object/Dlg/Item/LegendProductDlg");
		m_dlgPrefepList.Add(eDLG_TYPE.LEGEND_PRODUCT_LIST_DLG,	"Object/Dlg/Item/LegendProductListDlg");
		m_dlgPrefepList.Add(eDLG_TYPE.QUEST_DLG,				"Object/Dlg/Quest/QuestDlg");
		m_dlgPrefepList.Add(eDLG_TYPE.SOLDIER_INFO_DLG,			"Object/Dlg/Soldier/SoldierInfoDlg");
		m_dlgPrefepList.Add(eDLG_TYPE.SOLDIER_EVOLUTION_DLG,	"Object/Dlg/Soldier/SoldierEvolutionDlg");
		m_dlgPrefepList.Add(eDLG_TYPE.SOLDIER_LIST_DLG,			"Object/Dlg/Soldier/SoldierListDlg");

		//팅커랩
		m_dlgPrefepList.Add(eDLG_TYPE.PRODUCTION_DLG,			"Object/Dlg/ProductionDlg");
		m_dlgPrefepList.Add(eDLG_TYPE.INN_DLG,					"Object/Dlg/InnDlg");
		m_dlgPrefepList.Add(eDLG_TYPE.BARRACK_DLG,				"Object/Dlg/BarrackDlg");
		m_dlgPrefepList.Add(eDLG_TYPE.DUNGEON_DLG,				"Object/Dlg/DungeonDlg");
		m_dlgPrefepList.Add(eDLG_TYPE.SHOP_DLG,					"Object/Dlg/ShopDlg");
		m_dlgPrefepList.Add(eDLG_TYPE.PRODUCT_RESULT_DLG,		"Object/Dlg/ProductResultDlg");
		m_dlgPrefepList.Add(eDLG_TYPE.DUNGEON_DETAIL_DLG,		"Object/Dlg/DungeonDetailInfoDlg");

		//2048
		m_dlgPrefepList.Add(eDLG_TYPE.EVENT_CODE_DLG,			"Object/Dlg/2048/CouponCodeDlg");

		//매우 메인
		m_dlgPrefepList.Add(eDLG_TYPE._2048OPENING_DLG,			"Object/Dlg/2048/OpeningDlg");
		m_dlgPrefepList.Add(eDLG_TYPE._2048START_DLG,			"Object/Dlg/2048/StartWindowDlg");
		m_dlgPrefepList.Add(eDLG_TYPE._2048GAME_END_DLG,		"Object/Dlg/2048/GameEndDlg");
		m_dlgPrefepList.Add(eDLG_TYPE._2048LOADING_DLG,			"Object/Dlg/2048/LoadingDlg");
		m_dlgPrefepList.Add(eDLG_TYPE._2048SHOP_DLG,			"Object/Dlg/2048/_2048ShopDlg");
		m_dlgPrefepList.Add(eDLG_TYPE._2048_SHOP_PACKAGE_DLG,	"Object/Dlg/2048/ShopPackageDlg");
		m_dlgPrefepList.Add(eDLG_TYPE._2048SHOP_REWARD_ADS_PASS_DLG,"Object/Dlg/2048/ShopRewardAdsPassDlg");
		m_dlgPrefepList.Add(eDLG_TYPE._2048SHOP_ADS_REMOVE_DLG,	"Object/Dlg/2048/ShopAdsRemoveDlg");
		
		//인게임 전용
		m_dlgPrefepList.Add(eDLG_TYPE._2048GAMEOVER_DLG,		"Object/Dlg/2048/_2048GameOverDlg");		
		m_dlgPrefepList.Add(eDLG_TYPE._2048LEVELUP_DLG,			"Object/Dlg/2048/_2048LevelUpDlg");
		m_dlgPrefepList.Add(eDLG_TYPE._2048PLAYER_TITLE_GET_DLG,"Object/Dlg/2048/PlayerTitleGetDlg");
		
		m_dlgPrefepList.Add(eDLG_TYPE._2048MENU_DLG,			"Object/Dlg/2048/MenuDlg");
		m_dlgPrefepList.Add(eDLG_TYPE._2048BOMB_DLG,			"Object/Dlg/2048/BombMessageDlg");
		m_dlgPrefepList.Add(eDLG_TYPE._2048CHALLENGE_DLG,		"Object/Dlg/2048/ChallengeDlg");

		m_dlgPrefepList.Add(eDLG_TYPE._2048PLAYER_TITLE_DLG,	"Object/Dlg/2048/PlayTitleDlg");
		m_dlgPrefepList.Add(eDLG_TYPE._2048CHALLENG_COMPLETE_DLG,"Object/Dlg/2048/_2048ChallengeCompleteDlg");
		m_dlgPrefepList.Add(eDLG_TYPE._2048WORLDMAP_DLG,		"Object/Dlg/2048/WorldMapDlg");
		
		m_dlgPrefepList.Add(eDLG_TYPE._2048MISSION_CLEAR_EFFECT_DLG,	"Object/Dlg/2048/MissionClearEffectDlg");
		m_dlgPrefepList.Add(eDLG_TYPE._2048TUTORIAL_DLG,				"Object/Dlg/2048/TutorialDlg");
		m_dlgPrefepList.Add(eDLG_TYPE._2048LEVELUP_PACKAGE_DLG,		"Object/Dlg/2048/LevelPackDlg");

		m_dlgPrefepList.Add(eDLG_TYPE._2048CASHITEM_RESULT_DLG,	"Object/Dlg/2048/CashItemResultDlg");
		m_dlgPrefepList.Add(eDLG_TYPE._2048PROLOGUE_DLG,	"Object/Dlg/2048/PrologueDlg");
		m_dlgPrefepList.Add(eDLG_TYPE._2048MAP_BUY_MESSAGE_DLG,	"Object/Dlg/2048/MapBuyMessageDlg");
		
		m_dlgPrefepList.Add(eDLG_TYPE._2048MAIL_BOX_DLG,	"Object/Dlg/2048/MailMainDlg");
		m_dlgPrefepList.Add(eDLG_TYPE._2048MAILBOX_POPUP_DLG,	"Object/Dlg/2048/MailBoxPopupDlg");
		m_dlgPrefepList.Add(eDLG_TYPE._2048BLOCK_LIST_DLG,	"Object/Dlg/2048/BlockDicDlg");
		m_dlgPrefepList.Add(eDLG_TYPE._2048PLAY_TUTORIAL_DLG, "Object/Dlg/2048/PlayTutorialDlg");
		m_dlgPrefepList.Add(eDLG_TYPE._2048MY_INFO_DLG,	"Object/Dlg/2048/MyInfoDlg");
		
		m_dlgPrefepList.Add(eDLG_TYPE._2028STAR_RESULT_DLG, "Object/Dlg/2048/StarResultDlg");
		m_dlgPrefepList.Add(eDLG_TYPE._2048_MISSION_START_DLG, "Object/Dlg/2048/MissionStartDlg");
		
		m_dlgPrefepList.Add(eDLG_TYPE._2048SPACESHIP_DLG, "Object/Dlg/2048/SpaceShipDlg");
		m_dlgPrefepList.Add(eDLG_TYPE._2048SPACESHIP_GET_DLG, "Object/Dlg/2048/SpaceshipGetDlg");
		
		m_dlgPrefepList.Add(eDLG_TYPE._2048GAMBLE_DLG, "Object/Dlg/2048/GambleDlg");
		
		///설정 팝업
		m_dlgPrefepList.Add(eDLG_TYPE.SETTING_DLG, "Object/Dlg/2048/SettingDlg");

		//게임 나가기
		m_dlgPrefepList.Add(eDLG_TYPE.GAME_END_DLG, "Object/Dlg/2048/GameAppEndDlg");
		
		//샵 연결
		m_dlgPrefepList.Add(eDLG_TYPE.SHOP_POPUP, "Object/Dlg/2048/ShopPopupDlg");
		
		//출석보상
		m_dlgPrefepList.Add(eDLG_TYPE._2048DailyAccessReward_DLG, "Object/Dlg/2048/DailyAccessDlg");

		//합성
		m_dlgPrefepList.Add(eDLG_TYPE._2048COMPOSE_DLG, "Object/Dlg/2048/ComposeDlg");

		//fx 파일
		//콤보 fx
		m_dlgPrefepList.Add(eDLG_TYPE._2048COMBO_TITLE_DLG_FX,	"Object/Dlg/2048/fx/ComboTitleDlg");
	}
}
