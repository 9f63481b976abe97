/*
 * Runs a sliding-block merge game on an N×N board drawn as a diamond of ground tiles, with a
 * jagged array holding the block in each cell. A drag is turned into a slide command, and
 * SetCommand shifts and merges blocks one cell at a time, then sets m_IsMoving. SetEndObjectMoving
 * finishes the turn: it clears the flag, spawns a block, checks quests, saves a history snapshot
 * and may launch an airport. Until it runs, SetCommand rejects input. Combo state is kept in three
 * sets of merged values that are compared across consecutive turns. SetGrid or ReLoadGrid must run
 * first, because they allocate m_dicGrid and set m_isStart.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.Purchasing;

/// <summary>
/// Its constructor is private, so code outside the class can't create it with new.
/// </summary>
public class _2048GridManager : CSingleton<_2048GridManager> {

	public int m_gridCount = 4;
	/// <summary>
	/// Indexed [x][y], where x comes from GetX_ByBlockNum. A null entry means the cell is empty.
	/// ReLoadGrid allocates it, so it stays null until then.
	/// </summary>
	public _2048Block[][] m_dicGrid;
	
	/// <summary>
	/// While any dialog type is in this set, Update stops counting play time and SetCommand ignores
	/// every command.
	/// </summary>
	public HashSet<eDLG_TYPE> m_setOpenDlg = new HashSet<eDLG_TYPE>();
	
	public bool m_isStart = false;
	/// <summary>
	/// Local position of the ground tile for cell (0,0). Every other tile and block is offset from
	/// this point.
	/// </summary>
	private float m_firstGoundTileX = 0;
	private float m_firstGoundTileY = 100;
	/// <summary>
	/// Ground tiles take depths m_firstGroundDepth to m_firstGroundDepth+N²-1, and SetGround puts
	/// the block range right after them. For N=4 that gives ground 1..16, m_firstBlockDepth 17 and
	/// m_lastBlockDepth 33.
	/// </summary>
	public int m_firstGroundDepth = 1;

	public int m_firstBlockDepth = 0;

	public int m_lastBlockDepth = 0;
	
	public float m_scale = 1f;
	
	/// <summary>
	/// Scaled width and height of the first ground sprite, recorded by SetGround. They are zero
	/// before that, so the position getters place every cell at the origin until then.
	/// </summary>
	private int m_gridWith;
	private int m_gridHeight;
	
	/// <summary>
	/// Merge ceiling taken from the map's building data. SetBlockMove won't merge blocks at or
	/// above it, and CheckGameOver skips cells at this value.
	/// </summary>
	public int m_max2048Num = 2048;
	
	public int m_score;
	public float m_blockMoveSpeed = 2000f;

	public bool m_IsMoving;	// 현재 무브중 입력처리 중지 플래그.
	public bool m_isExistUpgradeBlock = false;
	
	/// <summary>
	/// Move count at which the last airport was launched. SetEndObjectMoving won't launch another
	/// unless m_moveCount is past it.
	/// </summary>
	public int m_lastAirportTurn = 0;
	private GameObject m_tutorialFx = null;
	
	/// <summary>
	/// Number of turns in which something moved. It is also the key used for history snapshots.
	/// </summary>
	public int m_moveCount;
	
	/// <summary>
	/// Move-count divisors for the airports. The gem check runs first, so at move 300, which both
	/// 150 and 100 divide, only a gem airport is launched.
	/// </summary>
	public int AIRSHIP_MOVE_COUNT = 100;
	public int AIRSHIP_GEM_MOVE_COUNT = 150;
	public int AIRSHIP_BONUS_GOLD = 1;
	public int AIRSHIP_BONUS_GEM = 1;
	
	public string m_mapImgKey = string.Empty;
	public string m_mapName = string.Empty;
	public _2048_BUILDING_INFO m_buildingInfo;
	public _2048_MAP_INFO m_mapInfo;
	public _2048MISSION_INFO m_mission;

	/// <summary>
	/// Maps each block value on the board to how many cells hold it. CheckGameEnd rebuilds it every
	/// turn.
	/// </summary>
	public Dictionary<int , int> m_2048NumStatistics = new Dictionary<int, int>();

	public bool m_isChangedComboCount;
	public int m_curComboCount;
	public long m_comboBonusMoney;
	public long m_comboBonusGem;

	/// <summary>
	/// Values produced by merges in the previous turn. CheckCombo looks up half of each new merge
	/// value in this set.
	/// </summary>
	public HashSet<int>		m_lastTurnUpdateBlock = new HashSet<int>();
	/// <summary>
	/// Values produced by merges in the current turn, so a value is counted at most once per turn.
	/// </summary>
	public HashSet<int>		m_curTurnUpdateBlock = new HashSet<int>();
	/// <summary>
	/// Values merged this turn whose half was merged in the previous turn. If the set is not empty,
	/// the combo continues.
	/// </summary>
	public HashSet<int>		m_curTurnComoBlock = new HashSet<int>();
	public bool m_bIsHelpBlockNum;
	
	private _2048GridManager() {
	}
	
	public bool Initialize() {
		InputManager.Instance.AddDragEndDelegate( new DragEndDelegate(this.DragEndDelegate) );
		return true;
	}

	/// <summary>
	/// Cells are numbered row by row as x*N + y. For N=4, cell 6 gives x = 6/4 = 1 and y = 6%4 = 2.
	/// </summary>
	public int GetX_ByBlockNum( int blockNum ) {

		return blockNum / m_gridCount;
	}

	public int GetY_ByBlockNum( int blockNum ) {
		return blockNum % m_gridCount;
	}

	public int GetBlockPosNum( int x, int y ) {
		return y + ( x * m_gridCount );
	}
		
	public float GetGoundPosX( int blockNum ) {

		int x = GetX_ByBlockNum( blockNum );
		int y = GetY_ByBlockNum( blockNum );

		return GetGoundPosX( x , y );
	}

	/// <summary>
	/// Raising gridY moves a cell right and raising gridX moves it left, each by half a tile width.
	/// With a width of 100, cell (1,2) sits at origin + (2-1)*50 = origin+50.
	/// </summary>
	public float GetGoundPosX( int gridX , int gridY ) {

		float moveXSize = (float)m_gridWith / 2f;
		return m_firstGoundTileX + (gridY - gridX) * moveXSize;
	}

	public float GetBlockPosX( int blockNum ) {
		return GetGoundPosX( blockNum );
	}

	public float GetGoundPosY( int blockNum ) {

		int x = GetX_ByBlockNum( blockNum );
		int y = GetY_ByBlockNum( blockNum );

		return GetGoundPosY( x , y );
	}
	
	/// <summary>
	/// Cells sink as gridX+gridY grows, so cells on the same anti-diagonal share one screen row.
	/// </summary>
	public float GetGoundPosY( int gridX , int gridY ) {
		float moveYSize = (float)m_gridHeight * 0.18f; // 0.18을 곱해준다. 땅 타일이(형)(좌표상으로)그상태로 깔리기 때문에 이렇게 처리해줌.
		return m_firstGoundTileY - ((float)(gridX + gridY) * moveYSize);
	}

	/// <summary>
	/// Half the height is cut to an integer before it is subtracted, so odd heights lose half a
	/// unit. A height of 75 lowers Y by 37.
	/// </summary>
	public float GetBlockPosY( int blockNum  , float height ) {
		float Ypos = GetGoundPosY( blockNum );
		
		Ypos -= (int)(height * 0.5f);		// height는 비주얼의 중앙을 잡기위해스 전달된다.

		return Ypos;
	}

	public void Update() {

		// Play time only counts while a game is running with no dialog open.
		if( m_isStart && m_setOpenDlg.Count <= 0 ) {
			_2048User.Instance.m_playTime.Add( Time.deltaTime );
		}

		if( m_IsMoving == false ) {
			// The auto-play skill gets a chance to act on every frame in which no move is in
			// progress.
			SkillManager2.Instance.Excute( e2048SKILL_TYPE.AUTO_PLAY );
		}
	}

	/// <summary>
	/// Creates N² ground sprites and sets the depth ranges used by the blocks.
	/// </summary>
	public void SetGround() {

		int blockCount = m_gridCount * m_gridCount;
		m_firstBlockDepth = m_firstGroundDepth + blockCount;
		m_lastBlockDepth = m_firstBlockDepth + blockCount;

		m_gridWith = 0;
		m_gridHeight = 0;

		for( int i = 0 ; i < blockCount ; ++i ) {

			GameObject tileObj = ObjectManager.CreateGameObject( "Object/SpriteObj" , ePARENT_OBJ_TYPE.GROUND );
			tileObj.name = string.Format( "Ground_{0}_{1}" , GetX_ByBlockNum( i ), GetY_ByBlockNum( i ) );
			// Tile 0 is placed while the tile size is still 0. That does no harm, because cell
			// (0,0) has no offset. Every later tile uses the size read from tile 0.
			tileObj.transform.localPosition = new Vector3( GetGoundPosX( i ), GetGoundPosY( i ), 0 );

			GameTool.SetSprite( tileObj , "Atlas/TileAtlas" , m_mapInfo.Map_Code + "_tile" , true );
			
			UISprite sprite = tileObj.GetComponent<UISprite>();
			sprite.width = (int) ( sprite.width * m_scale );
			sprite.height = (int) ( sprite.height * m_scale );
			sprite.depth = m_firstGroundDepth + i;

			if( m_gridWith == 0 ) {
				m_gridWith = sprite.width;
			}

			if( m_gridHeight == 0 ) {
				m_gridHeight = sprite.height;
			}
		}
	}

	/// <summary>
	/// Starts a stage: it stores the map and mission, rebuilds the board, then pays out and clears
	/// any combo. If either argument is null, it returns without doing anything.
	/// </summary>
	public void SetGrid( int GridCount , _2048_MAP_INFO mapInfo , _2048MISSION_INFO missionData ) {
		
		if( mapInfo == null || missionData == null ) {
			return;
		}

		// Only the day of the month is compared with the stored reward day. Any difference opens
		// the daily reward dialog.
		if( System.DateTime.Now.Day != (int)_2048User.Instance.GetDailyAccessRewardDay() ) {
			DlgManager.Instance.LoadDlg( eDLG_TYPE._2048DailyAccessReward_DLG );
		}
		
		m_gridCount = GridCount;
		m_mapInfo = mapInfo;
		m_mission = missionData;
		_2048MapManager.Instance.m_curStageMapInfo = m_mapInfo;
		_2048QuestManager.Instance.SetMission( missionData );
		
		_2048User.Instance.m_lastPlayMapIndex.Set( m_mapInfo.Map_IDX );
		ReLoadGrid();

		ResetCombo();

		if( null != AdMobManager.Instance && _2048EventManager.Instance.IsEndEvent( eEVENT_TYPE.ADS_REMOVE ) == false ) {
			AdMobManager.Instance.SHOW_BANNER_ADS( true );
		}

		// The first-start analytics event is sent only while the LOG_START flag is not set, and
		// the flag is set right after sending.
		if( _2048EventManager.Instance.IsEndEvent(eEVENT_TYPE.LOG_START) == false ) {
			string AnalyticsEvent = "StartPlay";
			Dictionary<string , object> param = new Dictionary<string, object>();
			param.Add( "Point" , "FirstStart" );
			Analytics.CustomEvent( AnalyticsEvent , param );
			_2048EventManager.Instance.SetEndEvent( eEVENT_TYPE.LOG_START );
		}

		// The tutorial hand effect appears only on map 1, mission 1. SetGameEnd destroys it.
		if( ( m_mapInfo.Map_IDX == 1 ) && ( missionData.Index == 1 ) ) {
			m_tutorialFx = ObjectManager.CreateGameObject( "Object/Dlg/2048/fx/TutorHandDlg" , ePARENT_OBJ_TYPE.MIDDLE );
		}
	}

	
	/// <summary>
	/// Rebuilds the board from scratch. The order matters: SetGround must set the tile sizes before
	/// any block is placed, and the grid must be allocated before the history or random blocks are
	/// added. The board is filled by tutorial mode, by the snapshot saved at the current move
	/// count, or with two random blocks.
	/// </summary>
	public void ReLoadGrid() {
		if( m_mapInfo == null || _2048QuestManager.Instance.GetCurMission() == null ) {
			return;
		}

		GameSoundManager.Instance.PlayRandomSound( eAUDIO_TYPE.BGM , true );
		
		m_isStart = true;

		// map	
		m_moveCount = _2048User.Instance.m_moveCount.Get();
		m_lastAirportTurn = _2048User.Instance.m_airportTurn.Get();

		_2048User.Instance.m_curPlayMapCode.Set( m_mapInfo.Map_Code );
		_2048User.Instance.m_moveCount.RefleshUI();     
           
        
		m_mapImgKey = _2048MapManager.Instance.GetMapBlockImgKey( m_mapInfo.Map_Code );
		m_mapName = _2048MapManager.Instance.GetMapName( m_mapInfo.Map_Code );
		
		m_buildingInfo = _2048MapManager.Instance.GetBuildingData_ByLevel( m_mapInfo.Max_Wonder );
		// The largest value a block can reach comes from the building for the map's Max_Wonder
		// level.
		m_max2048Num = m_buildingInfo.TileValue;

		PlayBaseDlg dlg = DlgManager.Instance.GetDlg( eDLG_TYPE.PLAY_BASE_DLG ) as PlayBaseDlg;

		if( dlg != null ) {
			dlg.SetWorld( m_mapInfo , m_mission );
			dlg.LoadSkillButton();
			dlg.SetBackground();
			dlg.SetCurComboCount( m_curComboCount );
			dlg.SetStageNum();
		}
		
		ObjectManager.Instance.ClearObject();
		
		SetGround();
		SkillManager2.Instance.Init();

		// New arrays already hold nulls. The loop below only makes that explicit.
		m_dicGrid = new _2048Block[m_gridCount][];
		
		for (int i = 0; i < m_gridCount; ++i) {

			m_dicGrid[i] = new _2048Block[m_gridCount];
			
			for (int j = 0 ; j < m_gridCount ; ++j) {
				m_dicGrid[i][j] = null;
			}
		}

		if( _2048TutorialMode.IsTutorialModeStage() ) {
			_2048TutorialMode.StartTutorialMode();
		}
		else if( _2048HistoryManager.Instance.m_listHistory.ContainsKey( m_moveCount ) ) {
			SetBlockByHistory( _2048HistoryManager.Instance.m_listHistory[m_moveCount] );
		}
		else {
			AddRandomBlock( );
			AddRandomBlock( );

			// 이전 미션에서 가장 큰 건물이 있으면 그 블럭을 추가함.
			_2048MISSION_INFO prevMissionInfo = _2048QuestManager.Instance.GetMissionData( m_mapInfo.Map_Code , m_mission.Index - 1 );

			if( prevMissionInfo != null ) {
				int biggest2048num = prevMissionInfo.GetBigest2048Num( );

				if( biggest2048num > 0 ) {
					AddRandomBlock( biggest2048num );
				}
			}

			PlayBaseDlg playBaseDlg = DlgManager.Instance.GetDlg( eDLG_TYPE.PLAY_BASE_DLG ) as PlayBaseDlg;
			
			if( playBaseDlg != null ) {
				playBaseDlg.gameObject.SetActive( true );
			}

			// Saves the starting board under the current move count, so the next ReLoadGrid
			// resumes from it.
			SaveHistory();
		}

		if( dlg != null ) {
			dlg.SetMissionBackround();
		}
	}
	
	public void DestroyBlock( int x , int y ) {

		if( m_dicGrid == null ) {
			return;
		}

		if( m_dicGrid[x][y] == null ) {
			return;
		}

		// The cell is cleared after the object is destroyed, so the array never points to a
		// destroyed block.
		GameObject.Destroy( m_dicGrid[x][y].gameObject );
		m_dicGrid[x][y] = null;
	}

	private void ClearBlock() {

		for( int col = 0 ; col < m_gridCount ; ++col ) {
			for( int row = 0 ; row < m_gridCount ; ++row ) {
				DestroyBlock( col , row );
			}
		}
	}
	
	/// <summary>
	/// Collects the empty cells as cell numbers and picks one at random with equal chance. It
	/// returns false when the board is full, and none of the callers here check the result.
	/// </summary>
	private bool AddRandomBlock( int _2048Num = -1 ) {
		
		int empty_count = 0;
		int[] empty = new int[m_gridCount * m_gridCount];
		
		for (int x = 0; x < m_gridCount; ++x) {
			for (int y = 0; y < m_gridCount; ++y) {

				if( m_dicGrid[x][y] == null ) {

					empty[empty_count] = GetBlockPosNum( x , y );
					++empty_count;
				}
			}
		}
		
		if (empty_count == 0) {
			return false;
		}
		
		int rand = UnityEngine.Random.Range( 0, empty_count );
		int blockPos = empty[rand];

		if( _2048Num <= 0 ) {
			
			// If no value is given, Range(0,100) returns 0..99, and 80 of those 100 values give a
			// 2. The other 20 give a 4.
			_2048Num = UnityEngine.Random.Range( 0 , 100 ) < 80 ? 2 : 4;
		}

		AddNewBlock( blockPos , _2048Num );
		return true;
	}

	/// <summary>
	/// Writes the new block into its cell without checking what was there, so callers have to pass
	/// an empty cell.
	/// </summary>
	public _2048Block AddNewBlock( int blockNum , int num ) {

		GameObject blockObj = ObjectManager.CreateGameObject( "Object/BlockObj" , ePARENT_OBJ_TYPE.GROUND );
		_2048Block block = blockObj.GetComponent<_2048Block>();
		block.SetBlock( blockNum, num ); 
		m_dicGrid[GetX_ByBlockNum( blockNum)][GetY_ByBlockNum( blockNum)] = block;

		return block;
	}
	
	/*
	############ 명령 시작
	*/
	public int SetCommand( eCOMMAND_TYPE eCommandType )
	{
		// 게임이 정지 중일때 명령어 처리 안함
		if( m_isStart == false ) {
			// Every early exit returns 0 before anything changes, including the move count.
			return 0;
		}
		
		if( m_setOpenDlg.Count > 0 ) {
			return 0;
		}
		
		if( _2048TutorialMode.IsTutorialMode() && !_2048TutorialMode.IsCanMove( eCommandType ) ) {
			return 0;
		}

		// 무브중에는 입력을 처리하지 않는다.
		if( m_IsMoving == true ) {
			return 0;
		}
		
		// The move count goes up first and is taken back below if nothing moved.
		++m_moveCount;
		m_isExistUpgradeBlock = false;

		m_comboBonusMoney = 0;
		m_comboBonusGem = 0;
		int x, y, i;
		int move_count = 0;
		switch( eCommandType ) {
		case eCOMMAND_TYPE.LEFT:
			// Row by row, each block from column 1 rightward is pushed left one cell at a time.
			// For a row [2,2,4,_]: the two 2s merge into a checked 4 at column 0, and the 4 slides
			// to column 1 but can't merge with the checked 4. The result is [4,4,_,_]. Every
			// single step adds to move_count.
			for (x = 0; x < m_gridCount; x++) {
				for (y = 1; y <= m_gridCount - 1; y++) {
					for (i = y; i > 0; i--) {
						if (SetBlockMove(x, i, x, i - 1)) {
							move_count++;
						}
					}
				}
			}

			break;
		// Mirror of LEFT: each row is walked from column N-2 down to 0, and blocks are pushed
		// right.
		case eCOMMAND_TYPE.RIGHT:
			for (x = 0; x < m_gridCount; x++) {
				for (y = m_gridCount - 2; y >= 0; y--) {
					for (i = y; i < m_gridCount - 1; i++) {
						if (SetBlockMove(x, i, x, i + 1)) {
							move_count++;
						}
					}
				}
			}
			
			break;
		// Same as LEFT but down each column along x. Blocks are pushed toward x=0.
		case eCOMMAND_TYPE.UP:
			for (y = 0; y < m_gridCount; y++) {
				for (x = 1; x <= m_gridCount - 1; x++) {
					for (i = x; i > 0; i--) {
						if (SetBlockMove(i, y, i - 1, y)) {
							move_count++;
						}
					}
				}
			}
			break;
		// Blocks are pushed toward x=N-1, starting from x=N-2.
		case eCOMMAND_TYPE.DOWN:
			for (y = 0; y < m_gridCount; y++) {
				for (x = m_gridCount - 2; x >= 0; x--) {
					for (i = x; i < m_gridCount - 1; i++) {
						if (SetBlockMove(i, y, i + 1, y)) {
							move_count++;
						}
					}
				}
			}
			break;
		}

		// Merge marks only last for one command. Clearing them lets the merged blocks merge again
		// next turn.
		for (x = 0; x < m_gridCount; x++) {
			for (y = 0; y < m_gridCount; y++) {
				if (m_dicGrid[x][y] != null && m_dicGrid[x][y].m_bIsCheck) {
					m_dicGrid[x][y].m_bIsCheck = false;
				}
			}
		}

		// 여기서 이제 무브중인지 체크
		if (move_count > 0) {
			m_IsMoving = true;
			GameSoundManager.Instance.PlaySound(eAUDIO_TYPE.SFX, "BUILD_MOVE" );
			_2048ChallengeManager.Instance.CheckOneChallenge( eCHALLENGE_TYPE.BLOCK_MOVE , 1 );
			_2048ChallengeManager.Instance.CheckRepeatChallenge( eCHALLENGE_TYPE.BLOCK_MOVE , 1 );

			// A combo continues when this turn made a value whose half was merged last turn. For
			// example, last turn made an 8 and this turn 8+8 makes 16. Only the combo values
			// become the next turn's reference set.
			if( m_curTurnComoBlock.Count > 0 ) {
				m_curComboCount++;
				m_lastTurnUpdateBlock = m_curTurnComoBlock;
				m_curTurnComoBlock = new HashSet<int>();

				m_curTurnUpdateBlock.Clear();

				_2048User.Instance.m_comboCount.SaveLagestNum( m_curComboCount );

				_2048ChallengeManager.Instance.CheckRepeatChallenge( eCHALLENGE_TYPE.COMBO, 1 );
				_2048ChallengeManager.Instance.CheckOneChallenge( eCHALLENGE_TYPE.COMBO, 1 );
			}
			else {
				// Blocks moved with no combo match, so an active combo ends and its bonuses are
				// paid out by ResetCombo.
				if( m_curComboCount > 0 ) {
					m_lastTurnUpdateBlock.Clear();
					m_curTurnUpdateBlock.Clear();

					ResetCombo();
				}
				else {
					// With no combo running, this turn's merges become the reference for the next
					// turn.
					m_lastTurnUpdateBlock = m_curTurnUpdateBlock;
					m_curTurnUpdateBlock = new HashSet<int>();
				}
			}
		}
		else {
			// Nothing moved: the turn is taken back, and the ground layer shakes in the signs of
			// the attempted direction.
			m_moveCount--;
			ObjectManager.ShakeObjectManager( ePARENT_OBJ_TYPE.GROUND ,
												( eCommandType ==eCOMMAND_TYPE.DOWN || eCommandType ==eCOMMAND_TYPE.LEFT ) ? -1 : 1 , 
												( eCommandType ==eCOMMAND_TYPE.DOWN || eCommandType ==eCOMMAND_TYPE.RIGHT ) ? -1 : 1 );
		}

		m_curTurnUpdateBlock.Clear();
		m_curTurnComoBlock.Clear();
		// Runs even when nothing moved, so a full board that can't merge opens the bomb dialog.
		CheckGameOver();
		
		if (move_count == 0) {
			return 0;
		}
		
		return 1;
	}
	
	
	/// <summary>
	/// Moves the block at (x,y) one cell into (nextx,nexty), either into an empty cell or by
	/// merging with an equal, unmarked block. It returns true only when the grid changed. A block
	/// already marked this turn can't move again, so a merged block can't merge twice.
	/// </summary>
	public bool SetBlockMove( int x, int y, int nextx, int nexty ) {
		if( m_dicGrid[x][y] == null || m_dicGrid[x][y].m_bIsCheck ) {
			return false;
		}
		else if( m_dicGrid[nextx][nexty] != null ) {
			if( m_dicGrid[nextx][nexty].m_bIsCheck || m_dicGrid[nextx][nexty].m_2048Num != m_dicGrid[x][y].m_2048Num ) {
				return false;    
			}
		}

		if( m_dicGrid[nextx][nexty] == null ) {
			m_dicGrid[x][y].SetMove( nextx, nexty );
			m_dicGrid[nextx][nexty] = m_dicGrid[x][y];
		}
		else {
			// 예외 처리 , 동일한 숫자 블록이 최대숫자 블럭이면 체크 안함.
			if( m_dicGrid[x][y].m_2048Num >= m_max2048Num ) {
				return false;
			}

			m_dicGrid[x][y].SetMove( nextx, nexty );
			// The target is doubled before the save and combo calls, so they see the new value.
			// Two 64s report 128.
			m_dicGrid[nextx][nexty].m_2048Num *= 2;
			m_dicGrid[x][y].IfComplateDesroy_UpgradeTargetBlock( m_dicGrid[nextx][nexty] );
			m_dicGrid[nextx][nexty].m_bIsCheck = true;

			m_isExistUpgradeBlock = true;
			
			_2048User.Instance.SaveLastBlock( m_mapInfo.Map_Code , m_dicGrid[nextx][nexty].m_2048Num );
			
			CheckCombo( m_dicGrid[nextx][nexty].m_2048Num );
		}
		
		// The source cell is emptied in both branches. In a merge, only the target stays in the
		// grid.
		m_dicGrid[x][y] = null;
		
		return true;
	}

	/// <summary>
	/// The game is over only when no cell is empty and no two neighbours share a mergeable value.
	/// </summary>
	public void CheckGameOver() {
		
		int x = 0;
		int y = 0;
		
		for (x = 0; x < m_gridCount; x++) {
			for (y = 0; y < m_gridCount; y++) {
				// 배열에 빈칸이 있으면 끝
				if (m_dicGrid[x][y] == null) {
					return;
				}
			}
		}
		
		// Each cell is compared with its down (x+1) and right (y+1) neighbour. Cells at the
		// ceiling are skipped because they can't merge.
		for (x = 0; x < m_gridCount - 1; x++) {
			for (y = 0; y < m_gridCount - 1; y++) {
				if (m_dicGrid[x][y].m_2048Num == m_max2048Num) {
					continue;
				}
				if (m_dicGrid[x][y].m_2048Num == m_dicGrid[x + 1][y].m_2048Num
					|| m_dicGrid[x][y].m_2048Num == m_dicGrid[x][y + 1].m_2048Num) {
					return;
				}
			}
		}
		// The main loop stops at N-2, so the last column and the last row are checked here.
		// Together that covers every pair of neighbours once.
		for (x = 0; x < m_gridCount - 1; x++) {
			if (m_dicGrid[x][m_gridCount - 1].m_2048Num == m_max2048Num) {
				continue;
			}
			if (m_dicGrid[x][m_gridCount - 1].m_2048Num == m_dicGrid[x + 1][m_gridCount - 1].m_2048Num) {
				return;
			}
		}
		
		for (y = 0; y < m_gridCount - 1; y++) {
			if (m_dicGrid[m_gridCount - 1][y].m_2048Num == m_max2048Num) {
				continue;
			}
			if (m_dicGrid[m_gridCount - 1][y].m_2048Num == m_dicGrid[m_gridCount - 1][y + 1].m_2048Num) {
				return;
			}
		}

		// Reached only if no empty cell or equal pair was found.
		DlgManager.Instance.LoadDlg( eDLG_TYPE._2048BOMB_DLG );
	}
	
	/// <summary>
	/// Records one merged value. Zero is ignored, and a value already recorded this turn is
	/// ignored, so two merges making 16 in one turn count as one.
	/// </summary>
	public void CheckCombo( int upgradedNum ) {

		if( upgradedNum == 0 ) {
			return;
		}

		if( m_curTurnUpdateBlock.Contains( upgradedNum ) ) {
			return;
		}
		
		if( m_lastTurnUpdateBlock.Contains( upgradedNum / 2 ) == true  ) {

			m_curTurnComoBlock.Add( upgradedNum );
		}

		m_curTurnUpdateBlock.Add( upgradedNum );
	}
	
	public void SetStatisticsBlock() {

		for (int i = 0; i < m_gridCount; ++i) {
			for (int j = 0; j < m_gridCount; ++j) {
				
				if (m_dicGrid[i][j] == null) {
					continue;
				}

				if( m_dicGrid[i][j].IsMovnig() == true ) {
					return;
				}
			}
		}
	}

	/// <summary>
	/// The early return makes the end-of-move work run once per move, even if this is called again.
	/// </summary>
	public void SetEndObjectMoving( ) {
		if( m_IsMoving == false ) {
			return;
		}

		SetStatisticsBlock();
		m_IsMoving = false;

		if( m_isExistUpgradeBlock == true ) {
			GameSoundManager.Instance.PlaySound( eAUDIO_TYPE.SFX, "BUILD_COMPOSE" );
		}

		if( _2048TutorialMode.IsTutorialMode() ) {
			_2048PlayTutorialDlg dlg = DlgManager.Instance.LoadDlg( eDLG_TYPE._2048PLAY_TUTORIAL_DLG ) as _2048PlayTutorialDlg;

			if( dlg != null && dlg.GetCurPage() == 1 ) {
				// During tutorial page 1, a 2 is always placed at cell 15, which is (3,3) on a 4×4
				// board.
				AddNewBlock( 15 , 2 );
			}
			else {
				AddRandomBlock();
			}
		}
		else {
			AddRandomBlock();
		}
		
		// The statistics are rebuilt before the combo text, the history save and the airport
		// check, so the quest check sees the new block.
		CheckGameEnd();

		ShowComboTextEffect();

		SaveHistory();

		// No airport is launched while the UNDO skill is reserved. The m_lastAirportTurn check
		// stops a second launch at the same move count, for example after stepping back and
		// replaying the move.
		if( !SkillManager2.Instance.IsReverved( e2048SKILL_TYPE.UNDO ) ) {
			if( m_moveCount % AIRSHIP_GEM_MOVE_COUNT == 0 && m_lastAirportTurn < m_moveCount ) {
				SetAirport( true );
			}
			else if( m_moveCount % AIRSHIP_MOVE_COUNT == 0 && m_lastAirportTurn < m_moveCount ) {
				SetAirport( false );
			}
		}

		if( _2048TutorialMode.IsTutorialMode() ) {
			_2048PlayTutorialDlg dlg = DlgManager.Instance.GetDlg( eDLG_TYPE._2048PLAY_TUTORIAL_DLG ) as _2048PlayTutorialDlg;

			if( dlg != null ) {
				dlg.OnEventMoveEnd();
			}
		}

		// These sends repeat on every finished move while their condition holds. Once past 100
		// moves, the move board is sent each move.
		if( m_curComboCount == 3 ) {
			_2048EventManager.Instance.SendGoogleBoard( eEVENT_TYPE.GOOGLE_BOARD_3COMBO );
		}

		if( m_curComboCount == 5 ) {
			_2048EventManager.Instance.SendGoogleBoard( eEVENT_TYPE.GOOGLE_BOARD_5COMBO );
		}
		else if( m_curComboCount == 7 ) {
			_2048EventManager.Instance.SendGoogleBoard( eEVENT_TYPE.GOOGLE_BOARD_7COMBO );
		}
		else if( m_curComboCount == 9 ) {
			_2048EventManager.Instance.SendGoogleBoard( eEVENT_TYPE.GOOGLE_BOARD_9COMBO );
		}

		if( m_moveCount >= 100 ) {
			_2048EventManager.Instance.SendGoogleBoard( eEVENT_TYPE.GOOGLE_BOARD_MOVE100 );
		}

		// The skill manager is told that the move has ended only after every other post-move step.
		SkillManager2.Instance.SetMoveEnd();
	}

	/// <summary>
	/// Rebuilds the histogram of block values from scratch, then asks the quest manager to check
	/// for a clear.
	/// </summary>
	public void CheckGameEnd() {

		// 퀘스트 체크를 위해 블락 체크.
		m_2048NumStatistics.Clear();
		for( int i = 0 ; i < m_gridCount ; ++i ) {
			for( int j = 0 ; j < m_gridCount ; ++j ) {

				if( m_dicGrid[i][j] == null ) {
					continue;
				}

				if( m_2048NumStatistics.ContainsKey( m_dicGrid[i][j].m_2048Num ) == false ) {
					m_2048NumStatistics.Add( m_dicGrid[i][j].m_2048Num , 1 );
				}
				else {
					 m_2048NumStatistics[m_dicGrid[i][j].m_2048Num]++;
				}
			}
		}

		_2048QuestManager.Instance.CheckQeustClear();
	}
	
	/// <summary>
	/// Only the signs of the drag matter. A drag with either component exactly zero is dropped, and
	/// each diagonal quadrant picks one slide direction.
	/// </summary>
	private void DragEndDelegate( Vector2 direction ) {
		if( direction.x == 0 || direction.y == 0 ) {
			return;
		}
		
		eCOMMAND_TYPE type = eCOMMAND_TYPE.NONE;
		
		if( direction.x > 0 && direction.y > 0 ) {
			
			type = eCOMMAND_TYPE.DOWN;
		}
		else if( direction.x < 0 && direction.y < 0 ) {
			
			type = eCOMMAND_TYPE.UP;
		}
		else if( direction.x > 0 && direction.y < 0 ) {
			
			type = eCOMMAND_TYPE.LEFT;
		}
		else if( direction.x < 0 && direction.y > 0 ) {
			
			type = eCOMMAND_TYPE.RIGHT;
		}
		
		if( type == eCOMMAND_TYPE.NONE ) {
			return;
		}
		
		SetCommand( type );
	}

	/// <summary>
	/// Saves the current move count to the user data, then snapshots the board, populations and
	/// combo state under that count. Any older snapshot with the same count is replaced.
	/// </summary>
	public void SaveHistory() {
		_2048User.Instance.m_moveCount.Set( m_moveCount );

		_2048GridHistory gridHistory = new _2048GridHistory();
		gridHistory.m_moveCount = m_moveCount;
		
		gridHistory.m_totalPopulation = _2048User.Instance.m_totalPopulation.Get();
		gridHistory.m_curStagePopulation = _2048User.Instance.GetCurStagePopulation();

		gridHistory.m_curComboCount = m_curComboCount;
		// The set is stored by reference, so the snapshot and this manager share the same HashSet
		// object.
		gridHistory.m_lastTurnUpdateBlock = m_lastTurnUpdateBlock;

		for( int i = 0 ; i < m_gridCount ; ++i ) {
			for( int j = 0 ; j < m_gridCount ; ++j ) {

				if( m_dicGrid[i][j] == null ) {
					continue;
				}

				_2048BlockSaveData data = m_dicGrid[i][j].GetBlockSaveData();
				
				if( data != null ) {
					gridHistory.m_list.Add( data );
				}
			}
		}

		if( _2048HistoryManager.Instance.m_listHistory.ContainsKey( m_moveCount ) ) {
			_2048HistoryManager.Instance.m_listHistory.Remove( m_moveCount );
		}
		_2048HistoryManager.Instance.m_listHistory.Add( gridHistory.m_moveCount , gridHistory );

		_2048HistoryManager.Instance.SaveFile( gridHistory.m_moveCount );
	}

	/// <summary>
	/// Existing blocks are detached and destroyed with their zoom-out, then rebuilt from the saved
	/// list. The move count and populations are restored, but the combo fields are not.
	/// </summary>
	public void SetBlockByHistory( _2048GridHistory history ) {
		for( int i = 0 ; i < m_gridCount ; ++i ) {
			for( int j = 0 ; j < m_gridCount ; ++j ) {
				
				if( m_dicGrid[i][j] == null ) {
					continue;
				}

				m_dicGrid[i][j].transform.parent = null;
				m_dicGrid[i][j].SetZoomOut_Destroy();
				m_dicGrid[i][j] = null;
			}
		}

		for( int i = 0 ; i < history.m_list.Count ; ++i ) {
			
			_2048BlockSaveData data = history.m_list[i];
			
			_2048Block block = AddNewBlock( data.m_blockPosNum , data.m_2048Num );
			
			block.SetBlockSaveData( data );
		}

		m_moveCount = history.m_moveCount;
		_2048User.Instance.m_totalPopulation.Set( history.m_totalPopulation );
		_2048User.Instance.SetCurStagePopulation( history.m_curStagePopulation );
	}

	/// <summary>
	/// Keeps the largest bonus offered this turn. Calls with 30 then 20 leave 30. SetCommand resets
	/// it to 0 at the start of each command.
	/// </summary>
	public void SetComboBonusGold( long comboBonusCount ) {
		
		if( m_comboBonusMoney > comboBonusCount ) {
			return;
		}
		
		m_comboBonusMoney = comboBonusCount;
	}

	public void SetComboBonusGem( long comboBonusCount ) {

		if( m_comboBonusGem > comboBonusCount ) {
			return;
		}

		m_comboBonusGem = comboBonusCount;
	}

	/// <summary>
	/// setActiveComboEffect runs before the count is zeroed, because it looks up the combo data for
	/// the current count. Pending combo gold and gems are then added to the player's money and gems
	/// and cleared.
	/// </summary>
	public void ResetCombo() {

		setActiveComboEffect( );
		
		// 내 재화에 추가 후 초기화 한다.
		m_curComboCount = 0;

		_2048User.Instance.m_money.Add( _2048User.Instance.m_comboBonusGold.Get() );
		_2048User.Instance.m_comboBonusGold.Reset();
		
		_2048User.Instance.m_gem.Add( _2048User.Instance.m_comboBonusGem.Get() );
		_2048User.Instance.m_comboBonusGem.Reset();

		_2048User.Instance.m_comboCount.Reset();
	}

	public void ShowComboTextEffect() {

		if( m_curComboCount <= 0 ) {
			return;
		}

		_2048COMBO_INFO comboInfo = _2048MapManager.Instance.GetComboData( m_curComboCount );

		// Counts beyond the combo table fall back to the last entry, so long combos still get text
		// and sound.
		if( comboInfo == null && m_curComboCount > 0 ) {
			comboInfo = _2048MapManager.Instance.GetLastComboData();
		}

		if( comboInfo == null ) {
			return;
		}

		// Closing the dialog before loading it again makes the effect restart on every turn the
		// combo continues.
		DlgManager.Instance.Close( eDLG_TYPE._2048COMBO_TITLE_DLG_FX );
		_2048ComboTitleDlg_Fx dlg = DlgManager.Instance.LoadDlg( eDLG_TYPE._2048COMBO_TITLE_DLG_FX ) as _2048ComboTitleDlg_Fx;

		if( dlg != null ) {
			dlg.SetCombo( m_curComboCount );
		}

		PlayBaseDlg baseDlg = DlgManager.Instance.GetDlg( eDLG_TYPE.PLAY_BASE_DLG ) as PlayBaseDlg;

		if( baseDlg != null ) {
			baseDlg.ShowComboGoldEffectText( "+" + m_comboBonusMoney.ToString() , "+" + m_comboBonusGem.ToString() );
		}

		GameSoundManager.Instance.PlaySound( eAUDIO_TYPE.SFX, comboInfo.Sound );
	}

	/// <summary>
	/// Records the launch turn both here and in the user data. The airport starts at half the
	/// screen width plus 50 on X and at 150 on Y.
	/// </summary>
	public void SetAirport( bool isGem ) {

		GameObject obj = ObjectManager.CreateGameObject( "Object/Airport" , ePARENT_OBJ_TYPE.MIDDLE );

		if( obj == null ) {
			return;
		}

		m_lastAirportTurn = m_moveCount;

		_2048Airport airport = obj.GetComponent<_2048Airport>();

		if( !isGem ) {
			airport.SetMode( eAIRPORT_TYPE.GOLD );
		}
		else {
			airport.SetMode( eAIRPORT_TYPE.GEM  );
		}

		airport.transform.localPosition = new Vector3( ObjectManager.Instance.ScreenWidth / 2f + 50f , 150f , 0f );

		_2048User.Instance.m_airportTurn.Set( m_moveCount );
	}

	/// <summary>
	/// Tears down the stage: it clears the history, ground and blocks, then stops the game. The
	/// combo is zeroed without paying out its bonuses.
	/// </summary>
	public void SetGameEnd( bool isRestart = false ) {
		
		m_2048NumStatistics.Clear();

		_2048HistoryManager.Instance.Clear( isRestart );
		
		ClearGroundObj();
		
		ClearBlock();

		m_isStart = false;

		m_curComboCount = 0;

		PlayBaseDlg dlg = DlgManager.Instance.GetDlg( eDLG_TYPE.PLAY_BASE_DLG ) as PlayBaseDlg;

		if( dlg != null ) {
			dlg.SetCurComboCount( m_curComboCount );
		}

		// The first-clear analytics event is sent only once, guarded by the LOG_FIRSTMISSION_CLEAR
		// flag.
		if( _2048EventManager.Instance.IsEndEvent(eEVENT_TYPE.LOG_FIRSTMISSION_CLEAR) == false ) {
			string AnalyticsEvent = "StartPlay";
			Dictionary<string , object> param = new Dictionary<string, object>();
			param.Add( "Point" , "FirstClear" );
			Analytics.CustomEvent( AnalyticsEvent , param );
			_2048EventManager.Instance.SetEndEvent( eEVENT_TYPE.LOG_FIRSTMISSION_CLEAR );
		}

		if( m_tutorialFx != null ) {
			GameObject.Destroy( m_tutorialFx );
		}
	}

	public void SetActivateComboResult() {
		ResetCombo();
	}

	/// <summary>
	/// Destroys the ground children one at a time until none are left.
	/// </summary>
	private void ClearGroundObj() {

		while( true ) {
			if( ObjectManager.m_groundManager.transform.childCount <= 0 ) {
				break;
			}

			GameObject obj = ObjectManager.m_groundManager.transform.GetChild( 0 ).gameObject;
			if( null != obj ) {
				// DestroyImmediate removes the child at once, so childCount drops each pass.
				// Unity's deferred Destroy would leave the child in place and keep this loop
				// running.
				GameObject.DestroyImmediate( obj );
			}
		}
	}

	/// <summary>
	/// Shows the combo reward and collect effect only if combo data exists for the current count.
	/// The pending bonuses are read before ResetCombo clears them.
	/// </summary>
	private void setActiveComboEffect() { 

		_2048COMBO_INFO comboInfo = _2048MapManager.Instance.GetComboData( m_curComboCount );
		PlayBaseDlg baseDlg = DlgManager.Instance.GetDlg( eDLG_TYPE.PLAY_BASE_DLG ) as PlayBaseDlg;

		if( comboInfo != null && baseDlg != null ) {
			baseDlg.SetComboResult( true , int.Parse( _2048User.Instance.m_comboBonusGold.Get().ToString() ) , int.Parse( _2048User.Instance.m_comboBonusGem.Get().ToString() ) );
			CollectingEffectController._instance.CollectItemAtPosition( comboInfo.Combo_GoldCount , comboInfo.Combo_GemCount , baseDlg.m_objComboBonus.transform.localPosition );
		}
	}

	/// <summary>
	/// Every block on the board gets the same tween state, depending on whether the upgrade skill
	/// is active.
	/// </summary>
	public void SetBlock_CanUseUpgradeSkill() {
		bool isUseUpgradeSkill = SkillManager2.Instance.IsUsing( e2048SKILL_TYPE.UPGRADE_BUILGIND );

		for( int i=0; i < m_gridCount ; ++i ) {
			for( int j=0 ; j < m_gridCount ; ++j ) {

				if( m_dicGrid[i][j] == null ) {
					continue;
				}

				m_dicGrid[i][j].SetTweenCanUseUpgradeSkill( isUseUpgradeSkill );
			}
		}
	}

	/// <summary>
	/// Each call flips the help flag and applies it to every block, so two calls return to the
	/// starting state.
	/// </summary>
	public void ShowBlockNum() {

		if( m_bIsHelpBlockNum ) {
			m_bIsHelpBlockNum = false;
		}
		else {
			m_bIsHelpBlockNum = true;
		}

		for( int i = 0 ; i < m_gridCount ; ++i ) {
			for( int j = 0 ; j < m_gridCount ; ++j ) {

				if( m_dicGrid[i][j] == null ) {
					continue;
				}

				m_dicGrid[i][j].ShowHelpBlockNum( m_bIsHelpBlockNum );
			}
		}
	}
 }
