/*
 * Runs delayed and repeating callbacks against PlayTime. A FrameTimer keeps an end time derived
 * from its delay, and SetEvent registers it with the TimerManager singleton. The manager's Update,
 * called from outside, fires each due timer, re-arms looping ones and drops the rest. The list
 * stays sorted by end time so Update can stop at the first timer not yet due, and a set of IDs
 * prevents double registration.
 */
using UnityEngine;
using System.Collections.Generic;

public class FrameTimer
{
    public delegate void EndTimeDelegate(object obj);

    private long m_timerID;
    private EndTimeDelegate m_delegate;
    private object m_callBackObj;
    public bool m_bIsLoop;

    private float m_endTime = 0;
    private float m_delayTime = 0;

    public FrameTimer()
    {
        // IDs come from the manager's counter, which starts at 1 and rises with each timer
        // created.
        m_timerID = TimerManager.Instance.GetLastTimerID();
    }

    public FrameTimer(float delay)
    {
        m_timerID = TimerManager.Instance.GetLastTimerID();
        SetDelayTime(delay);
    }

    public FrameTimer(float delay, bool isSetEndTime)
    {
        m_timerID = TimerManager.Instance.GetLastTimerID();
        if (isSetEndTime)
        {
            SetDelayTime(delay);
        }
        else
        {
            // Stores the delay without setting an end time, so SetEndTime must be called to start
            // the countdown.
            m_delayTime = delay;
        }
    }

    public long GetID()
    {
        return m_timerID;
    }

    /// <summary>
    /// Removes the timer from the manager only if SetEvent gave it a callback.
    /// </summary>
    ~FrameTimer()
    {
        if (m_delegate != null)
            TimerManager.Instance.DelTimer(this);
    }

    public float GetDelayTime()
    {
        return m_delayTime;
    }

    public void SetDelayTime(float delayTime, float remindTime = 0.0f)
    {
        m_delayTime = delayTime;
        // A remaining time of zero means a full delay from now.
        if (remindTime == 0.0f)
        {
            SetEndTime();
            return;
        }

        // The remaining time is capped at the delay. With delay 10, a remaining time of 15 ends 10
        // seconds from now, while 4 ends 4 seconds from now.
        if (remindTime > m_delayTime)
            remindTime = m_delayTime;

        m_endTime = PlayTime.GetPlayTime() + remindTime;
    }

    public void SetEndTime()
    {
        m_endTime = PlayTime.GetPlayTime() + m_delayTime;
    }

    public float GetEndTime()
    {
        return m_endTime;
    }

    public float GetRemindTime()
    {
        if (m_endTime < PlayTime.GetPlayTime())
            return 0.0f;
        // Never negative; returns 0 once the end time has passed.
        return m_endTime - PlayTime.GetPlayTime();
    }

    public bool IsEnd()
    {
        if (PlayTime.GetPlayTime() >= m_endTime)
            return true;
        return false;
    }

    public bool IsEnd_SetNext()
    {
        bool isEnd = IsEnd();
        // Re-arms from the current time, not from the old end time.
        if (isEnd)
            SetEndTime();
        return isEnd;
    }

    // 끝났을때 보내는 메세지 및 촤후 처리 설정
    public void SetEvent(EndTimeDelegate dele, object obj, bool loop = false)
    {
        // A null callback leaves the timer unregistered and its earlier settings unchanged.
        if (dele == null)
            return;

        m_delegate = dele;
        m_callBackObj = obj;
        m_bIsLoop = loop;

        TimerManager.Instance.AddTimer(this);
    }

    public void ActiveEvent()
    {
        if (m_delegate == null)
            return;

        m_delegate(m_callBackObj);
    }
}


public class TimerManager : CSingleton<TimerManager>
{
    private TimerManager()
    {
     
    }

    private long m_lastTimerID = 0;

    private List<FrameTimer> m_listTimer = new List<FrameTimer>();
    private HashSet<long> m_listID = new HashSet<long>();

    public long GetLastTimerID()
    {
        return ++m_lastTimerID;
    }

    public void AddTimer(FrameTimer timer)
    {
        // An ID already present is skipped, so calling SetEvent twice does not add the timer
        // twice.
        if (m_listID.Contains(timer.GetID()))
            return;
        m_listTimer.Add(timer);
        m_listID.Add(timer.GetID());
        // The whole list is re-sorted on each add to keep the earliest end time first.
        m_listTimer.Sort(ComparerTimer);
    }

    public void DelTimer(FrameTimer timer)
    {
        if (!m_listID.Contains(timer.GetID()))
            return;
        m_listID.Remove(timer.GetID());
        for (int i = 0; i < m_listTimer.Count; i++)
        {
            if (m_listTimer[i].GetID() == timer.GetID())
            {
                m_listTimer.RemoveAt(i);
                break;
            }
        }
    }

    public void Update()
    {
        if (m_listTimer.Count <= 0)
            return;

        bool sort = false;
        for (int i = 0; i < m_listTimer.Count; i++)
        {
            FrameTimer timer = m_listTimer[i];
            // Because of the sorted order, no later timer is due either.
            if (!timer.IsEnd())
                break;

            timer.ActiveEvent();
            if (timer.m_bIsLoop)
            {
                // Looping timers restart from the current time. Re-sorting waits until the loop
                // finishes.
                timer.SetEndTime();
                if (!sort)
                    sort = true;
            }
            else
            {
                m_listID.Remove(timer.GetID());
                // Decrementing i keeps the element that shifts into this slot from being skipped.
                m_listTimer.RemoveAt(i--);
            }
        }
        if (sort)
            m_listTimer.Sort(ComparerTimer);

    }

    public int ComparerTimer(FrameTimer a, FrameTimer b)
    {
        // Sorts ascending by end time; equal times compare as 0.
        if (a.GetEndTime() > b.GetEndTime())
            return 1;
        else if (a.GetEndTime() < b.GetEndTime())
            return -1;
        return 0;
    }
}
