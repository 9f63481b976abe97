/*
 * Shows one inventory category at a time in 50 slot objects built once in Awake and keyed 0 to 49,
 * the same slot indices the inventory uses. A tab choice goes through InventoryTapCallback to
 * ChangeInvenType, which stores the category and calls SetInventory. SetInventory pulls that
 * sub-inventory from InventoryManager and refills every slot by index. SetInfo is the refresh
 * entry, used when the dialog becomes active and by InventoryManager after an add or remove. A
 * slot click goes to the item-break dialog when one is open, otherwise to the item info dialog.
 */
using System.Collections.Generic;
using UnityEngine;

public class InventoryDlg : DlgBase
{
    // 인벤토리 아이템 슬롯 리스트들
    public GameObject          m_gridObj;
    public TapUI               m_InventoryTap;
    public UILabel             m_lbInventoryCount;

    // 캐릭터 장착 모드일때 사용
    PlayerSoldier m_soldier = null;

    private UIScrollView                    m_scrollView;
    private Dictionary<int, ItemSlotScript> m_InvenItemSlotList = new Dictionary<int, ItemSlotScript>();
    private eINVEN_TYPE      m_eInvenType = eINVEN_TYPE.WEAPON;

    ///////////////////////////////////////////////////////////////////////////////////////////////////////////
    private void Awake()
    {
        InitDlgBase(eDLG_TYPE.INVENTORY_DLG, DLG_POSITION.MIDDLE);

        // 그리드 안에 아이템 슬롯을 만든다.
        for(int i=0; i<50; i++)
        {
            GameObject prefab     = Resources.Load("Object/Dlg/Item/ItemSlot") as GameObject;
            GameObject goInstance = Instantiate(prefab);
            goInstance.transform.parent     = m_gridObj.transform;
            goInstance.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            ItemSlotScript itemSlot = goInstance.GetComponent<ItemSlotScript>();
            m_InvenItemSlotList.Add(i, itemSlot);
            itemSlot.SetDelegate(OnClickItemSlot);
        }

        // 위치 갱신
        UIGrid grid = m_gridObj.GetComponent<UIGrid>();
        if(grid!=null)
        {
            // Reposition runs once, after all 50 children exist, so the grid lays them out
            // together.
            grid.Reposition();
        }

        m_InventoryTap.collback  = InventoryTapCallback;

        m_scrollView = m_gridObj.GetComponent<UIScrollView>();
        m_scrollView.ResetPosition();
    }
            
    public void Start()
    {
        // m_eInvenType already starts as WEAPON, so if this selection reaches
        // ChangeInvenType(WEAPON) it returns without refreshing; the slots are filled by SetInfo
        // instead.
        m_InventoryTap.SetClick( "WEAPON" );
    }        

    public void SetCharEquipMode(PlayerSoldier soldier, eINVEN_TYPE eEquipType)
    {
        // The tab is chosen by the enum's name, so it only matches a tab whose text equals that
        // name, such as "WEAPON"; a null soldier leaves any earlier m_soldier in place.
        m_InventoryTap.SetClick(eEquipType.ToString());
        if(soldier == null) return;
        m_soldier = soldier;
    }
            
    ///////////////////////////////////////////////////////////////////////////////////////////////////////
    public void SetInfo()
    {
        SetInventory();
    }
                        
    /// <summary>
    /// 인벤토리 슬롯을 갱신한다.
    /// </summary>
    public void SetInventory()
    {
        int   slotCount    = 0;
        Dictionary<int, Item> invenSub = CSingleton<InventoryManager>.Instance.GetSubInven(m_eInvenType);
        // With no sub-inventory for the type, the slots keep whatever they showed before.
        if(invenSub==null) return;

        for(int i=0; i<m_InvenItemSlotList.Count; i++)
        {
            // Slot i shows the item at index i, or null for an empty slot; slotCount counts only
            // filled indices below the slot count, so 12 items give the label "12/50".
            Item item = null;
            if(invenSub.ContainsKey(i))
            {
                item = invenSub[i];
                slotCount++;
            }

            ItemSlotScript itemSlot = m_InvenItemSlotList[i];
            itemSlot.SetItem(item);
            if(m_eInvenType == eINVEN_TYPE.ETC)
            {
                itemSlot.ShowItemOverLevelToCount();
            }
        }
                    
        if(m_lbInventoryCount != null){
            m_lbInventoryCount.text = string.Format("{0}/{1}",slotCount,50);
        }
    }

    public void ChangeInvenType(eINVEN_TYPE invenType)
    {
        // Selecting the category already shown does no refresh.
        if(m_eInvenType == invenType) return;
        m_eInvenType = invenType;
        SetInventory();
    }
    ///////////////////////////////////////////////////////////////////////////////////////////////////////
    public override void OnActive(bool enable)
    {
        if( enable ){
            SetInfo();
        }
    }
                        
    public override void OnDestroy()
    {
        // 아이템 정보창이 열려있으면 닫는다. ( 창의 아이템이 삭제되는 경우가 있어서 )    
        base.OnDestroy();
        CSingleton<DlgManager>.Instance.Close( eDLG_TYPE.ITEMINFO_DLG );
    }
    //////////////////////////////////////////////////////////////////////////////////////////////////////
    #region Event Callback
    public void InventoryTapCallback(string text, bool isOn)
    {
        // isOn is not used; "HERO" and any unlisted text leave the shown category unchanged.
        switch (text)
        {
            case "HERO":
                break;
            case "WEAPON":
                ChangeInvenType(eINVEN_TYPE.WEAPON);
                break;
            case "ARMOR":
                ChangeInvenType(eINVEN_TYPE.ARMOR);
                break;
            case "ETC":
                ChangeInvenType(eINVEN_TYPE.ETC);
                break;
        }
    }
    public void OnClickWeapon()
    {
        ChangeInvenType(eINVEN_TYPE.WEAPON);        
    }

    public void OnClickArmor()
    {
        ChangeInvenType(eINVEN_TYPE.ARMOR);   
    }

    public void OnClickAccessory()
    {
        ChangeInvenType(eINVEN_TYPE.ACCESSORY);   
    }

    public void OnClickETC()
    {
        ChangeInvenType(eINVEN_TYPE.ETC);   
    }

    public void OnClickItemSlot(Item item)
    {
        // Clicking an empty slot does nothing.
        if(item == null)
            return;

        ItemBreakDlg itemBreakDlg = CSingleton<DlgManager>.Instance.GetDlg(eDLG_TYPE.ITEMBEAK_DLG) as ItemBreakDlg;
        if(itemBreakDlg != null)
        {
            itemBreakDlg.AddItem(item);
            itemBreakDlg.SetSlotList();
            return;
        }

        ItemInfoDlg  itemInfoDlg  = CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE.ITEMINFO_DLG) as ItemInfoDlg;
        if(itemInfoDlg==null)
            return;
        itemInfoDlg.SetItem(item);
        // m_soldier is null unless SetCharEquipMode was given a soldier.
        itemInfoDlg.SetSoldier(m_soldier);
    }

    #endregion
}
