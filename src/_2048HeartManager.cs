/*
 * Singleton holding two heart settings: the ad-video heart reward and a heart timing value.
 */
using UnityEngine;

public class _2048HeartManager : CSingleton<_2048HeartManager>
{
    public int VIDEO_REWARD_HEART = 10; // 광고보고 획득하는 하트 개수(수정값) --- 2017-01-23
    
    public int GET_HEART_TIME_PER_SEC;
    private _2048HeartManager()
    {
    }
}
