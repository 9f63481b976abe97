/*
 * Holds quest definitions keyed by index and sub-index, plus per-quest progress saved to the
 * "Quest" XML category. Progress changes set m_isChanged, and Update writes the whole set only
 * when m_isChanged is set and the 3-second m_updateTimer reports its end. ReadXML loads saved
 * entries with Dictionary.Add, so it should run before any progress is added, or a repeated index
 * throws.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// One saved progress entry, written as a questinfo element with index, subindex and count
/// attributes.
/// </summary>
public class QuestSaveInfo
{
    public int index = 0;
    public int subIndex = 0;
    public int count = 0;

    public QuestSaveInfo() { }

    public QuestSaveInfo(XmlNode ItemElement)
    {
        ReadXML(ItemElement);
    }

    public void WriteXML(XMLWrite loader, XmlElement ItemListElement)
    {
        XmlElement ItemElement = loader.CreateElement(ItemListElement, "questinfo");
        ItemElement.SetAttribute("index", index.ToString());
        ItemElement.SetAttribute("subindex", subIndex.ToString());
        ItemElement.SetAttribute("count", count.ToString());
    }

    public void ReadXML(XmlNode ItemElement)
    {
        XMLRead.GetAttribute(ItemElement, "index", out index);
        XMLRead.GetAttribute(ItemElement, "subindex", out subIndex);
        XMLRead.GetAttribute(ItemElement, "count", out count);
    }
};

public class GameQuestManager : CSingleton<GameQuestManager>
{
	bool									m_isChanged = false;

    /// <summary>
    /// First key is the quest index, second the sub-index.
    /// </summary>
    MultiKeyDictionary<int, int, QUEST_DATA> m_listQuestData        = new MultiKeyDictionary<int, int, QUEST_DATA>();
    /// <summary>
    /// Keyed by quest index alone, so each index has at most one progress entry, holding the
    /// sub-index last stored.
    /// </summary>
    Dictionary<int, QuestSaveInfo>           m_listQuestCount       = new Dictionary<int, QuestSaveInfo>();

    FrameTimer m_updateTimer                                        = new FrameTimer( 3.0f );

    GameQuestManager()
    {        
    }

    public bool Initialize()
    {
        new Table_QUEST_DATA();

        return true;
    }

    public bool AddQuestData( QUEST_DATA data )
    {
        if ( m_listQuestData.ContainsKey( data.Index, data.SubIndex ) )
        {
            MessageManager.LogError( "Error Exist AddQuestData Index {0} subIndex {1}", data.Index, data.SubIndex );
            return false;
        }

        m_listQuestData.Add( data.Index, data.SubIndex, data );

        return true;
    }

    /// <summary>
    /// Returns the inner sub-index dictionary for an index, or null when the index is unknown.
    /// </summary>
    public Dictionary<int, QUEST_DATA> GetQuestDataList( int index )
    {
        if ( m_listQuestData.ContainsKey( index ) == false )
        {
            return null;
        }

        return m_listQuestData[ index ];
    }

    //index는 다 첫번재꺼임.
    public QUEST_DATA GetFirstQuestData( int index )
    {
        // Takes the first value the inner dictionary enumerates. If the dictionary is empty,
        // MoveNext fails and Current is the default, null.
        Dictionary<int, QUEST_DATA> dic = GetQuestDataList( index );

        if ( dic == null ) return null;

        Dictionary<int, QUEST_DATA>.ValueCollection.Enumerator enumerator = dic.Values.GetEnumerator();
        enumerator.MoveNext();

        return enumerator.Current;
    }

    public MultiKeyDictionary<int, int, QUEST_DATA> QuestDataList()
    {
        return m_listQuestData;
    }

    public QuestSaveInfo GetQuestSaveInfo( int index )
    {
        if ( m_listQuestCount.ContainsKey( index ) == false )
        {
            return null;
        }

        return m_listQuestCount[ index ];
    }

    /// <summary>
    /// Creates the entry on first use from the index's first quest data at count 0, then adds
    /// count. For example, with no entry for index 5 and first data (5, 1), it creates {5, 1, 0},
    /// and count 3 makes it 3. An index with no quest data is logged and ignored.
    /// </summary>
    public void AddQuestSaveInfoCount( int index, int count )
    {
        QuestSaveInfo questInfo = GetQuestSaveInfo( index );

        if ( questInfo == null )
        {
            QUEST_DATA data = GetFirstQuestData( index );

            if ( data == null )
            {
                MessageManager.LogError( "Error SetQuestSaveInfo not exist index {0}", index );
                return;
            }
            questInfo = new QuestSaveInfo();

            questInfo.index = data.Index;
            questInfo.subIndex = data.SubIndex;

            m_listQuestCount.Add( questInfo.index, questInfo );
        }

        questInfo.count += count;
        m_isChanged = true;
    }

    /// <summary>
    /// Overwrites all three fields, creating the entry when the index is missing, and marks the
    /// data for the next timed write.
    /// </summary>
    public void SetQuestSaveInfo( int index, int subIndex, int count )
    {
        if ( m_listQuestCount.ContainsKey( index ) == false )
        {
            m_listQuestCount.Add( index, new QuestSaveInfo() );
        }

        QuestSaveInfo questInfo = m_listQuestCount[ index ];

        questInfo.index     = index;
        questInfo.subIndex  = subIndex;
        questInfo.count     = count;

        m_isChanged = true;
    }

    public void Update()
    {
        if ( m_isChanged == false ) return;
        if ( m_updateTimer.IsEnd_SetNext() == false ) return;

        // WriteXML resets m_isChanged, so further writes wait for the next change.
        WriteXML();
    }

    public void ReadXML()
    {
        XMLRead loader = new XMLRead( "Quest" );
        XmlElement catRootElement = loader.GetCategoryRoot( "Quest" );

        if ( catRootElement == null ) return;

        XmlNodeList itemList = catRootElement.GetElementsByTagName( "questinfo" );

        if ( itemList == null ) return;

        foreach ( XmlNode ItemElement in itemList )
        {
            QuestSaveInfo info = new QuestSaveInfo( ItemElement );
            // Add throws if the file repeats an index or the index is already in memory.
            m_listQuestCount.Add( info.index, info );
        }
    }

    public void WriteXML()
    {
        XMLWrite writer = new XMLWrite( "Quest" );
        XmlElement subRootElement = writer.CreateSubRoot( "Quest" );
  
        foreach ( KeyValuePair<int, QuestSaveInfo> saveInfo in m_listQuestCount )
        {
            // Entries with index 0 are not saved.
            if ( saveInfo.Value.index == 0 ) continue;            

            saveInfo.Value.WriteXML( writer, subRootElement );
        }
        
        writer.Save();

        // Cleared only after Save, so the flag means unsaved changes exist.
        m_isChanged = false;
    }
}
