/*
 * Applies named constant rows from the common constant table directly onto StageManager fields.
 * The COMMON_CONSTANT objects themselves are not kept after SetData runs.
 */
using UnityEngine;

public class COMMON_CONSTANT
{
    public COMMON_CONSTANT()
    {

    }
    public void SetData(CDataReader.Row row)
    {
        int column = 0;

        string resource_name = string.Empty;
        float resource_value = 0f;
        string resource_BaseCharName = string.Empty;

        row.GetColumn(column++, out resource_name);

        // The value column is read as a float first. When that read fails, the same column is read
        // again as text, which is how a BASE_CHARNAME row supplies a name instead of a number.
        if (!row.GetColumn(column, out resource_value))
        {
            row.GetColumn(column, out resource_BaseCharName);
        }

        if (resource_name == "JUMP_POWER")
        {
            StageManager.Instance.m_fJumpPower = resource_value;
        }
        else if (resource_name == "SPRING_POWER")
        {
            StageManager.Instance.m_fSpringJumpPower = resource_value;
        }
        else if (resource_name == "SPEED")
        {
            StageManager.Instance.m_fSpeed = resource_value;
        }
        else if (resource_name == "BASE_CHARNAME")
        {
            StageManager.Instance.m_fBaseCharName = resource_BaseCharName;
        }
        else
        {
            // Names without a branch are logged and otherwise ignored.
            MessageManager.LogError("COMMON_CONSTANT Error {0}", resource_name);
        }
    }
}

public class Table_COMMON_CONSTANT_DATA : CTableBase
{
    public Table_COMMON_CONSTANT_DATA()
        : base("common_constant", true)
    {

    }
    public override bool ParseDataFromNDT(CDataReader dr)
    {
        foreach (CDataReader.Row row in dr)
        {
            COMMON_CONSTANT temp = new COMMON_CONSTANT();
            temp.SetData(row);
        }

        return true;
    }
}
