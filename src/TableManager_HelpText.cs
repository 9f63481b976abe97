/// <summary>
/// Reads help text rows, each an index and a text key in that column order, and passes every row to
/// HelpTextManager as it is parsed; the table itself stores nothing.
/// </summary>
public class HELPTEXT_DATA
{
    public int Index;

    public int TextKey;

    public HELPTEXT_DATA()
    {
    }

    public void SetData(CDataReader.Row row)
    {
        int col = 0;
        row.GetColumn(col++, out Index);
        row.GetColumn(col++, out TextKey);
    }
}

public class Table_HELPTEXT_DATA : CTableBase
{
    public Table_HELPTEXT_DATA() : base("helptext_info", true)
    {
    }

    public override bool ParseDataFromNDT(CDataReader dr)
    {
        foreach (CDataReader.Row row in dr)
        {
            HELPTEXT_DATA data = new HELPTEXT_DATA();
            data.SetData(row);
            CSingleton<HelpTextManager>.Instance.AddTextData(data);
        }
        return true;
    }
}
