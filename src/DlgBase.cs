/*
 * Base class for every dialog, plus a record of registered UI value watchers. InitDlgBase
 * registers the dialog with DlgManager under its type. It then moves the dialog under a named root
 * object, replaces fonts and text on labels, and can add a full-screen background. OnDestroy
 * undoes this: it removes watchers, calls OnActive(false), then unregisters from the manager.
 */
using UnityEngine;
using System.Collections.Generic;

public class DlgUIValueSetInfo
{
	public EventUIValueChange saveObj = null;
	/// <summary>
	/// Slot returned by AddChangeObject; RemoveUIValue passes it back to release the watcher.
	/// </summary>
	public int index = -1;
}

public class DlgBase : MonoBehaviour
{
	public Vector3 m_startLocalPosition = new Vector3(0, 0, 0);
	/// <summary>
	/// Read inside InitDlgBase, so it must be set before Awake runs, as the inspector does.
	/// </summary>
	public  bool m_isAlphaBlackBG = true;
	protected bool m_isNotAutoClose = false;

	List<DlgUIValueSetInfo> m_listUlValue= new List<DlgUIValueSetInfo>();

	/// <summary>
	/// Key used by DlgManager, so only one live dialog per type can be registered.
	/// </summary>
	private eDLG_TYPE		m_eDlgType;
	
	[HideInInspector]
	public bool				m_bBackKeyClose = false;
	
	public eDLG_TYPE GetDlgType()
	{
		return m_eDlgType;
	}
	
	/// <summary>
	/// Must be called once, from Awake. AddDlg throws if a dialog of the same type is already
	/// registered.
	/// </summary>
	public void InitDlgBase(eDLG_TYPE type, DLG_POSITION ePosition = DLG_POSITION.MIDDLE)
	{
		m_eDlgType = type;
		CSingleton<DlgManager>.Instance.AddDlg(this);
		
		// Setting the parent keeps the world position, so the local position is saved here and
		// restored after reparenting.
		Vector3 old = transform.localPosition;
		GameObject rootObj = null;
		
		//부모 오브젝트를 붙여준다
		if(ePosition == DLG_POSITION.MIDDLE)
			rootObj = GameObject.Find("MiddleDlgManager");
		else if(ePosition == DLG_POSITION.TOP)
			rootObj = GameObject.Find("TopDlgManager");

		// NONE, or a root that is not found, leaves the dialog under its current parent.
		if(rootObj != null)
		{
			transform.parent = rootObj.transform;
			transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			transform.localPosition = old;
		}


		SetDynamicFont();

		if(m_isAlphaBlackBG)
			SetBG("Object/Dlg/BaseDlg/PopupBG");
	}

	public void SetDynamicFont()
	{
		// True also includes inactive children.
		UILabel[] labels = gameObject.GetComponentsInChildren<UILabel>(true);
		for(int i = 0; i < labels.Length; i++)
		{
			// Labels with a bitmap font keep their font and text.
			if(labels[i].bitmapFont != null)
				continue;

			labels[i].trueTypeFont = CSingleton<DlgManager>.Instance.m_font;
			// The label's current text is used as a key, and the label shows the text TextManager
			// returns for it.
			labels[i].text = CSingleton<TextManager>.Instance.GetText(labels[i].text);
		}
	}

	
	public virtual void Close()
	{
		Destroy(gameObject);
	}
	
	public virtual void OnActive(bool enable)
	{
	}
	
	/// <summary>
	/// Subclasses that override this call base.OnDestroy first, so cleanup runs before their own
	/// steps.
	/// </summary>
	public virtual void OnDestroy()
	{
		RemoveUIValue();
		OnActive(false);	
		CSingleton<DlgManager>.Instance.RemoveDlg(this);
	}
	
	public void SetBG(string bgPrefPath)
	{
		GameObject BG = Resources.Load(bgPrefPath) as GameObject;
		if(BG == null)
		{
			MessageManager.LogError(string.Format("Not Exist {0}", bgPrefPath));
			return;
		}
		
		GameObject temp = GameObject.Instantiate(BG) as GameObject;
		temp.transform.parent = transform;
		temp.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		temp.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);

		UISprite sp = temp.GetComponent<UISprite>();
		// Depth -1 draws the background behind the dialog's widgets. 3000 by 3000 covers the
		// screen around the dialog.
		sp.depth = -1;
		sp.width= 3000;
		sp.height= 3000;
	}

	public void SetUIValue(EventUIValueChange saveObj, object obj)
	{
		if(saveObj == null || obj == null)
			return;

		DlgUIValueSetInfo info = new DlgUIValueSetInfo();
		info.  saveObj = saveObj;
		// Keeps the returned index so RemoveUIValue can unregister the same object later.
		info.index = saveObj.AddChangeObject(obj);

		m_listUlValue.Add(info);
	}


	public void RemoveUIValue()
	{
		for(int i = 0; i < m_listUlValue.Count; i++)
		{
			m_listUlValue[i].saveObj.RemoveChangeObject(m_listUlValue[i].index);
		}
	}

}
