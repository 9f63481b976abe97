/*
 * Shows the shop as two scrolling grids: a tabbed list of items filtered by payment type, and a
 * promotion strip of items that have a pack image. Awake wires both grids, builds the tabbed list
 * for the stored payment type and then builds the promotion list. Tab clicks store a new type and
 * rebuild only the tabbed list, through SetTapButton and then SetList. Both lists read the shop
 * manager's dictionary and drop items above the user's level, and limited items already marked
 * bought. The dialog adds its type to the grid manager's open-dialog set in Awake and removes it
 * on destroy.
 */
using UnityEngine;
using System.Collections.Generic;


public class _2048ShopDlg : DlgBase {

	public GameObject m_gridObj;
	public GameObject m_gridProtomtionObj;

	/// <summary>
	/// Payment type that picks the active tab. On Awake it still holds the enum's default value, so
	/// the first tab opened is the one whose index equals that default's integer value.
	/// </summary>
	private eSHOP_PAYMENT_TYPE m_ePaymentType;



	// Grid
	UIGrid m_grid;
	UIScrollView m_scrollView;

	// Promotion Grid
	UIGrid m_promotionGrid;
	UIScrollView m_promotionScrollView;


	/// <summary>
	/// Off and active tab objects are paired by index, and that index is the payment type cast to
	/// int.
	/// </summary>
	public List<GameObject> m_listTapButtonOff 			= new List<GameObject>();
	public List<GameObject> m_listTapButtonActive 		= new List<GameObject>();
	/// <summary>
	/// Rows currently in the tabbed grid, kept so ClearSubList can destroy them before each
	/// rebuild.
	/// </summary>
	List<_2048ShopSubList> m_subList 					= new List<_2048ShopSubList>();
	List<_2048ShopSubPromotionList> m_subPromotionList 	= new List<_2048ShopSubPromotionList>();


	// Use this for initialization
	void Awake () {
		m_bBackKeyClose = true;
		
		InitDlgBase( eDLG_TYPE._2048SHOP_DLG , DLG_POSITION.MIDDLE );
		
		// OnDestroy removes this same type from the open-dialog set, so the two calls must stay
		// paired.
		CSingleton<_2048GridManager>.Instance.m_setOpenDlg.Add( GetDlgType() );
		
		m_grid 			= m_gridObj.GetComponent<UIGrid>();
		m_scrollView 	= m_gridObj.GetComponent<UIScrollView>();

		// 프로모션 스크롤베
		m_promotionGrid 		= m_gridProtomtionObj.GetComponent<UIGrid>();
		m_promotionScrollView 	= m_gridProtomtionObj.GetComponent<UIScrollView>();

		
		// This also builds the tabbed list, since SetTapButton ends by calling SetList.
		SetTapButton( m_ePaymentType );

		SetProtomotionList();
	}


	public void SetTapButton( eSHOP_PAYMENT_TYPE type) {


		int nType = (int)type;

		// An out-of-range type leaves the stored type and the tabs untouched and skips the
		// rebuild. For example, with two off buttons, a type value of 2 returns here.
		if(m_listTapButtonOff.Count <= nType ) {
			return;
		}
		m_ePaymentType = type;

		// Only the selected index shows its active object and hides its off object. Every other
		// index gets the opposite, so a single tab appears selected.
		for(int i=0; i<m_listTapButtonOff.Count; i++) {
			if(i == nType) {
				m_listTapButtonActive[i].SetActive(true);
				m_listTapButtonOff[i].SetActive(false);
			}
			else {
				m_listTapButtonActive[i].SetActive(false);
				m_listTapButtonOff[i].SetActive(true);
			}
		}

		

		SetList();
	}




	/// <summary>
	/// Rebuilds the tabbed grid from scratch. It clears old rows, loads the row prefab, then
	/// creates one row per shop item that matches m_ePaymentType and passes the level and
	/// purchase-limit filters. If the prefab fails to load, the grid stays empty after the clear.
	/// </summary>
	public void SetList() {

		// Grid 생성

		ClearSubList();

		
		// 서브 리스트 생성
		Object subListobj = Resources.Load("Object/Dlg/2048/_2048ShopSubList");
		if(subListobj == null)
			return;


		// 팔고있는 목록을 받아옴
		Dictionary<string, _2048SHOP_DATA> shopList = CSingleton<_2048ShopManager>.Instance.GetShopList();


		// Rows follow the dictionary's value enumeration order, so their order is whatever the
		// shop manager's dictionary yields.
		foreach(_2048SHOP_DATA data in shopList.Values) {
			if(data.DetailData.ePaymentType != m_ePaymentType)
				continue;
			
			// 레벨이 충족이 안되면(클라에서만 사용 하는것)
			if(data.DetailData.Open_Level > CSingleton<_2048User>.Instance.GetLevel())
				continue;

			// 구매 제한이 걸린 페키지고 이미 구매했다면(클라에서만 사용 하는것)
			if(data.DetailData.GET_LIMIT > 0 && _2048EventManager.m_shopBuySave.IsSave(data.BitIndex))
				continue;


			GameObject obj = GameObject.Instantiate(subListobj) as GameObject;
			// Parenting under the grid object lets UIGrid.Reposition lay the row out. Scale is
			// reset to one after parenting.
			obj.transform.parent 		= m_gridObj.transform;
			obj.transform.localScale 	= new Vector3(1f,1f,1f);
			
			_2048ShopSubList sub = obj.GetComponent<_2048ShopSubList>();
			sub.SetData( data );
			m_subList.Add( sub );
		}
		

		
		// 그리드 리포지션
		m_grid.Reposition();
		// Reposition runs first so the scroll view measures the final layout when it resets to its
		// start.
		m_scrollView.ResetPosition();
	}

	public void ClearSubList() {
		int cnt = m_subList.Count;
		for(int i=0; i<cnt; i++) {
			// Detaching before Destroy removes the row from the grid right away, because Destroy
			// only takes effect at frame end. A Reposition in the same frame therefore no longer
			// counts it.
			m_subList[i].gameObject.transform.parent = null;
			Destroy(m_subList[i].gameObject);
		}
		m_subList.Clear();
	}
	
	public void ClearSubPromotionList() {
		int cnt = m_subPromotionList.Count;
		for(int i=0; i<cnt; i++) {
			m_subPromotionList[i].gameObject.transform.parent = null;
			Destroy(m_subPromotionList[i].gameObject);
		}
		m_subPromotionList.Clear();
	}
	
	
	// 프로모션 리스트 셋팅
	void SetProtomotionList() {
		
		// Grid 생성
		
		ClearSubPromotionList();
		
		
		// 서브 리스트 생성
		Object subPromotionListobj = Resources.Load("Object/Dlg/2048/_2048ShopSubPromotionList");
		if(subPromotionListobj == null)
			return;
		
		
		// 팔고있는 목록을 받아옴
		Dictionary<string, _2048SHOP_DATA> shopList = CSingleton<_2048ShopManager>.Instance.GetShopList();
		
		
		// Unlike SetList, there is no payment-type filter here, so promotions of every payment
		// type appear together.
		foreach(_2048SHOP_DATA data in shopList.Values) {
			
			// 레벨이 충족이 안되면(클라에서만 사용 하는것)
			if(data.DetailData.Open_Level > CSingleton<_2048User>.Instance.GetLevel())
				continue;
			
			// 구매 제한이 걸린 페키지고 이미 구매했다면(클라에서만 사용 하는것)
			if(data.DetailData.GET_LIMIT > 0 && _2048EventManager.m_shopBuySave.IsSave(data.BitIndex))
				continue;

			// Items without a pack image are skipped, because the promotion row draws that image
			// as its background.
			if(data.PackImage == string.Empty || data.PackImage == string.Empty) {
				continue;
			}
			
			GameObject obj = GameObject.Instantiate(subPromotionListobj) as GameObject;
			obj.transform.parent 		= m_gridProtomtionObj.transform;
			obj.transform.localScale 	= new Vector3(1f,1f,1f);
			
			_2048ShopSubPromotionList sub = obj.GetComponent<_2048ShopSubPromotionList>();
			sub.SetData( data );
			m_subPromotionList.Add( sub );
		}
		
		
		
		// 그리드 리포지션
		m_promotionGrid.Reposition();
		m_promotionScrollView.ResetPosition();
	}


	public override void OnDestroy ()
	{
		// Removes the type added in Awake before base cleanup runs.
		CSingleton<_2048GridManager>.Instance.m_setOpenDlg.Remove( GetDlgType() );
		base.OnDestroy ();
	}


	/// <summary>
	/// Tab button handlers. Each one selects its payment type and rebuilds the tabbed list through
	/// SetTapButton.
	/// </summary>
	public void OnClickCash() {
		m_ePaymentType = eSHOP_PAYMENT_TYPE.CASH;
		SetTapButton( m_ePaymentType );
	}

	public void OnClickGem() {
		m_ePaymentType = eSHOP_PAYMENT_TYPE.GEM;
		SetTapButton( m_ePaymentType );
	}
}
