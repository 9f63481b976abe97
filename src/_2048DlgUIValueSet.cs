/*
 * Feeds the current user's currency, move count, population, heart and spaceship values into
 * whichever serialized widgets are assigned, and also handles the buttons of a 2048 screen. Awake
 * passes each assigned widget and its value to the inherited SetUIValue. For the spaceship widgets
 * it passes this component itself, and SetSpaceShip then applies a spaceship record to the frame,
 * the background and the name label. The static SetSpaceShip overload puts a ship prefab under a
 * background sprite and can be called without an instance. The OnClick handlers each open one
 * dialog through DlgManager or a Google Play screen, and OnClickDlgClose closes m_dlgScript.
 */
using UnityEngine;

public class _2048DlgUIValueSet : DlgUIValueSet
{
    /// <summary>
    /// Dialog closed by OnClickDlgClose; when this is left unassigned, that button does nothing.
    /// </summary>
    public DlgBase m_dlgScript;
    public UILabel m_lbMoney;
    public UILabel m_lbGem;
    public UILabel m_lbHeart;
    public UILabel m_lbMoveCount;
    public _2048StarPoint m_starPoint;
    public GaugeBarScript m_gaugeTotalPopulation;
    public GaugeBarScript m_lbTotalPopulation;
    public SpaceshipFrame m_spaceShipFrame;
    public UISprite m_spSpaceShipBG;
    public UILabel m_lbSpaceName;
    /// <summary>
    /// Ship instance created under m_spSpaceShipBG by the last SetSpaceShip call, kept so the next
    /// call can destroy it before creating a replacement.
    /// </summary>
    private GameObject m_spaceShipObj;
    public UILabel m_lbSpacePoint;

    /// <summary>
    /// Every widget is optional, so only the assigned ones receive a value and one prefab can use
    /// any subset. The star point widget is given the move count. The spaceship widgets get this
    /// component rather than a label.
    /// </summary>
    public void Awake()
    {
        if (m_lbGem != null)
        {
            SetUIValue(CSingleton<_2048User>.Instance.m_gem, m_lbGem);
        }

        if (m_lbMoney != null)
        {
            SetUIValue(CSingleton<_2048User>.Instance.m_money, m_lbMoney);
        }

        if (m_lbMoveCount != null)
        {
            SetUIValue(CSingleton<_2048User>.Instance.m_moveCount, m_lbMoveCount);
        }

        if (m_starPoint != null)
        {
            SetUIValue(CSingleton<_2048User>.Instance.m_moveCount, m_starPoint);
        }

        if (m_gaugeTotalPopulation != null)
        {
            SetUIValue(CSingleton<_2048User>.Instance.m_totalPopulation, m_gaugeTotalPopulation);
        }

        if (m_lbTotalPopulation != null)
        {
            SetUIValue(CSingleton<_2048User>.Instance.m_totalPopulation, m_lbTotalPopulation);
        }

        if (m_lbHeart != null)
        {
            SetUIValue(CSingleton<_2048User>.Instance.m_heart, m_lbHeart);
        }

        if (m_spSpaceShipBG != null || m_lbSpaceName != null)
        {
            SetUIValue(CSingleton<_2048User>.Instance.m_curSpaceShip, this);
        }

        if (m_spaceShipFrame != null)
        {
            SetUIValue(CSingleton<_2048User>.Instance.m_curSpaceShip, this);
        }

        if(m_lbSpacePoint != null)
        {
            SetUIValue(CSingleton<_2048TitleManager>.Instance.m_spaceshipPoint, this.m_lbSpacePoint);
        }
    }
    /// <summary>
    /// 2048 우주선 Data를 적용한다.
    /// </summary>
    /// <param name="spaceData"></param>
    public void SetSpaceShip(_2048SPACESHIP_INFO spaceData)
    {
        // The frame, the background instance and the name label are each updated on their own, so
        // any of them may be missing from the layout.
        if (m_spaceShipFrame != null)
        {
            m_spaceShipFrame.Set(spaceData.Index);
        }

        if (m_spSpaceShipBG != null)
        {
            // Destroying the previous instance first means repeated calls do not pile up ship
            // objects under the background.
            if (m_spaceShipObj != null)
            {
                Destroy(m_spaceShipObj);
            }

            m_spaceShipObj = _2048DlgUIValueSet.SetSpaceShip(m_spSpaceShipBG, spaceData.SpaceshipCode);
        }

        // The created ship prefab may carry its own SpaceshipFrame, which receives the same index
        // as m_spaceShipFrame.
        if (m_spaceShipObj != null)
        {
            SpaceshipFrame frame = m_spaceShipObj.GetComponent<SpaceshipFrame>();
            if (frame != null)
            {
                frame.Set(spaceData.Index);
            }
        }

        if (m_lbSpaceName != null)
        {
            m_lbSpaceName.text = CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, spaceData.SpaceshipTextKey);
        }
    }

    /// <summary>
    /// Instantiates the ship prefab for SpaceshipCode as a child of bg, centred on it, and returns
    /// it; returns null when bg is null.
    /// </summary>
    public static GameObject SetSpaceShip(UISprite bg, string SpaceshipCode)
    {
        if (bg == null)
        {
            return null;
        }

        GameObject spaceShipObj = ObjectManager.CreateGameObject("Images/Char/SpaceShips/" + SpaceshipCode, bg.gameObject.transform);
        spaceShipObj.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);

        UISprite[] sprList = spaceShipObj.GetComponentsInChildren<UISprite>();
        // Each sprite's depth is shifted so the ship draws above the background while keeping its
        // own layer order: with bg depth 10, a sprite of depth 2 becomes 13.
        for (int spriteCount = 0; spriteCount < sprList.Length; ++spriteCount)
        {
            sprList[spriteCount].depth = bg.depth + sprList[spriteCount].depth + 1;
        }

        return spaceShipObj;
    }

    public void SetDestroy()
    {
        Destroy(gameObject);
    }

    public void OnClickShop()
    {
        DlgManager.Instance.LoadDlg(eDLG_TYPE._2048SHOP_DLG);
    }

    public void OnClickShop_GemTap()
    {
        // The gem tab is selected only when the loaded dialog is a _2048ShopDlg; otherwise the
        // shop is left as loaded.
        _2048ShopDlg shopDlg = (DlgManager.Instance.LoadDlg(eDLG_TYPE._2048SHOP_DLG)) as _2048ShopDlg;
        if (shopDlg != null)
        {
            shopDlg.SetTapButton(eSHOP_PAYMENT_TYPE.GEM);
        }

        return;
    }

    public void OnClickChallenge()
    {
        DlgManager.Instance.LoadDlg(eDLG_TYPE._2048CHALLENGE_DLG);
    }

    public void OnClickMyInfo()
    {
        DlgManager.Instance.LoadDlg(eDLG_TYPE._2048MY_INFO_DLG);
    }

    public void OnClickPlayerTitle()
    {
        DlgManager.Instance.LoadDlg(eDLG_TYPE._2048PLAYER_TITLE_DLG);
    }

    public void OnClickCoupon()
    {
        DlgManager.Instance.LoadDlg(eDLG_TYPE.EVENT_CODE_DLG);
    }

    public void OnClickBlock()
    {
        DlgManager.Instance.LoadDlg(eDLG_TYPE._2048BLOCK_LIST_DLG);
    }

    public void OnClickUFODlg()
    {
        DlgManager.Instance.LoadDlg(eDLG_TYPE._2048SPACESHIP_DLG);
    }

    public void OnClickRanking()
    {
        GooglePlayStoreManager.Instance.ShowLeaderBoard();
    }

    public void OnClickGachaDlg()
    {
        DlgManager.Instance.LoadDlg(eDLG_TYPE._2048GAMBLE_DLG);
    }

    public void OnClickAchievement()
    {
        AdMobManager.SetNotShowOne(true);
        GooglePlayStoreManager.Instance.ShowAchievement();
    }

    public void OnClickDlgClose()
    {
        if (m_dlgScript == null)
        {
            return;
        }

        m_dlgScript.Close();
    }

    public void OnClickMissionStartDlg()
    {
        DlgManager.Instance.LoadDlg(eDLG_TYPE._2048_MISSION_START_DLG);
    }

    public void OnClickLevelUpPackageDlg()
    {
        DlgManager.Instance.LoadDlg(eDLG_TYPE._2048LEVELUP_PACKAGE_DLG);
    }
}
