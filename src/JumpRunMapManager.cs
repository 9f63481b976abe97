/*
 * Keeps stage layouts for a side-scrolling run game in memory, keyed by stage number and stage
 * type, with object records also keyed by subindex. SetStage applies a stage's backdrop to the
 * camera, then clears the scene, spawns the player and instantiates one object per record.
 * StageSave reads the scene objects back into records, and SetFileSave writes every stored record
 * to a text table.
 */
using System.IO;
using System;
using System.Text;
using System.Collections.Generic;
using UnityEngine;


public class JumpRunMapManager : CSingleton<JumpRunMapManager>
{
	/// <summary>
	/// Player spawn position of the loaded stage, taken from its leftmost start point;
	/// JumpRunPlayer.Init places the player here.
	/// </summary>
	public float m_startPosX = 0;
	public float m_startPosY = 0;
	bool m_isSetStartPos = false;
	MultiKeyDictionary<int, eSTAGE_TYPE, int, STAGE_MAP_OBJECT_DATA> m_listMapObjData = new MultiKeyDictionary<int, eSTAGE_TYPE, int, STAGE_MAP_OBJECT_DATA>();
	MultiKeyDictionary<int, eSTAGE_TYPE, STAGE_MAP_DATA> m_listMapData = new MultiKeyDictionary<int, eSTAGE_TYPE, STAGE_MAP_DATA>();

	public int m_curStage = 1;
	public eSTAGE_TYPE m_curStageType = eSTAGE_TYPE.NORMAL;

	Dictionary<int, MapObject> m_listMapObject = new Dictionary<int, MapObject>();

	private JumpRunMapManager()
	{

	}

	public void Load()
	{
		Table_MAP_OBJECT_DATA objData = new Table_MAP_OBJECT_DATA();
		Table_STAGE_MAP_DATA mapData = new Table_STAGE_MAP_DATA();

	}

	public void AddMapObjData(STAGE_MAP_OBJECT_DATA data)
	{
		// Duplicate keys are logged and the later record is dropped, so the first record added for
		// a key wins.
		if (m_listMapObjData.ContainsKey(data.Stage, data.eStageType, data.Subindex))
		{
			MessageManager.LogError("AddStage Already Exist index {0} {1} {2}", data.Stage, data.eStageType.ToString(), data.Subindex);
			return;
		}

		m_listMapObjData.Add(data.Stage, data.eStageType, data.Subindex, data);
	}

	public void AddMapData(STAGE_MAP_DATA data)
	{
		if (m_listMapData.ContainsKey(data.Stage, data.eStageType))
		{
			MessageManager.LogError("AddStage Already Exist index {0} {1}", data.Stage, data.eStageType.ToString());
			return;
		}

		m_listMapData.Add(data.Stage, data.eStageType, data);
	}

	public int GetCurStage()
	{
		return m_curStage;
	}

	public eSTAGE_TYPE GetCurStageType()
	{
		return m_curStageType;
	}

	public void ClearObject()
	{
		CSingleton<ObjectManager>.Instance.ClearObject();
	}

	public void StageSave()
	{
		// The stage's old records are dropped before they are rebuilt from the scene, so deleted
		// objects do not survive a save.
		if (m_listMapObjData.ContainsKey(m_curStage, m_curStageType))
		{
			m_listMapObjData.Remove(m_curStage, m_curStageType);
		}

		int num = 0;
		List<MapObject> objectList = new List<MapObject>();
		// Every MapObject under the object root counts, in the order returned; three objects get
		// subindexes 1, 2 and 3 whatever their m_index was.
		ObjectManager.ObjObjectManager.GetComponentsInChildren<MapObject>(objectList);
		foreach (MapObject mapObject in objectList)
		{
			STAGE_MAP_OBJECT_DATA theObjectData = mapObject.GetData();
			theObjectData.Subindex = ++num;
			m_listMapObjData.Add(theObjectData.Stage, theObjectData.eStageType, theObjectData.Subindex, theObjectData);
		}
	}

	public void SetFileSave()
	{
		StageSave();

		// FileMode.Create replaces any existing table, and the writer encodes it as UTF-16 via
		// UnicodeEncoding.Unicode.
		FileStream fileStream = new FileStream("Assets/Resources/GameData/DataTable/Map/StageMapObject.txt", FileMode.Create, FileAccess.Write);
		StreamWriter sw = new StreamWriter(fileStream, UnicodeEncoding.Unicode);

		sw.WriteLine ("[FiledNames]");
		sw.WriteLine (STAGE_MAP_OBJECT_DATA.GetFileTitleString());

		sw.WriteLine("[Table]");

		// Writes every stored stage, not only the current one, by walking the three nested
		// dictionary levels.
		foreach(var objectdata1 in m_listMapObjData.DIC.Values)
		{
			foreach(var objectdata2 in objectdata1.DIC.Values)
			{
				foreach(var objectdata3 in objectdata2.Values)
				{
					sw.WriteLine(objectdata3.GetSaveString());
				}
			}
		}

		sw.Close();
	}

	public void SetStage(int curStage, eSTAGE_TYPE curStageType)
	{
		SetStageMap(curStage, curStageType);
		SetStageObject(curStage, curStageType);
	}

	public void SetStageMap(int curStage, eSTAGE_TYPE curStageType)
	{
		STAGE_MAP_DATA mapData = null;
		if (m_listMapData.ContainsKey(curStage, curStageType))
		{
			mapData = m_listMapData[curStage, curStageType];
		}

		if (mapData == null)
		{
			// If the requested stage is missing, the stage 0 NORMAL entry serves as the default
			// backdrop; if that is null too, the camera is left unchanged.
			mapData = m_listMapData[0, eSTAGE_TYPE.NORMAL];
		}

		if (mapData == null)
		{
			return;
		}

		CameraMove.Instance.m_fBackGoundSpeed = mapData.BackGroundSpeed;
		CameraMove.Instance.m_fMiddleSpeed = mapData.MiddleSpeed;
		CameraMove.Instance.m_skyBG.SetMap(mapData.BackGroundName, false);
		CameraMove.Instance.m_middleBG.SetMap(mapData.MiddleName, false);
		CameraMove.Instance.m_groundBG.SetMap(mapData.GoundName, false);
	}

	public void SetStageObject(int curStage, eSTAGE_TYPE curStageType)
	{
		// The old stage's objects are cleared and a fresh player is spawned before any map object
		// is created.
		ClearObject();

		SetPlayer();
		m_curStage = curStage;
		m_curStageType = curStageType;
		m_isSetStartPos = false;

		// A stage with no object records keeps the previous start position and does not update the
		// editor dialog.
		if (m_listMapObjData.ContainsKey(curStage, curStageType) == false)
		{
			return;
		}

		Dictionary<int, STAGE_MAP_OBJECT_DATA> listObjectData = m_listMapObjData[curStage, curStageType];
		foreach (STAGE_MAP_OBJECT_DATA data in listObjectData.Values)
		{
			GameObject objPref = LoadMapObject(data);
			if (objPref == null)
			{
				continue;
			}

			if (data.eObjType == eMAP_OBJ_TYPE.CHAR_START_POINT)
			{
				// The leftmost start point wins; the first one found is always taken, and after that
				// only a start point with a smaller X replaces it.
				if (m_isSetStartPos == false || m_startPosX > data.PosX)
				{
					m_startPosX = data.PosX;
					m_startPosY = data.PosY;
					m_isSetStartPos = true;
				}
			}

			GameObject obj = GameObject.Instantiate(objPref) as GameObject;
			obj.transform.parent = ObjectManager.ObjObjectManager.transform;
			obj.transform.localScale = new Vector3(1f, 1f, 1f);
			MapObject mapObj = obj.GetComponent<MapObject>();
			mapObj.SetData(data);
		}

		var dlg = CSingleton<DlgManager>.Instance.GetDlg(eDLG_TYPE.EDITORBASE_DLG) as EditorBaseDlg;
		if (dlg != null)
		{
			dlg.m_curStage = m_curStage;
			dlg.m_curStageType = m_curStageType;
		}
	}

	public GameObject LoadMapObject(STAGE_MAP_OBJECT_DATA data)
	{
		GameObject obj = null;
		// Sprite and Spine objects each share one template prefab and take their look from
		// SetData, while PREFEB objects load their own prefab named by SpriteName; any other type
		// yields null, which SetStageObject skips.
		if (data.eTexType == eMAP_OBJ_TEXTURE_TYPE.NGUI_SPRITE)
		{
			obj = Resources.Load("Object/MapObject/SpriteMaObject") as GameObject;
		}
		else if (data.eTexType == eMAP_OBJ_TEXTURE_TYPE.SPINE)
		{
			obj = Resources.Load("Object/MapObject/SpineMapObject") as GameObject;
		}
		else if (data.eTexType == eMAP_OBJ_TEXTURE_TYPE.PREFEB)
		{
			obj = Resources.Load("Images/MapObject/" + data.SpriteName) as GameObject;
			if (obj == null)
			{
				MessageManager.LogError( "Not Exist Prefeb {0}", "Images/MapObject/" + data.SpriteName);
			}
		}
		else
		{
			obj = null;
		}

		return obj;
	}

	public void SetPlayer()
	{
		GameObject objPref = (UnityEngine.Resources.Load("Object/JumpRunPlayer") as GameObject);
		if (objPref == null)
		{
			return;
		}

		GameObject obj = GameObject.Instantiate(objPref) as GameObject;
		obj.transform.parent = ObjectManager.ObjObjectManager.transform;
		obj.transform.localScale = new Vector3(1f, 1f, 1f);
		obj.transform.localPosition = new Vector3(0f, 0f, 0f);
		JumpRunPlayer player = obj.GetComponent<JumpRunPlayer>();
		if (player != null)
		{
			player.SetInstance();
		}

		// In editor mode the new player stays still until the stage is started, since
		// JumpRunPlayer.Update returns while m_isStart is false.
		if (StageManager.Instance.m_isEditorMode)
		{
			StageManager.Instance.m_isStart = false;
		}
	}

	public void InitPlayer()
	{
		// Init reads m_startPosX/Y, so call this after SetStageObject has picked the stage's start
		// point.
		JumpRunPlayer.Instance.Init();
	}
}
