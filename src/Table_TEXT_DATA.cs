/// <summary>
/// One text table: column 0 is the index, then one text column per eLANGUAGE_TYPE in enum order
/// (KOREA in column 1 ... FRENCH in column 12). The current language's column goes to TextManager.
/// </summary>
public class Table_TEXT_DATA : CTableBase
{
	private eTEXT m_eTextType;

	public Table_TEXT_DATA(eTEXT type, string strPath)
	{
		// The text type must be set before Construct, because parsing files each row under it.
		m_eTextType = type;
		Construct(strPath);
	}

	public override bool ParseDataFromNDT(CDataReader dr)
	{
		int column = 1 + (int)CSingleton<LanguageManager>.Instance.GetLanguage();
		foreach (CDataReader.Row row in dr)
		{
			int index = 0;
			string text = string.Empty;
			row.GetColumn(0, out index);
			row.GetColumn(column, out text);
			CSingleton<TextManager>.Instance.AddText(m_eTextType, index, text);
		}
		return true;
	}
}
