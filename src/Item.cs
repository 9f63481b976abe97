/*
 * Holds one owned item. ItemBase carries the fields written to and read from an Item XML element.
 * Item adds the table rows it looks up through ItemManager (info, grade and reinforce) and the
 * four stats CalState derives from them. A new item gets its info row through SetItemData, which
 * resets reinforcement to rank 0. A loaded item looks its rows up again from the saved unique,
 * grade and rank. The stats themselves are never saved, so the constructors, SetItemData and
 * SetReinforceUp all end in CalState.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class ItemBase
{
    public  long             m_itemID;               // 아이템 id
    public  int              m_itemCount;            // 아이템 개수

    public  int              m_level;                // 아이템 레벨
    public  int              m_itemUnique;           // itemInfo 의 Unique

	public  int              m_reinforceRank; // 강화랭크 (+0 +1 +2...)/ 로딩시 values에서 readonly 데이터 갱신함
	public  eITEM_POSTYPE    m_ePosType;   // 저장될 슬롯 구분정보
    public  int              m_invenPosindex;      // inventory 의 각 타입에 따른 Dictionary에서 key값에 해당
    /// <summary>
    /// bIsLock is neither written nor read by the XML methods, so it does not survive a save and
    /// load.
    /// </summary>
    public  bool             bIsLock  = false;
	public  List<SkillOption> m_listOption = new List<SkillOption>(); // 옵션 정보 / readonly 데이터 갱신시 values 저장됨.
	public  eITEM_GRADE       m_eItemGrade   = eITEM_GRADE.NORMAL; 

    public ItemBase()
    {
    }

    #region XML Write/Read
    /// <summary>
    /// Enums are written as ints and cast back on read, so reordering eITEM_GRADE or eITEM_POSTYPE
    /// changes what saved items load as. Item's stat fields are not written; they are rebuilt on
    /// load.
    /// </summary>
    public void WriteXML(XMLWrite loader, XmlElement ItemListElement)
    {
        XmlElement item = loader.CreateElement(ItemListElement, "Item");

        item.SetAttribute("itemunique", m_itemUnique.ToString() );
        item.SetAttribute("id"         , m_itemID.ToString() );
        item.SetAttribute("count"      , m_itemCount.ToString() );        
        item.SetAttribute("level"      , m_level.ToString() );         // read only 로 사용하기때문에 
		item.SetAttribute("grade"      , ((int)m_eItemGrade).ToString() ); // read only 로 사용하기때문에 
        item.SetAttribute("reinforce"  , m_reinforceRank.ToString() ); // read only 로 사용하기때문에 
        item.SetAttribute("postype"    , ((int)m_ePosType).ToString() );
        item.SetAttribute("invenposindex"    , m_invenPosindex.ToString() );
	
		// Each option writes itself under this element; ReadXML collects child nodes named
		// SkillOption, so the two must agree.
		for(int i=0; i< m_listOption.Count; i++)
		{ 
			m_listOption[i].WriteXML(loader, item);
		}
    }

    /// <summary>
    /// Options are appended without clearing m_listOption, so reading into an item that already has
    /// options adds the saved ones after them.
    /// </summary>
    public void ReadXML(XmlNode ItemElement)
    {
        XMLRead.GetAttribute ( ItemElement, "id"        ,out m_itemID );
        XMLRead.GetAttribute ( ItemElement, "itemunique",out m_itemUnique );
        XMLRead.GetAttribute ( ItemElement, "count"     ,out m_itemCount );
        XMLRead.GetAttribute ( ItemElement, "level"     ,out m_level );
		int temp = 0;
        XMLRead.GetAttribute ( ItemElement, "grade"     ,out temp );
		m_eItemGrade = (eITEM_GRADE)temp;
        XMLRead.GetAttribute ( ItemElement, "reinforce" ,out m_reinforceRank );
        XMLRead.GetAttribute ( ItemElement, "postype"   ,out temp);
        m_ePosType = (eITEM_POSTYPE)temp;
        XMLRead.GetAttribute ( ItemElement, "invenposindex"   ,out m_invenPosindex );

		XmlNodeList optionlist = ItemElement.SelectNodes("SkillOption");
		foreach(XmlNode node in optionlist)
		{
			SkillOption option = new SkillOption(node);
			m_listOption.Add(option);
		}
    }
	#endregion
	
}

public class Item : ItemBase
{
	public int m_damage        = 0;    // foundation
	public int m_defence       = 0;    // foundation
	public int m_magicDefence  = 0;    // foundation
	public  long m_addHP         = 0;    // foundation 
	
    public ITEM_GRADE     m_gradeData;
    public ITEM_REINFORCE m_reinforceData;

    protected ITEM_INFO m_data;
	public bool m_isCanOption = false;
	
	public Item(long itemID,int itemCount, ITEM_INFO itemInfoData, ITEM_GRADE gradeData)
    {
        // Grade data is set before SetItemData because CalState, which SetItemData ends with,
        // applies the grade rate.
        m_gradeData = gradeData;
        m_eItemGrade = gradeData.eItemGrade;
		m_itemID = itemID;
        m_itemCount = itemCount;
        SetItemData(itemInfoData);
    }
        
    public Item(XmlNode ItemElement)
    {
        // ReadXML fills the saved fields first; the info, reinforce and grade rows are then looked
        // up from the saved unique, rank and grade, and CalState recomputes the stats.
        ReadXML(ItemElement);
        CSingleton<ItemManager>.Instance.SetLoadedItemID(m_itemID);
        ITEM_INFO iteminfo = CSingleton<ItemManager>.Instance.GetItemInfoData(m_itemUnique);
        m_data = iteminfo;
        m_reinforceData   = CSingleton<ItemManager>.Instance.GetReinforceData(m_reinforceRank);
        m_gradeData       = CSingleton<ItemManager>.Instance.GetItemGradeData(m_eItemGrade);
        CalState();
    }

    public Item(Item item)
    {
        Set(item);
    }
		
    /// <summary>
    /// Copies the saved fields, table rows and computed stats, so no CalState is needed afterwards;
    /// m_isCanOption is not copied.
    /// </summary>
    public void Set(Item item)
    {
        m_itemID         = item.m_itemID;
        m_itemCount      = item.m_itemCount;
        m_itemUnique     = item.m_itemUnique;
        m_level          = item.m_level;
        bIsLock          = item.bIsLock;
        // The list object is shared, not copied: an option added to either item afterwards shows
        // on both.
        m_listOption     = item.m_listOption;

        m_eItemGrade     = item.m_eItemGrade;
        m_reinforceRank  = item.m_reinforceRank; 
        m_ePosType       = item.m_ePosType; 
        m_invenPosindex  = item.m_invenPosindex; 

        m_damage         = item.m_damage;       
        m_defence        = item.m_defence;      
        m_magicDefence   = item.m_magicDefence; 
        m_addHP          = item.m_addHP;       

        m_gradeData      = item.m_gradeData; 
        m_reinforceData  = item.m_reinforceData; 
        m_data           = item.m_data; 
    }

    public bool IsValid()
    {
        // Only a count of exactly zero fails; id 5 with count 0 is invalid, while id 5 with count
        // 1 is valid if the info and type rows are present.
        if (m_itemID <= 0 || m_itemCount == 0 || m_data == null || m_data.ItemTypeInfoData == null)
        {
            return false;
        }

        return true;
    }
    
    #region 정보 가져오기
    public ITEM_INFO GetItemData()                                   { return m_data; }
    /// <summary>
    /// Read from the info row, which matches m_itemUnique once SetItemData or the XML constructor
    /// has run.
    /// </summary>
    public int            GetItemUnique()                            { return m_data.ItemUnique; }
    public string         GetImgCode()                               { return m_data.ImgCode; }
    public eITEM_TYPE     GetItemType()                              { return m_data.eItemType; }

    public long      GetItemSelMoney() {
        
        // Level 1 sells at the table price, and each further level adds SellMoneyRate before the
        // grade rate (in 1/10000) scales the sum. For example, SelMoney 100, level 3,
        // SellMoneyRate 10 and grade rate 5000 give (100 + 20) * 5000 / 10000 = 60, with fractions
        // dropped.
        long resultSelMoney = (m_data.SelMoney + ((m_level - 1) * CSingleton<ItemManager>.Instance.SellMoneyRate)) * m_gradeData.SellMoneyRate / 10000;

        return resultSelMoney < 0 ? 0 : resultSelMoney;         
    }

    public int            GetItemLevel()                             { return m_level; }
    public ITEM_TYPE_INFO GetItemTypeInfoData()                      { return m_data.ItemTypeInfoData; }
    public eINVEN_TYPE    GetInvenType()                             { return m_data.ItemTypeInfoData.eInvenType; }
	public string         GetItemName()
    {
        string itemName = m_data.GetItemName();
        // Rank 3 gives "Name(+3)"; rank 0 shows the plain name.
        if(m_reinforceRank != 0)
        {
            return string.Format("{0}(+{1})", itemName, m_reinforceRank);
        }

        return itemName;
    }
    public int            GetMaxCount()                              { return m_data.MaxCount; }
    #endregion
        
    #region 정보 갱신하기
    public void SetItemData(ITEM_INFO itemInfo)
    {
        m_itemUnique = itemInfo.ItemUnique;   
        m_data          = itemInfo;
        // Every item set up this way starts at the reinforce table's rank 0 row.
        m_reinforceData = CSingleton<ItemManager>.Instance.GetReinforceData(0);
        m_reinforceRank = m_reinforceData.reinforceRank;
		// Only this path sets m_isCanOption; items built from XML or by copying keep false.
		m_isCanOption = true;
        CalState();
    }

    public void CalState()
    {
        // Stats restart from the table on every call, so repeated calls do not compound.
        m_damage         = m_data.Damage;        // foundation
        m_defence        = m_data.Defence;      // foundation
        m_magicDefence   = m_data.MagicDefence; // foundation
        m_addHP          = m_data.AddHP;        // foundation           

        // Grade에 대한 수치 계산
        if(m_gradeData != null && m_gradeData.AddStatRate != 0)
        {
            // The grade rate applies first and the reinforce rate to its result, so they compound:
            // Damage 1000 with grade 500 and reinforce 1000 becomes 1050, then 1155. A zero rate
            // or a missing row skips its step.
            m_damage        = (int)NumTool.IncreaseRate(m_damage, m_gradeData.AddStatRate);        // foundation
            m_defence       = (int)NumTool.IncreaseRate(m_defence, m_gradeData.AddStatRate);       // foundation
            m_magicDefence  = (int)NumTool.IncreaseRate(m_magicDefence, m_gradeData.AddStatRate);  // foundation
            m_addHP         = (int)NumTool.IncreaseRate(m_addHP, m_gradeData.AddStatRate);         // foundation
        }
		
		// 강화 수치 계산
        if(m_reinforceData != null && m_reinforceData.AddRate != 0)
        {
            m_damage        = (int)NumTool.IncreaseRate(m_damage, m_reinforceData.AddRate);        // foundation
            m_defence       = (int)NumTool.IncreaseRate(m_defence, m_reinforceData.AddRate);       // foundation
            m_magicDefence  = (int)NumTool.IncreaseRate(m_magicDefence, m_reinforceData.AddRate);  // foundation
            m_addHP         = (int)NumTool.IncreaseRate(m_addHP, m_reinforceData.AddRate);         // foundation
        }


    }        
    #endregion
                        

	public void AddItemSkillOption(SkillOption option)
	{
		if(option == null || option.Value == 0)
		{
			return;
		}

		m_listOption.Add(option);
	}
	
	public bool IsExistOption(eOPTION_TYPE_INFO eOptionType)
	{
		// Returns on the first option of that type; the list may hold several of one type.
		for(int i=0; i < m_listOption.Count; i++)
		{
			if( m_listOption[i].eOptionType == eOptionType )
			{
				return true;
			}
		}
		return false;
	}

    
    #region 강화
    public bool IsCanReinforce()
    {
        if(IsValid() == false || m_reinforceData == null) return false;

        // 다음 레벨의 강화 수치의 데이터가 있는지 
        ITEM_REINFORCE nextReinforceData = CSingleton<ItemManager>.Instance.GetReinforceData(m_reinforceData.reinforceRank + 1);
        // Reinforcement is possible exactly when the table has a row for the next rank: at rank 4
        // it asks for rank 5.
        if(nextReinforceData == null) return false;
        return true;
    }

    public bool IsCanBreak()
    {
        // Breaking needs a valid item outside the ETC inventory and a break table row for its
        // level and grade.
        if(IsValid() == false || m_gradeData == null) 
            return false;

        if(GetInvenType() == eINVEN_TYPE.ETC)
        {
            return false;
        }

        if(CSingleton<ItemManager>.Instance.GetItemBreakData(GetItemLevel(), m_eItemGrade) == null)
        {
            return false;
        }        
        return true;
    }
            
    /// <summary>
    /// 데이터 강화 수치 증가시키기
    /// </summary>
    public bool SetReinforceUp()
    {
        // Only the next-rank row is checked here, not IsValid; on false nothing changes.
        if(m_reinforceData == null) return false;

        ITEM_REINFORCE nextReinforceData = CSingleton<ItemManager>.Instance.GetReinforceData(m_reinforceData.reinforceRank + 1);        
        if(nextReinforceData==null) return false;

        m_reinforceData = nextReinforceData;
        m_reinforceRank = m_reinforceData.reinforceRank;
        // Stats are recomputed from the base values with the new rank's rate.
        CalState();
        return true;
    }
    #endregion
			
    #region 아이템 사용
    /// <summary>
    /// 아이템 사용하기
    /// </summary>
    public void SetItemUse()
    {
        // 사용 가능한 아이템이 아니면 return
        if(m_data.bIsUseItem == false) return;

        // Param1 is the making-list index. The recipe is unlocked only after the item has left the
        // inventory, and this branch returns before the dialog refresh below.
        if(m_data.eSuppliesType == eSUPPLIES_TYPE.MAKING)
        {
            ITEM_MAKINGLIST makingData =  CSingleton<ItemMakingManager>.Instance.GetItemMakingData(m_data.Param1);

            if(makingData == null) return;

            if(CSingleton<InventoryManager>.Instance.RemoveInven(this) == false)
            {
                return;
            }
                        
            CSingleton<ItemMakingManager>.Instance.AddCanMakeItem(makingData.ItemUnique);            
            return;
        }
        else if(m_data.eSuppliesType == eSUPPLIES_TYPE.CASH)
        {
            if(CSingleton<InventoryManager>.Instance.RemoveInven(this) == false)
            {
                return;
            }
			// Gems are count times Param1: 3 items with Param1 50 give 150.
			CSingleton<PlayerRepository>.Instance.AddGem( m_itemCount * m_data.Param1);            
        }
        else if(m_data.eSuppliesType == eSUPPLIES_TYPE.GOLD)
        {
            if(CSingleton<InventoryManager>.Instance.RemoveInven(this) == false)
            {
                return;
            }
            CSingleton<PlayerRepository>.Instance.AddMoney(m_itemCount * m_data.Param1);            
        }
				
        // 인벤토리 갱신
        InventoryDlg invenDlg = CSingleton<DlgManager>.Instance.GetDlg(eDLG_TYPE.INVENTORY_DLG) as InventoryDlg;
        if(invenDlg != null)
        {
            invenDlg.SetInventory();
        }
    }
    #endregion
}
