/*
 * Shows a one-to-three star rating for the current mission by comparing the player's move count
 * with the mission's thresholds. SetCount hides everything, then shows exactly one star object.
 * Three stars appear when the moves are at most StarMoveCount_3, two when they are at most
 * StarMoveCount_2, and one otherwise. For two and three stars, the label shows the moves left
 * before losing that rating.
 */
using UnityEngine;

public class _2048StarPoint : MonoBehaviour 
{
	public	GameObject	m_StarObj1;
	public	GameObject	m_StarObj2;
	public	GameObject	m_StarObj3;
    public UILabel m_lbRemaindCount2;
    public UILabel m_lbRemaindCount3;


    public void SetCount()
	{
        _2048MISSION_INFO missionInfo = CSingleton<_2048QuestManager>.Instance.GetCurMission();
        // With no current mission, nothing is hidden, so the previous display stays.
        if ( missionInfo == null )
        {            
            return;
        }

        AllHide();

        if ( missionInfo.StarMoveCount_3 >= CSingleton<_2048User>.Instance.m_moveCount.Get() )
		{
			m_StarObj3.SetActive( true );
            if ( m_lbRemaindCount3 != null )
            {
                m_lbRemaindCount3.gameObject.SetActive( true );
                // For example, StarMoveCount_3 20 with 17 moves shows three stars and "3"; at 25
                // moves with StarMoveCount_2 30, two stars and "5".
                m_lbRemaindCount3.text = ( missionInfo.StarMoveCount_3 - CSingleton<_2048User>.Instance.m_moveCount.Get() ).ToString();
            }
		}
		else if ( missionInfo.StarMoveCount_2 >= CSingleton<_2048User>.Instance.m_moveCount.Get() )
		{
			m_StarObj2.SetActive( true );
            if ( m_lbRemaindCount2 != null )
            {
                m_lbRemaindCount2.gameObject.SetActive( true );
                m_lbRemaindCount2.text = ( missionInfo.StarMoveCount_2 - CSingleton<_2048User>.Instance.m_moveCount.Get() ).ToString();
            }

		}
		else
		{
			m_StarObj1.SetActive( true );			
		}

	}

	/// <summary>
	/// The count labels are optional and null-checked; the three star objects must be assigned.
	/// </summary>
	public void AllHide()
	{
		m_StarObj1.SetActive( false );
		m_StarObj2.SetActive( false );
		m_StarObj3.SetActive( false );

        if (m_lbRemaindCount2 != null)
        {
            m_lbRemaindCount2.gameObject.SetActive(false);
        }

        if (m_lbRemaindCount3 != null)
        {
            m_lbRemaindCount3.gameObject.SetActive(false);
        }
	}

}
