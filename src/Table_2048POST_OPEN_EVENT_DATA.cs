/*
 * Loads the "post_event_info" table row by row into _2048POST_OPEN_EVENT_DATA objects registered
 * with PostManager_ClientOnly, and returns true once the loop finishes.
 */
using UnityEngine;

public class Table_2048POST_OPEN_EVENT_DATA : CTableBase
{
	public Table_2048POST_OPEN_EVENT_DATA()
		: base("post_event_info", true)
	{
    }

	/// <summary>
	/// NDT파싱, 정상적인 상황인지 반환
	/// </summary>
	public override bool ParseDataFromNDT(CDataReader dr)
	{
		foreach (CDataReader.Row row in dr)
		{
			_2048POST_OPEN_EVENT_DATA spec_data = new _2048POST_OPEN_EVENT_DATA();
			spec_data.SetData(row);
			CSingleton<PostManager_ClientOnly>.Instance.AddPostOpenEventData(spec_data);
		}

		return true;
	}
}
