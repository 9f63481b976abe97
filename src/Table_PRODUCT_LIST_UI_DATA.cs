/*
 * Reads the product/product_list_ui table, parses each row into a PRODUCT_LIST_UI_DATA and hands
 * it to ProductManager; parsing always reports success.
 */
using UnityEngine;

public class Table_PRODUCT_LIST_UI_DATA : CTableBase
{
	public Table_PRODUCT_LIST_UI_DATA() : base("product/product_list_ui", true)
	{
	}

	public override bool ParseDataFromNDT(CDataReader dr)
	{
		foreach (CDataReader.Row row in dr)
		{
			PRODUCT_LIST_UI_DATA data = new PRODUCT_LIST_UI_DATA();
			data.SetData(row);

			CSingleton<ProductManager>.Instance.AddProductListUIData(data);
		}

		return true;
	}
}
