/// <summary>
/// Loads the spaceship table and registers each row with the title manager.
/// </summary>
public class Table_2048SPACESHIP_INFO : CTableBase
{
	public Table_2048SPACESHIP_INFO() : base("spaceship_info", true)
	{
	}

	public override bool ParseDataFromNDT(CDataReader dr)
	{
		foreach (CDataReader.Row row in dr)
		{
			_2048SPACESHIP_INFO info = new _2048SPACESHIP_INFO();
			info.SetData(row);
			CSingleton<_2048TitleManager>.Instance.AddSpaceShipData(info);
		}

		return true;
	}
}
