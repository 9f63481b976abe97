/*
 * Detail dialog for one shop package. SetData fills the title, description and price labels and
 * adds one grid row per reward the package grants. OnClickBuy starts a store purchase for the
 * package. Rows are added only for rewards with a positive count, and the grid is laid out again
 * after each one. The dialog stays in the grid manager's open-dialog set while alive.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using CompleteProject;

public class _2048ShopPackageDlg : DlgBase {

	public UILabel m_lbTitle;
	public UILabel m_lbDescription;
	public UILabel m_lbCost;
	public GameObject m_gridObj;
	
	
	
	// Grid
	UIGrid m_grid;
	UIScrollView m_scrollView;

	// 구매할 패키지 정보
	_2048SHOP_DATA m_data = null;

	// list
	List<_2048ShopPacketSubList> m_subList = new List<_2048ShopPacketSubList>();
	

	public void Awake() {
		m_bBackKeyClose = true;
		
		InitDlgBase( eDLG_TYPE._2048_SHOP_PACKAGE_DLG , DLG_POSITION.MIDDLE );
		
		CSingleton<_2048GridManager>.Instance.m_setOpenDlg.Add( GetDlgType() );
		
		m_grid 			= m_gridObj.GetComponent<UIGrid>();
		m_scrollView 	= m_gridObj.GetComponent<UIScrollView>();

		// Left blank until SetData supplies the description text.
		m_lbDescription.text = string.Empty;

	}

	public override void OnDestroy() {
		CSingleton<_2048GridManager>.Instance.m_setOpenDlg.Remove( GetDlgType() );
		base.OnDestroy ();
	}

	public void SetData(_2048SHOP_DATA data) {

		m_data = data;

		m_lbTitle.text = CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, data.TextKey);

		m_lbDescription.text = CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, data.Shop_DESC);

		// 구매 비용
		if(data.DetailData.Need_GEM > 0) {
			// A Need_GEM above zero makes this a gem price, shown with a "Gem" suffix. Otherwise
			// the USD price is shown with a "$" suffix.
			m_lbCost.text = StringTool.GetCommaNum(data.DetailData.Need_GEM) + "Gem";
		}
		else {
			m_lbCost.text = data.DetailData.USDPrice.ToString() + "$";
		}

		// Old rows are cleared first, so calling SetData again replaces the list instead of
		// appending to it.
		ClearSubList();
		// Rows appear in call order: gem, gold, bomb, auto, upgrade, heart, potion. No bonus
		// amount is passed here.
		AddSubList(eSHOP_ICON.GEM, m_data.DetailData.Gem);
		AddSubList(eSHOP_ICON.GOLD, m_data.DetailData.Gold);
		AddSubList(eSHOP_ICON.BOMB, m_data.DetailData.BOMB_ITEM);
		AddSubList(eSHOP_ICON.AUTO, m_data.DetailData.AUTO_ITEM);
		AddSubList(eSHOP_ICON.UPGRADE, m_data.DetailData.UPGRADE_BUILDING_ITEM);
		AddSubList(eSHOP_ICON.HEART, m_data.DetailData.HEART_ITEM);
		AddSubList(eSHOP_ICON.POTION, m_data.DetailData.GOLD_EXPBUF_ITEM);
	}

	public void AddSubList(eSHOP_ICON type, long count, long bonusCount  = 0) {

		// Zero or negative counts add no row. For example, a package granting only gold shows a
		// single row.
		if(count <= 0 )
			return;

		// Grid 생성
		Object subListobj = Resources.Load("Object/Dlg/2048/ShopPackageSubList");
		if(subListobj == null) {
			return;
		}
		
		GameObject obj = GameObject.Instantiate(subListobj) as GameObject;
		obj.transform.parent 		= m_gridObj.transform;
		obj.transform.localScale 	= new Vector3(1f,1f,1f);

		_2048ShopPacketSubList sub = obj.GetComponent<_2048ShopPacketSubList>();
		sub.SetInfo( type, count, bonusCount );
		m_subList.Add( sub );

		
		// 그리드 리포지션
		m_grid.Reposition();
		// Runs once per added row, so SetData's seven calls can lay out the grid up to seven
		// times.
		m_scrollView.ResetPosition();
	}
	public void ClearSubList() {
		int cnt = m_subList.Count;
		for(int i=0; i<cnt; i++) {
			m_subList[i].gameObject.transform.parent = null;
			Destroy(m_subList[i].gameObject);
		}
		m_subList.Clear();
	}

	public void OnClickBuy() {

		if(m_data == null) {
			
			return;
		}
		
		// 구매 제한이 걸린 페키지고 이미 구매했다면(클라에서만 사용 하는것)
		if(m_data.DetailData.GET_LIMIT > 0 && _2048EventManager.m_shopBuySave.IsSave(m_data.BitIndex)) {
			// A limited package already marked bought in the buy-save bits returns without
			// starting a purchase.
			return;
		}

		// The purchaser's static product ID is set first, then BuyConsumable is called, so the
		// call sees this package's ID.
		_2048Purchaser.kProductIDConsumable = m_data.Product_ID;
		_2048Purchaser.Instance.BuyConsumable();
	}
}
