/*
 * Shows short on-screen text notices and reuses their objects. Notify takes an idle MessageObject
 * from the pool, or builds one from the "Object/Dlg/Message" prefab under "TopDlgManager". It sets
 * the text and timer, raises every visible notice, and registers the new one as active under a
 * fresh ID. When the timer fires, OnEndTime hides the object and EndNotify parks it in the pool
 * for the next Notify. LogError writes to the Unity log and, while m_bIsErrorNoti is set, also
 * shows the text as a notice.
 */
using UnityEngine;
using System.Collections.Generic;

public class	MessageObject {
	public	int ID;

	GameObject m_gameObj = null;
	FrameTimer m_timer = new FrameTimer();
	float m_height = 0f;

	public	MessageObject() {
		GameObject go = Resources.Load("Object/Dlg/Message") as GameObject;
		if( null == go ) {
			Debug.LogError( string.Format( "Not Exist {0}", "Object/Dlg/Message" ) );
			return;
		}

		m_gameObj = Object.Instantiate(go) as GameObject;
		if( m_gameObj == null ) {
			return;
		}

		GameObject topManager = GameObject.Find("TopDlgManager");
		if( topManager == null ) {
			return;
		}

		if( topManager != null ) {
			m_gameObj.transform.parent = topManager.transform;
		}

		m_gameObj.transform.localScale = new Vector3( 1, 1, 1 );
		m_gameObj.transform.localPosition = new Vector3( 0, 0, 0 );
		m_gameObj.SetActive( true );

		UILabel label = m_gameObj.GetComponent<UILabel>();
		if( label != null ) {
			// A high depth makes the label draw in front of widgets with lower depth.
			label.depth = 20000;
		}

		m_timer.SetDelayTime( 3f );
	}

	public bool	IsValid() {
		return m_gameObj != null;
	}

	public void InitPosition() {
		m_gameObj.transform.localPosition = new Vector3( 0, 0, 0 );
	}
	public void	SetText( string text ) {
		UILabel label = m_gameObj.GetComponent<UILabel>();
		if( label == null ) {
			return;
		}
		m_gameObj.SetActive( true );

		label.text = text;

		// The label height is kept so MovePositionY can lift this notice by its own height when
		// newer ones arrive.
		m_height = label.height;
		m_gameObj.transform.localPosition = new Vector3( 0, 0, 0 );

		// Sets a 5 second delay for each text, replacing the 3 set in the constructor, so a reused
		// object gets the same duration as a new one.
		m_timer.SetDelayTime( 5f );
		m_timer.SetEvent( OnEndTime, this );
	}
	public void MovePositionY()
	{
		// Moves up by the stored height plus a 5 unit gap; a 30 high label at 0 goes to 35 when
		// one newer notice arrives.
		m_gameObj.transform.localPosition = new Vector3(m_gameObj.transform.localPosition.x, m_gameObj.transform.localPosition.y + m_height + 5, m_gameObj.transform.localPosition.z);
	}
	public void	OnEndTime( object obj ) {
		MessageObject message = obj as MessageObject;
		if( message == null || message.m_gameObj == null ) {
			return;
		}
		message.m_gameObj.SetActive( false );

		// Parks the object in the pool's idle list so a later Notify can reuse it.
		MessageManager.EndNotify( message );
	}
}

public class	MessageManager : CSingleton<MessageManager> {
	static bool m_bIsErrorNoti = true;

	int							m_lastID = 0;
	static ObjectPool<int, MessageObject> m_messageObjPool = new ObjectPool<int, MessageObject>();

	MessageManager() {
	}
	bool	Initialize() {
		return true;
	}

	static public void	LogError( string txt ) {
		Debug.LogError( txt ); 
		if( m_bIsErrorNoti == true )
			Notify(txt);
	}
	static public void	LogError( string format, params object[] args ) {
		string sData = string.Format( format, args );
		Debug.LogError( sData ); 
		if( m_bIsErrorNoti == true )
			Notify( sData );
	}

	public void Init() {
		m_messageObjPool.Clear();
	}

	public int GetLastID() {
		// Pre-increment makes the first ID 1 and gives each call a new value.
		return ++m_lastID;
	}

	static public string	GetColor( eTEXT_COLLOR eType ) {
		switch(eType) {
		case eTEXT_COLLOR.NORMAL:
			return string.Empty;
		case eTEXT_COLLOR.RED:
			// Prefix in the label's color markup, so a RED notice reads "[ff0000]" followed by the
			// formatted text.
			return "[ff0000]";
		}
		return string.Empty;
	}

	static public void	Notify( eTEXT_COLLOR eColorType, eTEXT eTextType, int index, params object[] args ) {
		Notify( eColorType, CSingleton<TextManager>.Instance.GetText( eTextType, index, args ));
	}
	static public void	Notify( eTEXT_COLLOR eColorType, string format, params object[] args ) {
		string collerResultText = GetColor( eColorType );
		if( collerResultText == string.Empty ) {
			Notify( string.Format(format, args ));
		}
		else {
			Notify( collerResultText + string.Format( format, args ));
		}
	}
	static public void	Notify( string format, params object[] args ) {
		Notify( string.Format(format, args ));
	}
	static public void 	Notify( string txt ) {
		MessageObject obj = m_messageObjPool.GetEmpty();
		if( obj == null ) {
			obj = new MessageObject();
		}
		// Prefab loading or instantiation failed, so there is nothing to show.
		if( obj.IsValid() == false ) {
			return;
		}

		obj.SetText( txt );
		// The new object is not yet in the active pool, so it stays at the origin while each older
		// notice moves up.
		foreach( KeyValuePair<int, MessageObject> var in m_messageObjPool.m_listActivePool ) {
			MessageObject tempMO = var.Value;
			tempMO.MovePositionY();
		}

		obj.ID = CSingleton<MessageManager>.Instance.GetLastID();
		// Registered after the shift so the next Notify moves it up as well.
		m_messageObjPool.AddActive( obj.ID, obj );
	}

	static public void	EndNotify( MessageObject message ) {
		if( message == null ) {
			return;
		}
		m_messageObjPool.SetEmpty( message.ID );
	}
}
