/*
 * Holds the player's money, gems, dungeon levels, an employ limit and a running damage total.
 * Money and gems are cached in fields, loaded from PlayerPrefs when the field is zero or less, and
 * stored back as strings on each change. The add methods refuse any change that would drive a
 * balance below zero.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerRepository : CSingleton<PlayerRepository>
{
	private long m_curProductDamage;

	public long m_money;
	private const string STR_SAVE_MONEY = "money";

	public long m_gem;
	private const string STR_SAVE_GEM = "gem";

	private string MAX_EMPLOY_COUNT = "MAX_EMPLOY_COUNT";	// 배치 최대 인원

	// 던전(자원 채취장) Level
	private Dictionary<int, int> m_dicDungeonLevel = new Dictionary<int, int>();

	PlayerRepository()
	{
	}

	private bool Initialize()
	{
		return true;
	}

	public long GetProductDamage()
	{
		return m_curProductDamage;
	}

	public long AddProductDamage(long damage)
	{
		// Returns the new total after adding; the total lives only in memory until
		// ResetProductDamage sets it to 0.
		return m_curProductDamage += damage;
	}

	public void ResetProductDamage()
	{
		m_curProductDamage = 0;
	}

	public int GetMaxEmployConut()
	{
		int maxSoldierCount = PlayerPrefs.GetInt(MAX_EMPLOY_COUNT);

		// PlayerPrefs.GetInt gives 0 for a missing key, so an unset limit falls back to the first
		// BARRACK shop cost value, and to 0 if that row is missing.
		if (maxSoldierCount == 0)
		{
			SHOP_COST cost = CSingleton<ShopManager>.Instance.GetShopCostData(eSHOP_TYPE.BARRACK);

			if (cost != null)
				maxSoldierCount = cost.Value[0];
		}

		return maxSoldierCount;
	}

	public void SetMaxEmployConut(int count)
	{
		PlayerPrefs.SetInt(MAX_EMPLOY_COUNT, count);
	}

	public void SetDungeonLevel(int index, int level)
	{
		if (m_dicDungeonLevel.ContainsKey(index))
		{
			m_dicDungeonLevel[index] = level;
			return;
		}

		m_dicDungeonLevel.Add(index, level);
	}

	public int GetDungeonLevel(int index)
	{
		// Returns the higher of the stored level and the stage table's level, e.g. stored 2 with
		// table 5 gives 5; an unknown stage gives 0.
		DUNGEON_STAGE data = CSingleton<DungeonManager>.Instance.GetDungeonStage(index);

		if (data == null)
			return 0;

		if (!m_dicDungeonLevel.ContainsKey(index))
			return data.Level;

		if (m_dicDungeonLevel[index] >= data.Level)
			return m_dicDungeonLevel[index];

		return data.Level;
	}

	public long GetMoney()
	{
		// Any field value of zero or less causes a reload, so after spending down to 0 the stored
		// "0" is read again.
		if (m_money <= 0)
		{
			// 첫 실행
			string value = PlayerPrefs.GetString(STR_SAVE_MONEY);

			if (value != null && value != string.Empty)
			{
				m_money = long.Parse(value);
			}
		}

		return m_money;
	}

	public bool AddMoney(long money)
	{
		// A change that would go negative returns false with nothing saved, e.g. 100 with -150 is
		// refused.
		if (GetMoney() + money < 0)
			return false;

		m_money += money;
		PlayerPrefs.SetString(STR_SAVE_MONEY, m_money.ToString());

		return true;
	}

	public long GetGem()
	{
		if (m_gem <= 0)
		{
			// 첫 실행
			string value = PlayerPrefs.GetString(STR_SAVE_GEM);

			if (value != null && value != string.Empty)
			{
				m_gem = long.Parse(value);
			}
		}

		return m_gem;
	}

	public bool AddGem(long gem)
	{
		if (GetGem() + gem < 0)
			return false;

		m_gem += gem;
		PlayerPrefs.SetString(STR_SAVE_GEM, m_gem.ToString());

		return true;
	}
}
