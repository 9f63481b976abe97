/// <summary>
/// Loads the coupon table and registers each row with the event manager.
/// </summary>
public class Table_2048COUPON_DATA : CTableBase
{
	public Table_2048COUPON_DATA() : base("coupon_info", true)
	{
	}

	public override bool ParseDataFromNDT(CDataReader dr)
	{
		foreach (CDataReader.Row row in dr)
		{
			_2048COUPON_DATA data = new _2048COUPON_DATA();
			data.SetData(row);
			CSingleton<_2048EventManager>.Instance.AddCouponData(data);
		}

		return true;
	}
}
