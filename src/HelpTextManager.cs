/*
 * On each m_showTime cycle, shows a random help text in the play dialog's help bar. Some cycles
 * deliberately show nothing. Set_HELP_TEXT_CYCLE_TIME changes both the public field and the timer
 * delay.
 */
using UnityEngine;
using System.Collections.Generic;

public class HelpTextManager : CSingleton<HelpTextManager>
{
    List<HELPTEXT_DATA> m_textData = new List<HELPTEXT_DATA>();


    public int HELP_TEXT_CYCLE_TIME = 60;
    FrameTimer m_showTime = new FrameTimer( 20.0f );


    HelpTextManager()
    {

    }

    public bool Initialize()
    {
        new Table_HELPTEXT_DATA();

        return true;
    }

    public void Set_HELP_TEXT_CYCLE_TIME( int time )
    {
        HELP_TEXT_CYCLE_TIME = time;
        m_showTime.SetDelayTime( time );
    }

    public void AddTextData( HELPTEXT_DATA data )
    {
        m_textData.Add( data );
    }

    public void Update()
    {
        if ( m_showTime.IsEnd_SetNext() )
        {
            // Random.Range with int arguments excludes the maximum, so index runs from 0 to Count
            // inclusive. Drawing Count skips this cycle; e.g. with 4 texts, one cycle in five
            // shows nothing, and with no texts nothing is ever shown.
            int index = Random.Range( 0 , m_textData.Count + 1 );

            if ( index >= m_textData.Count ) return;

            string text = CSingleton<TextManager>.Instance.GetText( eTEXT.INTERFASE, m_textData[ index ].TextKey );

            // Texts that resolve to empty are skipped, leaving the help bar unchanged.
            if ( text == string.Empty || text == string.Empty ) return;

            PlayBaseDlg dlg = CSingleton<DlgManager>.Instance.GetDlg( eDLG_TYPE.PLAY_BASE_DLG ) as PlayBaseDlg;

            if ( dlg != null )
            {
                dlg.m_HelpTextBar.ShowText( text );
            }
        }
    }
}
