/*
 * Animates a coin with two DOTween animations: a start tween toward a randomly shifted point and
 * an end tween toward a target transform. SetDestroy removes the coin's GameObject.
 */
using UnityEngine;
using DG.Tweening;

public class MoveCoinObj : MonoBehaviour 
{
    public DOTweenAnimation m_startDoTween;
    public DOTweenAnimation m_endDoTween;

    public void SetRandom()
    {
        // Each axis moves by Random.Range(-100, 100), an integer from -100 to 99. The offset is
        // added to the current end value, so repeated calls add up.
        m_startDoTween.endValueV3 = new Vector3(m_startDoTween.endValueV3.x + Random.Range(-100, 100), m_startDoTween.endValueV3.y + Random.Range(-100, 100), 0);
        // The tween is rewound and rebuilt so that it uses the new end value before it restarts.
        m_startDoTween.DORewind();
        m_startDoTween.CreateTween();
        m_startDoTween.DORestart(false);
    }

    public void SetGoal(Transform trans)
    {
        m_endDoTween.endValueTransform = trans;
    }

    public void SetDestroy()
    {
        Destroy(this.gameObject);
    }
}
