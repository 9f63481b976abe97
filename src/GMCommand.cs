/*
 * Runs typed commands made of a keyword and arguments. AddGMCommandData maps each lowercased
 * keyword to an index, SetCommand maps eGMCommandList indices to handler methods, and Call uses
 * both maps to pass the remaining text to a handler. Each handler parses its own arguments,
 * changes user, quest, shop or title state through singletons, and reports success; Call posts a
 * notice only when the handler returns true. Keywords must be registered and SetCommand run before
 * Call can reach a handler.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GMCommand : CSingleton<GMCommand>
{
	public delegate bool EventDelegate( string text);
	/// <summary>
	/// Maps each lowercased keyword to a command index; Add throws on a duplicate keyword.
	/// </summary>
	Dictionary<string, int>	 				m_commadData = new Dictionary<string, int>();
	/// <summary>
	/// Maps each index to its handler; SetCommand uses Add, so running it twice throws on the
	/// repeated keys.
	/// </summary>
	Dictionary<int, EventDelegate> 			m_event = new Dictionary<int, EventDelegate>();

	GMCommand()
	{
	}

	public bool Initialize()
	{
		Table_GM_COMMAND tableData = new Table_GM_COMMAND();


		SetCommand();
		return true;
	}

	public void AddGMCommandData(GM_COMMAND data)
	{
		m_commadData.Add(data.Command.ToLower(), data.Index);
	}

	public void SetCommand()
	{
		m_event.Add( (int)eGMCommandList.GameReset, GameReset);
		m_event.Add( (int)eGMCommandList.Money, Money);
		m_event.Add( (int)eGMCommandList.Level, Level);
		m_event.Add( (int)eGMCommandList.Cash, Cash);
		m_event.Add( (int)eGMCommandList.Stage, Stage);
		m_event.Add( (int)eGMCommandList.LevelPack, LevelPack);
		m_event.Add( (int)eGMCommandList.Population, Population);
		m_event.Add( (int)eGMCommandList.SpaceShip, SpaceShip);
		m_event.Add( (int)eGMCommandList.Heart, Heart);
	}

	public bool Call(string text)
	{
		// Splits on single spaces: "money 500" gives ["money", "500"].
		string[] value = text.Split(' ');
		if (value.Length <= 0)
		{
			return false;
		}

		if( !m_commadData.ContainsKey( value[0].ToLower() ) )
		{
			return false;
		}

		int commandIndex = m_commadData[ value[0].ToLower() ];
		// Detail is everything after the keyword and its first space: for "stage 3 2" it is "3 2".
		// A bare keyword gives an empty detail.
		string commandDetail = value.Length > 1 ? text.Substring( value[0].Length + 1 ) : string.Empty;

		// An index with no handler in m_event throws KeyNotFoundException here.
		bool isPass = m_event[commandIndex](commandDetail);
		if ( isPass ) {
			MessageManager.Notify("Success");
		}

		return isPass;
	}





	public bool GameReset(string text)
	{
		// Clears all stored preferences, then resets the in-memory singletons and loads the
		// loading dialog.
		PlayerPrefs.DeleteAll();

		CSingleton<_2048GridManager>.Instance.SetGameEnd(false);
		CSingleton<_2048User>.Instance.Reset();
		CSingleton<_2048QuestManager>.Instance.Reset();

		CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE._2048LOADING_DLG);

		return true;
	}

	public bool Money(string text)
	{
		long value = 0;
		if (!long.TryParse(text, out value))
		{
			return false;
		}

		// Calls Reset before Add. Parsing uses long, so amounts beyond int range are accepted.
		CSingleton<_2048User>.Instance.m_money.Reset();
		CSingleton<_2048User>.Instance.m_money.Add(value);

		return true;
	}

	public bool Level(string text)
	{
		int value = 0;
		if (!int.TryParse(text, out value))
		{
			return false;
		}

		_2048LEVEL_EXP expData = CSingleton<_2048User>.Instance.GetLevelExpData(value);
		if( expData == null) {
			return false;
		}

		// Subtracts the current exp, then adds the target level's Exp. With current 750 and a
		// target Exp of 400, the calls add -750 and then +400.
		CSingleton<_2048User>.Instance.AddExp( -CSingleton<_2048User>.Instance.GetExp() );
		CSingleton<_2048User>.Instance.AddExp( expData.Exp );
		CSingleton<_2048User>.Instance.ResetLevel();
		CSingleton<_2048User>.Instance.SetLevel(true);

		return true;
	}

	public bool Cash(string text)
	{
		long value = 0;
		if (!long.TryParse(text, out value))
		{
			return false;
		}

		CSingleton<_2048User>.Instance.m_gem.Reset();
		CSingleton<_2048User>.Instance.m_gem.Add(value);

		return true;
	}

	public bool Stage(string text)
	{
		string[] temp = text.Split(' ');

		// The first argument is the map index and the second the mission index, which defaults to
		// 1 when absent or not numeric. "5" gives map 5, mission 1; "5 3" gives mission 3.
		int temp1 = 0;
		if (!int.TryParse(temp[0], out temp1))
		{
			return false;
		}

		int temp2 = 0;
		if (temp.Length < 2 || !int.TryParse(temp[1], out temp2))
		{
			temp2 = 1;
		}

		_2048_MAP_INFO map = CSingleton<_2048MapManager>.Instance.GetMapInfoData(temp1);
		if( map == null) {
			return false;
		}

		_2048MISSION_INFO missionInfo = CSingleton<_2048QuestManager>.Instance.GetMissionData( map.Map_Code, temp2 );
		if( missionInfo == null ) {
			return false;
		}

		// Runs before the clear call, so the last bought map is saved even when clearing fails.
		CSingleton<_2048User>.Instance.SaveLastBuyMap( map.Map_IDX );
		if( !CSingleton<_2048QuestManager>.Instance.GM_Command_SetClearMission( map.Map_Code, temp2 )) {
			return false;
		}

		// Marks the last mission of each map index below the target as cleared. Missing maps or
		// missions are skipped, and the result of each clear is not checked.
		for(int i = 0; i < map.Map_IDX; ++i) {

			_2048_MAP_INFO preMap = CSingleton<_2048MapManager>.Instance.GetMapInfoData( i );
			if( preMap == null ) {
				continue;
			}

			_2048MISSION_INFO preMissionData = CSingleton<_2048QuestManager>.Instance.GetLastMissionData( preMap.Map_Code );
			if( preMissionData == null ) {
				continue;
			}

			CSingleton<_2048QuestManager>.Instance.GM_Command_SetClearMission( preMap.Map_Code, preMissionData.Index );
		}

		return true;
	}

	public bool LevelPack(string text)
	{
		Dictionary<string, _2048SHOP_DATA> dicData = CSingleton<_2048ShopManager>.Instance.GetShopList();
		foreach (_2048SHOP_DATA pair in dicData.Values) {
			// Saves only the first shop entry with this item code, using its bit index.
			if (pair.DetailData.ItemCode == "LEVELUP PACK") {
				_2048EventManager.m_shopBuySave.Save(pair.BitIndex);
				break;
			}
		}

		CSingleton<_2048EventManager>.Instance.SetEndEvent(eEVENT_TYPE.LEVELUP_PACKAGE);

		// Refreshes the play screen's button only when GetDlg returns that dialog.
		PlayBaseDlg playBaseDlg = CSingleton<DlgManager>.Instance.GetDlg(eDLG_TYPE.PLAY_BASE_DLG) as PlayBaseDlg;
		if(playBaseDlg != null )
		{
			playBaseDlg.SetLevelUpPackButton();
		}

		return true;

	}

	public bool Population(string text)
	{
		string[] temp = text.Split(' ');

		int value = 0;
		if (!int.TryParse(temp[0], out value))
		{
			return false;
		}
		
		// Rejects zero; negative values pass and are added to the total.
		if(value==0)
		{
			return false;
		}

		CSingleton<_2048User>.Instance.m_totalPopulation.Add(value);
		return true;
	}

	public bool SpaceShip(string text)
	{
		string[] temp = text.Split(' ');

		int value = 0;
		if (!int.TryParse(temp[0], out value))
		{
			return false;
		}
		
		if(value==0)
		{
			return false;
		}


		_2048SPACESHIP_INFO data = CSingleton<_2048TitleManager>.Instance.GetSpaceShipData(value);
		// Reads the limit of 5 at data.Index, while the increment reads and writes at the parsed
		// value.
		if( (data != null) && (CSingleton<_2048TitleManager>.Instance.m_listGotSpaceShip.Get(data.Index) < 5) ) {

			CSingleton<_2048TitleManager>.Instance.m_listGotSpaceShip.Set(value, CSingleton<_2048TitleManager>.Instance.m_listGotSpaceShip.Get(value)+1);

			return true;
		}

		return false;
	}

	public bool Heart(string text)
	{
		string[] temp = text.Split(' ');

		int value = 0;
		if (!int.TryParse(temp[0], out value))
		{
			return false;
		}

		if(value==0)
		{
			return false;
		}

			// Sets the heart count to the value instead of adding to it; negative values pass the
			// zero check.
			CSingleton<_2048User>.Instance.m_heart.Set(value );


		return true;
	}

}
