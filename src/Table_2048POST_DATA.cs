/*
 * Loads the "post_info" table: each row becomes a _2048POST_DATA filled by SetData and is handed
 * to the PostManager_ClientOnly singleton.
 */
using UnityEngine;

public class Table_2048POST_DATA : CTableBase
{
	public Table_2048POST_DATA()
		: base("post_info", true)
	{
    }

	/// <summary>
	/// NDT파싱, 정상적인 상황인지 반환
	/// </summary>
	public override bool ParseDataFromNDT(CDataReader dr)
	{
		foreach (CDataReader.Row row in dr)
		{
			_2048POST_DATA spec_data = new _2048POST_DATA();
			spec_data.SetData(row);
			CSingleton<PostManager_ClientOnly>.Instance.AddPostData(spec_data);
		}

		return true;
	}
}
