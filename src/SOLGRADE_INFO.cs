/*
 * Reads one row per soldier grade, holding the grade number and then its star image and background
 * image names. Each row is registered with CharManager.
 */
using UnityEngine;

public class SOLGRADE_INFO
{

    /// <summary>
    /// Read as a byte, so a grade lies between 0 and 255.
    /// </summary>
    public byte SoldierGrade;
    public string StarImage = string.Empty;
    public string GradeBGImage = string.Empty;


    public SOLGRADE_INFO()
    {
    }

    public void SetData(CDataReader.Row row)
    {
        int column = 0;


        row.GetColumn(column++, out SoldierGrade);
        
        row.GetColumn(column++, out StarImage);
        row.GetColumn(column++, out GradeBGImage);
    }
}

public class Table_SOLGRADE_INFO : CTableBase
{
	public Table_SOLGRADE_INFO ()
		: base ("char/sol_gradeinfo", true) 
	{
	
	}

	public override bool ParseDataFromNDT (CDataReader dr) 
	{
		foreach (CDataReader.Row row in dr) 
		{

            SOLGRADE_INFO data = new SOLGRADE_INFO();
            data.SetData(row);

            CSingleton<CharManager>.Instance.AddSolGradeData(data);

		}
		
		return true;
	}
}
