/*
 * One row of the shop's tabbed list. SetData shows the item's icon, title and price, plus either a
 * details button or a single inline reward icon with its count. OnClickBuy routes by payment type.
 * Gem items open a yes/no message box whose yes callback spends the gems, and cash items go
 * straight to the store purchase. The details button opens one of several dialogs, chosen by item
 * code.
 */
using UnityEngine;
using CompleteProject;

public class _2048ShopSubList : SubDlgBase {

	public UISprite m_spPackageIcon;
	public UILabel m_lbTitle;
	public UILabel m_lbCost;
	public GameObject m_btDetailInfo;
	public UILabel m_lbNotPackageInfo;
	public UISprite m_spNotPackageInfo;

	_2048SHOP_DATA m_data = null;
	int m_iconListIndex = 0;

	public void SetData(_2048SHOP_DATA data) {
		m_data = data;

		GameTool.SetSprite(m_spPackageIcon.gameObject, "Atlas/DreamAtlas", data.ShopIcon);
		
		m_lbTitle.text = CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, data.TextKey);


		// Details are offered for items with a pack image and for the "REWARD ADS PASS" and "ADS
		// REMOVE" codes. Every other item shows its reward inline instead.
		m_btDetailInfo.SetActive(m_data.PackImage != string.Empty || m_data.ItemCode == "REWARD ADS PASS" || m_data.ItemCode == "ADS REMOVE");
		// The inline reward label is shown when the details button is not active in the hierarchy.
		m_lbNotPackageInfo.gameObject.SetActive(!m_btDetailInfo.activeInHierarchy);
		

		if(m_lbNotPackageInfo.gameObject.activeInHierarchy) {
			// Each SetIcon call with a positive count overwrites the same sprite and label, so the
			// last positive reward in this order wins. For example, an item with 100 gems and 5
			// hearts ends up showing only the heart icon and "x" followed by 5.
			SetIcon(eSHOP_ICON.GEM, m_data.DetailData.Gem, m_data.DetailData.BonusGem);
			SetIcon(eSHOP_ICON.GOLD, m_data.DetailData.Gold);
			SetIcon(eSHOP_ICON.BOMB, m_data.DetailData.BOMB_ITEM);
			SetIcon(eSHOP_ICON.AUTO, m_data.DetailData.AUTO_ITEM);
			SetIcon(eSHOP_ICON.UPGRADE, m_data.DetailData.UPGRADE_BUILDING_ITEM);
			SetIcon(eSHOP_ICON.POTION, m_data.DetailData.GOLD_EXPBUF_ITEM);
			SetIcon(eSHOP_ICON.HEART, m_data.DetailData.HEART_ITEM);
		}

		// 구매 비용
		if(data.DetailData.Need_GEM > 0) {
			m_lbCost.text = StringTool.GetCommaNum(data.DetailData.Need_GEM) + "Gem";
		}
		else {
			m_lbCost.text = data.DetailData.USDPrice.ToString() + "$";
		}
	}


	public void SetIcon(eSHOP_ICON type, long count, long bonusCount = 0) {

		// Zero or negative counts leave the previous icon and text in place.
		if(count <= 0 )
			return;

		// 상점 아이콘 테이블
		_2048SHOP_ICON_DATA data = CSingleton<_2048ShopManager>.Instance.GetShopIconData( type );

		// An icon type missing from the table also leaves the row unchanged.
		if(data == null)
			return;

		GameTool.SetSprite(m_spNotPackageInfo.gameObject, "Atlas/DreamAtlas", data.IconImage);
		m_lbNotPackageInfo.text = "x" + StringTool.GetCommaNum(count);

		// Only the gem call passes a bonus amount.
		if(bonusCount > 0) {
			m_lbNotPackageInfo.text += " + " + StringTool.GetCommaNum(bonusCount);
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

		// 전면광고 다음에 나오지 않게 함
		AdMobManager.SetNotShowOne( true );
		
		// The ad flag above is set before any check below. It therefore stays set even when the
		// gem balance is too low or the payment type is neither gem nor cash.
		if(m_data.DetailData.ePaymentType == eSHOP_PAYMENT_TYPE.GEM) {
			// With too few gems, the click returns silently without a message box. For example,
			// 200 gems against a 300-gem price returns here.
			if(CSingleton<_2048User>.Instance.m_gem.Get() < m_data.DetailData.Need_GEM)
				return;
			
			// This method only opens the confirmation. OnClickGemBuy, passed as the yes callback,
			// does the actual spending.
			MessageBoxDlg dlg = CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE.MESSAGEBOX_DLG) as MessageBoxDlg;
			if(dlg != null) {
				dlg.SetMode(eMESSAGE_BOX_TYPE.YES_NO, OnClickGemBuy);
				dlg.SetTitle(CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, 26));
				dlg.SetYesNoButtonText(CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, 49), CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, 55));
				// The notify text receives the gem price and the item's reward string through
				// "count" and "string".
				dlg.SetNotify(CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, 77,
				                                                       "count", m_data.DetailData.Need_GEM,
				                                                       "string", m_data.DetailData.GetString()));
			}
		}
		else if(m_data.DetailData.ePaymentType == eSHOP_PAYMENT_TYPE.CASH) {

			OnClickCashBuy();

		}
	}

	/// <summary>
	/// Repeats OnClickBuy's null and purchase-limit checks, so a direct call is guarded the same
	/// way.
	/// </summary>
	public void OnClickCashBuy() {

		if(m_data == null) {
			
			return;
		}
		
		// 구매 제한이 걸린 페키지고 이미 구매했다면(클라에서만 사용 하는것)
		if(m_data.DetailData.GET_LIMIT > 0 && _2048EventManager.m_shopBuySave.IsSave(m_data.BitIndex)) {
			return;
		}

		_2048Purchaser.kProductIDConsumable = m_data.Product_ID;
		_2048Purchaser.Instance.BuyConsumable();
	}

	// 젬 구매
	public void OnClickGemBuy(object data) {
		
		if(m_data == null) {
			
			return;
		}
		
		// 구매 제한이 걸린 페키지고 이미 구매했다면(클라에서만 사용 하는것)
		if(m_data.DetailData.GET_LIMIT > 0 && _2048EventManager.m_shopBuySave.IsSave(m_data.BitIndex)) {
			return;
		}
		
		// Records the purchase with the shop manager first, then subtracts the gem price from the
		// user's balance.
		CSingleton<_2048ShopManager>.Instance.SetBuyShop( m_data );
		CSingleton<_2048User>.Instance.m_gem.SetMinus( m_data.DetailData.Need_GEM );
	}



	// 코멘트
	public void OnClickComment() {

		// 현재 코멘트는 레벨업팩만 끄고있슴
		if(m_data.DetailData.ItemCode != "LEVELUP PACK") {
			// Only the "LEVELUP PACK" code reacts. Any other item returns here.
			return;
		}

		// 레벨업 패키지
		CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE._2048LEVELUP_PACKAGE_DLG);
	}

	// 상세설명 보기 버튼
	public void OnClickDetailInfo() {

		// 레벨업팩
		if(m_data.DetailData.ItemCode == "LEVELUP PACK") {
			// 레벨업 패키지
			CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE._2048LEVELUP_PACKAGE_DLG);
		}
		else if(m_data.DetailData.ItemCode == "ADS REMOVE") {

			// 광고제거
			_2048ShopAdsRemoveDlg dlg = CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE._2048SHOP_ADS_REMOVE_DLG) as _2048ShopAdsRemoveDlg;
			if(dlg != null) {
				dlg.SetData( m_data );
			}
		}
		else if(m_data.DetailData.ItemCode == "REWARD ADS PASS") {
			// 보상 패스
			_2048ShopRewardAdsPassDlg dlg = CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE._2048SHOP_REWARD_ADS_PASS_DLG) as _2048ShopRewardAdsPassDlg;
			if(dlg != null) {
				dlg.SetData( m_data );
			}
		}
		else {
			// 일반 상세설명
			_2048ShopPackageDlg dlg = CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE._2048_SHOP_PACKAGE_DLG) as _2048ShopPackageDlg;
			// Any code not matched above falls through to the generic package dialog, which lists
			// the item's rewards.
			if(dlg != null) {
				dlg.SetData( m_data );
			}
		}
	}
}
