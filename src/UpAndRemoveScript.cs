/*
 * Moves its object up at 300 local units per second and destroys it once it is 150 units above the
 * Y recorded by Init.
 */
using UnityEngine;

public class UpAndRemoveScript : MonoBehaviour
{
	private float	startY;
	private float	m_upSize = 150f;

	private void Start()
	{
		Init();
	}

	public void Init()
	{
		// Init is public, so a caller can re-base the start height after moving the object.
		startY = this.transform.localPosition.y;
	}

	private void Update()
	{
		this.transform.localPosition = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y + (Time.deltaTime * 300f), this.transform.localPosition.z);

		// At 300 units per second, the 150-unit rise takes about half a second.
		if (this.transform.localPosition.y > startY + m_upSize)
		{
			Destroy(this.transform.gameObject);
		}
	}
}
