using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A spaceship's frame: the ship prefab on its background, one star per copy owned, the in-use
/// check icon and the selection cursor. A ship that is not found hides the frame.
/// </summary>
public class SpaceshipFrame : MonoBehaviour
{
	public UISprite m_spSpaceShipBG;
	public List<GameObject> m_listStar = new List<GameObject>();
	public GameObject m_objCheckIcon;
	public GameObject m_objCursor;

	GameObject m_spaceShipObj;

	public void Set(int index)
	{
		Set(CSingleton<_2048TitleManager>.Instance.GetSpaceShipData(index));
	}

	public void Set(string code)
	{
		Set(CSingleton<_2048TitleManager>.Instance.GetSpaceShipData(code));
	}

	public void Set(_2048SPACESHIP_INFO info)
	{
		gameObject.SetActive(info != null);
		if (info == null)
			return;

		if (m_spaceShipObj != null)
			Destroy(m_spaceShipObj);
		m_spaceShipObj = _2048DlgUIValueSet.SetSpaceShip(m_spSpaceShipBG, info.SpaceshipCode);

		SetFrameStar(CSingleton<_2048TitleManager>.Instance.m_listGotSpaceShip.Get(info.Index));
	}

	public void SetFrameStar(int count)
	{
		for (int i = 0; i < m_listStar.Count; ++i)
			m_listStar[i].SetActive(i < count);
	}

	public void SetEnableCheckIcon(bool enable)
	{
		m_objCheckIcon.SetActive(enable);
	}

	public void SetEnableCursor(bool enable)
	{
		m_objCursor.SetActive(enable);
	}
}
