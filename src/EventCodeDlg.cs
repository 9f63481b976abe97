/*
 * Redeems a code typed into m_inputText. OnClickOK tries, in order, a developer command when the
 * text starts with '/', the local coupon table, the YtopApi bonus service, and finally the Allalor
 * app coupon coroutine, stopping at the first path that handles the code. Local and YTop10 hits go
 * through SetCouponData, which records the coupon's bit so it can't be used twice and then grants
 * its rewards. App coupons come back later through OnCallbackAllalorApp. Awake adds the dialog
 * type to the grid manager's open-dialog set, and OnDestroy removes it.
 */
using UnityEngine;
using System.Collections;  // 추가.

public class EventCodeDlg : DlgBase
{
    public UIInput m_inputText;       // 쿠폰번호를 입력받는 창.
    public UILabel m_lbResult;        // 이벤트 다이얼로그.
    //--------------------------------------------------------------------------------------
    //--------------------------------------------------------------------------------------
    void Awake()
    {
        InitDlgBase(eDLG_TYPE.EVENT_CODE_DLG, DLG_POSITION.MIDDLE);
        CSingleton<_2048GridManager>.Instance.m_setOpenDlg.Add(GetDlgType());
    }
    //--------------------------------------------------------------------------------------
    //--------------------------------------------------------------------------------------
    // OK
    public void OnClickOK()
    {
        AdMobManager.SetNotShowOne(true);

        // Only spaces are trimmed; tabs or other whitespace stay and become part of the code.
        string strCoupon = m_inputText.value.Trim(new char[] { ' ' });

        if (strCoupon == string.Empty || strCoupon == "")
            return;
            
        // A leading slash sends the rest of the text to GMCommand. The dialog closes only when
        // Call returns true, and in either case the coupon paths are skipped.
        if (strCoupon[0] == '/')
        {
            if(CSingleton<GMCommand>.Instance.Call(strCoupon.Substring(1)))
                Close();

            return;
        }

        // Uppercasing happens after the command branch, so commands keep their case while coupon
        // lookups, the YTop call and the app coupon all see the uppercase code.
        strCoupon = strCoupon.ToUpper();

        // 쿠폰.
        _2048COUPON_DATA data = CSingleton<_2048EventManager>.Instance.GetCounponData(strCoupon);
        // Special coupons and codes missing from the table fall through to the external checks
        // below.
        if (data != null && !data.IsSpecial)
        {
            if (data.StartDate != "" && data.StartDate != string.Empty)
            {
                System.DateTime startDate;
                // The parsed date is midnight at the start of that day, so the coupon becomes
                // usable from the first moment of its start day.
                System.DateTime.TryParseExact(data.StartDate, "yyyyMMdd",
                                              System.Globalization.CultureInfo.CurrentCulture,
                                              System.Globalization.DateTimeStyles.None,
                                              out startDate);

                if (startDate > System.DateTime.Now)
                {
                    m_lbResult.text = TextManager.Instance.GetText(eTEXT.INTERFASE, 98);
                    return;
                }
            }

            if (data.EndDate != "" && data.EndDate != string.Empty)
            {
                System.DateTime endDate;
                System.DateTime.TryParseExact(data.EndDate, "yyyyMMdd",
                                              System.Globalization.CultureInfo.CurrentCulture,
                                              System.Globalization.DateTimeStyles.None,
                                              out endDate);

                // endDate is midnight at the start of the end day, so once that day begins Now is
                // later and the coupon counts as expired; the last usable day is the one before
                // EndDate.
                if (endDate < System.DateTime.Now)
                {
                    m_lbResult.text = TextManager.Instance.GetText(eTEXT.INTERFASE, 98);
                    return;
                }
            }

            SetCouponData(data);
            return;
        }


        // YTop10쿠폰 체크.
        string result = YtopApi.getBonus(strCoupon);
        // getBonus returns its JSON reply as a string; a null or empty reply skips straight to the
        // app coupon.
        if (result != null && result != string.Empty)
        {
           
            YTOP10 yTop10 = JsonUtility.FromJson<YTOP10>(result);
            if (yTop10.result == "success") // 사용에 성공하면.
            {
                // A successful YTop redemption is granted through the local table's fixed "YTOP10"
                // entry, so all YTop codes share that entry's bit and a player can be granted it
                // only once. If the entry is missing, control falls through to the app coupon.
                _2048COUPON_DATA ytopData = CSingleton<_2048EventManager>.Instance.GetCounponData("YTOP10");
                if(ytopData != null)
                {
                    SetCouponData(ytopData);
                    return;
                }
            }
            else if (yTop10.result == "failed")
            {
                Debug.LogError("yTop10 Coupon Result : " + yTop10.code);

                // Only code U7 stops here with the same text used for expired coupons; any other
                // failure code falls through to the app coupon.
                if (yTop10.code.ToUpper() == "U7") // 없는 쿠폰이면 쿠폰 못찾음 처리.
                {
                    m_lbResult.text = TextManager.Instance.GetText(eTEXT.INTERFASE, 98);
                    return;
                }
            }
        }

        // 헝글앱 쿠폰.
        StartCoroutine(AllalorAppCounpon.Instance.UseCoupon(strCoupon, OnCallbackAllalorApp));
    }

    /// <summary>
    /// Receives the app coupon result. A null result leaves the dialog unchanged, and a success
    /// with no items returns without closing. Otherwise GEM and GOLD items are added only when
    /// their count is positive, every GEM or GOLD item is still shown in the result dialog, other
    /// item codes are ignored, and PlayerPrefs.Save runs before closing.
    /// </summary>
    public void OnCallbackAllalorApp(AllalorAppCouponData result)
    {
        if (result == null) return;

        if (!result.result)
        {
            m_lbResult.text = TextManager.Instance.GetText(eTEXT.INTERFASE, 91);
        }
        else
        {
            if (result.items == null)
                return;

            _2048CashItemResultDlg dlg = CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE._2048CASHITEM_RESULT_DLG) as _2048CashItemResultDlg;

            foreach(AllalorAppCouponItem item in result.items)
            {
                if (item.item_code == "GEM")
                {
                    if (item.item_count > 0)
                        CSingleton<_2048User>.Instance.m_gem.Add(item.item_count);

                    if (dlg != null)
                        dlg.SetIcon(eSHOP_ICON.GEM, item.item_count, 0);
                }
                else if (item.item_code == "GOLD")
                {
                    if (item.item_count > 0)
                        CSingleton<_2048User>.Instance.m_money.Add(item.item_count);

                    if (dlg != null)
                        dlg.SetIcon(eSHOP_ICON.GOLD, item.item_count, 0);
                }
            }

            PlayerPrefs.Save();
            Close();
        }
    }

    public override void OnDestroy()
    {
        CSingleton<_2048GridManager>.Instance.m_setOpenDlg.Remove(GetDlgType());
        base.OnDestroy();
    }

    /// <summary>
    /// Grants a table coupon once per player: BitIndex identifies the coupon in m_couponSave, and
    /// it is saved before any reward is added. Each reward field is applied only when positive, so
    /// zero or negative values are skipped. The cash item result dialog then shows the coupon data
    /// if it loads.
    /// </summary>
    void SetCouponData(_2048COUPON_DATA data)
    {
        if (data == null) return;

        // 이미 쿠폰 사용했으면.
        if (_2048EventManager.m_couponSave.IsSave(data.BitIndex))
        {
            // 이미 사용한 쿠폰 입니다.
            m_lbResult.text = TextManager.Instance.GetText(eTEXT.INTERFASE, 92);
        }
        else
        {
            _2048EventManager.m_couponSave.Save(data.BitIndex);

            if (data.Gem > 0)
                CSingleton<_2048User>.Instance.m_gem.Add(data.Gem);

            if (data.Gold > 0)
                CSingleton<_2048User>.Instance.m_money.Add(data.Gold);

            if (data.BOMB_ITEM > 0)
                CSingleton<_2048User>.Instance.AddItemCount(eSAVE_ITEM.BOMB_ITEM, data.BOMB_ITEM);

            if (data.AUTO_ITEM > 0)
                CSingleton<_2048User>.Instance.AddItemCount(eSAVE_ITEM.AUTO_PLAY_SKILL_ITEM, data.AUTO_ITEM);

            // 확장 합성.
            if (data.UPGRADE_ITEM > 0)
                CSingleton<_2048User>.Instance.AddItemCount(eSAVE_ITEM.GOLD_EXP_BUFF_ITEM, data.UPGRADE_ITEM);

            // 건물 강화(빠른거.)
            if (data.GOLD_EXPBUF_ITEM > 0)
                CSingleton<_2048User>.Instance.AddItemCount(eSAVE_ITEM.UPGRADE_BUILDING_ITEM, data.GOLD_EXPBUF_ITEM);

            _2048CashItemResultDlg dlg = CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE._2048CASHITEM_RESULT_DLG) as _2048CashItemResultDlg;
            if(dlg != null)
            {
                dlg.SetData(data);
            }
        }
    }
}
