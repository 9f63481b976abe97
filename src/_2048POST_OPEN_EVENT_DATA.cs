/// <summary>
/// Post open event row: the event name and the post index it unlocks.
/// </summary>
public class _2048POST_OPEN_EVENT_DATA
{
	public string Key = string.Empty;
	public int PostIndex;

	public void SetData(CDataReader.Row row)
	{
		int icol = 0;

		row.GetColumn<string>(icol++, out Key);
		row.GetColumn<int>(icol++, out PostIndex);
	}
}
