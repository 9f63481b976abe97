/*
 * Tracks one-off game events and coupons. Completion flags live in static PlayerPrefsBitSave
 * stores indexed by eEVENT_TYPE values; IsEndEvent reads them and SetEndEvent writes them. Load
 * uses the FIRST_STARTGAME flag so that the starting items, a spaceship and full hearts are
 * granted only once. SendGoogleBoard checks the same flags, so each achievement is reported until
 * its callback marks it done. Coupon rows are kept in a dictionary keyed by coupon code.
 */
using UnityEngine;
using System.Collections.Generic;

public class _2048EventManager : CSingleton<_2048EventManager>
{
    /// <summary>
    /// These are static, so every access shares the same saved bit sets whatever the singleton
    /// instance; Reset clears all four.
    /// </summary>
    public static PlayerPrefsBitSave m_event = new PlayerPrefsBitSave("_2048Event");
    public static PlayerPrefsBitSave m_levelUpPackage = new PlayerPrefsBitSave("_2048LevelUpPackage");
    public static PlayerPrefsBitSave m_shopBuySave = new PlayerPrefsBitSave("_2048ShopBuy");
    public static PlayerPrefsBitSave m_couponSave = new PlayerPrefsBitSave("_2048Coupon");

    Dictionary<string, _2048COUPON_DATA> m_listCouponData = new Dictionary<string, _2048COUPON_DATA>();

    /// <summary>
    /// Maps achievement events to the identifier that SendGoogleBoard sends. Initialize fills it
    /// with Add, so calling Initialize a second time would throw on the duplicate keys.
    /// </summary>
    Dictionary<eEVENT_TYPE, string> m_listGoogleSendBoard = new Dictionary<eEVENT_TYPE, string>();

    public int NUM_START_EXP_BUFF = 0;
    public int NUM_START_GOLD_BUFF = 0;

    public int REVIEW_STAGE_BIT_INDEX = 4;
    public int ADS_INTERVAL_TIMER = 1;
    public int ADS_FIRST_APPEARANCE_INDEX = 1;


    private _2048EventManager()
    {
        
    }

    public bool Initialize()
    {
        // Only the construction matters here; the table object itself is not kept.
        new Table_2048COUPON_DATA();

        m_listGoogleSendBoard.Add(eEVENT_TYPE.GOOGLE_BOARD_MOVE100, "YOUR_ACHIEVEMENT_ID_01");
        m_listGoogleSendBoard.Add(eEVENT_TYPE.GOOGLE_BOARD_AIRPORT_CLICK, "YOUR_ACHIEVEMENT_ID_02");
        m_listGoogleSendBoard.Add(eEVENT_TYPE.GOOGLE_BOARD_3COMBO, "YOUR_ACHIEVEMENT_ID_03");
        m_listGoogleSendBoard.Add(eEVENT_TYPE.GOOGLE_BOARD_5COMBO, "YOUR_ACHIEVEMENT_ID_03");
        m_listGoogleSendBoard.Add(eEVENT_TYPE.GOOGLE_BOARD_7COMBO, "YOUR_ACHIEVEMENT_ID_04");
        m_listGoogleSendBoard.Add(eEVENT_TYPE.GOOGLE_BOARD_9COMBO, "YOUR_ACHIEVEMENT_ID_05");
        m_listGoogleSendBoard.Add(eEVENT_TYPE.GOOGLE_BOARD_LEVEL10, "YOUR_ACHIEVEMENT_ID_06");
        m_listGoogleSendBoard.Add(eEVENT_TYPE.GOOGLE_BOARD_300THOUSAND_POPULATION, "YOUR_ACHIEVEMENT_ID_07");
        m_listGoogleSendBoard.Add(eEVENT_TYPE.GOOGLE_BOARD_300MILL_GOLD, "YOUR_ACHIEVEMENT_ID_08");
        m_listGoogleSendBoard.Add(eEVENT_TYPE.GOOGLE_BOARD_OPEN_PARTY_TIME, "YOUR_ACHIEVEMENT_ID_09");

        // Copies the saved REWARD_ADS_PASS flag into the ads manager at start-up.
        CSingleton<AdsManager>.Instance.m_bIsPass_byFinish = CSingleton<_2048EventManager>.Instance.IsEndEvent(eEVENT_TYPE.REWARD_ADS_PASS);
        return true;
    }

    public void AddCouponData(_2048COUPON_DATA data)
    {
        // A repeated coupon code is logged and ignored, so the first row for a code wins.
        if (m_listCouponData.ContainsKey(data.CouponCode))
        {
            MessageManager.LogError("AddCouponData {0}", new object[] { data.CouponCode});
            return;
        }

        m_listCouponData.Add(data.CouponCode, data);
    }

    public _2048COUPON_DATA GetCounponData(string code)
    {
        // Returns null for an unknown code instead of throwing.
        if (!m_listCouponData.ContainsKey(code))
            return null;

        return m_listCouponData[code];
    }

    public void Load()
    {
        // Runs only until FIRST_STARTGAME is saved, and that happens inside this block, so later
        // loads skip it.
        if (!IsEndEvent(eEVENT_TYPE.FIRST_STARTGAME))
        {
            CSingleton<_2048User>.Instance.AddItemCount(eSAVE_ITEM.UPGRADE_BUILDING_ITEM, NUM_START_EXP_BUFF);
            CSingleton<_2048User>.Instance.AddItemCount(eSAVE_ITEM.GOLD_EXP_BUFF_ITEM, NUM_START_GOLD_BUFF);

            SetEndEvent(eEVENT_TYPE.FIRST_STARTGAME);
            UnityEngine.Analytics.Analytics.CustomEvent("FirstStart");

            _2048SPACESHIP_INFO data = CSingleton<_2048TitleManager>.Instance.GetSpaceShipData(1);
            if (data != null)
            {
                // Grants spaceship 1 and selects it only when its stored count is below 6; the
                // count is then set to 1, not incremented.
                if (CSingleton<_2048TitleManager>.Instance.m_listGotSpaceShip.Get(data.Index) < 6)
                {
                    CSingleton<_2048TitleManager>.Instance.m_listGotSpaceShip.Set(data.Index, 1);
                    CSingleton<_2048User>.Instance.m_curSpaceShip.Set(data.Index);
                }
            }

            // Fills hearts up to the maximum given by the current level's experience row, if that
            // row exists.
            if (CSingleton<_2048User>.Instance.GetCurLevelExpData() != null)
            {
                CSingleton<_2048User>.Instance.m_heart.Set(CSingleton<_2048User>.Instance.GetCurLevelExpData().MaxHeartCount);
            }
        }

    }

    public void Reset()
    {
        m_levelUpPackage.Reset();
        m_shopBuySave.Reset();
        m_couponSave.Reset();
        m_event.Reset();
    }

    public bool IsEndEvent(eEVENT_TYPE type)
    {
        int iData = (int)type;
        return m_event.IsSave(iData);
    }

    public void SetEndEvent(eEVENT_TYPE type)
    {
        int iData = (int)type;
        m_event.Save(iData);
    }

    public void SendGoogleBoard(eEVENT_TYPE eventType)
    {
        // Only one service type reports achievements; every other type returns at once.
        if (CSingleton<PlatformManager>.Instance.GetServiceType() != eSERVICE_TYPE.BRIVENIX_ANDROID_GLOBAL)
            return;

        if (CSingleton<_2048EventManager>.Instance.IsEndEvent(eventType))
            return;

        if (!m_listGoogleSendBoard.ContainsKey(eventType))
        {
            MessageManager.LogError("Error SendGoogleBoard {0}", new object[] { eventType.ToString() });
            return;
        }

        // Reports progress 100 for the mapped identifier. The callback records the event as done
        // unless the returned identifier contains "leaderboard", so leaderboard entries can be
        // sent again.
        CSingleton<GooglePlayStoreManager>.Instance.SendBoardProgress(m_listGoogleSendBoard[eventType],
            (achievementID) =>
            {
                if (!achievementID.Contains("leaderboard"))
                    CSingleton<_2048EventManager>.Instance.SetEndEvent(eventType);
            },
            100);
    }
}
