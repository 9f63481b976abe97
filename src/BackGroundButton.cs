/*
 * Forwards NGUI press and release on this object to the player's jump.
 */
using UnityEngine;

// 점프하기 
public class BackGroundButton : MonoBehaviour
{
    void OnPress(bool isPressed)
    {
        if (JumpRunPlayer.Instance == null)
            return;

        JumpRunPlayer.Instance.OnClickJump(isPressed);
    }


}
