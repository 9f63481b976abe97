/*
 * Runs the crafting loop: per-type upgrade levels, the item currently being made, and the damage
 * that taps and automatic smiths feed into it. OnClickAttack adds damage to PlayerRepository, and
 * once it reaches the current level's item HP, OnComplateProduct pays out or stores the item and
 * clears it, so the next tap rolls a new one. ProductDropItemInfo rolls that item by weighted
 * chance from the drop group named by the level's item data. Levels and the in-progress item are
 * saved to the "Product" XML; level changes set a dirty flag that Update flushes through
 * UpdateSave.
 */
using UnityEngine;
using System;
using System.Xml;
using System.Collections.Generic;

/// <summary>
/// Holds one drop group's entries together with the running sum of their ItemProb weights.
/// </summary>
public class ProductDropItemInfo
{
	float	m_fTotalRate;

	List<PRODUCT_ITEMDROP>	m_listDropItemData = new List<PRODUCT_ITEMDROP>();

	public ProductDropItemInfo() {
		

	}

	public void		AddDropItemData(PRODUCT_ITEMDROP drop) {
		m_listDropItemData.Add(drop);
		m_fTotalRate += drop.ItemProb;
	}

	/// <summary>
	/// Weighted pick. It rolls a value between 0 and the total weight, then walks the entries
	/// adding weights until the sum reaches the roll. With weights 2, 3 and 5 and a roll of 4.0,
	/// the sums are 2 and then 5, so the second entry is chosen. It returns null only when the
	/// group has no entries.
	/// </summary>
	public Item		GetFixedRandItem() {
		float	defaultProb = UnityEngine.Random.Range(0.0f, m_fTotalRate);
		float	prob = 0f;

		foreach ( PRODUCT_ITEMDROP drop in m_listDropItemData ) {
			prob += drop.ItemProb;
			if ( prob >= defaultProb ) {
				// Unity's int Random.Range excludes the maximum, so the count runs from ItemNumMin
				// to ItemNumMax - 1.
				int			itemNum = UnityEngine.Random.Range(drop.ItemNumMin, drop.ItemNumMax);

				Item	item = CSingleton<ItemManager>.Instance.GetCreateItem(drop.ItemUnique, itemNum, true, true);

				return	item;
			}
		}

		return	null;
	}
}

public class ProductManager : CSingleton<ProductManager>
{
	/// <summary>
	/// Public tuning values; this class itself never reads them.
	/// </summary>
	public int	BASE_CRITICAL_RATE;
	public int	BASE_CRITICAL_DAMAGE;

	// 제품 목록
	Dictionary<int, PRODUCT_BASE>	m_listProductBaseData = new Dictionary<int, PRODUCT_BASE>();
	Dictionary<int, PRODUCT_ITEM>	m_listProductItemData = new Dictionary<int, PRODUCT_ITEM>();

	Dictionary<int, PRODUCT_LIST_UI_DATA>	m_listProductUIListData = new Dictionary<int, PRODUCT_LIST_UI_DATA>();

	Dictionary<string, ProductDropItemInfo>	m_listDropData = new Dictionary<string, ProductDropItemInfo>();

	// 현재 보유중인 리스트 레벨;
	Dictionary<ePRODUCT_LIST, int>	m_curProductList = new Dictionary<ePRODUCT_LIST, int>();

	/// <summary>
	/// Dirty flag set by SetProductLevel and cleared by UpdateSave after a write.
	/// </summary>
	bool		bIsChangedLevel = false;

	/// <summary>
	/// Cached tap damage; 0 means "not computed yet" to GetTapAttackPower.
	/// </summary>
	long			m_tapAttackPower;

	FrameTimer	m_saveTimer = new FrameTimer(1);

	PRODUCT_BASE	m_curProductBaseAtackData;
	PRODUCT_ITEM	m_curProductItemData;

	CurProuctInfoDlg	m_curProductInfoDlg;
	Item			m_curProductItem;
	public bool		m_bIsMakeItem = false;

	/// <summary>
	/// Used by InitSmithTime as the delay of each smith's timer.
	/// </summary>
	public float	ADD_SMALL_SMITH;
	public float	ADD_MEDIUM_SMITH;
	public float	ADD_LARGE_SMITH;

	FrameTimer	m_small_SmithTimer = new FrameTimer();

	FrameTimer	m_medium_SmithTimer = new FrameTimer();

	FrameTimer	m_large_SmithTimer = new FrameTimer();

	ProductManager() {}

	public bool Initialize()
	{
		new Table_PRODUCT_CONSTANT();
		new Table_PRODUCT_BASE();
		new Table_PRODUCT_LIST_UI_DATA();
		new Table_PRODUCT_ITEMDROP();

		ReadXML();

		return true;
	}

	public void		GMCommand_AllDelLevel() {
		m_curProductList.Clear();
		WriteXML();
	}

	/// <summary>
	/// Types with no stored level start at 0 for the three smiths, which stay inactive until
	/// bought, and at 1 for every other type.
	/// </summary>
	public int	GetProductLevel(ePRODUCT_LIST eType) {
		if ( false == m_curProductList.ContainsKey(eType) ) {
			if ( eType == ePRODUCT_LIST.SMALL_SMITH ||
				eType == ePRODUCT_LIST.MEDIUM_SMITH ||
				eType == ePRODUCT_LIST.LARGE_SMITH )
				return 0;
			else 
				return 1;
		}
		return m_curProductList[eType];
	}

	/// <summary>
	/// Every call marks the levels dirty, including the calls made from ReadXML while loading, so
	/// the next save tick rewrites the file.
	/// </summary>
	public void		SetProductLevel(ePRODUCT_LIST eType, int level) {
		if ( false == m_curProductList.ContainsKey(eType) )
			m_curProductList.Add(eType, level);

		bIsChangedLevel = true;

		m_curProductList[eType] = level;
	}

	/// <summary>
	/// Restores levels and the in-progress item, then calls SetCurProductItem, which keeps the
	/// restored item or rolls a new one, and refreshes the smithy background dialog if it is
	/// loaded.
	/// </summary>
	public	void	ReadXML() {
		XMLRead		xml = new XMLRead("Product");

		XmlElement		rootElement = xml.GetChild("Product", "ProductLevel");

		if ( rootElement != null ) {
			XmlNodeList		elementList = rootElement.GetElementsByTagName("ProductLevel");
			if ( elementList != null ) {
				int		type = 0;
				int		level = 0;
				foreach ( XmlNode node in elementList ) {
					if ( XMLRead.GetAttribute(node, "productunique", out type) && XMLRead.GetAttribute(node, "value", out level) ) {
						SetProductLevel((ePRODUCT_LIST)type, level);
					}
				}
			}
		}

		XmlElement		productItem = xml.GetChild("Product", "ProductItem");
		if ( productItem != null ) {
			int	bMakeItem = 0;
			// IsMake is stored as 0 or 1; any value above 0 reads as true.
			XMLRead.GetAttribute(productItem, "IsMake", out bMakeItem);

			m_bIsMakeItem = bMakeItem > 0 ? true : false;

			XmlNodeList		itemList = productItem.GetElementsByTagName("Item");
			if ( itemList != null ) {
				foreach ( XmlNode node in itemList ) {
					// If there are several Item nodes, the last one wins; an item with unique 0
					// counts as no item.
					m_curProductItem = new Item(node);
					if ( m_curProductItem.m_itemUnique == 0 )
						m_curProductItem = null;
				}
			}
		}

		SetCurProductItem();

		SmithyBackGroundDlg		SmithyBackGround = CSingleton<DlgManager>.Instance.GetDlg(eDLG_TYPE.SMITHYBACKGROUND_DLG) as SmithyBackGroundDlg;
		if ( SmithyBackGround != null )
			SmithyBackGround.SetObject();
	}

	/// <summary>
	/// Levels of 0 are not written, so on reading, a missing type falls back to GetProductLevel's
	/// default. The ProductItem element is written only while an item is in progress.
	/// </summary>
	public void		WriteXML() {
		XMLWrite	xml = new XMLWrite("Product");

		XmlElement	productLevelDataElement = xml.CreateChild("Product", "ProductLevel");

		foreach ( KeyValuePair<ePRODUCT_LIST, int> product in m_curProductList ) {
			if ( product.Value == 0 )
				continue;
			XmlElement	productElement = xml.CreateElement(productLevelDataElement, "ProductLevel");
			productElement.SetAttribute("productunique", ((int)product.Key).ToString());
			productElement.SetAttribute("value", product.Value.ToString());
		}

		if ( m_curProductItem != null ) {
			XmlElement		productDataElement = xml.CreateChild("Product", "ProductItem");
			productDataElement.SetAttribute("IsMake", (m_bIsMakeItem ? 1 : 0).ToString());
			m_curProductItem.WriteXML(xml, productDataElement);
		}

		xml.Save();
	}

	/// <summary>
	/// Writes only when a level has changed and the save timer reports done, which limits how often
	/// the XML is rewritten.
	/// </summary>
	public void		UpdateSave() {
		if ( bIsChangedLevel == false )
			return;

		if ( false == m_saveTimer.IsEnd_SetNext() ) 
			return;

		WriteXML();
		bIsChangedLevel = false;
	}

	public void Update()
	{
		// 공방 스미스 업데이트
		UpdateAttackSmith();

		UpdateSave();
	}

	public Item		GetProductItem() { return m_curProductItem; }

	/// <summary>
	/// Replaces the in-progress item directly, without a roll, and updates the info dialog if it is
	/// cached.
	/// </summary>
	public void		SetCurProductItem(Item item, bool bIsMakeItem) {
		m_curProductItem = item;
		m_bIsMakeItem = bIsMakeItem;

		if ( m_curProductInfoDlg != null )
			m_curProductInfoDlg.SetInfo(m_bIsMakeItem);
	}

	//! 현재 레벨로 커런트 아이템 셋팅
	public void		SetCurProductItem() {
		// Always refreshes the item data for the current PRODUCT level, even when the in-progress
		// item is kept, so the HP target follows the level.
		m_curProductItemData = GetProductItemData(CSingleton<ProductManager>.Instance.GetProductLevel(ePRODUCT_LIST.PRODUCT));

		if ( m_curProductItem != null ) // 이제 만드는 중이면 변경하지 않음.
			return;

		ProductDropItemInfo		dropInfo = GetProductDropItemInfo(m_curProductItemData.ItemGroup);
		if ( dropInfo == null ) {
			MessageManager.LogError("Not Exist ProductDropItemInfo {0}", m_curProductItemData.ItemGroup);
			return;
		}

		m_curProductItem = dropInfo.GetFixedRandItem();
		if ( m_curProductItem == null ) {
			MessageManager.LogError("Not Exist Product Drop Item {0}", m_curProductItemData.ItemGroup);
			return;
		}
		// The rolled item takes its level from the product item data, not from the drop table.
		m_curProductItem.m_level = m_curProductItemData.Level;

		m_bIsMakeItem = false;
		if ( m_curProductInfoDlg != null )
			m_curProductInfoDlg.SetInfo(m_bIsMakeItem);
	}

	public void		SetTapAttackPower() {
		PRODUCT_BASE		pdata = GetCurProductBaseData(ePRODUCT_LIST.ATTACK_POWER);
		if ( pdata != null )
			m_tapAttackPower = pdata.ADD_ATTACK;
	}

    // 딜 말고 레벨 등준치로 변경
	public long	GetTapAttackPower() {
		// A base value of 0, or missing base data, leaves the cache at 0, so the lookup repeats on
		// each call.
		if ( m_tapAttackPower == 0 )
			SetTapAttackPower();
		return m_tapAttackPower;
	}

	/// <summary>
	/// Shared entry point for taps and smith damage. It lazily caches the info dialog, makes sure
	/// an item is in progress, and accumulates damage in PlayerRepository. When the running total
	/// reaches the current item data's HP, the item completes; for example, with HP 100, a total of
	/// 95 and 10 more damage, 105 &gt;= 100 completes it.
	/// </summary>
	public void	OnClickAttack(long damage) {

		if ( m_curProductInfoDlg == null )
			m_curProductInfoDlg = CSingleton<DlgManager>.Instance.GetDlg(eDLG_TYPE.CUR_PRODUCTION_INFO_DLG) as CurProuctInfoDlg;

		if ( m_curProductItem == null )
			SetCurProductItem();

		CSingleton<PlayerRepository>.Instance.AddProductDamage(damage);

		if ( m_curProductInfoDlg != null )
			m_curProductInfoDlg.SetGauge();

		long damageProduct = CSingleton<PlayerRepository>.Instance.GetProductDamage();
		if ( m_curProductItemData.HP <= damageProduct ) {
			OnComplateProduct();
		}
	}

	/// <summary>
	/// Normal-grade items are sold at once for their sell price; any other grade goes to the
	/// inventory and opens the result popup. Afterwards the current item is cleared, so the next
	/// OnClickAttack rolls a new one, and the make-weapon quest counter goes up by 1.
	/// </summary>
	void		OnComplateProduct() {
		CSingleton<PlayerRepository>.Instance.ResetProductDamage();

		if ( m_curProductItem != null ) {
			if ( m_curProductItem.m_gradeData.eItemGrade == eITEM_GRADE.NORMAL ) {
				CSingleton<PlayerRepository>.Instance.AddMoney(m_curProductItem.GetItemSelMoney());
				MessageManager.Notify(eTEXT_COLLOR.NORMAL, eTEXT.NOTIFY, 7, "count", m_curProductItem.GetItemSelMoney());
			} else {
				CSingleton<InventoryManager>.Instance.AddInven(m_curProductItem);

				// 팝업으로 교체해준다
				ProductResultDlg	resultDlg = CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE.PRODUCT_RESULT_DLG) as ProductResultDlg;
				if ( resultDlg != null )
					resultDlg.SetItem(m_curProductItem);
			}
		}

		m_curProductItem = null;

		CSingleton<GameQuestManager>.Instance.AddQuestSaveInfoCount(QuestDefine.MAKE_WEAPON_COUNT, 1);
	}

	/// <summary>
	/// The timers' delays come from the manager's public ADD_*_SMITH fields, while the damage per
	/// tick comes from the level data's fields of the same names.
	/// </summary>
	public	void	InitSmithTime() {
		m_small_SmithTimer.SetDelayTime(ADD_SMALL_SMITH, 0.0f);
		m_medium_SmithTimer.SetDelayTime(ADD_MEDIUM_SMITH, 0.0f);
		m_large_SmithTimer.SetDelayTime(ADD_LARGE_SMITH, 0.0f);
	}

	/// <summary>
	/// Each owned smith (level &gt; 0) whose timer fires adds its current level's damage, and the
	/// total goes through OnClickAttack in a single call. For example, if the small smith gives 3
	/// and the large gives 10 and both fire in the same frame, one call with 13 is made.
	/// </summary>
	public	void	UpdateAttackSmith() {
		long    fDamge = 0;
		if ( CSingleton<ProductManager>.Instance.GetProductLevel(ePRODUCT_LIST.SMALL_SMITH) > 0 ) {
			if ( m_small_SmithTimer.IsEnd_SetNext() ) {
				PRODUCT_BASE	smallSmith = CSingleton<ProductManager>.Instance.GetCurProductBaseData(ePRODUCT_LIST.SMALL_SMITH);

				fDamge += smallSmith.ADD_SMALL_SMITH;
			}
		}

		if ( CSingleton<ProductManager>.Instance.GetProductLevel(ePRODUCT_LIST.MEDIUM_SMITH) > 0 ) {
			if ( m_medium_SmithTimer.IsEnd_SetNext() ) {
				PRODUCT_BASE	mediumSmith = CSingleton<ProductManager>.Instance.GetCurProductBaseData(ePRODUCT_LIST.MEDIUM_SMITH);

				fDamge += mediumSmith.ADD_MEDIUM_SMITH;
			}
		}

		if ( CSingleton<ProductManager>.Instance.GetProductLevel(ePRODUCT_LIST.LARGE_SMITH) > 0 ) {
			if ( m_large_SmithTimer.IsEnd_SetNext() ) {
				PRODUCT_BASE	largeSmith = CSingleton<ProductManager>.Instance.GetCurProductBaseData(ePRODUCT_LIST.LARGE_SMITH);

				fDamge += largeSmith.ADD_LARGE_SMITH;
			}
		}

		if ( fDamge > 0 )
			OnClickAttack(fDamge);
	}

	//-------------------------------------------------------------------------------
	// 제품 테이블
	//-------------------------------------------------------------------------------
	public void	AddProductBaseData(PRODUCT_BASE baseData) {
		// Base data is keyed by Level; a duplicate level is logged and the first row kept.
		if ( m_listProductBaseData.ContainsKey(baseData.Level) ) {
			MessageManager.LogError("AddProductBaseData Already Exists {0}", baseData.Level);
			return;
		}

		m_listProductBaseData.Add(baseData.Level, baseData);
	}

	public	PRODUCT_BASE	GetProductBaseData(int level) {
		// If the table has not been loaded yet, it is built here before the lookup.
		if ( m_listProductBaseData.Count <= 0 ) {
			new Table_PRODUCT_BASE();
		}

		if ( false == m_listProductBaseData.ContainsKey(level) )
			return null;

		return m_listProductBaseData[level];
	}

	//! 현재 적용중인 프로덕트 레벨로 데이터 얻기
    // 레벨
	public	PRODUCT_BASE	GetCurProductBaseData(ePRODUCT_LIST list) {
        return	GetProductBaseData(CSingleton<ProductManager>.Instance.GetProductLevel(list));
	}

	//! 다음 레벨데이터 얻기
    // 레벨 + 1
	public	PRODUCT_BASE	GetNextProductBaseData(ePRODUCT_LIST list) {
        return	GetProductBaseData(CSingleton<ProductManager>.Instance.GetProductLevel(list) + 1);
	}

    // 리스트 타입에 따른 다음 제품 목록 값 셋팅
	public bool		SetNextProductBaseData(ePRODUCT_LIST listType) {
        // 기본 제품 데이터
		PRODUCT_BASE		data = GetNextProductBaseData(listType);
		if ( data == null )
			return	false;

        // 해당 리스트 레벨 셋팅 (1증가 시킨 데이터로)
        SetProductLevel(listType , data.Level);

        // 타입에 따른 목록 값 여러개 셋팅
        switch (listType)
        {
            // 제품 리스트
            case ePRODUCT_LIST.PRODUCT:
                SetCurProductItem();
                break;

            // 공격력
            case ePRODUCT_LIST.ATTACK_POWER:
                m_curProductBaseAtackData = GetCurProductBaseData(listType);
                if ( m_curProductBaseAtackData == null )
                    return	false;

                m_tapAttackPower = m_curProductBaseAtackData.ADD_ATTACK;
                break;
        }

		return	true;
	}


	//-------------------------------------------------------------------------------
	// 제품 아이템 데이터
	//-------------------------------------------------------------------------------
	public void	AddProductItemData(PRODUCT_ITEM baseData) {
		if ( m_listProductItemData.ContainsKey(baseData.Level) ) {
			MessageManager.LogError("AddProductBaseData Already Exists Level {0}", baseData.Level);
			return;
		}

		m_listProductItemData.Add(baseData.Level, baseData);
	}

	public	PRODUCT_ITEM	GetProductItemData(int level) {
		// The item table is loaded lazily here; Initialize does not build it.
		if ( m_listProductItemData.Count <= 0 ) {
			new Table_PRODUCT_ITEM();
		}
		if ( false == m_listProductItemData.ContainsKey(level) )
			return null;

		return m_listProductItemData[level];
	}

	//! 현재 적용중인 프로덕트 레벨로 데이터 얻기
    // 제품
	public	PRODUCT_ITEM	GetCurProductItemData() {
		// Only fills the cache on first use; later level changes refresh it through
		// SetCurProductItem.
		if ( m_curProductItemData == null ) {
			SetCurProductItem();
		}
		return m_curProductItemData;
	}

    // 제품 
    // 현재 제품 리스트 + 1
	public	PRODUCT_ITEM	GetNextProductItemData() {
		int		level = CSingleton<ProductManager>.Instance.GetProductLevel(ePRODUCT_LIST.PRODUCT) + 1;
		return	GetProductItemData(level);
	}


	//-------------------------------------------------------------------------------
	// 제품 리스트
	//-------------------------------------------------------------------------------
	public void		AddProductListUIData(PRODUCT_LIST_UI_DATA data) {
		// Keyed by the product type cast to int; a duplicate is silently ignored.
		if ( m_listProductUIListData.ContainsKey((int)data.eProductType) )
			return;

		m_listProductUIListData.Add((int)data.eProductType, data);
	}

	/// <summary>
	/// Returns the dictionary itself, so anything a caller changes in it changes the manager's
	/// data.
	/// </summary>
	public Dictionary<int, PRODUCT_LIST_UI_DATA>	GetProductListUIData() {
		return	m_listProductUIListData;
	}

	//-------------------------------------------------------------------------------
	// 아이템 드랍 그룹 데이터
	//-------------------------------------------------------------------------------
	public void		AddProductDropItemData(PRODUCT_ITEMDROP data) {
		// The group for a drop code is created on its first row, and each later row adds an entry
		// and its weight.
		if ( false == m_listDropData.ContainsKey(data.ItemDropCode) ) {
			m_listDropData.Add(data.ItemDropCode, new ProductDropItemInfo());
		}

		ProductDropItemInfo		info = m_listDropData[data.ItemDropCode];

		info.AddDropItemData(data);
	}
	public ProductDropItemInfo GetProductDropItemInfo(string itemDropCode) {
		if ( false == m_listDropData.ContainsKey(itemDropCode) )
			return null;

		return m_listDropData[itemDropCode];
	}


}
