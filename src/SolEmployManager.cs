/*
 * Singleton that builds and keeps the list of soldiers offered for hire at the inn. Hire rows
 * keyed by char code and gold-cost rows keyed by level are added through AddCanEmployData and
 * AddEmployGoldData; the offered list maps an index to a created character and is saved to and
 * loaded from an "INN" XML file. GetCanEmployList refills the list when it is empty, and each
 * refill or removal writes the file again.
 */
using UnityEngine;
using System.Collections.Generic;


public class SolEmployManager : CSingleton<SolEmployManager>
{
    /// <summary>
    /// Number of weighted draws per refresh, and so the most entries one refresh adds.
    /// </summary>
    public int MAX_EMPLOY_LIST_COUNT;
    public int REFRESH_COST_GEM;
    public int EMPLOY_COST_GEM;

    Dictionary<string, SOL_EMPLOY_DATA> m_dicEmployData = new Dictionary<string, SOL_EMPLOY_DATA>();
    Dictionary<int, SOL_EMPLOY_GOLD_DATA> m_dicEmployGoldData = new Dictionary<int, SOL_EMPLOY_GOLD_DATA>();

    Dictionary<int, CharBase> m_dicCanEmploy = new Dictionary<int, CharBase>();

    SolEmployManager()
    {

    }

    public bool Initialize()
    {
        Table_SOL_EMPLOY_DATA table = new Table_SOL_EMPLOY_DATA();
        Table_SOL_EMPLOY_GOLD_DATA goldTable = new Table_SOL_EMPLOY_GOLD_DATA();

        // The offered list is restored from the saved file, so a saved list is reused before any
        // new refresh.
        ReadXML_INN();

        return true;
    }


    public void AddCanEmployData(SOL_EMPLOY_DATA data)
    {
        // A duplicate char code is logged and ignored; the first row added is kept.
        if (m_dicEmployData.ContainsKey(data.CharCode))
        {
            MessageManager.LogError("Already Exist SOL_EMPLOY_DATA {0}", data.CharCode);
            return;
        }
        m_dicEmployData.Add(data.CharCode, data);
    }

    public void RefleshCanEmployList()
    {
        CSingleton<SolEmployManager>.Instance.ClearCanEmployList();

        int innLevel = CSingleton<ProductManager>.Instance.GetProductLevel(ePRODUCT_LIST.INN);

        int sumVisitRate = 0;

        //올라간 Inn레벨에 가능한 SOL_EMPLOY_DATA의 총 Weight값
        //리플레시를 할때마다 해당 레벨에 불가능한 (ex SOL_EMPLOY_DATA의 innlevel이 현재레벨보다 높을 경우)
        //용병은 리스트에 추가되지않음..
        foreach (KeyValuePair<string, SOL_EMPLOY_DATA> keyValue in m_dicEmployData)
        {
            SOL_EMPLOY_DATA employData = keyValue.Value;

            //용병추가에 필요한 레벨보다 Inn의 현재 레벨이 낮을 경우 Content체크 안함.
            if (employData.InnLevel > innLevel)
                continue;

            sumVisitRate += employData.VisitRate;
        }

        // Weighted draw: rows within the current inn level contribute their VisitRate to the sum,
        // the roll falls in [0, sum), and the first row whose running total exceeds the roll is
        // picked. Example: eligible A=10 and B=30 give sum 40; a roll of 25 passes A at 10 and
        // picks B at 40.
        for (int i = 0; i < MAX_EMPLOY_LIST_COUNT; ++i)
        {
            //weight값의 총 합을 구한 뒤 weight값 내에서 용병을 선출
            int nowVisitRate = UnityEngine.Random.Range(0, sumVisitRate);

            int curSumRate = 0;

            foreach (KeyValuePair<string, SOL_EMPLOY_DATA> keyValue in m_dicEmployData)
            {
                SOL_EMPLOY_DATA employData = keyValue.Value;

                //용병추가에 필요한 레벨보다 Inn의 현재 레벨이 낮을 경우 Content체크 안함.
                if (employData.InnLevel > innLevel)
                    continue;

                curSumRate += employData.VisitRate;

                //용병 선출
                if (nowVisitRate < curSumRate)
                {
                    // The same row can be drawn more than once; each draw creates a new character
                    // from the row's char code and grade.
                    CharBase soldier = CSingleton<CharManager>.Instance.GetCreateSol(employData.CharCode, employData.SolGrade, innLevel);

                    AddCanEmployList(soldier);

                    break;
                }
            }

        }

        // The new list is saved right away.
        WriteXML_INN();
    }

    #region EmployGold
    /////EmployGold
    public void AddEmployGoldData(SOL_EMPLOY_GOLD_DATA data)
    {
        if (m_dicEmployGoldData.ContainsKey(data.Level))
        {
            MessageManager.LogError("AddEmployGoldData Exist SOL_EMPLOY_GOLD_DATA {0}", data.Level);
            return;
        }
        m_dicEmployGoldData.Add(data.Level, data);
    }

    public long GetEmployGold(int level, byte grade)
    {
        // grade becomes a zero-based index into NeedGold_Grade, so grade 3 reads
        // NeedGold_Grade[2].
        grade--;

        //Grade1은 얻을 수 없으므로 리턴 0
        if (grade < 0)
            return 0;

        // A level with no gold row is logged and yields 0.
        if (!m_dicEmployGoldData.ContainsKey(level))
        {
            MessageManager.LogError("GetEmployGold not Exist SOL_EMPLOY_GOLD_DATA {0}", level);
            return 0;
        }

        SOL_EMPLOY_GOLD_DATA tabledata = m_dicEmployGoldData[level];

        if (tabledata.NeedGold_Grade.Length < grade)
        {
            MessageManager.LogError("GetEmployGold NeedGold_Grade Array Lenge Error {0} grade {1}", level, grade);
            return 0;
        }

        if (grade >= 0 && grade < tabledata.NeedGold_Grade.Length)
        {
            return tabledata.NeedGold_Grade[grade];
        }

        return 0;
    }

    #endregion

    //Manager
    public void ClearCanEmployList()
    {
        m_dicCanEmploy.Clear();
    }

    public Dictionary<int, CharBase> GetCanEmployList()
    {
        // An empty list triggers a refresh before the dictionary is returned by reference, so
        // callers see later changes to it.
        if (m_dicCanEmploy.Count <= 0)
            RefleshCanEmployList();

        return m_dicCanEmploy;
    }

    public void AddCanEmployList(CharBase charBase)
    {
        // The current count is used as the key, so entries added to an empty list get keys 0, 1, 2
        // in order.
        m_dicCanEmploy.Add(m_dicCanEmploy.Count, charBase);
    }

    public bool IsExistCanEmployList(int index)
    {
        return m_dicCanEmploy.ContainsKey(index);
    }

    public bool RemoveCanEmployList(int index)
    {
        if (!IsExistCanEmployList(index))
            return false;

        // Removal is saved immediately; the remaining keys are not renumbered.
        m_dicCanEmploy.Remove(index);
        WriteXML_INN();

        return true;
    }




    //XML

    public void WriteXML_INN()
    {
        // Rebuilds the whole file from the current list; only entries that are PlayerSoldier
        // instances are written.
        XMLWrite loader = new XMLWrite("INN");


        System.Xml.XmlElement RootElement = loader.CreateSubRoot("INN");

        foreach (KeyValuePair<int, CharBase> keyValue in m_dicCanEmploy)
        {
            PlayerSoldier charInfo = keyValue.Value as PlayerSoldier;

            if (null == charInfo)
                continue;

            charInfo.WriteXml(loader, RootElement);
        }

        loader.Save();
    }


    public void ReadXML_INN()
    {
        XMLRead loader = new XMLRead("INN");
        System.Xml.XmlElement INNElement = loader.GetCategoryRoot("INN");



        if (null == INNElement)
            return;

        // Soldiers are keyed 0, 1, 2 in file order and added to the existing list, so it must not
        // already hold those keys; a missing root or list just returns.
        int index = 0;
        System.Xml.XmlNodeList itemList = INNElement.GetElementsByTagName("Soldier");
        if (null == itemList)
            return;

        foreach (System.Xml.XmlNode node in itemList)
        {
            PlayerSoldier charInfo = new PlayerSoldier(node);

            m_dicCanEmploy.Add(index++, charInfo);
        }
    }
}
