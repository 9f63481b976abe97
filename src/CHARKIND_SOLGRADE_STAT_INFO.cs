/*
 * Reads per-grade stat rows for characters and registers each one with CharManager. SetData fills
 * fields strictly by column position, so the order of the reads here must match the table's column
 * order.
 */
using UnityEngine;

public class CHARKIND_SOLGRADE_STAT_INFO
{
    public byte SolGrade = 0;
    public int STR = 0;
    public int DEX = 0;
    public int INT = 0;
    public int VIT = 0;
    public int INC_STR = 0;
    public int INC_DEX = 0;
    public int INC_INT = 0;
    public int INC_VIT = 0;
    public int EvolutionItemUnique = 0;
    public int EvolutionItemCount = 0;
    public string CharCode = string.Empty;
    /// <summary>
    /// Always holds five slots, and SetData resets each one to empty before reading.
    /// </summary>
    public string[] EvolutionCharCode = new string[5];

    public CHARKIND_SOLGRADE_STAT_INFO()
    {
        
    }
    public void SetData(CDataReader.Row row)
    {
        for (int i = 0; i < EvolutionCharCode.Length; ++i)
        {
            EvolutionCharCode[i] = string.Empty;
        }

        int column = 0;
        row.GetColumn(column++, out CharCode);
        // The column after CharCode is skipped unread, so SolGrade comes from column 2 and STR
        // from column 3, with each later field shifted the same way.
        column++;
        row.GetColumn(column++, out SolGrade);
        row.GetColumn(column++, out STR);
        row.GetColumn(column++, out DEX);
        row.GetColumn(column++, out INT);
        row.GetColumn(column++, out VIT);
        row.GetColumn(column++, out INC_STR);
        row.GetColumn(column++, out INC_DEX);
        row.GetColumn(column++, out INC_INT);
        row.GetColumn(column++, out INC_VIT);
        // The evolution item id and count come from columns 11 and 12.
        row.GetColumn(column++, out EvolutionItemUnique);
        row.GetColumn(column++, out EvolutionItemCount);
        // Columns 13 to 17 fill the five evolution codes in order.
        row.GetColumn(column++, out EvolutionCharCode[0]);
        row.GetColumn(column++, out EvolutionCharCode[1]);
        row.GetColumn(column++, out EvolutionCharCode[2]);
        row.GetColumn(column++, out EvolutionCharCode[3]);
        row.GetColumn(column++, out EvolutionCharCode[4]);
        
    }
}

public class Table_CHARKIND_SOLGRADE_STAT_INFO : CTableBase 
{
	public Table_CHARKIND_SOLGRADE_STAT_INFO()
		: base("char/charkind_solgradestatinfo", true) 
	{
	
	}

	public override bool ParseDataFromNDT (CDataReader dr) 
	{
		foreach (CDataReader.Row row in dr) 
		{
            CHARKIND_SOLGRADE_STAT_INFO data = new CHARKIND_SOLGRADE_STAT_INFO();
            data.SetData(row);

            CSingleton<CharManager>.Instance.AddSolGradeStatData(data);
		}
		
		return true;
	}
}
