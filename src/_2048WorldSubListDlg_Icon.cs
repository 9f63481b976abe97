using UnityEngine;

#if UNITY_EDITOR
using UnityEditor;
#endif
public class _2048WorldSubListDlg_Icon : _2048WorldSubListBase
{
    public UISprite m_spWorldImg;

    public UISprite m_spGoldBG;
    public UISprite m_spLevelBG;
    public UISprite m_spLock;
    public UILabel m_lbGold;
    public UILabel m_lbLevel;

    public UILabel m_lbWorldName;

    public GameObject m_objCanBuyPopUp;
    public UILabel m_lbCanBuyText;

    public GameObject m_objCanNotBuyPopUp;
    public UILabel m_lbCanNotBuyText;
    public UILabel m_lbCanNotBuyGold;
    public UILabel m_lbCanNotBuyLevel;

    public override void SetData(_2048_MAP_INFO data, _2048MISSION_INFO missionData)
    {
        m_mapData = data;
        m_missionData = missionData;

        Reflesh();
    }

    public override void Reflesh()
    {
        m_lbWorldName.text = CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, CSingleton<_2048MapManager>.Instance.GetMapTextKey(m_mapData.Map_Code));
        GameTool.SetSprite(m_spWorldImg.gameObject, "Atlas/DreamAtlas", CSingleton<_2048MapManager>.Instance.GetWorldIcon(m_mapData.Map_Code));
        m_objCanBuyPopUp.gameObject.SetActive(false);

        bool isCanPlay = CSingleton<_2048QuestManager>.Instance.GetCanPlayHighstMission(m_mapData.Map_Code) != null;
        if (isCanPlay == true)
        {
            m_spGoldBG.gameObject.SetActive(false);
            m_spLevelBG.gameObject.SetActive(false);
            m_spLock.gameObject.SetActive(false);

            m_objCanBuyPopUp.gameObject.SetActive(false);
            m_objCanNotBuyPopUp.gameObject.SetActive(false);
        }
        else
        {
            m_spGoldBG.gameObject.SetActive(true);
            m_spLevelBG.gameObject.SetActive(true);
            
            m_lbLevel.text = string.Format("LV.{0}", m_mapData.Map_Level);
            m_lbGold.text = StringTool.GetCommaNum(m_mapData.Cost_Map);

            if (IsCanBuyMapCondition() == true)
            {
                m_objCanNotBuyPopUp.gameObject.SetActive(false);
                m_objCanBuyPopUp.gameObject.SetActive(true);

                m_lbCanBuyText.text = CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, 40, "worldname",
                    CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, CSingleton<_2048MapManager>.Instance.GetMapTextKey(m_mapData.Map_Code)),
                    "gold", StringTool.GetCommaNum(m_mapData.Cost_Map));
            }
            else
            {
                m_objCanBuyPopUp.gameObject.SetActive(false);
                m_objCanNotBuyPopUp.gameObject.SetActive(true);

                m_lbCanNotBuyLevel.text = string.Format("LV.{0}", m_mapData.Map_Level);
                m_lbCanNotBuyGold.text = StringTool.GetCommaNum(m_mapData.Cost_Map);

                m_lbCanNotBuyText.text = CSingleton<TextManager>.Instance.GetText(m_lbCanNotBuyText.text);
            } 
        }
    }

    public override void OnClick()
    {
        // 맵구매 여부.
        if (CSingleton<_2048MapManager>.Instance.IsBuyMap(m_mapData.Map_Code) == false)
        {
            // 구매 조건 체크
            if (IsCanBuyMapCondition() == false)
            {
                return;
            }
        }

        _2048WorldMapDlg dlg = CSingleton<DlgManager>.Instance.GetDlg(eDLG_TYPE._2048WORLDMAP_DLG) as _2048WorldMapDlg;
        if (dlg == null)
        {
            return;
        }

        dlg.OnClicked(this);        
    }

    public override void DisableSelect()
    {

    }

    public bool IsCanBuyMap()
    {
        return CSingleton<_2048MapManager>.Instance.IsCanBuyMap(m_mapData.Map_Code);
    }

    public bool IsCanBuyMapCondition()
    {
        return CSingleton<_2048MapManager>.Instance.IsCanBuyMapCondition(m_mapData.Map_Code);
    }


    public void OnClickBuy()
    {
        CSingleton<_2048MapManager>.Instance.SetBuyMap(m_mapData.Map_Code);
    }

}
