/*
 * Shows one skill's cost, the player's item count for it, its remaining buff turns and whether it
 * is active, on a UI button. Awake maps the serialized skill type to two saved-item keys, one for
 * the owned item count and one for buff turns, then switches the labels to the dynamic font.
 * SetInfo writes the cost for the skill type and then calls SetState, which reads the counts and
 * toggles the effect objects. SetState reads the keys that Awake chose.
 */
using UnityEngine;

public class _2048SkillButton : MonoBehaviour {

    public UILabel m_lbSkillCost;
    public UILabel m_lbRemaindTurnCount;
    public UILabel m_lbItemCount;

    public GameObject m_objPlayButtonEffect;
    public GameObject m_objUsing;

    public TweenAlpha m_helpEffect;
    /// <summary>
    /// Left at MAX, no branch in Awake matches, so both saved-item keys also stay MAX.
    /// </summary>
    public e2048SKILL_TYPE m_skillType = e2048SKILL_TYPE.MAX;

    private eSAVE_ITEM m_eIitemCountType = eSAVE_ITEM.MAX;
    private eSAVE_ITEM m_eBuffTurnType = eSAVE_ITEM.MAX;

    public void Awake()
    {
        // This is a separate if, not part of the chain below, but the chain tests other values, so
        // at most one branch sets the keys.
        if (m_skillType == e2048SKILL_TYPE.DELETE_BLOCK)
        {
            m_eIitemCountType = eSAVE_ITEM.BOMB_ITEM;
            // Delete-block and upgrade-building have no buff-turn key, so SetState reads the turn
            // count with MAX.
            m_eBuffTurnType = eSAVE_ITEM.MAX;
        }
        if (m_skillType == e2048SKILL_TYPE.AUTO_PLAY)
        {
            m_eIitemCountType = eSAVE_ITEM.AUTO_PLAY_SKILL_ITEM;
            m_eBuffTurnType = eSAVE_ITEM.AUTO_PLAY_SKILL_TURN;
        }
        else if (m_skillType == e2048SKILL_TYPE.GOLD_EXP_BUFF)
        {
            m_eIitemCountType = eSAVE_ITEM.GOLD_EXP_BUFF_ITEM;
            m_eBuffTurnType = eSAVE_ITEM.GOLD_EXP_BUFF_TURN;
        }
        else if (m_skillType == e2048SKILL_TYPE.UPGRADE_BUILGIND)
        {
            m_eIitemCountType = eSAVE_ITEM.UPGRADE_BUILDING_ITEM;
            m_eBuffTurnType = eSAVE_ITEM.MAX;
        }
        SetDynamicFont();
    }

    void SetDynamicFont()
    {
        // Passing true also collects labels on inactive children.
        UILabel[] tlb = gameObject.GetComponentsInChildren<UILabel>(true);

        for (int i = 0; i < tlb.Length; ++i)
        {
            // Labels that use a bitmap font keep both their font and their text.
            if (tlb[i].bitmapFont != null)
                continue;

            tlb[i].trueTypeFont = CSingleton<DlgManager>.Instance.m_font;
            // The label's current text is the lookup key, so calling this again would look up the
            // already-translated text.
            tlb[i].text = CSingleton<TextManager>.Instance.GetText(tlb[i].text);
        }
    }

    public void SetInfo()
    {
        if (m_skillType == e2048SKILL_TYPE.DELETE_BLOCK)
        {
            // Without map info the cost label keeps whatever text it already had.
            if (CSingleton<_2048GridManager>.Instance.m_mapInfo != null)
                m_lbSkillCost.text = StringTool.GetCommaNum(CSingleton<_2048GridManager>.Instance.m_mapInfo.Cost_Demolish);
        }
        else if (m_skillType == e2048SKILL_TYPE.AUTO_PLAY)
        {
            if (CSingleton<_2048GridManager>.Instance.m_mapInfo != null)
                m_lbSkillCost.text = StringTool.GetCommaNum(CSingleton<_2048GridManager>.Instance.m_mapInfo.Cost_AutoPlay);
        }
        else if (m_skillType == e2048SKILL_TYPE.UPGRADE_BUILGIND)
        {
            m_lbSkillCost.text = StringTool.GetCommaNum(CSingleton<SkillManager2>.Instance.UPGRADE_BUILGIND_COST);
        }
        else if (m_skillType == e2048SKILL_TYPE.GOLD_EXP_BUFF)
        {
            m_lbSkillCost.text = StringTool.GetCommaNum(CSingleton<SkillManager2>.Instance.GOLD_BUFF_COST);
        }
        SetState();
    }

    public void SetState()
    {
        if (m_lbRemaindTurnCount != null)
        {
            m_lbRemaindTurnCount.text = CSingleton<_2048User>.Instance.GetItemCount(m_eBuffTurnType).ToString();
            // The turn label hides when the count is zero or below.
            m_lbRemaindTurnCount.gameObject.SetActive(CSingleton<_2048User>.Instance.GetItemCount(m_eBuffTurnType) > 0);
        }
        m_lbItemCount.text = CSingleton<_2048User>.Instance.GetItemCount(m_eIitemCountType).ToString();
        if (m_objPlayButtonEffect != null)
            m_objPlayButtonEffect.SetActive(CSingleton<SkillManager2>.Instance.IsUsing(m_skillType) || CSingleton<_2048User>.Instance.GetItemCount(m_eBuffTurnType) > 0);

        if (m_objUsing != null)
            m_objUsing.SetActive(CSingleton<SkillManager2>.Instance.IsUsing(m_skillType));
    }

    public void ResetHelpEffect()
    {
        if( m_helpEffect == null )
            return;

        // Puts the larger alpha in from: with from 0 and to 1, the values become from 1 and to 0,
        // so the tween fades out.
        if (m_helpEffect.to > m_helpEffect.from)
        {
            float temp = m_helpEffect.from;
            m_helpEffect.from = m_helpEffect.to;
            m_helpEffect.to = temp;
        }
    }
}
