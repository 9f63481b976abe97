/*
 * Keeps each object registered with an EventUIValueChange together with the index it returned, so
 * that every registration can be undone with that index when the component is destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class DlgUIValueSet : MonoBehaviour {

	private List<DlgUIValueSetInfo> m_listUlValue = new List<DlgUIValueSetInfo>();

	public void SetUIValue( EventUIValueChange saveObj, object obj )
	{
		if ( null == saveObj || null == obj )
			return ;

		DlgUIValueSetInfo valueInfo = new DlgUIValueSetInfo();

		valueInfo.saveObj   = saveObj;
		// The index returned by AddChangeObject is the only handle RemoveUIValue uses to undo this
		// registration.
		valueInfo.index     = saveObj.AddChangeObject( obj );

		m_listUlValue.Add( valueInfo );
	}

	public void RemoveUIValue()
	{
		for ( int i = 0; i < m_listUlValue.Count; i++ )
		{
			m_listUlValue[i].saveObj.RemoveChangeObject(m_listUlValue[i].index);
		}
	}

	public virtual void OnDestroy()
	{
		RemoveUIValue();
	}

}
