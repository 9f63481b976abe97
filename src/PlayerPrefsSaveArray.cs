/*
 * Stores a fixed number of values as separately saved slots, each a PlayerPrefsSaveBase keyed by
 * the save code plus a three-digit slot number. Callers write into a chosen slot with Set or into
 * the first empty slot with SetAutoOnly, and clear slots with RemoveAt or RemoveValue. Only Set
 * notifies m_changeDelegate.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 세이브 배열
/// </summary>
public class PlayerPrefsSaveArray<T> : EventUIValueChange
{
    public delegate void ChangeValueDelegate(int index, T value, Dictionary<int, object> listObj, int changedObjectListIndex);
    private List<PlayerPrefsSaveBase<T>> m_listSave = new List<PlayerPrefsSaveBase<T>>();
    private int m_arrayCount;
    public ChangeValueDelegate m_changeDelegate;

    public PlayerPrefsSaveArray(string SaveCode, int ArrayCount, ChangeValueDelegate delegete = null)
    {
        // The key suffix is formatted as three digits, so counts above 999 are refused. The
        // constructor then returns with m_arrayCount at 0 and no slots, so every later index check
        // fails.
        if (ArrayCount > 999)
        {
            MessageManager.LogError("PlayerPrefsSaveArray Can Not Over 999");
            return;
        }

        m_arrayCount = ArrayCount;
        m_changeDelegate = delegete;
        for (int i = 0; i < ArrayCount; i++)
        {
            // For example, save code "Gem" and slot 7 give the key "Gem007".
            string SaveCodeTemp = string.Format("{0}{1:000}", SaveCode, i);
            PlayerPrefsSaveBase<T> temp = new PlayerPrefsSaveBase<T>(SaveCodeTemp, null);
            m_listSave.Add(temp);
        }
    }

    public bool Set(int Index, T Value)
    {
        if (Index < 0 || Index >= m_arrayCount)
        {
            MessageManager.LogError("Err PlayerPrefsSaveArray Set Invalid Index");
            return false;
        }

        m_listSave[Index].Set(Value);
        if (m_changeDelegate != null)
            m_changeDelegate(Index, Value, m_changedObject, -1);
        return true;
    }

    public T Get(int Index)
    {
        if (Index < 0 || Index >= m_arrayCount)
            MessageManager.LogError("Err PlayerPrefsSaveArray Set Invalid Index");
        return m_listSave[Index].Get();
    }

    public bool SetAutoOnly(T Value)
    {
        // Keeps values unique. A value already held in any slot is rejected; otherwise it goes
        // into the lowest-numbered empty slot, and the method returns false when every slot is
        // full.
        if (IsExist(Value))
            return false;

        for (int i = 0; i < m_arrayCount; i++)
        {
            if (m_listSave[i].IsEmpty())
            {
                Set(i, Value);
                return true;
            }
        }

        return false;
    }

    public bool IsExist(T value)
    {
        for (int i = 0; i < m_arrayCount; i++)
        {
            if (m_listSave[i].Get().Equals(value))
                return true;
        }

        return false;
    }

    public bool RemoveAt(int Index)
    {
        if (Index < 0 || Index >= m_arrayCount)
        {
            MessageManager.LogError("Err PlayerPrefsSaveArray Set Invalid Index");
            return false;
        }

        // Clears the slot without calling m_changeDelegate.
        m_listSave[Index].Reset();
        return true;
    }

    public bool RemoveValue(T Value)
    {
        for (int i = 0; i < m_arrayCount; i++)
        {
            // Only the first matching slot is cleared, and later duplicates stay.
            if (m_listSave[i].Get().Equals(Value))
            {
                m_listSave[i].Reset();
                return true;
            }
        }
        return false;
    }

    public List<T> GetValueList()
    {
        List<T> returnList = new List<T>();
        for (int i = 0; i < m_arrayCount; i++)
        {
            // Empty slots are skipped, so list positions stop matching slot indices once any
            // earlier slot is empty.
            if (!m_listSave[i].IsEmpty())
                returnList.Add(m_listSave[i].Get());
        }
        return returnList;
    }
}
