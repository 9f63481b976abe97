/*
 * Shows the current mission's clear conditions as a row of building icons with gold and exp reward
 * labels, then colors each icon's background by whether the board currently meets that condition.
 * SetMission hides every icon, background and number badge, fills the reward labels, and activates
 * one slot per positive level entry through SetBuilding. It stores the mission in m_data so that
 * SetBuilding and the stage label can read its map code. SetMissionBackround is separate and reads
 * the quest manager's current mission plus the grid's tile statistics, turning each background
 * blue or gray. EnableShowBlockNum toggles the number badges of active icons.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class MissionSubDlg : MonoBehaviour
{
    /// <summary>
    /// Slot i in this list lines up with index i of the mission's level list and with index i of
    /// the background, badge and label lists.
    /// </summary>
    public List<UISprite> m_listBuilding = new List<UISprite>();
    public List<UISprite> m_listBuildingBG = new List<UISprite>();
    public List<UISprite> m_listBuildingNumBG = new List<UISprite>();
    public List<UILabel> m_listBuildingNumLabel = new List<UILabel>();
    public UILabel m_lbGold;
    public UILabel m_lbExp;
    public UILabel m_lbStageNum;
    _2048MISSION_INFO m_data;
    /// <summary>
    /// Scratch map from board number to how many matching slots may still turn blue; rebuilt at the
    /// start of every SetMissionBackround call.
    /// </summary>
    Dictionary<int, int> m_missionBackGround = new Dictionary<int, int>();
    /// <summary>
    /// Background colors are compared with != before assignment, so a slot that is already blue
    /// does not replay its effect.
    /// </summary>
    Color BlueColor = new Color(26 / 255f, 162 / 255f, 230 / 255f);
    Color GrayColor = new Color(0.2f, 0.2f, 0.2f);
    /// <summary>
    /// 미션 정보를 갱신한다.
    /// </summary>
    /// <param name="data"> 미션 정보가 없다면 기본 값으로 설정 한다.</param>
    public void SetMission(_2048MISSION_INFO data)
    {
        // Every slot starts hidden so that slots from an earlier mission with more conditions do
        // not stay on screen.
        for (int i = 0; i < m_listBuilding.Count; ++i)
        {
            m_listBuilding[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < m_listBuildingBG.Count; ++i)
        {
            m_listBuildingBG[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < m_listBuildingNumBG.Count; ++i)
        {
            m_listBuildingNumBG[i].gameObject.SetActive(false);
        }

        // On null only the reward labels are reset to "0"; m_data keeps the previous mission and
        // the stage label is left unchanged.
        if (data == null)
        {
            if (m_lbGold != null)
            {
                m_lbGold.text = "0";
            }

            if (m_lbExp != null)
            {
                m_lbExp.text = "0";
            }

            return;
        }

        m_data = data;

        if (m_lbGold != null)
        {
            m_lbGold.text = StringTool.GetCommaNum(data.Clear_Reward_Gold);
        }
        if (m_lbExp != null)
        {
            m_lbExp.text = StringTool.GetCommaNum(data.Clear_Reward_Exp);
        }

        // Slot position follows list position, so a level list of {0, 3} leaves slot 0 hidden and
        // shows slot 1 for level 3.
        for (int i = 0; i < data.m_listClearConditionLevel.Count; ++i)
        {
            if (data.m_listClearConditionLevel[i] <= 0)
                continue;

            SetBuilding(i, data.m_listClearConditionLevel[i]);
        }

        if (m_lbStageNum != null)
        {
            _2048_MAP_INFO info = CSingleton<_2048MapManager>.Instance.GetMapInfoData(m_data.Map_Code);
            if (info != null)
            {
                m_lbStageNum.text = info.Map_IDX + " - " + m_data.Index;
            }
        }
    }
    void SetBuilding(int index, int level)
    {
        // The sprite name is the map's block image key, an underscore and the building's tile
        // value, so key K with tile value 8 gives "K_8".
        string key = CSingleton<_2048MapManager>.Instance.GetMapBlockImgKey(m_data.Map_Code);
        _2048_BUILDING_INFO info = CSingleton<_2048MapManager>.Instance.GetBuildingData_ByLevel(level);
        // With no building data for this level the slot stays hidden; m_listBuilding is indexed
        // without a count check, so it needs an entry for every slot used.
        if (info != null)
        {
            m_listBuilding[index].gameObject.SetActive(true);
            GameTool.SetSprite(m_listBuilding[index].gameObject, "Atlas/TileAtlas", key + "_" + info.TileValue);

            if (m_listBuildingNumLabel.Count > index)
            {
                m_listBuildingNumLabel[index].text = info.Level.ToString();
            }

            if (index < m_listBuildingBG.Count)
            {
                m_listBuildingBG[index].gameObject.SetActive(true);
            }
        }
    }

    public void SetMissionBackround()
    {
        // Cleared first because Add throws on a key left over from a previous call.
        m_missionBackGround.Clear();

        _2048MISSION_INFO info = CSingleton<_2048QuestManager>.Instance.GetCurMission();
        for (int i = 0; i < info.m_listClearCondition.Count; i++)
        {
            int _2048Num = info.m_listClearCondition[i]._2048Num;

            // Numbers that are not on the board get no entry, so every slot asking for them ends
            // up gray.
            if (!CSingleton<_2048GridManager>.Instance.m_2048NumStatistics.ContainsKey(_2048Num))
                continue;

            // Capped at the required count: 5 tiles of 64 on the board against a requirement of 2
            // gives 2. Each number may appear only once in m_listClearCondition, since Add throws
            // on a repeated key.
            int count = Mathf.Min(CSingleton<_2048GridManager>.Instance.m_2048NumStatistics[_2048Num], info.m_listClearCondition[i].Count);
            m_missionBackGround.Add(_2048Num, count);
        }

        // Slots are walked in order and each one asking for a number uses up one unit of its
        // budget. With a budget of 2 for 64 and three slots asking for 64, the first two turn blue
        // and the third turns gray.
        for (int i = 0; i < info.m_listClearCondition_2048Num.Count; i++)
        {
            // 배경 UI 리스트를 넘어서면 넘어간다.
            if (m_listBuildingBG.Count <= i)
                break;

            int _2048Num = info.m_listClearCondition_2048Num[i];

            // 0 이상이면 value를 감소시키면서 미션 배경을 '파란색'으로
            // 0 이하이면 미션 배경을 '회색'으로
            if (m_missionBackGround.ContainsKey(_2048Num) && m_missionBackGround[_2048Num] > 0)
            {
                --m_missionBackGround[_2048Num];

                // Only a change to blue fires the Spine effect and the sound, so repeated calls
                // while the condition stays met stay quiet.
                if (m_listBuildingBG[i].color != BlueColor)
                {
                    m_listBuildingBG[i].color = BlueColor;
                    // 보드 클리어 효과를 Spine으로 보여준다.
					ObjectManager.SetSpineEffect("mission_check/missioncheck_SkeletonData",this.m_listBuildingBG[i].transform, Vector3.zero, "animation");
                    // '조건 달성' 사운드를 재생 시킨다.
                    CSingleton<GameSoundManager>.Instance.PlaySound(eAUDIO_TYPE.SFX, "GET_MISSION");
                }
            }
            else
            {
                if (m_listBuildingBG[i].color != GrayColor)
                {
                    m_listBuildingBG[i].color = GrayColor;
                }
            }
        }
    }

    /// <summary>
    /// The loop runs over the badge list but also indexes m_listBuilding with the same i, so that
    /// list needs at least as many entries. Badges of hidden icons keep the hidden state that
    /// SetMission gave them.
    /// </summary>
    public void EnableShowBlockNum(bool bIsShow)
    {
        for (int i = 0; i < m_listBuildingNumBG.Count; ++i)
        {
            if (m_listBuilding[i].gameObject.activeInHierarchy)
            {
                m_listBuildingNumBG[i].gameObject.SetActive(bIsShow);
            }
        }
    }
}
