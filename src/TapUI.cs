using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 탭UI 
/// </summary>
public class TapUI : MonoBehaviour 
{
	// TapButton 콜백 함수 Delegate
	public delegate void Callback(string text, bool isOn);
    
	// TabButton이 저장된 배열
    private TapButton[] m_member;						

	// 온오프 정보 변경 시 넘어가는 콜백
    public Callback collback;

	// 켜진 탭을 다시 눌러 끌 수 있는지
    public bool IsOnOff = true;
    
    // TapButton 이름에 배열번호 맞춰주는 사전
    private Dictionary<string, int> m_strKeyList = new Dictionary<string, int>();

    /// <summary>
    /// Gathers child buttons and maps callback text to array index. Dictionary.Add throws if two
    /// buttons share a text. Every tab starts off.
    /// </summary>
    public void Awake()
    {
        m_member = this.gameObject.GetComponentsInChildren<TapButton>();
        for (int i = 0; i < m_member.Length; i++)
        {
            m_member[i].m_owner = this;
            if (m_member[i].m_callBackText != string.Empty && m_member[i].m_callBackText != string.Empty)
            {
                m_strKeyList.Add(m_member[i].m_callBackText, i);
            }
        }
        
        if (m_member == null)
            return;

        SetAllDisable();
    }

    public void SetClick(string text)
    {
        if (!m_strKeyList.ContainsKey(text))
            return;

        int index = m_strKeyList[text];
        OnClick(m_member[index]);
    }

    //탭이 선택 되었을때 호출되는 함수  
    public void OnClick(TapButton button)
    {
        // When IsOnOff is false, pressing the active tab does nothing.
        if (button.IsEnable() && !IsOnOff)
            return;
            
        bool isOn = button.IsEnable();
        // All tabs are cleared first, so at most one stays on afterwards.
        this.SetAllDisable();
        // A tab that was already on is turned off and reported with false. Otherwise it is turned
        // on and reported with true.
        if (isOn)
        {
            button.SetEnable(false);
            if (this.collback != null)
                this.collback(button.m_callBackText, false);
        }
        else
        {            
            button.SetEnable(true);
            if (this.collback != null)
                this.collback(button.m_callBackText, true);
        }
    }
    
    /// <summary>
    /// 모든 버튼 끄기
    /// </summary>
    public void SetAllDisable()
    {
        if (m_member == null)
            return;

        for (int i = 0; i < m_member.Length; i++)
        {
            m_member[i].SetEnable(false);
        }
    }
}
