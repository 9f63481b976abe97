/*
 * Confirms buying a world map. SetData fills two labels with the map name and cost. OK checks
 * IsCanBuyMap, buys the map, refreshes the world map dialog and can move it on to the next map.
 * Cancel starts the game from the world map dialog instead.
 */
using UnityEngine;

public class MapBuyMessageDlg : DlgBase {
    public UILabel m_lbText1;
    public UILabel m_lbText2;
    
    private _2048_MAP_INFO m_mapData; // 선택한 스테이지 걔체
    private bool m_bIfBuyGotoNext;    // 팝업에서 구입하면 바로 다음단계로 넘어갈지. 기본은 넘기지 않음

    #region 초기화
    void Awake()
    {
        m_bBackKeyClose = true;
        InitDlgBase(eDLG_TYPE._2048MAP_BUY_MESSAGE_DLG, DLG_POSITION.MIDDLE);
    }

    /// <summary>
    /// The go-to-next flag is stored even when mapData is null. A null map leaves m_mapData unset,
    /// and OK then does nothing.
    /// </summary>
    public void SetData(_2048_MAP_INFO mapData, bool bIfBuyGotoNext)
    {
        m_bIfBuyGotoNext = bIfBuyGotoNext;
        if (mapData == null)
            return;

        m_mapData = mapData;
        m_lbText1.text = CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, 39, "worldname", CSingleton<_2048MapManager>.Instance.GetMapName(m_mapData.Map_Code));
        m_lbText2.text = CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, 86, "gold", StringTool.GetCommaNum(m_mapData.Cost_Map), "worldname", CSingleton<_2048MapManager>.Instance.GetMapName(m_mapData.Map_Code));
    }
    #endregion

    #region 버튼
    public void OnClickOK()
    {
        if (m_mapData == null)
            return;

        // Returns without closing, so the dialog stays open when the map cannot be bought.
        if (CSingleton<_2048MapManager>.Instance.IsCanBuyMap(m_mapData.Map_Code) == false)
            return;

        CSingleton<_2048MapManager>.Instance.SetBuyMap(m_mapData.Map_Code);

        _2048WorldMapDlg wmDlg = CSingleton<DlgManager>.Instance.GetDlg(eDLG_TYPE._2048WORLDMAP_DLG) as _2048WorldMapDlg;
        if (wmDlg != null)
            wmDlg.SetInfo();

        // Moving right happens only after SetInfo has shown the purchase on the world map.
        if (m_bIfBuyGotoNext && wmDlg != null)
            wmDlg.OnClickRightArrow();

        Close();
    }

    /// <summary>
    /// Closing without buying still starts the game, using whatever the world map dialog has
    /// selected.
    /// </summary>
    public void OnClickCancel()
    {
        _2048WorldMapDlg wmDlg = CSingleton<DlgManager>.Instance.GetDlg(eDLG_TYPE._2048WORLDMAP_DLG) as _2048WorldMapDlg;
        if (wmDlg != null)
            wmDlg.GameStart();

        Close();
    }
    #endregion

}
