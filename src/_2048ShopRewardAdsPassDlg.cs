/*
 * Detail dialog for the reward ads pass. SetData fills the title, description and price labels
 * from one shop item. OnClickBuy runs the same limited-purchase check as the other shop dialogs,
 * starts a store purchase and closes the dialog. The dialog stays in the grid manager's
 * open-dialog set while alive.
 */
using UnityEngine;
using System.Collections.Generic;
using CompleteProject;

public class _2048ShopRewardAdsPassDlg : DlgBase {
	public UILabel m_lbTitle;
	public UILabel m_lbDescription;
	public UILabel m_lbCost;
	public GameObject m_gridObj;

	_2048SHOP_DATA m_data = null;


	public void Awake() {
		m_bBackKeyClose = true;
		
		InitDlgBase( eDLG_TYPE._2048SHOP_REWARD_ADS_PASS_DLG , DLG_POSITION.MIDDLE );
		
		CSingleton<_2048GridManager>.Instance.m_setOpenDlg.Add( GetDlgType() );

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
			m_lbCost.text = StringTool.GetCommaNum(data.DetailData.Need_GEM) + "Gem";
		}
		else {
			m_lbCost.text = data.DetailData.USDPrice.ToString() + "$";
		}
		
	}
	public void OnClickBuy() {
		
		if(m_data == null) {
			
			return;
		}
		
		// 구매 제한이 걸린 페키지고 이미 구매했다면(클라에서만 사용 하는것)
		if(m_data.DetailData.GET_LIMIT > 0 && _2048EventManager.m_shopBuySave.IsSave(m_data.BitIndex)) {
			return;
		}
		
		_2048Purchaser.kProductIDConsumable = m_data.Product_ID;
		_2048Purchaser.Instance.BuyConsumable();

		// Closes straight after requesting the purchase, where the package dialog stays open.
		// Nothing here waits for the purchase result.
		Close();
	}
}
