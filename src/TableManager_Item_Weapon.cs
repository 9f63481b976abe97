/// <summary>
/// Loads weapon rows and registers each with ItemManager through AddItemInfoData. After the shared
/// leading columns, a row holds damage, critical damage, speed, range and delay, an attack type
/// code and an attribute string. Image codes, sell money and an item group follow. The attack type
/// code is resolved through BattleManager while the row is parsed, and the result is kept in
/// m_attackTypeInfo.
/// </summary>
public class ITEM_WEAPON
{
    public int ItemUnique;

    public int TextKey;

    public eITEM_TYPE eItemType = eITEM_TYPE.NONE;

    public string AttackTypeCode = string.Empty;

    public string ImgCode = string.Empty;

    public int Damage;

    public int CriticalDamage;

    public float AttackSpeed;

    public float AttackRange;

    public float AttackDelay;

    public long SelMoney;

    public ATTACK_TYPE_INFO m_attackTypeInfo;

    public string ATB = string.Empty;

    public string bulletImgCode = string.Empty;

    public int ItemGroupUnique;

    public ITEM_WEAPON()
    {
    }

    public void SetData(CDataReader.Row row)
    {
        int col = 0;
        string itemTypeCode = string.Empty;
        string ignored = string.Empty;
        row.GetColumn(col++, out ItemUnique);
        row.GetColumn(col++, out TextKey);
        // The third column is read only to step past it.
        row.GetColumn(col++, out ignored);
        row.GetColumn(col++, out itemTypeCode);
        row.GetColumn(col++, out Damage);
        row.GetColumn(col++, out CriticalDamage);
        row.GetColumn(col++, out AttackSpeed);
        row.GetColumn(col++, out AttackRange);
        row.GetColumn(col++, out AttackDelay);
        row.GetColumn(col++, out AttackTypeCode);
        // ATB stays a raw string here, unlike ITEM_SUPPLIES, which splits its attribute column
        // into a list.
        row.GetColumn(col++, out ATB);
        row.GetColumn(col++, out ImgCode);
        row.GetColumn(col++, out SelMoney);
        row.GetColumn(col++, out bulletImgCode);
        row.GetColumn(col++, out ItemGroupUnique);
        eItemType = ItemDefine.ItemTypeByCode(itemTypeCode);
        // This lookup runs once, at parse time, and is not refreshed, so the value reflects
        // BattleManager's data as it stands when this table loads.
        m_attackTypeInfo = CSingleton<BattleManager>.Instance.GetAttackTypeInfoData(AttackTypeCode);
    }

    public eITEM_TYPE GetWeaponType()
    {
        return eItemType;
    }
}

public class Table_ITEM_WEAPON : CTableBase
{
    public Table_ITEM_WEAPON() : base("Item/item_weapon", true)
    {
    }

    public override bool ParseDataFromNDT(CDataReader dr)
    {
        foreach (CDataReader.Row row in dr)
        {
            ITEM_WEAPON data = new ITEM_WEAPON();
            data.SetData(row);
            CSingleton<ItemManager>.Instance.AddItemInfoData(data);
        }
        return true;
    }
}
