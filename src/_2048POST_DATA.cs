/*
 * One row of post table data. SetData reads integer columns in fixed order into an index, title
 * and message text keys, a condition type and reward amounts.
 */
using UnityEngine;

public class _2048POST_DATA
{
	public int Index;
	public int Post_Title_Key;
	public int MsgKey;

    public int Condition_Type;

    public int Gem;
    public int Gold;
    public int BOMB_ITEM;
    public int AUTO_ITEM;
    public int GOLD_EXPBUF_ITEM;
    public int UPGRADE_ITEM;

    public void SetData(CDataReader.Row row)
	{
		int icol = 0;
        string str = string.Empty;

        row.GetColumn<int>(icol++, out Index);
        row.GetColumn<int>(icol++, out Post_Title_Key);
        // Column 2 is skipped, so MsgKey comes from column 3 and every later field reads one
        // column past its field order.
        icol++;
        row.GetColumn<int>(icol++, out MsgKey);

        row.GetColumn<int>(icol++, out Condition_Type);

        row.GetColumn<int>(icol++, out Gem);
        row.GetColumn<int>(icol++, out Gold);
        row.GetColumn<int>(icol++, out BOMB_ITEM);
        row.GetColumn<int>(icol++, out AUTO_ITEM);
        row.GetColumn<int>(icol++, out GOLD_EXPBUF_ITEM);
        row.GetColumn<int>(icol++, out UPGRADE_ITEM);
    }
}
