/*
 * Lists the level-up package tiers. Awake registers the dialog, looks up the "LEVELUP PACK" shop
 * entry for its description and price, and chooses between the OK and Buy buttons from the
 * LEVELUP_PACKAGE event state. SetList then builds one row per package tier under m_gridObj.
 * OnClickBuy starts the purchase through _2048Purchaser.
 */
using System.Collections.Generic;
using UnityEngine;
using CompleteProject;

public class _2048LevelUpPackageDlg : DlgBase
{
	public UILabel m_lbCost;
	public GameObject m_btOK;
	public GameObject m_btBuy;

	public GameObject m_gridObj;
	public UILabel m_lbDescription;

	private UIGrid m_grid;
	private UIScrollView m_scrollView;

	public bool m_isSubDlg = false;

	private List<_2048LevelUpPackageSubList> m_subList = new List<_2048LevelUpPackageSubList>();


	// Use this for initialization
	void Awake()
	{
		InitDlgBase(eDLG_TYPE._2048LEVELUP_PACKAGE_DLG, DLG_POSITION.MIDDLE);
		CSingleton<_2048GridManager>.Instance.m_setOpenDlg.Add(GetDlgType());

		m_grid = m_gridObj.GetComponent<UIGrid>();
		m_scrollView = m_gridObj.GetComponent<UIScrollView>();

		// Buy shows until the LEVELUP_PACKAGE event has ended, and then OK takes its place.
		m_btOK.gameObject.SetActive(CSingleton<_2048EventManager>.Instance.IsEndEvent(eEVENT_TYPE.LEVELUP_PACKAGE));
		m_btBuy.gameObject.SetActive(!CSingleton<_2048EventManager>.Instance.IsEndEvent(eEVENT_TYPE.LEVELUP_PACKAGE));

		_2048SHOP_DATA data = CSingleton<_2048ShopManager>.Instance.GetShopData("LEVELUP PACK");
		if (data != null)
		{
			m_lbDescription.text = CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, data.Shop_DESC);

			// A positive Need_GEM shows a gem price. Otherwise USDPrice is shown with "$".
			if (data.DetailData.Need_GEM > 0)
			{
				m_lbCost.text = StringTool.GetCommaNum(data.DetailData.Need_GEM) + "Gem";
			}
			else
			{
				m_lbCost.text = data.DetailData.USDPrice.ToString() + "$";
			}
		}

		SetList();
	}

	public override void OnDestroy()
	{
		CSingleton<_2048GridManager>.Instance.m_setOpenDlg.Remove(GetDlgType());
		base.OnDestroy();
	}

	public void ClearSubList()
	{
		for (int i = 0; i < m_subList.Count; i++)
		{
			// Unity's Destroy is deferred, so each row is detached first. Otherwise old rows would
			// still be children when the grid is repositioned in the same frame.
			m_subList[i].gameObject.transform.parent = null;
			Destroy(m_subList[i].gameObject);
		}

		m_subList.Clear();
	}

	public void SetList()
	{
		ClearSubList();

		GameObject loadedPrefab = Resources.Load("Object/Dlg/2048/LevelPackSubList") as GameObject;
		if (loadedPrefab == null)
		{
			// If the prefab fails to load, the list stays empty after the clear above.
			return;
		}

		List<_2048SHOP_LEVELUP_PACKAGE_DATA> list = CSingleton<_2048ShopManager>.Instance.GetShopLevelPackageList();

		foreach (_2048SHOP_LEVELUP_PACKAGE_DATA data in list)
		{
			GameObject insGameObject = Instantiate(loadedPrefab) as GameObject;

			insGameObject.transform.parent = m_gridObj.transform;
			// The scale is reset to 1 after reparenting.
			insGameObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

			_2048LevelUpPackageSubList spd = insGameObject.GetComponent<_2048LevelUpPackageSubList>();
			spd.SetData(data);

			m_subList.Add(spd);
		}

		// The grid is laid out and the scroll view reset only after all rows exist.
		m_grid.Reposition();
		m_scrollView.ResetPosition();
	}

	public void OnClickBuy()
	{
		_2048SHOP_DATA data = CSingleton<_2048ShopManager>.Instance.GetShopData("LEVELUP PACK");
		if(data == null)
		{
			return;
		}

		// When GET_LIMIT is positive, a BitIndex already recorded in m_shopBuySave blocks the
		// purchase.
		if(data.DetailData.GET_LIMIT > 0)
		{
			if(_2048EventManager.m_shopBuySave.IsSave(data.BitIndex))
			{
				return;
			}
		}

		// The static product id must be set before BuyConsumable reads it.
		_2048Purchaser.kProductIDConsumable = data.Product_ID;
		_2048Purchaser.Instance.BuyConsumable();


	}
}
