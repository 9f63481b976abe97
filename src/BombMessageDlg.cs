/*
 * Back-key-closable dialog. Its text depends on whether the player owns a bomb item: with none, it
 * shows the stage's demolish cost in gold. OK opens the game-over dialog. Cancel uses the BOMB
 * skill once.
 */
using UnityEngine;

public class BombMessageDlg : DlgBase {
    public UILabel m_text;

    #region 초기화
    void Awake()
    {
        m_bBackKeyClose = true;
        InitDlgBase(eDLG_TYPE._2048BOMB_DLG, DLG_POSITION.MIDDLE);

        if (CSingleton<_2048User>.Instance.GetItemCount(eSAVE_ITEM.BOMB_ITEM) <= 0)
        {
            m_text.text = CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, 35, "gold", CSingleton<_2048MapManager>.Instance.m_curStageMapInfo.Cost_Demolish);
        }
        else
        {
            m_text.text = CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, 99);
        }
    }
    #endregion

    #region 버튼 활성화
    public void OnClickOK()
    {
        CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE._2048GAMEOVER_DLG);
        Close();
    
    }

    public void OnClickCancel()
    {
        CSingleton<SkillManager2>.Instance.Use(e2048SKILL_TYPE.BOMB, 1); //폭파 스킬 CALL(탄환)
        Close();
    }
    #endregion
}
