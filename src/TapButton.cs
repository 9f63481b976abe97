 using UnityEngine;

/// <summary>
/// 버튼 클래스
/// </summary>
public class TapButton : MonoBehaviour
{
    // 온오프 스프라이트
    public GameObject m_objOnTexure;
    
    // 부모 클래스
    public TapUI m_owner;

    // 루아에서 넘어올때 이름
    public string m_callBackText = string.Empty;

    /// <summary>
    /// Sizes the collider to the "on" sprite. Without a UISprite, the collider becomes zero-sized.
    /// </summary>
    public void Awake()
    {
        float width = 0f;
        float height = 0f;
        UISprite sprite = m_objOnTexure.GetComponent<UISprite>();
        if (sprite != null)
        {
            width = sprite.width;
            height = sprite.height;
        }

        BoxCollider BoxCol = this.GetComponent<BoxCollider>();

        BoxCol.size = new Vector3(width, height, 1);
    }

    private void OnPress(bool isPressed)
    {
        // Acts on release only, so one press triggers one click.
        if (isPressed)
            return;
        m_owner.OnClick(this);
    }

    // 온오프 여부 확인(온이면 true)
    public bool IsEnable()
    {
        // This uses activeInHierarchy, so it also reads false while any parent is inactive.
        return m_objOnTexure.activeInHierarchy;
    }

    /// <summary>
    /// 있다 없다 설정
    /// </summary>
    public void SetEnable(bool enable)
    {
        m_objOnTexure.SetActive(enable);
    }
}
