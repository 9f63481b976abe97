/*
 * Receives Unity trigger-enter events and returns immediately when no owning map object is
 * assigned.
 */
using UnityEngine;

public class MapObjectCallBackTrigger : MonoBehaviour
{
    public MapObject m_ownerMapObj;

    public void OnTriggerEnter(Collider other)
    {
        if (m_ownerMapObj == null)
        {
            return;
        }
    }
}
