/*
 * Drives one tile of the 2048 grid as a Unity behaviour. It picks its sprite from the grid
 * manager's image key and its number, and places itself by cell position number. It grows in when
 * created, slides toward a target cell each frame and shrinks away when destroyed. m_nextX/m_nextY
 * act as the move state: SetMove fills them, UpdateMove steps toward m_nextPos, and ClearNextPos
 * commits the cell, resets them to -1, upgrades any pending merge target, destroys this tile and
 * notifies the grid manager. SetApplyUpgrade credits gold, exp and population for the tile's
 * number, and OnPress applies the upgrade skill when the tile is tapped.
 */
using UnityEngine;

public class _2048Block : MonoBehaviour 
{
	[HideInInspector]
	public  UISprite						m_spBlock;
	
	/// <summary>
	/// Tile value, also used as the sprite name suffix and as the key for building data and mission
	/// lookups.
	/// </summary>
	public	int								m_2048Num		= 2;
	public	int								m_blockPosNum;
	public	int								m_X;
	public	int								m_Y;
	/// <summary>
	/// Both fields at -1 means the tile is idle; IsMovnig treats the tile as moving unless both are
	/// negative.
	/// </summary>
	public	int								m_nextX			= -1;
	public	int								m_nextY			= -1;
	public	float							m_upgradeXScale	= 2;
	public	float							m_upgradeYScale	= 2;
	private Vector3							m_nextPos		= new Vector3(0, 0, 0);

	/// <summary>
	/// One timer paces both the grow-in and the shrink-out steps.
	/// </summary>
	private FrameTimer						m_timer			= new FrameTimer(0.02f);
	/// <summary>
	/// Full sprite size captured in SetSprite after scaling; grow-in stops when the sprite reaches
	/// it, and the Y position is computed from m_height.
	/// </summary>
	private float							m_height;
	private float							m_width;
	private bool							m_isZoomOut_Destroy;
	private bool							m_isZoomIn_Create;
	/// <summary>
	/// Pixels added or removed per timer step; with m_width 150 the width grows 0, 78, 150
	/// (clamped) over two steps.
	/// </summary>
	private const int						m_frameZoomInOutSizeWidth		= 78;
	private const int						m_frameZoomInOutSizeHeight		= 75;
	private const int						m_frameSmalize_OriginSizeWidth	= 10;
	private const int						m_frameSmalize_OriginSizeHeight	= 10;
	private UI_SFX_SMALLER					m_sfxSmaller;
	public	TweenScale						m_missonDoTween;
	public	TweenColor						m_canUpgradeSkillDoTween;
	public	UILabel							m_lbBlockLevel;
	public	UISprite						m_spBlockLevelBg;

	public	bool							m_bIsCheck;
	public	bool							m_isAlreadyUpgradeSkill;
	public	GameObject						m_objHandCursor;

	/// <summary>
	/// Tile that this one merges into; it is upgraded when this tile finishes moving.
	/// </summary>
	public	_2048Block						m_complateDesroy_UpgradeTargetBlock = null;
	
	public void Awake()
	{
		// Cached here because SetApplyUpgrade starts the shrink effect through it.
		m_sfxSmaller				= gameObject.GetComponent<UI_SFX_SMALLER>();
	}
	
	public void SetBlock( int blockPosNum, int _2048Num )
	{
		m_blockPosNum				= blockPosNum;
		m_2048Num					= _2048Num;

		// SetSprite must run first: it fills m_height, which the Y position below needs, and it
		// sizes the sprite that SetZoomIn_Create then collapses to zero.
		SetSprite();
		m_X							= CSingleton< _2048GridManager >.Instance.GetX_ByBlockNum( blockPosNum );
		m_Y							= CSingleton< _2048GridManager >.Instance.GetY_ByBlockNum( blockPosNum );

		gameObject.transform.localPosition		= new Vector3( CSingleton< _2048GridManager >.Instance.GetGoundPosX( blockPosNum ), CSingleton< _2048GridManager >.Instance.GetBlockPosY( blockPosNum, m_height), 0 );

		SetZoomIn_Create();

	}
	
	public void SetSprite()
	{
		// Sprite name is the map image key, an underscore and the number, such as the key followed
		// by "_8".
		GameTool.SetSprite( gameObject, "Atlas/TileAtlas", CSingleton< _2048GridManager >.Instance.m_mapImgKey + "_" + m_2048Num.ToString(), true );
		m_spBlock = gameObject.GetComponent< UISprite >();
		// Scaling by the grid manager's m_scale truncates to whole pixels.
		m_spBlock.width = (int)(m_spBlock.width * CSingleton< _2048GridManager >.Instance.m_scale);
		m_spBlock.height = (int)(m_spBlock.height * CSingleton< _2048GridManager >.Instance.m_scale);
		// Depth follows the cell number, so tiles in higher-numbered cells draw over lower ones.
		m_spBlock.depth = CSingleton< _2048GridManager >.Instance.m_firstBlockDepth+ m_blockPosNum;
		
		m_height = m_spBlock.height;
		m_width = m_spBlock.width;

		_2048MISSION_INFO currMission = CSingleton<_2048QuestManager>.Instance.GetCurMission();
		if( currMission != null && currMission.IsExistCondition(m_2048Num) ) // 미션에 이 숫자가 있으면 이펙트 생성
			m_missonDoTween.enabled = true;
		else
		{
			// The mission pulse is rewound before being turned off when no mission condition
			// matches this number.
			m_missonDoTween.ResetToBeginning();
			m_missonDoTween.enabled = false;
		}

		// Re-evaluates the upgrade-skill highlight each time the sprite changes, since the number
		// may have changed eligibility.
		SetTweenCanUseUpgradeSkill(CSingleton<SkillManager2>.Instance.IsUsing(e2048SKILL_TYPE.UPGRADE_BUILGIND));
		
		if(m_lbBlockLevel != null)
		{
			// The label and its background are shifted by the block's depth so they stack above
			// the block sprite.
			m_lbBlockLevel.depth						+= m_spBlock.depth;
			m_spBlockLevelBg.depth						+= m_spBlock.depth;
			
			_2048_BUILDING_INFO buildingInfo	= CSingleton< _2048MapManager >.Instance.GetBuildingData_ByNum(m_2048Num);
			if(buildingInfo != null)
			{
				m_lbBlockLevel.text				= buildingInfo.Level.ToString();
			}

			// The level background shows only while the grid manager's help flag is set.
			m_spBlockLevelBg.gameObject.SetActive(CSingleton< _2048GridManager >.Instance.m_bIsHelpBlockNum);
		}
	}

	public void SetApplyUpgrade()
	{
		SetSprite();
		// Clearing the flag lets the skill target this tile again after a merge upgrade.
		m_isAlreadyUpgradeSkill			= false;
		// The tile starts enlarged by the upgrade scale before the shrink effect starts.
		m_spBlock.gameObject.transform.localScale = new Vector3(m_upgradeXScale,m_upgradeYScale,1);
		m_sfxSmaller.SetStart();

		// 건물 업그레이드하면 해당 숫자에 맞게 보상 골드/경험치/인구수를 준다.
		_2048COMBO_INFO currComboInfo	= null;
		// Combo bonuses apply only if this number was among the last turn's updated numbers.
		if( CSingleton< _2048GridManager >.Instance.m_lastTurnUpdateBlock.Contains( m_2048Num ) == true )
			currComboInfo				= CSingleton<_2048MapManager>.Instance.GetComboData(CSingleton<_2048GridManager>.Instance.m_curComboCount);
		
		long getGold						= 0;
		long bonusGold						= 0;
		long bonusExp						= 0;
		long getPopulation					= 0;

		_2048_BUILDING_INFO buildingInfo	= CSingleton<_2048MapManager>.Instance.GetBuildingData_ByNum(m_2048Num);
		if(buildingInfo != null)
		{
			// Base gold is the map factor times the building factor, e.g. 2 × 50 = 100.
			getGold							= CSingleton< _2048GridManager >.Instance.m_mapInfo.Get_Gold * buildingInfo.Get_Gold;
			long getRawExp					= CSingleton< _2048GridManager >.Instance.m_mapInfo.Get_Exp * buildingInfo.Get_Exp;
			long getRawPopulation			= CSingleton< _2048GridManager >.Instance.m_mapInfo.Get_Population * buildingInfo.Get_Population;

			if( currComboInfo != null )
			{
				// The rate is cast to long, so 1.5 counts as 1; with getGold 100 and rate 2 the
				// bonus is 200, which is recorded in the grid manager and user lists rather than
				// added to m_money here.
				long bonusValue				= getGold * (long)currComboInfo.Bonus_Gold_Rate;
				CSingleton< _2048GridManager >.Instance.SetComboBonusGold( bonusValue );
				CSingleton< _2048GridManager >.Instance.SetComboBonusGem( currComboInfo.Bonus_Gem );
				
				CSingleton<_2048User>.Instance.m_comboBonusGold.Add(bonusValue);
				CSingleton<_2048User>.Instance.m_comboBonusGem.Add(currComboInfo.Bonus_Gem);
				
				// Population gains its combo share: raw 10 at rate 1 becomes 20.
				getRawPopulation			+= getRawPopulation * (long)currComboInfo.Bonus_Population_Rate;
			}
			
			if(CSingleton< SkillManager2 >.Instance.IsUsing(e2048SKILL_TYPE.GOLD_EXP_BUFF) == true )
			{
				// Buffed amounts are truncated by the int cast.
				bonusGold					+= (int)(getGold * CSingleton<SkillManager2>.Instance.ITEM_GOLD_BUFF_RATE);
				bonusExp					+= (int)(getRawExp *  CSingleton<SkillManager2>.Instance.ITEM_EXP_BUFF_RATE);
				CreateGoldCoinObj();
			}
			
			bonusGold						+= CSingleton< SkillManager2 >.Instance.GetBuffRateVlaue(e2048SKILL_TYPE.COMBINEGOLD, getGold);
			bonusExp						+= CSingleton< SkillManager2 >.Instance.GetBuffRateVlaue(e2048SKILL_TYPE.COMBINEEXP, getRawExp);
			getPopulation					+= CSingleton< SkillManager2 >.Instance.GetBuffRateVlaue(e2048SKILL_TYPE.COMBINEEXP, getRawPopulation);
			
			// Credits base plus every bonus gathered above; the floating label below shows only
			// base gold.
			CSingleton<_2048User>.Instance.m_money.Add(getGold + bonusGold );
			CSingleton<_2048User>.Instance.AddExp( getRawExp + bonusExp );
			CSingleton<_2048User>.Instance.m_totalPopulation.Add( getRawPopulation + getPopulation );
			CSingleton<_2048User>.Instance.AddCurStagePopulation( getRawPopulation + getPopulation );

			
			UnityEngine.GameObject goldLbPrefab = Resources.Load("Object/Dlg/2048/GetGoldLabel") as UnityEngine.GameObject;

			UnityEngine.GameObject obj = GameObject.Instantiate(goldLbPrefab) as UnityEngine.GameObject;
			obj.transform.parent = gameObject.transform;
			obj.transform.localScale = new Vector3(1,1,1);
			obj.transform.localPosition = new Vector3(0,0,0);
			UILabel lb = obj.GetComponent<UILabel>();
			lb.text = string.Format("+{0:n0}", getGold );
			// Placed one above the last block depth so the label draws over every tile.
			lb.depth = CSingleton<_2048GridManager>.Instance.m_lastBlockDepth + 1;
		}

		// Runs even when no building data was found, with getGold still 0.
		_2048GOLD_ANIMATION_INFO aniInfo		= CSingleton<_2048MapManager>.Instance.GetGoldEffectInfoData(getGold);
		if(aniInfo != null)
		{
			ObjectManager.SetSpineEffect("gold_coin1_10/coin_ani_SkeletonData", transform.localPosition, aniInfo.AniName);
			// Random.Range with ints excludes the upper bound, so the name is "starani01" or
			// "starani02".
			ObjectManager.SetSpineEffect("block_fx/block_fx_SkeletonData", transform.localPosition, "starani" + string.Format("{0:00}", UnityEngine.Random.Range(1,3)) );
		}
	}

	public void SetMove( int x, int y )
	{
		// A repeat call for the same target leaves the stored position untouched.
		if( m_nextX == x && m_nextY == y )
			return;

		m_nextX				= x;
		m_nextY				= y;
		
		int nextBlockPosNum	= CSingleton< _2048GridManager >.Instance.GetBlockPosNum( x, y );
		
		m_nextPos			= new Vector3( CSingleton< _2048GridManager >.Instance.GetGoundPosX( nextBlockPosNum ), CSingleton< _2048GridManager >.Instance.GetBlockPosY( nextBlockPosNum, m_height), 0 );
	}

	public bool IsMovnig()
	{
		// ClearNextPos sets both to -1, which is what ends the moving state.
		return               !(m_nextX < 0 && m_nextY < 0);
	}
	
	public void SetDestroy()
	{
		// Destroy takes effect at the end of the frame, so detaching first removes the tile from
		// its parent's children at once.
		gameObject.transform.parent = null;
		GameObject.Destroy( gameObject );
	}

	public void IfComplateDesroy_UpgradeTargetBlock( _2048Block block )
	{
		// A null argument keeps any target already stored.
		if( block == null )
			return;
		
		m_complateDesroy_UpgradeTargetBlock = block;
	}
	
	public void SetComplateDesroy_UpgradeTargetBlock()
	{
		if( m_complateDesroy_UpgradeTargetBlock == null )
			return;
		
		// The target is upgraded before this tile, which merged into it, is destroyed.
		m_complateDesroy_UpgradeTargetBlock.SetApplyUpgrade();
		m_complateDesroy_UpgradeTargetBlock = null;
		SetDestroy();
	}
	
	private void ClearNextPos()
	{
		// The destination becomes the current cell before the next fields are cleared.
		m_X							= m_nextX;
		m_Y							= m_nextY;

		m_nextX						= -1;
		m_nextY						= -1;
		m_blockPosNum				= CSingleton< _2048GridManager >.Instance.GetBlockPosNum( m_X, m_Y );
		m_spBlock.depth				= CSingleton< _2048GridManager >.Instance.m_firstBlockDepth + m_blockPosNum;
		m_nextPos					= new Vector3(0, 0, 0);

		// Merge handling runs before the grid manager is told the move ended, so it sees the
		// upgraded target.
		SetComplateDesroy_UpgradeTargetBlock();
		CSingleton< _2048GridManager >.Instance.SetEndObjectMoving();
	}

	public void Update()
	{
		// Grow-in, move and shrink-out each return early when their state is inactive.
		UpdateZoomIn_Create();
		UpdateMove();
		UpdateZoomOut_Destroy();
	}

	public void UpdateMove()
	{
		if( IsMovnig() == false )
			return;

		// Exact comparison works because Vector3.MoveTowards returns the target itself once it is
		// within one step; z is not compared.
		if( transform.localPosition.x == m_nextPos.x
		&& transform.localPosition.y == m_nextPos.y )
		{
			ClearNextPos();
			return;
		}
		
		float moveSpeed	= CSingleton< _2048GridManager >.Instance.m_blockMoveSpeed;
		if( CSingleton< SkillManager2 >.Instance.IsUsing( e2048SKILL_TYPE.AUTO_PLAY ) == false )
		{
			// 애니메이션 블럭(?) 이동
			transform.localPosition = Vector3.MoveTowards( transform.localPosition, m_nextPos, moveSpeed * Time.deltaTime );
		}
		else
		{
			// Speed is the base plus its buff, with the buff computed on the base truncated to
			// long (800.5 counts as 800).
			float autoMoveSpeed		= CSingleton< SkillManager2 >.Instance.AUTOMOVE_SPEED + CSingleton<SkillManager2>.Instance.GetBuffRateVlaue(e2048SKILL_TYPE.AUTOMOVESPEED, (long)CSingleton<SkillManager2>.Instance.AUTOMOVE_SPEED);
			transform.localPosition = Vector3.MoveTowards( transform.localPosition, m_nextPos, autoMoveSpeed * Time.deltaTime );
		}
	}

	public void SetZoomIn_Create()
	{
		// Without a sprite the grow-in does not start; otherwise any shrink-out is cancelled and
		// the size restarts from zero.
		if( m_spBlock == null )
			return;

		m_isZoomIn_Create = true;
		m_isZoomOut_Destroy = false;
		m_spBlock.width			= 0;
		m_spBlock.height		= 0;
	}

	public void UpdateZoomIn_Create()
	{
		if( m_isZoomIn_Create == false )
			return;

		// A growth step happens only on calls where m_timer.IsEnd_SetNext() returns true.
		if( m_timer.IsEnd_SetNext() == false )
			return;
		
		if( m_spBlock.width < m_width )
		{
			m_spBlock.width += m_frameZoomInOutSizeWidth;
			if( m_spBlock.width > m_width )
				m_spBlock.width = (int)m_width;
		}
		
		if( m_spBlock.height < m_height )
		{
			m_spBlock.height += m_frameZoomInOutSizeHeight;
			if( m_spBlock.height > m_height )
				m_spBlock.height = (int)m_height;
		}
		
		// Grow-in ends only once both sides match the stored full size.
		if( m_spBlock.width == m_width
		&&	m_spBlock.height == m_height )
		{
			m_isZoomIn_Create = false;
		}
	}

	public void SetZoomOut_Destroy()
	{
		// Destruction is deferred: UpdateZoomOut_Destroy shrinks the sprite and calls SetDestroy
		// when a side reaches zero.
		m_isZoomOut_Destroy = true;
		m_isZoomIn_Create = false;
	}

	public void UpdateZoomOut_Destroy()
	{
		if( m_isZoomOut_Destroy == false )
			return;

		if( m_timer.IsEnd_SetNext() == false )
			return;

		// A 150 × 140 sprite goes to 72 × 65, then to -6 × -10, and is destroyed on that second
		// step.
		m_spBlock.width -= m_frameZoomInOutSizeWidth;
		m_spBlock.height -= m_frameZoomInOutSizeHeight;

		if( m_spBlock.width <= 0 || m_spBlock.height <= 0 )
			SetDestroy();
	}
	
	public _2048BlockSaveData GetBlockSaveData()
	{
		_2048BlockSaveData data		= new _2048BlockSaveData();
		data.m_2048Num				= m_2048Num;
		data.m_bIsAlreadyUpgradeSkill= ((m_isAlreadyUpgradeSkill == true) ? (byte)1 : (byte)0);
		
		int y						= 0;
		int x						= 0;
		// A moving tile is saved at its destination, so a reload places it where it was heading.
		if( IsMovnig() == true )
		{
			y						= m_nextY;
			x						= m_nextX;
		}
		else
		{
			y						= m_Y;
			x						= m_X;
		}
		
		data.m_blockPosNum			= CSingleton< _2048GridManager >.Instance.GetBlockPosNum( x, y );
		
		return data;
	}
	
	public void SetBlockSaveData( _2048BlockSaveData data )
	{
		SetBlock( data.m_blockPosNum, data.m_2048Num );
		// The upgrade flag is restored after SetBlock, which runs SetSprite with the flag as it
		// stood before.
		m_isAlreadyUpgradeSkill = ( data.m_bIsAlreadyUpgradeSkill > 0 );
	}
	
	public void CreateGoldCoinObj()
	{
		// Does nothing when the play dialog is not open.
		PlayBaseDlg playBaseDlg = CSingleton<DlgManager>.Instance.GetDlg(eDLG_TYPE.PLAY_BASE_DLG) as PlayBaseDlg;
		if(playBaseDlg != null)
			playBaseDlg.CreateGoldCoinObj();
	}

	public void SetTweenCanUseUpgradeSkill( bool isOn )
	{
		// Turning off an already disabled highlight, or enabling it for a tile that cannot be
		// upgraded, changes nothing.
		if(isOn == false && m_canUpgradeSkillDoTween.enabled== false)
			return;

		bool isCanUpgradeSkill	= IsCanUseUpgradeSkill();
		if( m_canUpgradeSkillDoTween.enabled == false && isCanUpgradeSkill == false )
			return;

		if(isOn == false)
			m_canUpgradeSkillDoTween.value	= Color.white;
		
		m_canUpgradeSkillDoTween.enabled= isOn;
		m_objHandCursor.gameObject.SetActive(isOn);
		m_spBlockLevelBg.gameObject.SetActive(isOn);
	}
	
	public bool IsCanUseUpgradeSkill()
	{
		if(m_isAlreadyUpgradeSkill == true)
			return false;
		
		if(CSingleton<_2048GridManager>.Instance.m_mapInfo == null || CSingleton<_2048GridManager>.Instance.m_mission == null)
			return false;
		
		// The doubled number must stay below the mission's biggest number: with 1024, a 256 tile
		// qualifies (512) but a 512 tile does not.
		if( m_2048Num * 2 >= CSingleton<_2048GridManager>.Instance.m_mission.GetBigest2048Num() )
			return false;
		
		return true;
	}
	
	public void ShowHelpBlockNum( bool enable )
	{
		m_spBlockLevelBg.gameObject.SetActive( enable );
	}
	
	public void OnPress ( bool isDown )
	{
		// Acts on release only; the press itself is ignored.
		if( isDown == true )
			return;

		if(IsCanUseUpgradeSkill() == false)
			return;
		
		if(CSingleton<SkillManager2>.Instance.IsUsing(e2048SKILL_TYPE.UPGRADE_BUILGIND) == true )
		{
			if( CSingleton< SkillManager2 >.Instance.IsCanUse( e2048SKILL_TYPE.UPGRADE_BUILGIND ) == true )
			{
				// Doubles the tile in place and blocks a second skill upgrade until
				// SetApplyUpgrade clears the flag.
				m_2048Num *= 2;
				m_isAlreadyUpgradeSkill = true;
				
				GameObject starObj = ObjectManager.CreateGameObject("particle/MagicNovaYellow", transform.parent);
				if( starObj != null )
				{
					// The effect is spawned under the same parent, 100 units above the tile.
					starObj.transform.localPosition = new Vector3( transform.localPosition.x, transform.localPosition.y + 100,transform.localPosition.z );
					CSingleton< GameSoundManager >.Instance.PlaySound(eAUDIO_TYPE.SFX, "NOBA_SOUND" );
				}
				
				SetSprite();
			}
			
			// Called whenever the skill is active and the tile is eligible, even when IsCanUse
			// returned false.
			CSingleton< SkillManager2 >.Instance.Excute( e2048SKILL_TYPE.UPGRADE_BUILGIND );
		}
	}
}
