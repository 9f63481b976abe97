/*
 * Keeps the client-side mail post definitions and open-event definitions, and tracks which posts
 * the player has read and which conditional posts have been unlocked, in two persisted int arrays.
 * Initialize builds the tables and then drops saved indexes that no longer match a loaded post. A
 * post with Condition_Type above 0 stays hidden from GetList and IsExistNotReadPost until
 * SetPostOpenEvent records its index in m_saveEventData. Reading is checked through IsGetPost
 * against m_saveReadPost.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PostManager_ClientOnly : CSingleton<PostManager_ClientOnly> {

    /// <summary>
    /// Passed as the size argument of both save arrays below.
    /// </summary>
    const int				MAXPOST_COUNT = 10;

	Dictionary<int, _2048POST_DATA>	m_postData = new Dictionary<int, _2048POST_DATA>();

	Dictionary<string, _2048POST_OPEN_EVENT_DATA>	m_postOpenEventData = new Dictionary<string, _2048POST_OPEN_EVENT_DATA>();

	public PlayerPrefsSaveArray<int>	m_saveReadPost = new PlayerPrefsSaveArray<int>("_2048PostRecv", MAXPOST_COUNT);

	public PlayerPrefsSaveArray<int>	m_saveEventData = new PlayerPrefsSaveArray<int>("_2048PostEvent", MAXPOST_COUNT);

	PostManager_ClientOnly() {}

	public bool		Initialize() {

		// The pruning loops below test against m_postData, so any saved index not added by the
		// time they run is removed from the saved lists.
		new	Table_2048POST_DATA();
		new	Table_2048POST_OPEN_EVENT_DATA();

		List<int>			saveList = m_saveReadPost.GetValueList();
		for ( int i = 0; i < saveList.Count; ++i )
			if ( !m_postData.ContainsKey(saveList[i]) )
			m_saveReadPost.RemoveValue(saveList[i]);

		List<int>			saveEventList = m_saveEventData.GetValueList();
		for ( int i = 0; i < saveEventList.Count; ++i )
			if ( !m_postData.ContainsKey(saveEventList[i]) )
			m_saveEventData.RemoveValue(saveEventList[i]);

		return true;
	}

	/// <summary>
	/// Posts are keyed by Index; a duplicate is logged and ignored, so the first definition loaded
	/// wins.
	/// </summary>
	public void		AddPostData(_2048POST_DATA data) {
		if ( m_postData.ContainsKey(data.Index) ) {
			MessageManager.LogError("AddPostData : Exist _2048POST_DATA {0}", data.Index);
			return;
		}
		m_postData[data.Index] = data;
	}

	public _2048POST_DATA	GetPostData(int index) {
		if ( false == m_postData.ContainsKey(index) )
			return null;

		return m_postData[index];
	}

	/// <summary>
	/// Builds a new list on each call: unconditional posts are always included, and a conditional
	/// post (Condition_Type &gt; 0) only once its index is in m_saveEventData.
	/// </summary>
	public List<_2048POST_DATA> GetList() {
		List<_2048POST_DATA>	list = new List<_2048POST_DATA>();

		foreach ( _2048POST_DATA data in m_postData.Values ) {
			if ( data.Condition_Type > 0 ) {
				if ( m_saveEventData.IsExist(data.Index) == false )
					continue;
			}
			list.Add(data);
		}

		return list;
	}

	/// <summary>
	/// Open events are keyed by their string Key; a duplicate key is logged and the first entry
	/// kept.
	/// </summary>
	public void		AddPostOpenEventData(_2048POST_OPEN_EVENT_DATA data) {
		if ( m_postOpenEventData.ContainsKey(data.Key) ) {
			MessageManager.LogError("AddPostOpenEventData : Exist _2048POST_OPEN_EVENT_DATA {0}", data.Key);
			return;
		}
		m_postOpenEventData.Add(data.Key, data);
	}

	public bool	IsGetPost(int index) {
		return m_saveReadPost.IsExist(index);
	}

	/// <summary>
	/// Maps an event name to its post index and unlocks that post once. It returns false for an
	/// unknown name or an already unlocked post, and true only when it records a new unlock and
	/// asks the play dialog, if one exists, to show its mail notification.
	/// </summary>
	public bool SetPostOpenEvent(string eventName) {
		if ( false == m_postOpenEventData.ContainsKey(eventName) ) {
			MessageManager.LogError("SetPostOpenEvent : Not Exist _2048POST_OPEN_EVENT_DATA {0}", eventName);
			return	false;
		}

		// 이미 했으면? 넘어감.
		if ( m_saveEventData.IsExist(m_postOpenEventData[eventName].PostIndex) )
			return	false;

		m_saveEventData.SetAutoOnly(m_postOpenEventData[eventName].PostIndex);

		PlayBaseDlg	playBase = CSingleton<DlgManager>.Instance.GetDlg(eDLG_TYPE.PLAY_BASE_DLG) as PlayBaseDlg;
		if ( playBase != null )
			playBase.SetMailNoti();


		return	true;
	}

	/// <summary>
	/// Applies the same visibility filter as GetList and returns true at the first visible post not
	/// in m_saveReadPost. For example, an unread post with Condition_Type 1 that was never unlocked
	/// is skipped and does not count.
	/// </summary>
	public bool IsExistNotReadPost() {
		foreach ( _2048POST_DATA data in m_postData.Values ) {
			if ( data.Condition_Type > 0 ) {
				if ( m_saveEventData.IsExist(data.Index) == false )
					continue;
			}
			if ( m_saveReadPost.IsExist(data.Index) == false )
				return true;
		}
		return	false;
	}
}
