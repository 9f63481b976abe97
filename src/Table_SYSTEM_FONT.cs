/// <summary>
/// Reads the system_font table, parses each row into a SYSTEM_FONT and hands it to DlgManager;
/// parsing always reports success.
/// </summary>
public class Table_SYSTEM_FONT : CTableBase
{
	public Table_SYSTEM_FONT() : base("system_font", true)
	{
	}

	public override bool ParseDataFromNDT(CDataReader dr)
	{
		foreach (CDataReader.Row row in dr)
		{
			SYSTEM_FONT data = new SYSTEM_FONT();
			data.SetData(row);
			CSingleton<DlgManager>.Instance.AddFontData(data);
		}
		return true;
	}
}
