/*
 * Singleton holding crafting recipes indexed both by recipe Index and by produced ItemUnique, plus
 * a persisted set of item uniques the player can craft. Recipes enter through AddItemMakingList.
 * Initialize loads the craftable set from XML, and AddCanMakeItem grows it and rewrites the file.
 * IsCanMake checks the inventory against a recipe's material requirements.
 */
using System;
using System.Xml;
using System.Xml.XPath;
using System.Collections.Generic;

using UnityEngine;

using DEFINE;
using DATABASE;
using Kakao;

public class ItemMakingManager : CSingleton<ItemMakingManager>
{
    // 아이템 제조테이블 : 색인 데이터 : 실제 데이터
    private Dictionary<int, ITEM_MAKINGLIST> m_listItemMakingData = new Dictionary<int, ITEM_MAKINGLIST>();
    /// <summary>
    /// Receives exactly the same entries as the Index dictionary, so lookups by either key find the
    /// same recipe.
    /// </summary>
    private Dictionary<int, ITEM_MAKINGLIST> m_listItemMakingData_ByItemUnique = new Dictionary<int, ITEM_MAKINGLIST>();
    private HashSet<int> m_canMakingList = new HashSet<int>();

    private ItemMakingManager() { }

    public bool Initialize()
    {
        Table_ITEM_MAKINGLIST table = new Table_ITEM_MAKINGLIST();
        ReadXML();

        return true;
    }

    public bool AddItemMakingList(ITEM_MAKINGLIST data)
    {
        // Duplicates are checked by Index and by ItemUnique, each against the dictionary keyed by it.
        if (m_listItemMakingData.ContainsKey(data.Index) || m_listItemMakingData_ByItemUnique.ContainsKey(data.ItemUnique))
        {
            MessageManager.LogError(string.Format("AddItemMakingList  Already Exist ITEM_MAKINGLIST index {0}", data.ItemUnique));
            return false;
        }
        // Both adds happen only after both checks pass, so a rejected recipe is never left in just
        // one dictionary.
        m_listItemMakingData.Add(data.Index, data);
        m_listItemMakingData_ByItemUnique.Add(data.ItemUnique, data);
        return true;
    }

    public Dictionary<int, ITEM_MAKINGLIST> GetItemMakingList()
    {
        return m_listItemMakingData;
    }

    public ITEM_MAKINGLIST GetItemMakingData_ByItemUnique(int itemUnique)
    {
        // Missing recipes are logged and return null, which IsCanMake treats as not craftable.
        if (!m_listItemMakingData_ByItemUnique.ContainsKey(itemUnique))
        {
            MessageManager.LogError(string.Format("GetItemMakingList Not Exist ITEM_MAKINGLIST index {0}", itemUnique));
            return null;
        }
        return m_listItemMakingData_ByItemUnique[itemUnique];
    }

    public ITEM_MAKINGLIST GetItemMakingData(int index)
    {
        if (!m_listItemMakingData.ContainsKey(index))
        {
            MessageManager.LogError(string.Format("GetItemMakingList Not Exist ITEM_MAKINGLIST index {0}", index));
            return null;
        }
        return m_listItemMakingData[index];
    }

    public void WriteXML()
    {
        XMLWrite _xml = new XMLWrite("CanMakingList"); // ref "Config"
        XmlElement my_root_element = _xml.CreateSubRoot("CanMaking"); // root 바로 아래의 하위 root 생성

        // One Info element per unique. HashSet order is not defined, so element order in the file
        // can vary; the whole file is rewritten on every call.
        foreach (int itemUnique in m_canMakingList)
        {
            XmlElement spellData = _xml.CreateElement(my_root_element, "Info"); // root 바로 아래의 하위 root의 다음 엘리먼트
            spellData.SetAttribute("itemunique", itemUnique.ToString());
        }

        _xml.Save();
    }


    public void ReadXML()
    {
        XMLRead _xml = new XMLRead("CanMakingList"); // ref "Config"
        XmlElement _root = _xml.GetCategoryRoot("CanMaking");

        if (_root == null)   return;

        XmlNodeList elementList = _root.GetElementsByTagName("Info");

        if (elementList == null) return;

        foreach (XmlNode elementInfo in elementList)
        {
            int index;
            XMLRead.GetAttribute(elementInfo, "itemunique", out index);

            // Entries whose attribute yields zero or a negative value are skipped.
            if (index <= 0) continue;
            m_canMakingList.Add(index);
        }
    }

    public void AddCanMakeItem(int itemUnique)
    {
        // Adding an unique already in the set leaves it unchanged but still rewrites the file.
        m_canMakingList.Add(itemUnique);
        WriteXML();
    }

    public bool IsExistCanMakeItem(int itemUnique)
    {
        return m_canMakingList.Contains(itemUnique);
    }

    public bool IsCanMake(int itemUnique)
    {
        ITEM_MAKINGLIST data = GetItemMakingData_ByItemUnique(itemUnique);
        if (data == null)
            return false;

        // NeedItemUnique and NeedItemCount are read as parallel arrays. Pairs with a non-positive
        // unique or count are ignored, so needing (5 of A, 0 of B) checks only A. The count is
        // compared with the single item returned by GetInvenItemByUnique.
        for (int i = 0; i < data.NeedItemUnique.Length; i++)
        {
            if (data.NeedItemUnique[i] <= 0 || data.NeedItemCount[i] <= 0)   continue;

            Item item = CSingleton<InventoryManager>.Instance.GetInvenItemByUnique(data.NeedItemUnique[i]);

            if (item == null || item.m_itemCount < data.NeedItemCount[i])
                return false;
        }

        // Also true when a recipe has no valid requirement pairs.
        return true;
    }
}
