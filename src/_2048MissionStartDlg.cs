/*
 * Mission briefing dialog: Awake fills the mission sub-panel and the gold and experience reward
 * labels from the current mission, and registers the dialog type with the grid manager until
 * OnDestroy. SetData ignores null and can be called again with another mission.
 */
using UnityEngine;

public class _2048MissionStartDlg : DlgBase
{    
    public MissionSubDlg m_missionSubDlg;

    public  UILabel m_uiRewardGold;
    public  UILabel m_uiRewardExp;

    public void Awake()
    {
        InitDlgBase(eDLG_TYPE._2048_MISSION_START_DLG, DLG_POSITION.MIDDLE);
        CSingleton<_2048GridManager>.Instance.m_setOpenDlg.Add(GetDlgType());

        if (CSingleton<_2048QuestManager>.Instance.GetCurMission() != null)
            SetData(CSingleton<_2048QuestManager>.Instance.GetCurMission());
    }

    public void SetData(_2048MISSION_INFO data)
    {
        if (data == null)
            return;

        m_missionSubDlg.SetMission(data);

        m_uiRewardGold.text = StringTool.GetCommaNum(data.Clear_Reward_Gold);
        m_uiRewardExp.text  = StringTool.GetCommaNum(data.Clear_Reward_Exp);
    }

    public override void OnDestroy()
    {
        CSingleton<_2048GridManager>.Instance.m_setOpenDlg.Remove(GetDlgType());
        base.OnDestroy();
    }
}
