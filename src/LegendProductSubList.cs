/*
 * A single row in the legend recipe list that shows the recipe's text key and, when clicked,
 * passes its recipe back to the callback given in SetData.
 */
using UnityEngine;

public class LegendProductSubList : MonoBehaviour 
{
    public delegate void OnClickEventDelegate(ITEM_MAKINGLIST makingData);

    public UILabel m_lbName;

    public UISprite m_spNone;
    public UISprite m_spSelect;

    ITEM_MAKINGLIST m_makingData;

    OnClickEventDelegate m_clickEventDelgate = null;

    public void Awake()
    {
        // The selection highlight starts hidden. Nothing in this class shows it again.
        m_spSelect.gameObject.SetActive(false);
    }

	public void SetData(ITEM_MAKINGLIST makingData, OnClickEventDelegate clickEvent)
    {
        m_makingData = makingData;
        m_clickEventDelgate = clickEvent;

        // The recipe's TextKey is shown as it is, without a text table lookup.
        m_lbName.text = m_makingData.TextKey;
    }

    public void OnClick()
    {
        if (m_clickEventDelgate == null)
            return;

        m_clickEventDelgate(m_makingData);
    }
}
