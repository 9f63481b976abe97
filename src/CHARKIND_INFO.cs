/*
 * Builds one CHARKIND_INFO per character row and registers it with CharManager. SetData reads
 * columns in a fixed order and turns text codes into enums and a boss flag. It also looks up the
 * character's attack-type record from BattleManager, so the attack-type table has to be parsed
 * before this one. GetMonTypeCode and GetName resolve further data on demand from CharManager and
 * TextManager.
 */
using UnityEngine;

public class CHARKIND_INFO
{
    public int CharKind = 0;
    public string CharCode = string.Empty;
    public string CharImg = string.Empty;
    public int TextKey = 0;
    public eTRIBE_TYPE eTribe = eTRIBE_TYPE.NONE;
    public ATTACK_TYPE_INFO AttackTypeInfoData = null;
    public eOBJECT_TYPE eObjType;
    public float RunSpeed = 0f;
    public bool bIsBoss = false;

    public CHARKIND_INFO()
    {

    }
    public void SetData(CDataReader.Row row)
    {
        int column = 0;
        string tribe = string.Empty;
        string objType = string.Empty;
        string attackType = string.Empty;
        string traceType = string.Empty;
        row.GetColumn(column++, out CharKind);
        row.GetColumn(column++, out CharCode);
        row.GetColumn(column++, out tribe);
        row.GetColumn(column++, out TextKey);
        row.GetColumn(column++, out traceType);

        // The tribe is matched by comparing enum names for values 1 to 6, and the loop stops at
        // the first match. With no match, eTribe stays NONE and the error below is logged.
        for (int eType = 1; eType < 7; ++eType)
        {
            if (traceType == ((eTRIBE_TYPE)eType).ToString())
            {
                eTribe = (eTRIBE_TYPE)eType;
                break;
            }
        }
        if (eTRIBE_TYPE.NONE == eTribe)
        {
            MessageManager.LogError("CHARKIND_INFO CharKind {0} Not Exist TribeType {1}", CharKind, traceType);
        }

        
        string attackTypeCode = string.Empty;
        row.GetColumn(column++, out attackTypeCode);
        row.GetColumn(column++, out objType);
        row.GetColumn(column++, out attackType);
        row.GetColumn(column++, out RunSpeed);
        row.GetColumn(column++, out CharImg);

        AttackTypeInfoData = CSingleton<BattleManager>.Instance.GetAttackTypeInfoData(attackTypeCode);

        // MON_TYPE_INFO.SetData lowercases its CharCode too, so codes passed to the mon-type
        // lookup share one case.
        CharCode = CharCode.ToLower();

        // Uppercasing makes the match case-insensitive, and any value other than these three
        // leaves eObjType at its default.
        objType = objType.ToUpper();
        if (objType == "SOLDIER")
        {
            eObjType = eOBJECT_TYPE.SOLDIER;
        }
        else if (objType == "MONSTER")
        {
            eObjType = eOBJECT_TYPE.MONSTER;
        }
        else if (objType == "OBJECT")
        {
            eObjType = eOBJECT_TYPE.OBJECT;
        }

        // The column can hold several '+'-separated tags, and each one is trimmed and uppercased.
        // For example, "x + boss" yields the tag "BOSS" and sets bIsBoss.
        string[] spritType = attackType.Split('+');
        for (int nCntSprit = 0; nCntSprit < spritType.Length; ++nCntSprit)
        {
            spritType[nCntSprit] = spritType[nCntSprit].Trim();
            spritType[nCntSprit] = spritType[nCntSprit].ToUpper();
            if (spritType[nCntSprit] == "BOSS")
            {
                bIsBoss = true;
            }

        }

    }

    /// <summary>
    /// Returns empty text for non-monsters, or when CharManager has no mon-type data for this code.
    /// </summary>
    public string GetMonTypeCode()
    {
        if (eOBJECT_TYPE.MONSTER != eObjType)
        {
            return string.Empty;
        }

        MON_TYPE_INFO monTypeInfo = CSingleton<CharManager>.Instance.GetMonTypeData(CharCode);
        if (null == monTypeInfo)
        {
            return string.Empty;
        }

        return monTypeInfo.MonTypeCode;
    }

    public string GetName()
    {
        return CSingleton<TextManager>.Instance.GetText(eTEXT.CHAR_INFO, TextKey);
    }
}

public class Table_CHARKIND_INFO : CTableBase
{
	public Table_CHARKIND_INFO ()
		: base ("char/charkind_info", true) 
	{
	
	}
	public override bool ParseDataFromNDT (CDataReader dr) 
	{
		foreach (CDataReader.Row row in dr) 
		{
            CHARKIND_INFO data = new CHARKIND_INFO();
            data.SetData(row);

            CSingleton<CharManager>.Instance.AddCharKind_Info(data);
		}
		
		return true;
	}
}
