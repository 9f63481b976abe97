/*
 * Keeps a row of ground tiles taken from child mesh colliders and sprites and lays them out end to
 * end from the origin. As the camera moves, tiles are reused so the ground appears endless.
 * Callers pass the camera's edge in local x to SetCameraMoveLeft or SetCameraMoveRight. When that
 * edge comes within 100 units of a ground end, the tile at the far end moves to the near end and
 * the list is re-sorted by x.
 */
using UnityEngine;
using System.Collections.Generic;

public class GroundInfo
{
	public Transform transform;
	/// <summary>
	/// Horizontal size: local x scale for mesh tiles, pixel width for sprite tiles.
	/// </summary>
	public float with;
	public GroundInfo(Transform inTransform, float inWith)
	{
		transform = inTransform;
		with = inWith;
	}
}

public class GroundScript : MonoBehaviour {

	List<GroundInfo> m_listGround = new List<GroundInfo>();

	// Use this for initialization
	void Start () {
	
		// Collider tiles go into the list before sprite tiles, and this order sets the first
		// layout.
		MeshCollider[] pMeshCollider = gameObject.GetComponentsInChildren<MeshCollider>();
		for(int i = 0; i < pMeshCollider.Length; i++ )
		{
			m_listGround.Add(new GroundInfo(pMeshCollider[i].transform, pMeshCollider[i].transform.localScale.x));
		}

		UISprite[] pUISprite = gameObject.GetComponentsInChildren<UISprite>();
		for(int i = 0; i < pUISprite.Length; i++ )
		{
			m_listGround.Add(new GroundInfo(pUISprite[i].transform, pUISprite[i].width));
		}

		InitPosition();
	}

	public void InitPosition()
	{

		Vector3 changeV = new Vector3(0.0f, 0.0f, 0.0f);
		if( m_listGround.Count > 0 )
		{
			m_listGround[0].transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		}

		// Places each tile at the previous tile's x plus the previous tile's width, so widths 200
		// and 300 give x 0, 200 and 500. The x != 0 test skips the first tile and any tile whose
		// computed x is zero.
		for(int i = 0; i < m_listGround.Count; i++)
		{
			if( changeV.x != 0.0f)
			{
				m_listGround[i].transform.localPosition = changeV;
			}
			changeV = new Vector3(m_listGround[i].with + m_listGround[i].transform.localPosition.x,
			                      m_listGround[i].transform.localPosition.y,
			                      m_listGround[i].transform.localPosition.z);

		}


	}

	public float GetLeftLocalPosX()
	{
		// Treats localPosition as the tile's center, so the left edge is x minus half the width.
		float widthV = m_listGround[0].transform.localPosition.x - m_listGround[0].with / 2;
		return widthV;
	}

	
	public float GetRightLocaPosX()
	{
		float widthV = m_listGround[m_listGround.Count - 1].transform.localPosition.x + m_listGround[m_listGround.Count - 1].with / 2;
		return widthV;
	}
	
	public int CompareRendereList(GroundInfo x, GroundInfo y)
	{
		return x.transform.localPosition.x.CompareTo(y.transform.localPosition.x);
	}

	/// <summary>
	/// Moves the rightmost tile to just left of the leftmost one, then re-sorts so index 0 and the
	/// last index stay the left and right ends.
	/// </summary>
	public void SetBGMoveLeft()
	{
		GroundInfo pRight = m_listGround[m_listGround.Count - 1];
		GroundInfo pLeft = m_listGround[0];


		// 카메라가 바닥 왼쪽으로 가는 경우.
		pRight.transform.localPosition = new Vector3(pLeft.transform.localPosition.x-pRight.with,
		                                             pRight.transform.localPosition.y,
		                                             pRight.transform.localPosition.z);

		// Sorting keeps index 0 as the leftmost tile, which GetLeftLocalPosX and the next move
		// depend on.
		m_listGround.Sort(CompareRendereList);
	}

	public void SetBGMoveRight()
	{
		// Puts the leftmost tile at the right tile's x plus that tile's width, the same spacing
		// InitPosition uses.
		GroundInfo pRight = m_listGround[m_listGround.Count - 1];
		GroundInfo pLeft = m_listGround[0];

		// 카메라가 바닥 오른쪽으로 가는 경우
		pLeft.transform.localPosition = new Vector3(pRight.transform.localPosition.x+pRight.with,
		                                            pLeft.transform.localPosition.y,
		                                            pLeft.transform.localPosition.z);

		m_listGround.Sort(CompareRendereList);
	}

	public void SetCameraMoveRight(float cameraRightLocalPosX )
	{
		if( m_listGround.Count <= 0)
		{
			return;
		}

		// With the right end at 1000, a tile moves once the camera's right edge passes 900. Each
		// call moves at most one tile.
		if( cameraRightLocalPosX > GetRightLocaPosX() - 100 )
		{
			SetBGMoveRight();
		}
	}

	public void SetCameraMoveLeft(float cameraLeftLocalPosX )
	{
		if( m_listGround.Count <= 0)
		{
			return;
		}
		
		if( cameraLeftLocalPosX < GetLeftLocalPosX() + 100 )
		{
			SetBGMoveLeft();
		}
	}

}
