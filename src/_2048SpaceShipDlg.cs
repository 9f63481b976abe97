/*
 * Spaceship collection dialog. Awake builds one grid row per spaceship info held by the title
 * manager, auto-selects the first row and shows an owned/total count. Selecting a row calls back
 * into SetSelectedDlg, which clears the old cursor and shows the ship's frame, name, skill, and
 * whether it can be equipped. OnClickSelect equips an owned ship, refreshes every row's equipped
 * mark, and plays effects and sounds. Destroying the dialog loads the info dialog again.
 */
using UnityEngine;
using System.Collections.Generic;

public class _2048SpaceShipDlg : DlgBase {

	// Scroll View 관련
	public GameObject 	m_gridObj;
	private UIGrid 		m_grid;
	private UIScrollView m_scrollView;

	// 우주선 외관
	public SpaceshipFrame m_spaceshipFrame;

	// 우주선 설명
	public UILabel		m_lbSpaceShipName;
	public UISprite 	m_lbSkillIcon;
	public UILabel 		m_lbSkillName;
	public UILabel 		m_lbDesc;
	public UILabel 		m_lbSpaceShipCount;
	public GameObject 	m_btSelect_active;
	public GameObject 	m_btSelect_off;

	// 선택된 우주선
	private _2048SpaceShipSubList m_selected = null;

	// 서브 리스트
	List<_2048SpaceShipSubList> m_subList = new List<_2048SpaceShipSubList>();


	public void Awake() {
		InitDlgBase( eDLG_TYPE._2048SPACESHIP_DLG , DLG_POSITION.MIDDLE );
		
		CSingleton<_2048GridManager>.Instance.m_setOpenDlg.Add( GetDlgType() );

		m_grid 			= m_gridObj.GetComponent<UIGrid>();
		m_scrollView 	= m_gridObj.GetComponent<UIScrollView>();

		// SetList must run before the count below, because the count reads m_isGot from the rows
		// it creates.
		SetList();


		// 아이템 개수 설정
		int cnt = m_subList.Count;
		// For example, 12 rows with 4 owned shows "4 / 12".
		int gotCnt = 0;

		for(int i=0; i<m_subList.Count; i++) {
			if(m_subList[i].m_isGot) {
				gotCnt++;
			}
		}

		m_lbSpaceShipCount.text = string.Format("{0} / {1}", gotCnt, cnt);
	}

	public override void OnDestroy() {
		CSingleton<_2048GridManager>.Instance.m_setOpenDlg.Remove( GetDlgType() );
		// After base cleanup, the info dialog is loaded again, so closing this dialog returns to
		// it.
		base.OnDestroy ();

		// 이전 정보창 활성화
		CSingleton<DlgManager>.Instance.LoadDlg( eDLG_TYPE._2048MY_INFO_DLG );
	}

	public void ClearSubList() {
		int cnt = m_subList.Count;
		for(int i=0; i<cnt; i++) {
			m_subList[i].gameObject.transform.parent = null;
			Destroy(m_subList[i].gameObject);
		}
		m_subList.Clear();
	}

	public void SetList() {
		
		// Grid 생성
		
		ClearSubList();
		
		// 서브 리스트 생성
		Object subListobj = Resources.Load("Object/Dlg/2048/SpaceShipSubList");
		if(subListobj == null)
			return;
		
		
		int cnt=0;
		foreach(_2048SPACESHIP_INFO data in CSingleton<_2048TitleManager>.Instance.m_listSpaceInfo_ByIndex.Values) {

			// UI 오브젝트 생성
			GameObject obj = GameObject.Instantiate(subListobj) as GameObject;
			obj.transform.parent 		= m_gridObj.transform;
			obj.transform.localScale 	= new Vector3(1f,1f,1f);
			
			_2048SpaceShipSubList sub = obj.GetComponent<_2048SpaceShipSubList>();
			sub.SetData( data );
			m_subList.Add( sub );

			// The first row is clicked during construction so a ship is already selected on open.
			// If the dialog manager cannot yet return this dialog, that OnClick returns and
			// nothing is selected.
			if(cnt == 0) {
				sub.OnClick();
			}
			cnt++;
		}
		
		
		// 그리드 리포지션
		m_grid.Reposition();
		m_scrollView.ResetPosition();
	}


	// 선택되었을 때 호출됨
	public void SetSelectedDlg(_2048SpaceShipSubList sub) {

		// 예전 선택된 놈 취소하고
		if(m_selected != null) {
			// Clears the previous row's cursor before the new row is stored. The new row turns its
			// own cursor on after this method returns.
			m_selected.OnDesableClick();
		}

		// 새로 선택된 놈 갱신
		m_selected = sub;

		// 정보를 배치함
		_2048SPACESHIP_INFO data = m_selected.m_data;
		m_spaceshipFrame.Set( data );


		m_lbSpaceShipName.text = CSingleton<TextManager>.Instance.GetText( eTEXT.INTERFASE , data.SpaceshipTextKey );



		// 사용 버튼 설정
		m_btSelect_active.SetActive( CSingleton<_2048TitleManager>.Instance.m_listGotSpaceShip.Get( data.Index ) > 0 );
		// The active and off select buttons depend on the owned count: above zero shows the active
		// button, otherwise the off button.
		m_btSelect_off.SetActive( CSingleton<_2048TitleManager>.Instance.m_listGotSpaceShip.Get( data.Index ) <= 0 );



		SkillData skillData = CSingleton<SkillManager2>.Instance.GetSkillData( data.eBuffType );
		if(skillData != null) {
			// The buff value is computed from how many of this ship the user owns.
			float value = data.GetBuffValue( CSingleton<_2048TitleManager>.Instance.m_listGotSpaceShip.Get( data.Index ));

			if(
				data.eBuffType == e2048SKILL_TYPE.GOLD_EXP_BUFF ||
				data.eBuffType == e2048SKILL_TYPE.COMBINEGOLD ||
				data.eBuffType == e2048SKILL_TYPE.COMBINEEXP ||
				data.eBuffType == e2048SKILL_TYPE.GOLDSPACESHIPBONUS ||
				data.eBuffType == e2048SKILL_TYPE.GEMSPACESHIPBONUS ||
				data.eBuffType == e2048SKILL_TYPE.AUTOMOVESPEED ||
				data.eBuffType == e2048SKILL_TYPE.COMBINEPOP
				) {

				// For these skill types, the value is divided by 100 before display. For example,
				// 250 becomes 2.5.
				value = value/100f;
			}


			
			m_lbDesc.text = CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, skillData.SkillDesc, "count", value);
			GameTool.SetSprite(m_lbSkillIcon.gameObject, "Atlas/DreamAtlas", skillData.SkillIcon, false);
			
			
			m_lbSkillName.text = CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, skillData.SkillName);
		}
	}


	public void OnClickSelect() {

		if(m_selected == null) {
			return;
		}

		_2048SPACESHIP_INFO data = m_selected.m_data;

		// Selecting the ship that is already equipped does nothing.
		if(data == null || CSingleton<_2048User>.Instance.m_curSpaceShip.Get() == data.Index) {
			return;
		}

		// 장착
		if(CSingleton<_2048TitleManager>.Instance.m_listGotSpaceShip.Get( data.Index ) <= 0) {

			// 장착 불가능
			return;
		}

		// Equips the ship, then refreshes all rows so the check icon moves to the rows matching
		// the new index.
		CSingleton<_2048User>.Instance.m_curSpaceShip.Set( data.Index );
		
		for(int i=0; i<m_subList.Count; i++) {
			if(m_subList[i] != null) {
				m_subList[i].SetUseIcon();
			}
		}

		// 이펙트 호출
		GameObject effOj = ObjectManager.CreateGameObject("particle/MagicNovaYellow", m_spaceshipFrame.transform);
		// The effect is parented to the frame and centred on it.
		effOj.transform.localPosition = new Vector3(0f, 0f, 0f);


		// 등장
		ObjectManager.CreateGameObject("Object/Dlg/2048/fx/Spaceship_CutScene",ePARENT_OBJ_TYPE.MIDDLE);
		CSingleton<GameSoundManager>.Instance.PlaySound(eAUDIO_TYPE.SFX, "NOBA_SOUND");
		CSingleton<GameSoundManager>.Instance.PlaySound(eAUDIO_TYPE.SFX, "BOARDING");
	}
}
