/// <summary>
/// Loads item grade rows into ITEM_GRADE objects and hands them to ItemManager. The grade column is
/// matched exactly, with case kept, against the names of enum values 0 to 5. The first match wins,
/// and a code matching none leaves the grade at its MAX default. Rates, option count, text,
/// background image and sell rate follow in a fixed column order.
/// </summary>
public class ITEM_GRADE
{
    public eITEM_GRADE eItemGrade = eITEM_GRADE.MAX;

    public string GradeText = string.Empty;

    public string GradeImageBG = string.Empty;

    public int BaseProductRate;

    public int LegendProductRate;

    public int AddStatRate;

    public int AddOptionCount;

    public int SellMoneyRate;

    public ITEM_GRADE()
    {
    }

    public void SetData(CDataReader.Row row)
    {
        int col = 0;
        int index = 0;
        string gradeCode = string.Empty;
        // The leading index column is read and discarded.
        row.GetColumn(col++, out index);
        row.GetColumn(col++, out gradeCode);
        for (int i = 0; i < 6; i++)
        {
            if (gradeCode == ((eITEM_GRADE)i).ToString())
            {
                eItemGrade = (eITEM_GRADE)i;
                break;
            }
        }
        row.GetColumn(col++, out BaseProductRate);
        row.GetColumn(col++, out LegendProductRate);
        row.GetColumn(col++, out AddStatRate);
        row.GetColumn(col++, out AddOptionCount);
        row.GetColumn(col++, out GradeText);
        row.GetColumn(col++, out GradeImageBG);
        row.GetColumn(col++, out SellMoneyRate);
    }
}

public class Table_ITEM_GRADE : CTableBase
{
    public Table_ITEM_GRADE() : base("Item/item_grade", true)
    {
    }

    public override bool ParseDataFromNDT(CDataReader dr)
    {
        foreach (CDataReader.Row row in dr)
        {
            ITEM_GRADE data = new ITEM_GRADE();
            data.SetData(row);
            CSingleton<ItemManager>.Instance.AddItemGradeData(data);
        }
        return true;
    }
}
