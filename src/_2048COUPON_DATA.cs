/// <summary>
/// Coupon row. IsSpecial is read from a number column (0 or 1); special coupons cannot be typed
/// in. StartDate and EndDate are yyyyMMdd or empty; BitIndex marks the coupon used.
/// </summary>
public class _2048COUPON_DATA
{
	public string CouponCode = string.Empty;
	public int BitIndex;
	public bool IsSpecial;
	public string StartDate = string.Empty;
	public string EndDate = string.Empty;
	public int Gem;
	public int Gold;
	public int BOMB_ITEM;
	public int AUTO_ITEM;
	public int UPGRADE_ITEM;
	public int GOLD_EXPBUF_ITEM;

	public void SetData(CDataReader.Row row)
	{
		int idx = 0;
		int special = 0;

		row.GetColumn(idx++, out CouponCode);
		row.GetColumn(idx++, out BitIndex);
		row.GetColumn(idx++, out special);
		row.GetColumn(idx++, out StartDate);
		row.GetColumn(idx++, out EndDate);
		row.GetColumn(idx++, out Gem);
		row.GetColumn(idx++, out Gold);
		row.GetColumn(idx++, out BOMB_ITEM);
		row.GetColumn(idx++, out AUTO_ITEM);
		row.GetColumn(idx++, out UPGRADE_ITEM);
		row.GetColumn(idx++, out GOLD_EXPBUF_ITEM);

		IsSpecial = special != 0;
	}
}
