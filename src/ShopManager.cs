/*
 * Holds the shop item list, the cost rows keyed by level, and the current level of each shop type,
 * and persists those levels to the "Shop" XML. SetShopLevel saves on each change unless asked not
 * to, and ReadXML passes false so that loading does not rewrite the file it is reading.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class ShopManager : CSingleton<ShopManager>
{
	List<SHOP_DATA>	m_listShopData = new List<SHOP_DATA>();

	Dictionary<int, SHOP_COST>	m_listShopCostData = new Dictionary<int, SHOP_COST>();

	Dictionary<eSHOP_TYPE, int>	m_listCurShopLevel = new Dictionary<eSHOP_TYPE, int>();

	ShopManager() {}

	public bool	Initialize() {
		new Table_SHOP_DATA();
		new Table_SHOP_COST();

		ReadXML();

		return	true;
	}

	public void	AddShopData(SHOP_DATA data) {
		m_listShopData.Add(data);
	}

	public List<SHOP_DATA> GetShopDataList() {
		return	m_listShopData;
	}

	public void	AddShopCostData(SHOP_COST data) {
		// Dictionary.Add throws on a duplicate Level, unlike the logged checks in the other
		// managers.
		m_listShopCostData.Add(data.Level, data);
	}

	/// <summary>
	/// A negative level, the default, means the shop's current level. A level with no cost row
	/// falls back to the row for level 0; for example, asking for level 7 when only levels 0 to 5
	/// exist returns the level 0 cost.
	/// </summary>
	public SHOP_COST GetShopCostData(eSHOP_TYPE eType, int level = -1) {
		if ( level < 0 )
			level = GetShopLevel(eType);
		if ( false == m_listShopCostData.ContainsKey(level) )
			return m_listShopCostData[0];

		return m_listShopCostData[level];
	}

	/// <summary>
	/// Shops with no stored level are at 0.
	/// </summary>
	public int	GetShopLevel(eSHOP_TYPE eType) {
		if ( false == m_listCurShopLevel.ContainsKey(eType) )
			return 0;

		return m_listCurShopLevel[eType];
	}

	public void	SetShopLevel(eSHOP_TYPE eType, int level, bool isSave = true) {
		if ( false == m_listCurShopLevel.ContainsKey(eType) )
			m_listCurShopLevel.Add(eType, level);

		m_listCurShopLevel[eType] = level;

		if ( isSave )
			WriteXML();
	}

	public void		ReadXML() {
		XMLRead		xml = new XMLRead("Shop");

		XmlElement		rootElement = xml.GetCategoryRoot("Shop");
		if ( rootElement == null )
			return;

		XmlNodeList		elementList = rootElement.GetElementsByTagName("ShopLevel");
		if ( elementList == null )
			return;

		int		productUnique = 0;
		int		productLevel = 0;

		foreach ( XmlNode node in elementList ) {
			if ( XMLRead.GetAttribute(node, "index", out productUnique) && XMLRead.GetAttribute(node, "value", out productLevel) ) {
				SetShopLevel((eSHOP_TYPE)productUnique, productLevel, false);
			}
		}
	}

	public void	WriteXML() {
		XMLWrite	xml = new XMLWrite("Shop");

		// 레벨 정보 출력
		foreach ( KeyValuePair<eSHOP_TYPE, int> shop in m_listCurShopLevel ) {
			// Levels of 0 are not written, and they read back as 0 through GetShopLevel's default.
			if ( shop.Value == 0 )
				continue;

			XmlElement	productElement = xml.CreateChild("Shop", "ShopLevel");
			productElement.SetAttribute("index", ((int)shop.Key).ToString());
			productElement.SetAttribute("value", shop.Value.ToString());
		}

		xml.Save();
	}
}
