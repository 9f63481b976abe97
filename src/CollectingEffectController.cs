using UnityEngine;
using System.Collections;

/// <summary>
/// Flies one gold icon per gold and one gem icon per gem from a position to their targets and
/// counts each arrival on the optional displayers. It pays nothing: the callers pay the amounts.
/// </summary>
public class CollectingEffectController : MonoBehaviour
{
	public static CollectingEffectController _instance;

	public GameObject m_goldItem;
	public GameObject m_gemItem;
	public Transform m_goldTarget;
	public Transform m_gemTarget;
	public ItemDisplayer m_goldDisplayer;
	public ItemDisplayer m_gemDisplayer;
	public float m_moveTime = 0.5f;

	void Awake()
	{
		_instance = this;
	}

	void OnDestroy()
	{
		if (_instance == this)
			_instance = null;
	}

	/// <summary>
	/// The position is local to this object.
	/// </summary>
	public void CollectItemAtPosition(int gold, int gem, Vector3 position)
	{
		for (int i = 0; i < gold; ++i)
			StartCoroutine(MoveItem(m_goldItem, m_goldTarget, m_goldDisplayer, position));
		for (int i = 0; i < gem; ++i)
			StartCoroutine(MoveItem(m_gemItem, m_gemTarget, m_gemDisplayer, position));
	}

	IEnumerator MoveItem(GameObject item, Transform target, ItemDisplayer displayer, Vector3 position)
	{
		if (item != null && target != null)
		{
			GameObject obj = GameObject.Instantiate(item);
			obj.transform.parent = transform;
			obj.transform.localPosition = position;
			obj.SetActive(true);

			Vector3 start = obj.transform.position;
			for (float time = 0f; time < m_moveTime; time += Time.deltaTime)
			{
				obj.transform.position = Vector3.Lerp(start, target.position, time / m_moveTime);
				yield return null;
			}
			Destroy(obj);
		}

		if (displayer != null)
			displayer.AddItem(1);
	}
}
