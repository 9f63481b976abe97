/*
 * Keeps per-move snapshots of the 2048 grid in memory and in an XML store opened as "_2048History"
 * under a History element. Each _2048GridHistory serialises itself as one child element named
 * after its move count, with combo block numbers and block save data as its children. ReadFile
 * rebuilds the move-count dictionary from those elements, and SaveFile replaces one move's element
 * on disk. Clear empties both and resets the user's play counters. Initialize reads the file, so
 * it has to run before history is looked up.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// Snapshot of one move: counters, populations, saved blocks, and the block numbers updated on the
/// last turn. m_curComboCount is not read or written by the XML methods.
/// </summary>
public class _2048GridHistory
{
    public int m_moveCount;
    public long m_totalPopulation;
    public long m_curStagePopulation;
    
    public int m_curComboCount;

    public List<_2048BlockSaveData> m_list = new List<_2048BlockSaveData>();
    public HashSet<int> m_lastTurnUpdateBlock = new HashSet<int>();

    public _2048GridHistory()
    {

    }

    #region ReadXml, WriteXml
    public void ReadXml(XmlNode element)
    {        
        XMLRead.GetAttribute(element, "moveCount", out m_moveCount);
        XMLRead.GetAttribute(element, "totalPopulation", out m_totalPopulation);
        XMLRead.GetAttribute(element, "curStagePopulation", out m_curStagePopulation);

        XmlNodeList xmlNodeList = element.ChildNodes;
        if (xmlNodeList == null)
        {
            return;
        }

        m_list.Clear();

        // Child elements whose name contains "comboBlockNum" hold the last-turn block numbers;
        // every other child is parsed as block save data.
        foreach (XmlNode node in xmlNodeList)
        {
            if (node.Name.Contains("comboBlockNum"))
            {
                int num = 0;
                XMLRead.GetAttribute(node, "blockNum", out num);
                m_lastTurnUpdateBlock.Add(num);
                continue;
            }

            _2048BlockSaveData tempData = new _2048BlockSaveData();
            tempData.ReadXml(node);
            m_list.Add(tempData);
        }
    }

    public void WriteXml(XMLReadWriter loader, XmlElement parentElement)
    {       
        // The element name is "_" plus the move count, so move 12 becomes "_12". SaveFile finds
        // and removes snapshots by this same name.
        XmlElement element = loader.CreateElement(parentElement, "_" + m_moveCount);
        element.SetAttribute("moveCount", m_moveCount.ToString());
        element.SetAttribute("totalPopulation", m_totalPopulation.ToString());
        element.SetAttribute("curStagePopulation", m_curStagePopulation.ToString());

        foreach (int num in m_lastTurnUpdateBlock)
        {
            // Names such as "comboBlockNum7" match the Contains check in ReadXml, which sends them
            // back into m_lastTurnUpdateBlock.
            XmlElement comboElement = loader.CreateElement(element, "comboBlockNum" + num);
            comboElement.SetAttribute("blockNum", num.ToString());
        }

        for (int i = 0; i < m_list.Count; ++i)
        {
            m_list[i].WriteXml(loader, element);
        }
    }
    #endregion ReadXml, WriteXml
}
public class _2048HistoryManager : CSingleton<_2048HistoryManager> 
{
    // key : moveCount
    public Dictionary<int, _2048GridHistory> m_listHistory = new Dictionary<int, _2048GridHistory>();
    
    XMLReadWriter m_xml = new XMLReadWriter("_2048History");
    /// <summary>
    /// Distance back from the saved move whose element SaveFile also removes.
    /// </summary>
    int m_saveTurn = 1;

    _2048HistoryManager()
    {

    }

    public bool Initialize()
    {
        ReadFile();
        return true;
    }

    #region History Data
    public void Clear(bool isRestart=false)
    {
        m_listHistory.Clear();        
        CSingleton<_2048User>.Instance.m_maxComboCount.Reset();
        CSingleton<_2048User>.Instance.m_moveCount.Reset();
        CSingleton<_2048User>.Instance.m_airportTurn.Reset();
        CSingleton<_2048User>.Instance.SetCurStagePopulation(0);
        CSingleton<_2048User>.Instance.m_playTime.Reset();
        CSingleton<_2048User>.Instance.m_comboCount.Reset();

        // On a restart the mission index and current map code are kept, so the same stage can be
        // replayed; otherwise both are reset.
        if (isRestart == false)
        {
            CSingleton<_2048User>.Instance.SaveMissionIndex(0);
            CSingleton<_2048User>.Instance.m_curPlayMapCode.Set(string.Empty);
        }
                        
        // Empties the History node (a document with no root element can't be saved), then writes it to disk.
        m_xml.CreateSubRoot("History").RemoveAll();
        m_xml.Save();
    } 
    #endregion History Data

    #region ReadFile, SaveFile
    public void ReadFile()
    {
        m_listHistory.Clear();

        XmlElement element = m_xml.CreateSubRoot("History");
        XmlNodeList xmlNodeList = element.ChildNodes;
        if (xmlNodeList == null)
        {
            return;
        }

        for (int i = 0; i < xmlNodeList.Count; ++i)
        {
            _2048GridHistory node = new _2048GridHistory();
            node.ReadXml(xmlNodeList[i]);
            // Dictionary.Add throws if two stored elements carry the same moveCount.
            m_listHistory.Add(node.m_moveCount, node);
        }
    }

    public void SaveFile(int moveCount)
    {
        // Only moves already placed in m_listHistory can be saved; any other move count is
        // ignored.
        if (m_listHistory.ContainsKey(moveCount) == false)
        {
            return;
        }

        _2048GridHistory saveGridHistory = m_listHistory[moveCount];

        XmlElement element = m_xml.CreateSubRoot("History");

        // 지울 것을 지우고
        XmlNode node = m_xml.FindChildNode(element, "_" + moveCount);
        if (node != null)
        {
            element.RemoveChild(node);
        }

        // Example: saving move 5 removes "_5" and "_4" before "_5" is written again. When every
        // move is saved in order, the file holds a single snapshot.
        node = m_xml.FindChildNode(element, "_" + (moveCount - m_saveTurn));
        if (node != null)
        {
            element.RemoveChild(node);
        }

        // 저장하기!
        saveGridHistory.WriteXml(m_xml, element);
        m_xml.Save();
    } 
    #endregion ReadFile, SaveFile
}
