/*
 * Shows a world image for about two seconds of real time between stages. Awake registers the
 * dialog and sets the icon from the current stage map, falling back to map 1. It then either
 * prepares the grid for the user's current map and mission or, if either lookup fails, loads the
 * world map dialog hidden. Update waits for m_loadTime, reveals the world map if one exists and
 * closes. Close resumes background music only when no world map dialog exists.
 */
using System.Collections.Generic;
using UnityEngine;

public class _2048LoadingDlg : DlgBase
{
	public UISprite m_spWorldImg;

	private float m_loadTime = 0;
	private bool m_isRestart = false;

	// Use this for initialization
	void Awake()
	{
		InitDlgBase(eDLG_TYPE._2048LOADING_DLG, DLG_POSITION.MIDDLE);
		CSingleton<_2048GridManager>.Instance.m_setOpenDlg.Add(GetDlgType());

		_2048_MAP_INFO info = CSingleton<_2048MapManager>.Instance.m_curStageMapInfo;
		if(info == null)
		{
			info = CSingleton<_2048MapManager>.Instance.GetMapInfoData(1);
		}

		GameTool.SetSprite(m_spWorldImg.gameObject, "Atlas/DreamAtlas", CSingleton<_2048MapManager>.Instance.GetWorldIcon(info.Map_Code));

		// realtimeSinceStartup ignores Time.timeScale, so the two-second wait holds even while the
		// game is paused.
		m_loadTime = Time.realtimeSinceStartup + 2.0f;
		
		string mapCode = CSingleton<_2048User>.Instance.m_curPlayMapCode.Get();
		_2048_MAP_INFO mapInfo = CSingleton<_2048MapManager>.Instance.GetMapInfoData(mapCode);

		int missionIndex = CSingleton<_2048User>.Instance.GetMissionIndex();
		_2048MISSION_INFO missionInfo = CSingleton<_2048QuestManager>.Instance.GetMissionData(mapCode, missionIndex);

		if (mapInfo != null && missionInfo != null)
		{
			CSingleton<_2048GridManager>.Instance.SetGrid(4, mapInfo, missionInfo);
			CSingleton<GameSoundManager>.Instance.StopBG();
		}
		else
		{
			// The world map is loaded but hidden, so it appears only when Update reveals it at the
			// end of the wait.
			DlgBase b = CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE._2048WORLDMAP_DLG);
			b.gameObject.SetActive(false);
		}

	}

	public void SetRestartInfo(bool isRestart)
	{
		m_isRestart = isRestart;
	}


	public void Update()
	{
		if(m_loadTime <= Time.realtimeSinceStartup)
		{
			DlgBase dlg = CSingleton<DlgManager>.Instance.GetDlg(eDLG_TYPE._2048WORLDMAP_DLG);
			if ( null != dlg ) 
			{
				dlg.gameObject.SetActive(true);
			}
			
			Close();
		}
	}

	public override void Close()
	{
		base.Close();

		// 만약, 월드맵이 떠 있는 상황이면, 배경음악 Resume를 시키지 않습니다.
		DlgBase dlg = CSingleton<DlgManager>.Instance.GetDlg(eDLG_TYPE._2048WORLDMAP_DLG);
		if(dlg == null)
		{
			CSingleton<GameSoundManager>.Instance.PlayBG();
		}
	}

	public override void OnDestroy()
	{
		CSingleton<_2048GridManager>.Instance.m_setOpenDlg.Remove(GetDlgType());
		base.OnDestroy();
	}
}
