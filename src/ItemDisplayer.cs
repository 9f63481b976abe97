/*
 * Keeps a running item total, which negative quantities lower. It shows the total in a UI Text
 * only when one is assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemDisplayer : MonoBehaviour
{
	[Tooltip("Reference to the Text component displaying the item collected quantity")]
	public Text _itemDisplay;

	private int _itemQuantity;
	
	public void AddItem (int quantity)
	{
		_itemQuantity += quantity;

		if (null != _itemDisplay)
		{
			_itemDisplay.text = _itemQuantity.ToString();
		}
	}
}
