/*
 * Dialog for one dungeon stage: its name, comment and map sprite, the first player and enemy
 * characters, and a scrolling battle log. SetData fills the dialog from a DUNGEON_STAGE and the
 * matching room from DungeonManager, and rebuilds the log. AddLog then appends later lines,
 * ignores lines from other rooms and keeps at most 50 labels. Awake must run before either method,
 * since it caches the grid's panel and scroll view.
 */
using UnityEngine;
using System.Collections.Generic;

public class DungeonDetailInfoDlg : DlgBase
{
    public UILabel m_lbDungeonLevel;
    public UILabel m_lbDungeonName;
    public UILabel m_lbDungeonName2;

    public UILabel m_lbDungeonComment;

    public UISprite m_spMap;
    public ItemSlotScript m_soldierSlot;
    public ItemSlotScript m_enemySlot;

    public UIGrid m_battleLogGrid;

    private UIPanel     m_uiGridPanel;
    private UIScrollView m_uiScrollView;

    private DUNGEON_STAGE m_stageData;
    private DungeonBattleRoom_NoGrid m_dungeonRoom;

    /// <summary>
    /// Log labels in display order, oldest first; this dialog creates them and destroys them when
    /// trimming or rebuilding.
    /// </summary>
    private List< UILabel > m_listLog = new List<UILabel>();

    public DungeonDetailInfoDlg()
    {

    }

    void Awake()
    {
        InitDlgBase( eDLG_TYPE.DUNGEON_DETAIL_DLG, DLG_POSITION.MIDDLE );

        m_uiGridPanel = m_battleLogGrid.GetComponent<UIPanel>();
        m_uiScrollView = m_battleLogGrid.GetComponent<UIScrollView>();        
    }

    public void SetData(DUNGEON_STAGE stageData)
    {
        m_stageData = stageData;

        if ( m_stageData == null ) return;

        m_lbDungeonName.text = CSingleton<TextManager>.Instance.GetText( eTEXT.INTERFASE, stageData.DungeonTextKey );
        m_lbDungeonName2.text = CSingleton<TextManager>.Instance.GetText( eTEXT.INTERFASE, stageData.DungeonTextKey );

        m_lbDungeonComment.text = CSingleton<TextManager>.Instance.GetText( eTEXT.INTERFASE, stageData.Map_CommentTextKey );

        GameTool.SetSprite( m_spMap.gameObject , "Atlas/PlayAtlas", stageData.Map_BackGround );
                
        m_dungeonRoom = CSingleton<DungeonManager>.Instance.GetBattleRoom_NoGrid( stageData.Index );

        // Destroy only takes effect at the end of the frame. Detaching each old label first keeps
        // it out of the grid's Reposition and the scroll reset that follow.
        foreach ( UILabel oldLabel in m_listLog )
        {
            oldLabel.transform.parent = null;
            Destroy( oldLabel.gameObject );
        }
        m_listLog.Clear();

        // With no room for this stage the log stays empty and both character slots keep whatever
        // they showed before.
        if ( m_dungeonRoom == null ) return;

        SetSolder( m_dungeonRoom.GetFirstPlayerChar() );
        SetEnemy( m_dungeonRoom.GetFirstEnemyChar() );

        // Replays the room's stored log; m_dungeonRoom is already set, so the room check in AddLog
        // passes.
        foreach ( string log in m_dungeonRoom.m_listBattleLog )
        {
            AddLog( log , m_dungeonRoom );
        }

        m_uiScrollView.ResetPosition();
    }

    public void UpdateChar()
    {        
        m_soldierSlot.UpdateChar();
        m_enemySlot.UpdateChar();
    }

    /// <summary>
    /// A null soldier clears the slot instead of leaving the previous character.
    /// </summary>
    public void SetSolder( BattleChar soldier )
    {
        if ( soldier != null )
        {
            m_soldierSlot.SetChar( soldier.m_charBase );
        }
        else
        {
            m_soldierSlot.SetChar( null );
        }
    }

    public void SetEnemy(BattleChar enemy)
    {
        if ( enemy != null )
        {
            m_enemySlot.SetChar( enemy.m_charBase );
        }
        else
        {
            m_enemySlot.SetChar( null );
        }     
    }

    public void AddLog( string text , DungeonBattleRoom_NoGrid dungeonRoom )
    {
        //지금 보는 던전이 아니면 무시.
        if ( m_dungeonRoom == null || dungeonRoom == null ) return;
        if ( m_dungeonRoom.GetData() == null || dungeonRoom.GetData() == null ) return;
        // Rooms are matched by their stage data Index, not by reference.
        if ( m_dungeonRoom.GetData().Index != dungeonRoom.GetData().Index ) return;

        GameObject prefab = Resources.Load( "Object/Dlg/DungeonDetailSubList" ) as GameObject;

        if ( prefab == null ) return;

        GameObject create = Instantiate( prefab ) as GameObject;

        create.transform.parent = m_battleLogGrid.transform;
        create.transform.localScale = new Vector3( 1 , 1 , 1);

        UILabel label = create.GetComponent<UILabel>();
        // Matching the grid panel's depth keeps the new label drawn within that panel.
        label.depth = m_uiGridPanel.depth;
        label.text = text;

        m_listLog.Add( label );

        // Adding the 51st label destroys and removes the oldest one at index 0, so the count stays
        // at 50.
        if ( m_listLog.Count > 50 )
        {
            UILabel temp = m_listLog[ 0 ];
            Destroy( temp.gameObject );
            m_listLog.RemoveAt( 0 );
        }

        m_battleLogGrid.Reposition();

        gameObject.transform.localPosition = new Vector3( 0 , 0 , 0 );
        gameObject.transform.localRotation = Quaternion.identity;
    }
}
