/// <summary>
/// One font row: the language (eLANGUAGE_TYPE name, or "COMMON") and its font under Resources Font/.
/// </summary>
public class SYSTEM_FONT
{
	public string Country = string.Empty;

	public string FileName = string.Empty;

	public void SetData(CDataReader.Row row)
	{
		int col = 0;
		row.GetColumn(col++, out Country);
		row.GetColumn(col++, out FileName);
	}
}
