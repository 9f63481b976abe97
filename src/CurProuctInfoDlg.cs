/*
 * Shows what is being produced and how much HP it has left. When ProductManager reports an item in
 * progress, it shows that item's level, name and icon. Otherwise it shows a text entry built from
 * the current product's level. Both paths end in SetGauge.
 */
using UnityEngine;

public class CurProuctInfoDlg : DlgBase 
{
	public UISprite m_spItemIcon = null;
	public UILabel m_lbName = null;
	public GaugeBarScript m_hpBar = null;
	
	public void Awake()
	{
		// NONE keeps the dialog under its current parent.
		InitDlgBase(eDLG_TYPE.CUR_PRODUCTION_INFO_DLG, DLG_POSITION.NONE);
		m_isNotAutoClose = false;
	}

	public void Start()
	{
		// Runs after Awake, so the first fill happens once the dialog is registered.
		SetInfo();
	}
	
	public void SetInfo(bool isShowIcon = false)
	{
		if(CSingleton<ProductManager>.Instance.m_bIsMakeItem)
		{
			Item pItem = CSingleton<ProductManager>.Instance.GetProductItem();
			
			if(m_lbName != null)
			{
				// Produces, for example, "Lv3 " followed by the item's localized name.
				m_lbName.text = string.Format("Lv{0} {1}", pItem.m_level, CSingleton<TextManager>.Instance.GetText(eTEXT.ITEM_INFO, pItem.GetItemData().TextKey));
			}

			GameTool.SetSprite(m_spItemIcon.gameObject, "Atlas/PlayAtlas", pItem.GetItemData().ImgCode, true);
		}
		else
		{
			PRODUCT_ITEM productItem = CSingleton<ProductManager>.Instance.GetCurProductItemData();
			
			if(m_lbName != null && productItem != null)
			{
				// Interface text entry 15, with its "count" parameter set to the product's level.
				m_lbName.text = CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, 15, "count", productItem.Level);
			}
		}
		

		SetGauge();
	}
	
	public void SetGauge()
	{
		PRODUCT_ITEM productItem = CSingleton<ProductManager>.Instance.GetCurProductItemData();
		if(productItem == null)
			return;

		// Remaining HP is the product's HP minus the damage dealt so far, floored at zero. With HP
		// 100, damage 30 gives 70; damage 130 gives 0 rather than -30.
		long damage = productItem.HP - CSingleton<PlayerRepository>.Instance.GetProductDamage();
		if (damage < 0)
			damage = 0;
		m_hpBar.UpdateNum(damage, productItem.HP);
	}
}
