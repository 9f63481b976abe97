/*
 * Fields shared by map objects, filled from stage records and read by the player's trigger
 * handling.
 */
using UnityEngine;

public class MapObjectBase : MonoBehaviour {
	public eMAP_OBJ_TYPE m_eObjType = eMAP_OBJ_TYPE.DIE_BLOCK;
	public string m_strParam = string.Empty;

	[HideInInspector]
	public bool m_isCanUse = true;

	[HideInInspector]
	public int m_index = 0;
	[HideInInspector]
	public SpineAni m_spineAni = null;

	public bool m_bIsPrefeb = false;

	public int m_depth = 0;
	public float m_fParam = 0;

	/// <summary>
	/// Start points and backgrounds get no active collider.
	/// </summary>
	public bool IsNotColliderObject(eMAP_OBJ_TYPE type)
	{
		if (type == eMAP_OBJ_TYPE.CHAR_START_POINT 
			|| type == eMAP_OBJ_TYPE.BACKGROUND )
		{
			return true;
		}

		return false;
	}
}
