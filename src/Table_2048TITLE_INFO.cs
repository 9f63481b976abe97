/// <summary>
/// Loads the player title table and registers each row with the title manager.
/// </summary>
public class Table_2048TITLE_INFO : CTableBase
{
	public Table_2048TITLE_INFO() : base("title_info", true)
	{
	}

	public override bool ParseDataFromNDT(CDataReader dr)
	{
		foreach (CDataReader.Row row in dr)
		{
			_2048TITLE_INFO info = new _2048TITLE_INFO();
			info.SetData(row);
			CSingleton<_2048TitleManager>.Instance.AddTitleInfoData(info);
		}

		return true;
	}
}
