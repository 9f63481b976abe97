/*
 * Fills one quest row from its QUEST_DATA and saved progress: the title and condition text with a
 * progress suffix, the row's position in its group, and the item and gold rewards.
 */
using UnityEngine;

public class QuestSubList : MonoBehaviour {

    public UILabel m_lbQuestNo;
    public UILabel m_lbTitle;
    public UILabel m_lbClearButtonText;
    public UILabel m_lbNotClearButtonText;
    public UIButton m_btClear;
    public UILabel m_lbTextMsg;
    public UILabel m_lbItemName;
    public UILabel m_lbGold;

    public void SetBaseData(QUEST_DATA data, int count, int totalCount, QuestSaveInfo info)
    {
        // Progress is 0 when nothing is saved; with a count of 2 and a condition of 5, the suffix
        // is built from 2 and 5.
        int questCount = info == null ? 0 : info.count;

        string question = CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, (int)eCODE_TEXT_INTERFACE.QUEST_CONDITION_QUESTION,
            new string[] { 
                "count1", questCount.ToString(),
                "count2" , data.ConditionCount.ToString()});
        
        // Only texts with a positive condition count receive it as a parameter.
        if (data.ConditionCount > 0)
        {
            m_lbTitle.text = CSingleton<TextManager>.Instance.GetText(eTEXT.QUEST, data.TitleTextKey, 
                new string[] { "count", data.ConditionCount.ToString() });
            m_lbTextMsg.text = CSingleton<TextManager>.Instance.GetText(eTEXT.QUEST, data.ConditionTextKey,
                new string[] { "count", data.ConditionCount.ToString() }) + question;
        }
        else
        {
            m_lbTitle.text = CSingleton<TextManager>.Instance.GetText(eTEXT.QUEST, data.TitleTextKey);
            m_lbTextMsg.text = CSingleton<TextManager>.Instance.GetText(eTEXT.QUEST, data.ConditionTextKey) + question;
        }

        
        // The label's current text serves as the lookup key and is replaced by the result, so this
        // expects a freshly instantiated row, as QuestDlg creates on every rebuild.
        m_lbQuestNo.text = CSingleton<TextManager>.Instance.GetText(m_lbQuestNo.text, 
            new object[] { 
                "count1", count,
                "count2" , totalCount});
        m_lbClearButtonText.text = CSingleton<TextManager>.Instance.GetText(m_lbClearButtonText.text);
        m_lbNotClearButtonText.text = CSingleton<TextManager>.Instance.GetText(m_lbNotClearButtonText.text);

        ITEM_INFO item = CSingleton<ItemManager>.Instance.GetItemInfoData(data.RewardUnique);

        // If the reward unique has no item info, the item name is left empty; the gold still
        // shows.
        if (item != null)
        {
            m_lbItemName.text = item.GetItemName();
        }
        else
        {
            m_lbItemName.text = string.Empty;
        }
        m_lbGold.text = data.RewardGold.ToString();
    }

	
}
