using System;
using System.Collections.Generic;
using UnityEngine;

#if UNITY_EDITOR
using UnityEditor;
#endif
public class _2048WorldMapSubDlg : MonoBehaviour
{
    public UILabel m_lbWorldName;
    public UILabel m_lbWorldValue;
    public UISprite m_spWorldImg;
    public UILabel m_lbStarSum;
    public GameObject m_objWorldLock;
    public GameObject m_objMustClearLastMap;
    public GameObject m_objStarCount;
    public GameObject m_objBuyMap;
    public UILabel m_lbMapCost;
    public UILabel m_lbMapCost2;
    public GameObject m_objStarReward;
    public GameObject m_objStarRewardNoti;

    public GameObject m_gridObj;
    UITable m_grid;
    UIScrollView m_scrollView;
    UIPanel m_gridPanel;

    [HideInInspector]
    public _2048WorldSubListBase m_selectedSubDlg;

    public GameObject m_objLeftArrow;
    public GameObject m_objRightArrow;

    public UILabel m_objUseHeart_FX;
    public UILabel m_lbHeart;
    public GameObject m_objHeart;

    [HideInInspector]
    public float m_moveDuration = 1f;
    [HideInInspector]
    public float m_destroyPositoinX = 700;
    private bool m_isDestroy;
    private _2048WORLD_MAP_SLIDE m_direction;
    private _2048_MAP_INFO m_mapInfo;

    private ParticleControler m_lockOffParticle;

    private bool m_reservedWaitClose;
    private FrameTimer m_timerWaitClose = new FrameTimer();
    void Awake()
    {
        m_grid = m_gridObj.GetComponent<UITable>();
        m_scrollView = m_gridObj.GetComponent<UIScrollView>();
        m_gridPanel = m_gridObj.GetComponent<UIPanel>();

        UILabel[] labels = this.gameObject.GetComponentsInChildren<UILabel>(true);
        for (int i = 0; i < labels.Length; i++)
        {
            if (labels[i].bitmapFont != null)
                continue;

            labels[i].trueTypeFont = CSingleton<DlgManager>.Instance.m_font;
            labels[i].text = CSingleton<TextManager>.Instance.GetText(labels[i].text);

        }

        m_objUseHeart_FX.gameObject.SetActive(false);
    }


    List<_2048WorldSubListBase> m_subList = new List<_2048WorldSubListBase>();

    MultiKeyDictionary<string, int, _2048WorldSubListBase> m_missionDlgList = new MultiKeyDictionary<string, int, _2048WorldSubListBase>();
    public void SetInfo(_2048_MAP_INFO mapInfo)
    {
        if (mapInfo == null)
            return;

        m_mapInfo = mapInfo;

        GameTool.SetSprite(m_spWorldImg.gameObject, "Atlas/DreamAtlas", CSingleton<_2048MapManager>.Instance.GetWorldIcon(mapInfo.Map_Code));
        m_lbWorldName.text = CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, CSingleton<_2048MapManager>.Instance.GetMapTextKey(mapInfo.Map_Code));
        m_lbWorldValue.text = mapInfo.Map_IDX.ToString();

        // 맵 구매 여부에 따라서 아이콘 설정
        SetIcon();

        // 리스트 다이얼로그 설정
        SetList(mapInfo);

        // 화살표 세팅
        SetArrow();

        SetStarRewardBnt();
    }

    public void SetIcon()
    {
        if (CSingleton<_2048MapManager>.Instance.IsBuyMap(m_mapInfo.Map_Code) == false)
        {
            bool isCanBuy = IsCanBuyMap();
            m_objMustClearLastMap.SetActive(!isCanBuy);
            m_objBuyMap.SetActive(isCanBuy);

            m_lbMapCost.text = StringTool.GetCommaNum(m_mapInfo.Cost_Map);
            m_lbMapCost2.text = StringTool.GetCommaNum(m_mapInfo.Cost_Map);
        }

        m_objWorldLock.gameObject.SetActive(!CSingleton<_2048MapManager>.Instance.IsBuyMap(m_mapInfo.Map_Code));
        m_objStarCount.gameObject.SetActive(CSingleton<_2048MapManager>.Instance.IsBuyMap(m_mapInfo.Map_Code));

        m_lbHeart.gameObject.SetActive(CSingleton<_2048MapManager>.Instance.IsBuyMap(m_mapInfo.Map_Code));
        m_objHeart.gameObject.SetActive(CSingleton<_2048MapManager>.Instance.IsBuyMap(m_mapInfo.Map_Code));
    }

    public void SetStarRewardBnt()
    {
        m_objStarReward.SetActive(false);

        int clearStar = GetClearStar();

        m_lbStarSum.text = clearStar.ToString() + " / " + m_mapInfo.Clear_Star_Condition;

        m_objStarReward.SetActive(true);
        m_objStarRewardNoti.SetActive(false);

        if (CSingleton<_2048User>.Instance.m_starReward.IsSave(m_mapInfo.Map_IDX) == false)
        {
            m_objStarReward.SetActive(m_mapInfo.Clear_Star_Condition <= clearStar);
            m_objStarRewardNoti.SetActive(m_mapInfo.Clear_Star_Condition <= clearStar);
        }
    }
    /// <summary>
    /// 좌우 화살표 세팅
    /// </summary>
    void SetArrow()
    {
        m_objLeftArrow.gameObject.SetActive(m_mapInfo.Map_IDX > 1);

        _2048_MAP_INFO prevMap = CSingleton<_2048MapManager>.Instance.GetMapInfoData(m_mapInfo.Map_IDX + 1);
        m_objRightArrow.gameObject.SetActive(prevMap != null);
    }

    int GetClearStar()
    {
        int starSum = 0;
        for (int i = 0; i < m_subList.Count; i++)
        {
            _2048WorldSubListDlg subDlg = m_subList[i] as _2048WorldSubListDlg;
            if (subDlg == null)
                continue;

            starSum += subDlg.m_starCount;
        }

        return starSum;
    }

    private void SetList(_2048_MAP_INFO mapInfo)
    {
        GameObject subListObj_StarPrefab = Resources.Load("Object/Dlg/2048/WorldSubListDlg") as GameObject;
        if (subListObj_StarPrefab == null)
        {
            return;
        }

        m_missionDlgList.Clear();
        //기존에 생성했던 서브 다이얼로그들 제거
        ClearSubList();

        _2048WorldSubListBase selectedSub = null;
        int count = 1;
        _2048MISSION_INFO canPlayHighestSubInfo = CSingleton<_2048QuestManager>.Instance.GetCanPlayHighstMission(mapInfo.Map_Code);

        Dictionary<int, _2048MISSION_INFO> m_missionList = CSingleton<_2048QuestManager>.Instance.GetMissionList(mapInfo.Map_Code);
        foreach (var subInfo in m_missionList.Values)
        {
            _2048WorldSubListBase dlg = AddList(subListObj_StarPrefab, count, mapInfo, subInfo);
            m_subList.Add(dlg);
            m_missionDlgList.Add(mapInfo.Map_Code, subInfo.Index, dlg);
            dlg.m_ownerPanel = m_gridPanel;

            if (canPlayHighestSubInfo != null && canPlayHighestSubInfo.Index == dlg.m_missionData.Index)
                selectedSub = dlg;

            count++;
        }
        m_grid.Reposition();
        m_scrollView.ResetPosition();

        if (selectedSub != null)
        {
            SetMoveScrolView(selectedSub.transform.localPosition);
            m_selectedSubDlg = selectedSub;
        }                

        // 맵코드명으로 배경 이미지 있으면 활성화.
        Transform[] trans = this.transform.GetComponentsInChildren<Transform>(true);
        for (int i = 0; i < trans.Length; i++)
        {
            if (trans[i].name == mapInfo.Map_Code)
            {
                trans[i].gameObject.SetActive(true);
                break;
            }
        }
    }

    bool m_isFirstUpdate = true;
    public void LateUpdate()
    {
        if (m_isFirstUpdate == false)
            return;

        if (m_selectedSubDlg != null)
        {
            m_selectedSubDlg.OnClick();
        }

        m_isFirstUpdate = false;
    }

    void SetMoveScrolView(Vector3 localPosition)
    {
        // 선택된 스코어 오브젝트의 중앙으로 이동하도록 계산
        float moveValue = -localPosition.y;
        if (moveValue > -CSingleton<ObjectManager>.Instance.ScreenHeight / 2f + 330)
        {
            moveValue = -CSingleton<ObjectManager>.Instance.ScreenHeight / 2f + 330;
        }

        Vector3 movePos = new Vector3(localPosition.x, moveValue, localPosition.z);
        SpringPanel.Begin(m_scrollView.gameObject, movePos, 1000);
    }

    public _2048WorldSubListBase AddList(GameObject subListObj_StarPrefab, int count, _2048_MAP_INFO data, _2048MISSION_INFO mission)
    {
        // 스테이지 프리팹을 보고 생성(instantiate)한 후, m_gridObj를 그리드 프레임으로 활용
        GameObject newSlot = (GameObject)GameObject.Instantiate(subListObj_StarPrefab);

        newSlot.name = count.ToString() + "_Star";
        newSlot.transform.parent = m_gridObj.transform;

        newSlot.transform.localScale = new Vector3(1f, 1f, 1f);

        _2048WorldSubListBase selectedDlg = newSlot.GetComponent<_2048WorldSubListDlg>();
        selectedDlg.SetData(data, mission);

        return selectedDlg;
    }

    public void ClearSubList()
    {
        for (int i = 0; i < m_subList.Count; i++)
        {
            m_subList[i].gameObject.transform.parent = null;
            GameObject.Destroy(m_subList[i].gameObject);
        }

        m_subList.Clear();
    }

    public void Reflesh_BuyMap(string mapCode)
    {
        // 구매했으면? -> 효과 생성
        if (m_objWorldLock.activeInHierarchy)
        {
            GameObject obj = ObjectManager.CreateGameObject("particle/MagicNovaYellow", m_objWorldLock.transform.parent);
            if (obj != null)
            {
                obj.transform.localPosition = m_objWorldLock.transform.localPosition;
                m_lockOffParticle = obj.GetComponent<ParticleControler>();

                if (m_lockOffParticle != null)
                {
                    m_lockOffParticle.m_onEndEffect = OnEndLockOffEffect;
                }
            }

			CSingleton<GameSoundManager>.Instance.PlaySound(eAUDIO_TYPE.SFX, "NOBA_SOUND");
        }

        SetInfo(m_mapInfo);
    }

    public void OnEndLockOffEffect(object obj)
    {
        MessageBoxDlg dlg = CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE.MESSAGEBOX_DLG) as MessageBoxDlg;
        if (dlg != null)
        {
            dlg.SetMode(eMESSAGE_BOX_TYPE.ONE_BUTTON);
            dlg.SetNotify(CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, 106, "worldmap", CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, CSingleton<_2048MapManager>.Instance.GetMapTextKey(m_mapInfo.Map_Code))));
        }        
    }

    public void Update()
    {
        if (m_reservedWaitClose == true && m_timerWaitClose.IsEnd() == true)
        {
            CSingleton<DlgManager>.Instance.Close(eDLG_TYPE._2048WORLDMAP_DLG);
        }

        if (m_isDestroy == false)
            return;

        this.transform.localPosition = new Vector3(this.transform.localPosition.x + Time.deltaTime / m_moveDuration * m_destroyPositoinX, this.transform.localPosition.y, this.transform.localPosition.z);
        
        if (m_direction == _2048WORLD_MAP_SLIDE.LEFT)
        {
            if (this.transform.localPosition.x <= m_destroyPositoinX)
            {
                GameObject.Destroy(this.gameObject);
            }
        }
        else if (m_direction == _2048WORLD_MAP_SLIDE.RIGHT)
        {
            if (this.transform.localPosition.x >= m_destroyPositoinX)
            {
                GameObject.Destroy(this.gameObject);
            }
        }
    }

    public void SlideDestroy(_2048WORLD_MAP_SLIDE direction)
    {
        m_direction = direction;
        m_isDestroy = true;

        // 방향이 제자리 인 경우 바로 삭제
        if (m_direction == _2048WORLD_MAP_SLIDE.NONE)
        {
            GameObject.Destroy(this.gameObject);
        }
        else if (m_direction == _2048WORLD_MAP_SLIDE.LEFT)
        {
            m_destroyPositoinX *= -1;
        }
    }

    public void OnClicked(_2048WorldSubListBase dlg)
    {
        // 이미 클릭된 상태가 아닌 경우에 비활성 시키기
        if (m_selectedSubDlg != null && m_selectedSubDlg != dlg)
        {
            m_selectedSubDlg.DisableSelect();
        }

        if (dlg.m_missionData == null)
        {
            _2048WorldSubListDlg_Icon iconDlg = dlg as _2048WorldSubListDlg_Icon;
            if (iconDlg != null)
            {
                if (iconDlg.IsCanBuyMap() == false)
                {
                    _2048MISSION_INFO canPlayHighSub = CSingleton<_2048QuestManager>.Instance.GetCanPlayHighstMission(dlg.m_mapData.Map_Code);
                    if (canPlayHighSub != null && m_missionDlgList.ContainsKey(canPlayHighSub.Map_Code, canPlayHighSub.Index))
                    {
                        iconDlg.DisableSelect();

                        _2048WorldSubListBase subDlg = m_missionDlgList[canPlayHighSub.Map_Code, canPlayHighSub.Index];
                        subDlg.OnClick();

                        return;
                    }
                }
            }
        }

        m_selectedSubDlg = dlg;

        if (dlg.m_missionData != null)
            m_lbHeart.text = "*" + dlg.m_missionData.HeartCost;
    }

    public void OnClickStart()
    {
        if (m_selectedSubDlg == null || m_selectedSubDlg.m_missionData == null)
        {
            return;
        }
        
        if (IsCanBuyNextMap() == true)
        {
            _2048_MAP_INFO nextMapInfo = CSingleton<_2048MapManager>.Instance.GetMapInfoData(m_selectedSubDlg.m_mapData.Map_IDX + 1);
            if (nextMapInfo != null)
            {
                MapBuyMessageDlg buyDlg = CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE._2048MAP_BUY_MESSAGE_DLG) as MapBuyMessageDlg;
                if (buyDlg != null)
                {
                    buyDlg.SetData(nextMapInfo, true);

                    return;
                }
            }            
        }

        GameStart();
    }

    public bool IsCanBuyMap()
    {
        return CSingleton<_2048MapManager>.Instance.IsCanBuyMap(m_mapInfo.Map_Code);
    }

    public bool IsCanBuyNextMap()
    {
        _2048_MAP_INFO nextMap = CSingleton<_2048MapManager>.Instance.GetMapInfoData(m_mapInfo.Map_IDX + 1);

        if (nextMap == null)
            return false;

        return CSingleton<_2048MapManager>.Instance.IsCanBuyMap(nextMap.Map_Code);
    }

    public void GameStart()
    {
        if (m_reservedWaitClose == true)
        {
            return;
        }

        if (m_selectedSubDlg == null || m_selectedSubDlg.m_missionData == null)
        {
            return;
        }

        if (CSingleton<_2048User>.Instance.m_heart.Get() >= m_selectedSubDlg.m_missionData.HeartCost)
        {
            CSingleton<_2048User>.Instance.m_heart.SetMinus(m_selectedSubDlg.m_missionData.HeartCost);
        }
        else
        {
            if (CSingleton<_2048EventManager>.Instance.IsEndEvent(eEVENT_TYPE.ADS_REMOVE) == false)
            {
                MessageBoxDlg dlg = CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE.MESSAGEBOX_DLG) as MessageBoxDlg;
                if (dlg != null)
                {
                    dlg.SetNotify(CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, 107, "count", CSingleton<_2048HeartManager>.Instance.VIDEO_REWARD_HEART));
                    dlg.SetMode(eMESSAGE_BOX_TYPE.YES_NO, OnClickEvent_Ads, null);
                }

                return;
            }            
            
            OnClickEvent_Ads(null);
            CSingleton<_2048User>.Instance.m_heart.SetMinus(m_selectedSubDlg.m_missionData.HeartCost);
        }

        CSingleton<_2048GridManager>.Instance.SetGameEnd(false);
        CSingleton<_2048GridManager>.Instance.SetGrid(4, m_selectedSubDlg.m_mapData, m_selectedSubDlg.m_missionData);
        CSingleton<GameSoundManager>.Instance.PlaySound(eAUDIO_TYPE.SFX, "STAGE_GO");

        m_objUseHeart_FX.gameObject.SetActive(true);
        m_objUseHeart_FX.text = "-" + m_selectedSubDlg.m_missionData.HeartCost;

        m_reservedWaitClose = true;
        m_timerWaitClose.SetDelayTime(1, 0);

        m_lbHeart.text = "*" + m_selectedSubDlg.m_missionData.HeartCost;
    }

    public void OnClickEvent_Ads(object obj)
    {
        CSingleton<AdsManager>.Instance.m_onEvent_EndShow = OnEndCommercial;
        CSingleton<AdsManager>.Instance.Show();
    }

    public void OnEndCommercial(eADS_RESULT result)
    {
        if (result != eADS_RESULT.FINISHED)
            return;

        CSingleton<_2048User>.Instance.m_heart.Add(CSingleton<_2048HeartManager>.Instance.VIDEO_REWARD_HEART);
    }

    public void OnClickShop()
    {
        CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE._2048SHOP_DLG);
    }

    public void OnClickRightArrow()
    {
        if (m_isDestroy == true)
            return;

        _2048WorldMapDlg worldMapDlg = CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE._2048WORLDMAP_DLG) as _2048WorldMapDlg;
        if (worldMapDlg == null)
            return;

        worldMapDlg.OnClickRightArrow();
    }

    public void OnClickLeftArrow()
    {
        if (m_isDestroy == true)
            return;

        _2048WorldMapDlg worldMapDlg = CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE._2048WORLDMAP_DLG) as _2048WorldMapDlg;
        if (worldMapDlg == null)
            return;

        worldMapDlg.OnClickLeftArrow();
    }

    public void OnClickStarReward()
    {
        _2048StarResultDlg dlg = CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE._2028STAR_RESULT_DLG) as _2048StarResultDlg;
        if (dlg != null)
        {
            dlg.SetMapInfo(m_mapInfo);
            dlg.SetStarCount(GetClearStar(), m_mapInfo.Clear_Star_Condition);
        }
        
        m_objStarReward.SetActive(false);
    }

    public void OnClickBuy()
    {
        MapBuyMessageDlg dlg = CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE._2048MAP_BUY_MESSAGE_DLG) as MapBuyMessageDlg;
        if (dlg != null)
        {
            dlg.SetData(m_mapInfo, false);     
            return;
        }
    }
}
