using System;
using UnityEngine;

#if UNITY_EDITOR
using UnityEditor;
#endif
public class _2048WorldSubListBase : SubDlgBase
{
    [HideInInspector]
    public UIPanel m_ownerPanel;
    public _2048_MAP_INFO m_mapData;
    public _2048MISSION_INFO m_missionData;

    public virtual void SetData(_2048_MAP_INFO data, _2048MISSION_INFO challengeData)
    {

    }

    public virtual void DisableSelect()
    {

    }
    public virtual void OnClick()
    {
        
    }

    public virtual void Reflesh()
    {
        
    }
}

public class _2048WorldSubListDlg : _2048WorldSubListBase
{
    public GameObject m_UFOAni;
    public GameObject m_objStageImg;
    public UISprite m_spUpLine;
    public GameObject m_objStarAll;
    public UISprite m_Star1;
    public UISprite m_Star2;
    public UISprite m_Star3;
    public UILabel m_lbStageNum;

    //선택된 상태에서의 표시     
    public UISprite m_spSelecetedStar1;
    public UISprite m_spSelecetedStar2;
    public UISprite m_spSelecetedStar3;
    public UILabel m_lbSelecetedStageNum;

    public GameObject m_objSelectedStage;
    //보상
    public GameObject m_objReward;
    public UILabel m_lbReward;
    public UILabel m_lbButtonText;
    public UILabel m_lbRewardGold;
    public UILabel m_lbRewardExp;
    public UILabel m_lbCurExp;
    public UILabel m_lbCurGold;
    public UILabel m_lbCurLevel;

    public UILabel m_lbHeart;
    public UISprite m_spHeart;

    [HideInInspector]
    public int m_starCount;


    public override void SetData(_2048_MAP_INFO data, _2048MISSION_INFO missionData)
    {
        m_mapData = data;
        m_missionData = missionData;

        SetSelectedStageInfo();
        Reflesh();
    }

    public void SetState_Clicked(bool isClicked)
    {
        //비활성화일 경우
        if (isClicked == true && CSingleton<_2048QuestManager>.Instance.IsCanPlayMission(m_missionData) == false)
        {
            return;
        }       

        m_spHeart.gameObject.SetActive(!isClicked);
        m_objStageImg.gameObject.SetActive(!isClicked);
        m_UFOAni.gameObject.SetActive(isClicked);
        m_objSelectedStage.SetActive(isClicked);
        m_objReward.SetActive(isClicked);
    }

    //선택된 SubDlg의 정보 표시(하단 2048-1-6 의 정보)
    private void SetSelectedStageInfo()
    {
        m_objSelectedStage.SetActive(true);

        //선택된 상태에서의 보상에 해당하는 골드 보여줌.
        m_lbReward.text = StringTool.GetCommaNum(m_missionData.Clear_Reward_Gold);
        //선택된 상태에서의 스테이지 정보 
        m_lbSelecetedStageNum.text = m_mapData.Map_IDX + "-" + m_missionData.Index;

        //선택된 상태에서 최소 완료 별 갯수 이상을 클리어 했다면 클리어 했을 때의 별 갯수만큼 찍어줌
        int moveCount = CSingleton<_2048QuestManager>.Instance.GetClearMoveCount(m_missionData);
        if (moveCount <= 0)
        {
            m_spSelecetedStar1.gameObject.SetActive(false);
            m_spSelecetedStar2.gameObject.SetActive(false);
            m_spSelecetedStar3.gameObject.SetActive(false);
        }
        else if (moveCount > 0)
        {
            m_spSelecetedStar1.gameObject.SetActive(true);
            m_spSelecetedStar2.gameObject.SetActive(true);
            m_spSelecetedStar3.gameObject.SetActive(true);

            if (moveCount > m_missionData.StarMoveCount_3)
            {
                m_spSelecetedStar3.gameObject.SetActive(false);
            }

            if (moveCount > m_missionData.StarMoveCount_2)
            {
                m_spSelecetedStar2.gameObject.SetActive(false);
            }
        }
    }

    public override void Reflesh()
    {
        //하트 수
        m_lbHeart.text = m_missionData.HeartCost.ToString();

        //스테이지 숫자 보여줌  
        m_lbStageNum.text = m_missionData.Index.ToString();
       
        //마지막 다이얼로그에서는 밑에 선을 없앰
        if (CSingleton<_2048QuestManager>.Instance.GetMissionData(m_mapData.Map_Code, m_missionData.Index + 1) == null)
        {
            m_spUpLine.gameObject.SetActive(false);
        }
        
        //현재 해금상태인지 체크해서 별, 선("-") True & False 구분
        bool isCanPlay = CSingleton<_2048QuestManager>.Instance.IsCanPlayMission(m_missionData);
        m_objStarAll.gameObject.SetActive(isCanPlay);

        int moveCount = CSingleton<_2048QuestManager>.Instance.GetClearMoveCount(m_missionData);
        if (moveCount <= 0 || isCanPlay == false)
        {
            m_starCount = 0;

            m_Star1.gameObject.SetActive(false);
            m_Star2.gameObject.SetActive(false);
            m_Star3.gameObject.SetActive(false);
        }
        else if (moveCount > 0)
        {
            m_starCount = 3;
            m_Star1.gameObject.SetActive(true);
            m_Star2.gameObject.SetActive(true);
            m_Star3.gameObject.SetActive(true);

            if (moveCount > m_missionData.StarMoveCount_3)
            {
                m_starCount = 2;
                m_Star3.gameObject.SetActive(false);                
            }

            if (moveCount > m_missionData.StarMoveCount_2)
            {
                m_starCount = 1;
                m_Star2.gameObject.SetActive(false); 
            }

        }

        SetState_Clicked(false);
    }

    //다른 스테이지 선택시 선택 해제
    public override void DisableSelect()
    {
        SetState_Clicked(false);
    }

    //클릭시 액션
    public override void OnClick()
    {
        //해금된 상태만 클릭 가능
        if (CSingleton<_2048QuestManager>.Instance.IsCanPlayMission(m_missionData) == false)
        {
            return;
        }

        //스테이지 클릭 설명
        if (m_lbButtonText != null)
        {
            m_lbButtonText.text = CSingleton<TextManager>.Instance.GetText(m_lbButtonText.text);
        }

        //정보 수정
        if (m_lbRewardGold != null)
        {
            m_lbRewardGold.text = StringTool.GetCommaNum(m_missionData.Clear_Reward_Gold);
        }
        if (m_lbRewardExp != null)
        {
            m_lbRewardExp.text = StringTool.GetCommaNum(m_missionData.Clear_Reward_Exp);
        }
        if (m_lbCurExp != null)
        {
            m_lbCurExp.text = StringTool.GetCommaNum(CSingleton<_2048User>.Instance.GetExp());
        }
        if (m_lbCurGold != null)
        {
            m_lbCurGold.text = StringTool.GetCommaNum(CSingleton<_2048User>.Instance.m_money.Get());
        }
        if (m_lbCurLevel != null)
        {
            m_lbCurLevel.text = CSingleton<_2048User>.Instance.GetLevel().ToString();
        }

        _2048WorldMapDlg dlg = CSingleton<DlgManager>.Instance.GetDlg(eDLG_TYPE._2048WORLDMAP_DLG) as _2048WorldMapDlg;
        if (dlg == null)
        {
            return;
        }
        //스테이지 상태 설정
        SetState_Clicked(true);
        dlg.OnClicked(this);

        CSingleton<GameSoundManager>.Instance.PlaySound(eAUDIO_TYPE.SFX, "STAGE_SELECT");
    }

    public void OnClickStart()
    {
        CSingleton<_2048GridManager>.Instance.SetGameEnd(false);

        CSingleton<_2048GridManager>.Instance.SetGrid(4, m_mapData, m_missionData);
        CSingleton<DlgManager>.Instance.Close(eDLG_TYPE._2048WORLDMAP_DLG);
    }

}
