using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Turns a mouse drag into a DragEndDelegate call with the direction (end - start) in screen
/// pixels, y up. Update must be called once a frame.
/// </summary>
public class InputManager : CSingleton<InputManager>
{
	const float DRAG_MIN_LENGTH = 30f;

	List<DragEndDelegate> m_listDragEnd = new List<DragEndDelegate>();
	bool m_bPress = false;
	Vector3 m_pressPos;

	private InputManager()
	{
	}

	public void AddDragEndDelegate(DragEndDelegate dele)
	{
		m_listDragEnd.Add(dele);
	}

	public void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			m_bPress = true;
			m_pressPos = Input.mousePosition;
		}
		else if (Input.GetMouseButtonUp(0) && m_bPress)
		{
			m_bPress = false;
			Vector2 direction = Input.mousePosition - m_pressPos;
			if (direction.magnitude < DRAG_MIN_LENGTH)
				return;
			foreach (DragEndDelegate dele in m_listDragEnd.ToArray())
				dele(direction);
		}
	}
}
