/*
 * Converts a scene object to and from its STAGE_MAP_OBJECT_DATA record. GetData reads the object's
 * type, transform, parameters and attached renderer. SetData reads those placement, parameter and
 * renderer fields back, then sets up the box colliders by object type.
 */
using UnityEngine;
using Spine.Unity;

public class MapObject : MapObjectBase {

	public STAGE_MAP_OBJECT_DATA GetData()
	{
		STAGE_MAP_OBJECT_DATA data = new STAGE_MAP_OBJECT_DATA();

		data.Stage = CSingleton<JumpRunMapManager>.Instance.GetCurStage();
		data.eStageType = CSingleton<JumpRunMapManager>.Instance.GetCurStageType();
		// StageSave replaces this subindex with its own running count.
		data.Subindex = m_index;
		data.eObjType = this.m_eObjType;
		data.PosX = gameObject.transform.localPosition.x;
		data.PosY = gameObject.transform.localPosition.y;
		// Stores only the z of the rotation quaternion (sign taken with w kept non-negative); SetData rebuilds w from it.
		Quaternion rot = gameObject.transform.localRotation;
		data.RotationZ = rot.w < 0f ? -rot.z : rot.z;
		data.fParam = m_fParam;
		data.strParam = m_strParam;
		data.ObjName = gameObject.name;

		// The prefab flag is checked first, then a UISprite, then a SkeletonAnimation; with none
		// of them the texture type keeps its default.
		if (m_bIsPrefeb)
		{
			data.eTexType = eMAP_OBJ_TEXTURE_TYPE.PREFEB;
			data.SpriteName = gameObject.name;
		}
		else
		{
			UISprite sprite2D = gameObject.GetComponent<UISprite>();
			if (sprite2D != null)
			{
				data.Width = sprite2D.width;
				data.Heigh = sprite2D.height;
				data.eTexType = eMAP_OBJ_TEXTURE_TYPE.NGUI_SPRITE;
				data.AtlasName = sprite2D.atlas.name;
				data.SpriteName = sprite2D.spriteName;
			}
			else
			{
				SkeletonAnimation ani = gameObject.GetComponent<SkeletonAnimation>();
				if (ani != null)
				{
					data.eTexType = eMAP_OBJ_TEXTURE_TYPE.SPINE;
					data.SpriteName = ani.skeletonDataAsset.name;
					// For Spine objects Width and Heigh hold the scale, not a pixel size; SetData
					// puts them back as localScale.
					data.Width = this.transform.localScale.x;
					data.Heigh = this.transform.localScale.y;
				}
			}
		}
		data.Depth = m_depth;

		return data;
	}

	public void SetData(STAGE_MAP_OBJECT_DATA data)
	{
		m_eObjType = data.eObjType;
		m_fParam = data.fParam;
		m_strParam = data.strParam;

		gameObject.name = data.ObjName;


		gameObject.transform.localPosition = new Vector3(data.PosX, data.PosY, 0f);
		// Rebuilds a pure z-axis rotation with non-negative w: a RotationZ of 0.5 gives w =
		// sqrt(0.75) ≈ 0.866, a 60 degree turn.
		gameObject.transform.localRotation = new Quaternion(0f, 0f, data.RotationZ, Mathf.Sqrt(Mathf.Max(0f, 1f - data.RotationZ * data.RotationZ)));

		if (data.eTexType == eMAP_OBJ_TEXTURE_TYPE.NGUI_SPRITE)
		{
			GameTool.SetSprite(gameObject, "Atlas/" + data.AtlasName, data.SpriteName, false);
			UISprite sprite2D = gameObject.GetComponent<UISprite>();
			if (sprite2D != null)
			{
				sprite2D.width = (int)data.Width;
				sprite2D.height = (int)data.Heigh;
			}
		}
		else if (data.eTexType == eMAP_OBJ_TEXTURE_TYPE.SPINE)
		{
			UISprite sprite2D = gameObject.GetComponent<UISprite>();
			if (sprite2D != null)
			{
				sprite2D.enabled = false;
			}

			m_spineAni = new SpineAni();
			SkeletonAnimation animation = gameObject.GetComponent<SkeletonAnimation>();
			m_spineAni.SetSkeletonImg("Images/MapObject/" + data.SpriteName, animation, gameObject, true);
			transform.localScale = new Vector3(data.Width, data.Heigh, 1f);
		}
		bool isNotCollider = IsNotColliderObject(data.eObjType);

		var boxColliderList = new System.Collections.Generic.List<BoxCollider>();
		gameObject.GetComponents<BoxCollider>(boxColliderList);
		int i = 0;
		// Pickups and space-type hazards keep their first box collider as a trigger and have the
		// rest disabled; start points and backgrounds disable all of them.
		if (data.eObjType == eMAP_OBJ_TYPE.STAR
			 || data.eObjType == eMAP_OBJ_TYPE.GOLD
			 || data.eObjType == eMAP_OBJ_TYPE.DIE_SPACE
			 || data.eObjType == eMAP_OBJ_TYPE.SPRING_SPACE)
		{
			if (boxColliderList.Count > 0)
			{
				isNotCollider = true;
				boxColliderList[0].isTrigger = true;
				i = 1;
			}
		}
		
		for (; i < boxColliderList.Count; ++i)
		{
			if (isNotCollider == true)
			{
				boxColliderList[i].enabled = false;
			}
			else if (data.eTexType != eMAP_OBJ_TEXTURE_TYPE.SPINE)
			{
				// Solid colliders are resized to the record's width and height with a depth of
				// 100; Spine colliders keep their own size.
				boxColliderList[i].size = new Vector3(data.Width, data.Heigh, 100f);
			}
		}
	}
}
