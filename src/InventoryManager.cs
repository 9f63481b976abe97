/*
 * Holds the player's items in five sub-inventories, one per eINVEN_TYPE value 0 to 4, each mapping
 * a slot index 0 to 49 to an Item, and saves them all as one XML document named Inventory.
 * Inventory does the storage, stacking, slot search and saving. InventoryManager is the singleton
 * front that forwards to it and, after a successful add or remove, refreshes an open InventoryDlg.
 * Adding first tries to stack onto an existing item with the same unique, then places a new item
 * in the lowest free slot below the shop-bought limit. Most writes save the full XML at once;
 * loading and the Item-object add path do not.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

class Inventory
{
    /// <summary>
    /// Keyed by inventory type, then by slot index; an index with no entry is an empty slot.
    /// </summary>
    private Dictionary<eINVEN_TYPE,Dictionary<int,Item>> m_inventory = new Dictionary<eINVEN_TYPE,Dictionary<int,Item>>();

    public Inventory()
    {
        for(int i=0; i< 5; i++)
        {
            m_inventory.Add( (eINVEN_TYPE)i, new Dictionary<int, Item>() );
        }
    }

    // 처음 시작할때
    public void Init()
    {
        for(int i=0; i< 5; i++)
        {
            // Each type gets a new empty dictionary, so a dictionary handed out earlier by
            // GetSubInven no longer reflects the inventory.
            m_inventory[(eINVEN_TYPE)i] = new Dictionary<int, Item>();
        }
    }

    #region XML Write/Read
    
    public void WriteXML()
    {
        XMLWrite loader = new XMLWrite("Inventory");
        loader.CreateSubRoot("Inventory");

        // Types with no items write no element, and ReadXML skips a type whose element is missing,
        // so empty types load back as empty.
        for(int i=0; i< 5; i++)
        {
            Dictionary<int,Item> subInven = GetSubInven((eINVEN_TYPE)i);
            if(subInven == null) continue;
            if(subInven.Count<=0) continue;

            // Each type's items go under a child element named by the enum's name, which ReadXML
            // looks up by the same name.
            XmlElement MasterElement = loader.CreateChild("Inventory", ((eINVEN_TYPE)i).ToString() );

            foreach(KeyValuePair<int,Item> data in subInven)
            {
                Item item = data.Value;
                if(item == null || item.IsValid()==false)
                    return;

                item.WriteXML(loader,MasterElement);
            }       
        }
       
        loader.Save();
    }

    // 인벤토리 리스트 로딩
    public void ReadXML()
    {
        XMLRead loader = new XMLRead("Inventory");
        for(int i=0; i< 5; i++)
        {
            XmlElement MasterElement = loader.GetChild("Inventory", ((eINVEN_TYPE)i).ToString() );
            if(MasterElement == null)    continue;

            XmlNodeList list = MasterElement.GetElementsByTagName("Item");
            if(list == null) continue;

            foreach(XmlNode node in list)
            {			
                Item item = new Item(node);
                // Each item returns to the slot index stored in it, with saving off so loading
                // does not rewrite the file; existing entries are kept, and one at the same index
                // is replaced.
                SetItem(item.m_invenPosindex, item,false);
            }
        }
    }
    
    #endregion

    private bool IsValidIndex(int index)
    {
        if(index<0 || index >= 50)
            return false;

        return true;
    }
        
    #region GetItemSubList

    public Dictionary<int,Item> GetSubInven(eITEM_POSTYPE ePosType)
    {
        // A position type is mapped to its inventory type first, so both overloads read the same
        // dictionaries.
        eINVEN_TYPE eInvenType = ItemDefine.GetItemInvenType(ePosType);
        return GetSubInven(eInvenType);    
    }

    public Dictionary<int,Item> GetSubInven(eINVEN_TYPE invenType)
    {
        if(m_inventory.ContainsKey(invenType)==false) return null;
        return m_inventory[invenType];   
    }

    /// <summary>
    /// returns -1 if there is no empty slot
    /// </summary>
    public int GetEmptySlot(eINVEN_TYPE invenType)
    {
        Dictionary<int,Item> subInven = GetSubInven(invenType);
        if(subInven==null) return -1;

        // Empty-slot search stops at the room bought in the shop (its INVENTORY value), while
        // IsValidIndex allows up to 49.
        int maxCount = CSingleton<ShopManager>.Instance.GetShopCostData(eSHOP_TYPE.INVENTORY).Value[(int)eSHOP_TYPE.INVENTORY];
        // Returns the lowest free index: with slots 0, 1 and 3 filled and a limit of 5, it returns
        // 2. Callers still check IsValidIndex, which rejects an index past 49.
        for(int i=0; i<maxCount; i++)
        {
            if(subInven.ContainsKey(i)==false)
            {
                return i;
            }
        }

        return -1;
    }
    /// <summary>
    /// 중첩되는 아이템중 비어있는 칸이 없고,
    /// 새로 추가해 줄 칸도 없을때 false를 리턴한다.
    /// 즉, 아이템을 제대로 추가해 주었을때 만 true
    /// </summary>
    public bool AddItem( int itemUnique, int count)
    {        
        // Stacking onto an existing item comes first; only when that fails is a new item created
        // and placed.
        if(AddItemCount( itemUnique, count)) return true;

        Item itemData = CSingleton<ItemManager>.Instance.GetCreateItem(itemUnique, count);
        if(itemData==null)
            return false;        

        int slotIndex = GetEmptySlot(itemData.GetInvenType());
        // GetEmptySlot's -1 for a full sub-inventory fails this check.
        if(IsValidIndex(slotIndex) == false) 
            return false;

        SetItem(slotIndex,itemData);
        return true;
    }

    private bool AddItemCount( int ItemUnique, int count )
    {
        // Only the first item found with this unique is considered for stacking.
        Item item = GetItemByUnique(ItemUnique);
        if(item == null)
            return false;

        int ovelapCount = item.m_itemCount + count;
        if( ovelapCount < 0 ) return false;

        // The sum must stay strictly below GetMaxCount: with a maximum of 99 and 90 held, adding 8
        // stacks to 98, while adding 9 fails here and the caller places the 9 as a new item. A
        // negative count subtracts, and reaching 0 removes the stack.
        if( item.IsValid() && item.GetMaxCount() > ovelapCount )  // 벡터중첩이 다 찾는지 특과해서 아이템 카운트를 추가한다.
        {
            // A successful stack changes only the count in memory; XML is written only when an
            // emptied stack is removed.
            item.m_itemCount += count;
            if( item.m_itemCount <= 0 )
            {
                RemoveItem(item);
            }
            return true;
        }
        // A stack that cannot take the count but already holds zero or fewer is removed, and false
        // still sends the caller to place a new item.
        if( item.m_itemCount <= 0 )
        {
            RemoveItem(item);
        }

        return false;
    }

    public bool AddItem( Item item )
    {
        if(item == null)
            return false;

        // When the count stacks onto an existing item, the passed object itself is not stored.
        if(AddItemCount(item.GetItemUnique(), item.m_itemCount))
        {            
            return true;
        }

        int slotIndex = GetEmptySlot(item.GetInvenType());
        if(IsValidIndex(slotIndex) == false) 
            return false;

        // No XML is written on this path, unlike the integer AddItem.
        SetItem(slotIndex,item,false);
        return true;            
    }
        
    public bool SetItem(int posIndex, Item item, bool bIsSave = true)
    {
        if(item == null || IsValidIndex(posIndex) == false)
            return false;

        Dictionary<int,Item> subInven = GetSubInven( item.GetInvenType() );
        if(subInven == null)
            return false;

        // The item records its own index and position type; RemoveItem(Item) later relies on both
        // to find it.
        item.m_invenPosindex = posIndex;
        item.m_ePosType      = ItemDefine.GetItemPosType(item.GetInvenType());
        if(item.m_ePosType == eITEM_POSTYPE.NONE)
        {
            MessageManager.LogError("ItemPosType Not Exist - itemUnique : {0} invenType : {1}", item.GetItemUnique(), item.GetInvenType());
            return false;
        }

        // An item already at this index is replaced without a check.
        subInven[posIndex] = item;

        if(bIsSave==true)
        {
            WriteXML();
        }

        return true;
    }

    public bool SetItemCount(eITEM_POSTYPE ePosType , int posIndex, int itemCount, bool bIsSave = true)
    {
        // A count of zero or less removes the item instead of storing the count.
        if(itemCount <= 0)
        {
            return RemoveItem(ePosType, posIndex);
        }
                    
        Dictionary<int,Item> subInven = GetSubInven(ePosType);
        if(subInven == null)        return false;
        if(subInven.ContainsKey(posIndex)==false)        return false;

        Item item = subInven[posIndex];

        // Unlike stacking, a count equal to GetMaxCount is accepted here.
        if(item == null || item.IsValid()==false || item.GetMaxCount() < itemCount)
        {
            return false;
        }

        item.m_itemCount = itemCount;

        if(bIsSave==true)
        {
            WriteXML();
        }

        return true;
    }

    public Item GetItem(eITEM_POSTYPE ePosType, int posIndex)
    {
        if(IsValidIndex(posIndex) == false)
            return null;

        Dictionary<int,Item> subInven = GetSubInven(ePosType);
        if(subInven == null)    return null;

        if(subInven.ContainsKey(posIndex)==false)    return null;

        return subInven[posIndex];
    }

    public Item GetItemByUnique(int unique)
    {
        ITEM_INFO itemInfo = CSingleton<ItemManager>.Instance.GetItemInfoData(unique);
        if(itemInfo == null)
            return null;

        // Only the sub-inventory for the unique's inventory type is searched, and the first match
        // in enumeration order is returned; an unknown unique gives null.
        Dictionary<int, Item> subInven = GetSubInven( itemInfo.ItemTypeInfoData.eInvenType );
        foreach(KeyValuePair<int, Item> data in subInven){

            Item item = data.Value;
            if(item == null || item.IsValid()==false)
                continue;

            if(data.Value.GetItemUnique() == unique){
                return data.Value;
            }
        }

        return null;
    }
            
    #endregion

    #region Remove Item

    public bool RemoveItem(Item item, bool bIsSave=true)
    {
        // Uses the position the item recorded when SetItem placed it.
        return RemoveItem(item.m_ePosType, item.m_invenPosindex, bIsSave);
    }
            
    public bool RemoveItem(eITEM_POSTYPE ePosType, int posIndex, bool bIsSave=true)
    {
        if(IsValidIndex(posIndex) == false)
            return false;

        Dictionary<int,Item> subInven = GetSubInven(ePosType);
        if(subInven == null)    return false;
        // Returns false when the slot was already empty, and then nothing is saved.
        if(subInven.Remove(posIndex)==false)return false;

        if(bIsSave == true)
        {
            WriteXML();
        }

        return true;
    }
    #endregion
}

public class InventoryManager : CSingleton<InventoryManager>
{
    #region Constructor
    private InventoryManager()
    {
    }
    #endregion

    private Inventory m_inventory = new Inventory();
    

    public void Load()
    {
        m_inventory.ReadXML();
    }

    public void Save()
    {
        m_inventory.WriteXML();
    }

    // 인벤토리에서 해당 아이템을 지운다.
    public bool RemoveInven(Item item)
    {
        if(m_inventory.RemoveItem(item))
        {
            RefleshInvenDlg();
            return true;
        }
        return false;
    }

    /// <summary>
    /// 인벤토리에 아이템을 추가할 수 있는지 여부를 알려준다.
    /// </summary>
    /// <returns><c>true</c> if this instance is can add inven the specified item; otherwise, <c>false</c>.</returns>
    public bool IsCanAddInven(eINVEN_TYPE eInvenType)
    {
        // Only a free slot counts here; an item that could still stack onto an existing one is not
        // considered.
        return (m_inventory.GetEmptySlot(eInvenType) >= 0) ? true : false;
    }

    public bool AddInven(Item item)
    {
        if( m_inventory.AddItem(item) == true )
        {
            RefleshInvenDlg();
            return true;
        }
        return false;
    }

    public bool AddInven(int itemUnique, int count)
    {
        if( m_inventory.AddItem(itemUnique, count) == true )
        {
            RefleshInvenDlg();
            return true;
        }
        return false;
    }
   
    public Dictionary<int,Item> GetSubInven(eINVEN_TYPE invenType)
    {
        return m_inventory.GetSubInven(invenType);
    }

    public Item GetInvenItemByUnique(int unique)
    {
        return m_inventory.GetItemByUnique(unique);
    }

    public bool SetInvenItemCount(eITEM_POSTYPE ePosType , int posIndex, int count)
    {
        // Always saves, and unlike the add and remove calls it does not refresh the dialog.
        return m_inventory.SetItemCount(ePosType, posIndex, count);        
    }

    public bool RemoveItem(eITEM_POSTYPE ePosType , int posIndex, bool isSave=true)
    {
        // Only position types that ItemDefine.IsInvenPosType accepts reach the inventory; others
        // return false.
        if(ItemDefine.IsInvenPosType( ePosType ))
        {
            return m_inventory.RemoveItem(ePosType, posIndex, isSave);
        }
        return false;
    }
    
    public Item GetItem(eITEM_POSTYPE ePosType, int posIndex)
    {
        if(ItemDefine.IsInvenPosType( ePosType ))
        {
            return m_inventory.GetItem(ePosType, posIndex);
        }            
        else if(ItemDefine.IsInvenPosType( ePosType ))
        {
            return null;
        }            
        return null;
    }

    public void RefleshInvenDlg()
    {
        InventoryDlg dlg = CSingleton<DlgManager>.Instance.GetDlg( eDLG_TYPE.INVENTORY_DLG ) as InventoryDlg;
        // Only refreshes when the dialog manager returns an InventoryDlg for INVENTORY_DLG.
        if(dlg != null)
        {
            dlg.SetInfo();
        }
    }
    
    public void GMCommand_RemoveAll()
    {
        // Empties every type and saves the empty state; the dialog is not refreshed.
        m_inventory.Init();
        m_inventory.WriteXML();
    }
}
