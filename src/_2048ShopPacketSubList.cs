/*
 * One reward row in the package detail list. SetInfo looks up the icon-table entry for the reward
 * type, sets the row's sprite and builds a localized line from the item name and count. A bonus
 * count, when given, is appended after a plus sign.
 */
using UnityEngine;

public class _2048ShopPacketSubList : SubDlgBase {

	public UISprite m_spIcon;
	public UILabel m_lbDescript;

	public void SetInfo(eSHOP_ICON type, long count, long bonusCount = 0) {

		if(count <= 0 )
			return;

		
		// 상점 아이콘 테이블
		_2048SHOP_ICON_DATA data = CSingleton<_2048ShopManager>.Instance.GetShopIconData( type );
		
		GameTool.SetSprite(m_spIcon.gameObject, "Atlas/DreamAtlas", data.IconImage);

		
		// The template is filled through its "itemname" and "count" parameters. The item name is
		// itself looked up from the icon entry's ItemName key.
		m_lbDescript.text = CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, 62,
		                                                             "itemname", CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, data.ItemName),
		                                                             "count", StringTool.GetCommaNum(count));
		if(bonusCount > 0) {
			m_lbDescript.text += " + " + StringTool.GetCommaNum(bonusCount);
		}
	}
}
