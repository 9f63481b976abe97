using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class AllalorAppCouponItem
{
    public string item_code;    //!* 보상 타입
    public int item_count;  //!* 보상 아이템의 수량
}

[System.Serializable]
public class AllalorAppCouponData
{
    public bool result; //!* 쿠폰 사용 값
    public int error_code;  //!* 쿠폰 에러 코드
    public string error_msg;    //!* 쿠폰 에러 원문
    public string benefit;  //!* 쿠폰 보상의 타입 (코인/BP/아이템)
    public AllalorAppCouponItem[] items; //!* 아이템 타입 보상일 때, 보상의 리스트

    /// <summary>
    /// Returns null for null or empty text, so every callback must accept a null result.
    /// </summary>
    public static AllalorAppCouponData ValueOf(string jsonStr)
    {
        if (jsonStr == null || jsonStr == string.Empty)
            return null;

        AllalorAppCouponData result = JsonUtility.FromJson<AllalorAppCouponData>(jsonStr);

        return result;
    }
}

/// <summary>
/// A singleton with a private constructor. Initialize must run before UseCoupon, or the id is sent
/// empty.
/// </summary>
public class AllalorAppCounpon : CSingleton<AllalorAppCounpon>
{
    const string TAG = "COUPON_API";
    public const string COUPON_API_KEY = "YOUR_COUPON_API_KEY";       // 쿠폰 개발 KEY
    public static string COUPON_API_URL = "http://couponsystems.kr/api/UseCoupon.php";   // a setting: the host's --coupon-server or a test points it at a server of its own

    private string m_gameID = string.Empty;

    public delegate void OnCallbackAllalorApp(AllalorAppCouponData result);
    OnCallbackAllalorApp m_callback;

    private AllalorAppCounpon() { }

    public bool Initialize()
    {
        m_gameID = SystemInfo.deviceUniqueIdentifier;
        return true;
    }

    /// <summary>
    /// A coroutine, so it must be run through StartCoroutine. Each call replaces the stored
    /// callback, so overlapping requests all report to the latest one.
    /// </summary>
    public IEnumerator UseCoupon( string coupon, OnCallbackAllalorApp collback )
    {
        m_callback = collback;

        // Every value is URL-escaped, and a null coupon or id is sent as an empty string.
        string url = COUPON_API_URL + "?key=" + Uri.EscapeDataString(COUPON_API_KEY)
            + "&coupon=" + Uri.EscapeDataString(coupon ?? string.Empty)
            + "&id=" + Uri.EscapeDataString(m_gameID ?? string.Empty);
        WWW www = new WWW(url);

        yield return www;

        string apiResult = www.text;
        AllalorAppCouponData result = AllalorAppCouponData.ValueOf(apiResult);
        if (m_callback != null)
        {
            m_callback(result);
        }
    }
}
