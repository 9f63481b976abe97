using UnityEngine;

/// <summary>
/// Brings the object in from off screen to where it was placed, from the side m_eType names.
/// SetPosition takes that place and the object's size; SetPositoin puts it back off screen.
/// </summary>
public class UI_SFX_MOVE_APPEAR : MonoBehaviour
{
	public eUI_SFX_MOVE_APPEAR m_eType = eUI_SFX_MOVE_APPEAR.LEFT_TO_RIGHT;
	public float m_speed = 300f;
	public bool m_isStart = false;

	Vector3 m_startPos;
	Vector3 m_endPos;

	public void SetPosition(float width, float height)
	{
		m_endPos = transform.localPosition;
		m_startPos = m_endPos;

		float x = CSingleton<ObjectManager>.Instance.ScreenWidth / 2f + width;
		float y = CSingleton<ObjectManager>.Instance.ScreenHeight / 2f + height;
		if (m_eType == eUI_SFX_MOVE_APPEAR.LEFT_TO_RIGHT)
			m_startPos.x = -x;
		else if (m_eType == eUI_SFX_MOVE_APPEAR.RIGHT_TO_LEFT)
			m_startPos.x = x;
		else if (m_eType == eUI_SFX_MOVE_APPEAR.UP_TO_BOTTOM)
			m_startPos.y = y;
		else if (m_eType == eUI_SFX_MOVE_APPEAR.BOTTOM_TO_UP)
			m_startPos.y = -y;
	}

	public void SetPositoin()
	{
		m_isStart = false;
		transform.localPosition = m_startPos;
	}

	void Update()
	{
		if (!m_isStart)
			return;

		transform.localPosition = Vector3.MoveTowards(transform.localPosition, m_endPos, m_speed * Time.deltaTime);
		if (transform.localPosition == m_endPos)
			m_isStart = false;
	}
}
