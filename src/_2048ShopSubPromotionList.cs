/*
 * One banner in the shop's promotion strip. SetData loads the item's pack image from the
 * Images/Texture resource path as the background and shows the item's localized name. A click
 * opens the level-up package dialog for "LEVELUP PACK", or otherwise the generic package dialog
 * filled with this item.
 */
using UnityEngine;

public class _2048ShopSubPromotionList : SubDlgBase {
	public UITexture m_texBG;
	public UILabel m_packName;

	_2048SHOP_DATA m_data = null;

	public void SetData( _2048SHOP_DATA data ) {

		// A null item leaves the banner unset, and m_data stays null for OnClick.
		if(data == null) {
			return;
		}

		m_data = data;
		m_texBG.mainTexture = ResourceLoad.LoadTexture2D("Images/Texture/" + m_data.PackImage);
			
		m_packName.text = CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, m_data.TextKey);

	}

	public void OnClick() {

		// 레벨업팩
		if(m_data.DetailData.ItemCode == "LEVELUP PACK") {
			// 레벨업 패키지
			CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE._2048LEVELUP_PACKAGE_DLG);
		}
		else {
			// 일반 상세설명
			_2048ShopPackageDlg dlg = CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE._2048_SHOP_PACKAGE_DLG) as _2048ShopPackageDlg;
			if(dlg != null) {
				dlg.SetData( m_data );
			}
		}
	}

}
