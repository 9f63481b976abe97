/*
 * Displays a combo count label and turns on one matching combo text object.
 */
using UnityEngine;
using System.Collections.Generic;

public class _2048ComboTitleDlg_Fx : DlgBase
{
	public UILabel m_comboNum;
	public List<GameObject> m_comboText = new List<GameObject>();
	public void Awake()
	{
		InitDlgBase( eDLG_TYPE._2048COMBO_TITLE_DLG_FX, DLG_POSITION.MIDDLE );

		for ( int i = 0; i < m_comboText.Count; i++ )
		{
			m_comboText[i].SetActive( false );
		}
	}

	public void SetCombo( int count )
	{
		SetComboText( count );
		SetComboNum( count );
	}

	public void SetComboText( int count )
	{
		if ( count >= m_comboText.Count )
		{
			// Counts at or above the list size show the last text. With 5 texts, a count of 7
			// becomes 5 and activates index 4, while a count of 0 or less activates none.
			count = m_comboText.Count;
		}

		for ( int i = 0; i < m_comboText.Count; i++ )
		{
			if ( ( count ) - 1 == i )
			{
				m_comboText[i].SetActive( true );
				return;
			}
		}
	}

	public void SetComboNum( int count )
	{
		m_comboNum.text = "COMBO " + count.ToString();
	}
}
