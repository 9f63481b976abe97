// Stand-in for NGUI's layout: UIGrid and UITable place their active children, UIScrollView and
// SpringPanel move the scrolled content (no clipping is simulated).
using UnityEngine;

public class UIGrid : UIWidgetContainer
{
	public enum Arrangement { Horizontal, Vertical }
	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;

	/// <summary>Places the children, in child order, cell by cell from the grid's origin.</summary>
	public void Reposition()
	{
		int x = 0, y = 0;
		foreach (Transform t in transform)
		{
			if (!t.gameObject.activeSelf) continue;
			float z = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal ? new Vector3(cellWidth * x, -cellHeight * y, z) : new Vector3(cellWidth * y, -cellHeight * x, z);
			if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
		}
	}
}

public class UITable : UIWidgetContainer
{
	public int columns;
	public Vector2 padding = Vector2.zero;

	/// <summary>Stacks the active children by their widget size: left to right, a new row after columns.</summary>
	public void Reposition()
	{
		float x = 0f, y = 0f, rowHeight = 0f;
		int col = 0;
		foreach (Transform t in transform)
		{
			if (!t.gameObject.activeSelf) continue;
			UIWidget w = t.gameObject.GetComponentInChildren<UIWidget>();
			t.localPosition = new Vector3(x + padding.x, y - padding.y, t.localPosition.z);
			x += (w != null ? w.width : 0) + padding.x * 2f;
			rowHeight = Mathf.Max(rowHeight, (w != null ? w.height : 0) + padding.y * 2f);
			if (columns > 0 && ++col >= columns) { col = 0; x = 0f; y -= rowHeight; rowHeight = 0f; }
		}
	}
}

public class UIScrollView : MonoBehaviour
{
	public void ResetPosition() { }
}

public class SpringPanel : MonoBehaviour
{
	/// <summary>Moves go's content to pos at once (the spring is not animated).</summary>
	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		go.transform.localPosition = pos;
		return sp;
	}
}
