/*
 * Player profile dialog filled entirely in Awake: level, total population, current title icon and
 * name, an experience bar for progress within the current level, one label per passive buff, and
 * up to four skill rows. Buff values come from SkillManager2 and most are divided by 100 to print
 * as percentages. SetIcon fills the skill rows in call order through m_skillIndex, taking each
 * skill's number from the current level's SkillValue table. The dialog type is registered with the
 * grid manager while the dialog exists.
 */
using System.Collections.Generic;
using UnityEngine;

public class _2048MyInfoDlg : DlgBase
{
    public UILabel      m_lbLevel;
    public GaugeBarScript m_expBar;

    public UISprite     m_spUfoIcon;
    public UISprite     m_spTitleIcon;
    public UILabel      m_lbPopulation;
    public UILabel      m_lbTitleName;

    public UILabel      m_lbCOMBINEGOLD;
    public UILabel      m_lbCOMBINEEXP;
    public UILabel      m_lbADDBUFFGOLD;
    public UILabel      m_lbGOLDSPACESHIPBONUS;
    public UILabel      m_lbGEMSPACESHIPBONUS;
    public UILabel      m_lbADDBUFFAUTO;
    public UILabel      m_lbAUTOMOVESPEED;
    public UILabel      m_lbCOMBINEPOP;

    public List<UISprite>   m_spSkillIcon = new List<UISprite>();
    public List<UILabel>    m_spSkillName = new List<UILabel>();
    public List<UILabel>    m_spSkillDescription = new List<UILabel>();
    public List<UILabel>    m_spSkillChangeDescription = new List<UILabel>();

    /// <summary>
    /// Next free skill row; each successful SetIcon advances it, so rows fill in the order Awake
    /// calls SetIcon.
    /// </summary>
    int             m_skillIndex;

    public void Awake()
    {
        InitDlgBase(eDLG_TYPE._2048MY_INFO_DLG, DLG_POSITION.MIDDLE);
        CSingleton<_2048GridManager>.Instance.m_setOpenDlg.Add(GetDlgType());

        m_lbLevel.text = CSingleton<_2048User>.Instance.m_level.ToString();
        m_lbPopulation.text = StringTool.GetCommaNum(CSingleton<_2048User>.Instance.m_totalPopulation.Get());

        _2048TITLE_INFO titleData = CSingleton<_2048TitleManager>.Instance.GetTitleInfoData(CSingleton<_2048User>.Instance.GetTitleLevel());

        if (titleData != null)
        {
            // Each widget is checked on its own, so a prefab missing one of them still shows the
            // other.
            if (m_spTitleIcon != null)
                GameTool.SetSprite(m_spTitleIcon.gameObject, "Atlas/DreamAtlas", titleData.IconName);

            if (m_lbTitleName != null)
                m_lbTitleName.text = CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, titleData.Title_TextKey);
        }
        else
        {
            m_lbTitleName.text = string.Empty;
        }

        _2048LEVEL_EXP currentLevel = CSingleton<_2048User>.Instance.GetCurLevelExpData();
        _2048LEVEL_EXP nextLevel    = CSingleton<_2048User>.Instance.GetNextLevelExpData();

        // Experience span of the current level; it stays 0 when either level entry is missing.
        // Example: thresholds 1,000 and 1,500 give 500.
        long needExp = 0;
        if (currentLevel != null && nextLevel != null) {
            needExp = nextLevel.Exp - currentLevel.Exp;
        }

        // Experience earned inside the current level: a total of 1,200 over a threshold of 1,000
        // gives 200, so the bar shows 200 of 500.
        long myExp = CSingleton<_2048User>.Instance.GetExp() - currentLevel.Exp;
        m_expBar.UpdateNum(myExp, needExp);

        // Buff values are read as hundredths of a percent, so 250 prints as +2.5%; ADDBUFFGOLD and
        // ADDBUFFAUTO below are printed raw, with no division and no percent sign.
        m_lbCOMBINEGOLD.text        = "+" + (CSingleton<SkillManager2>.Instance.GetBuffValue(e2048SKILL_TYPE.COMBINEGOLD)/100.0f).ToString()+"%";
        m_lbCOMBINEEXP.text         = "+" + (CSingleton<SkillManager2>.Instance.GetBuffValue(e2048SKILL_TYPE.COMBINEEXP) / 100.0f).ToString() + "%";
        m_lbADDBUFFGOLD.text        = "+" + (CSingleton<SkillManager2>.Instance.GetBuffValue(e2048SKILL_TYPE.ADDBUFFGOLD)).ToString();
        m_lbGOLDSPACESHIPBONUS.text = "+" + (CSingleton<SkillManager2>.Instance.GetBuffValue(e2048SKILL_TYPE.GOLDSPACESHIPBONUS) / 100.0f).ToString() + "%";
        m_lbGEMSPACESHIPBONUS.text  = "+" + (CSingleton<SkillManager2>.Instance.GetBuffValue(e2048SKILL_TYPE.GEMSPACESHIPBONUS) / 100.0f).ToString() + "%";
        m_lbADDBUFFAUTO.text        = "+" + (CSingleton<SkillManager2>.Instance.GetBuffValue(e2048SKILL_TYPE.ADDBUFFAUTO)).ToString();
        m_lbAUTOMOVESPEED.text      = "+" + (CSingleton<SkillManager2>.Instance.GetBuffValue(e2048SKILL_TYPE.AUTOMOVESPEED) / 100.0f).ToString() + "%";
        m_lbCOMBINEPOP.text         = "+" + (CSingleton<SkillManager2>.Instance.GetBuffValue(e2048SKILL_TYPE.COMBINEPOP) / 100.0f).ToString() + "%";

        // The order of these calls decides which row each skill gets; a null skill uses no row, so
        // the skills after it move up.
        SetIcon(CSingleton<SkillManager2>.Instance.GetSkillData(e2048SKILL_TYPE.BOMB));
        SetIcon(CSingleton<SkillManager2>.Instance.GetSkillData(e2048SKILL_TYPE.AUTO_PLAY));
        SetIcon(CSingleton<SkillManager2>.Instance.GetSkillData(e2048SKILL_TYPE.UPGRADE_BUILGIND));
        SetIcon(CSingleton<SkillManager2>.Instance.GetSkillData(e2048SKILL_TYPE.GOLD_EXP_BUFF));
    }

    public override void OnDestroy()
    {
        CSingleton<_2048GridManager>.Instance.m_setOpenDlg.Remove(GetDlgType());
        base.OnDestroy();
    }

    public void SetIcon(SkillData data) {
        // Returns without using a row when there is no skill data or every row is already filled.
        if (data == null || m_skillIndex >= m_spSkillIcon.Count)
            return;

        _2048LEVEL_EXP expInfo = CSingleton<_2048User>.Instance.GetCurLevelExpData();
        if (expInfo == null)
            return;

        // SkillValue is indexed by the numeric value of the skill type, so the table's order has
        // to follow e2048SKILL_TYPE.
        float skillValue = expInfo.SkillValue[(int)data.eSkillType];

        GameTool.SetSprite(m_spSkillIcon[m_skillIndex].gameObject, "Atlas/DreamAtlas", data.SkillIcon);
        m_spSkillName[m_skillIndex].text = CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, data.SkillName);
        // The same skillValue fills the 'count' placeholder of the title text and the 'after'
        // placeholder of the change description.
        m_spSkillDescription[m_skillIndex].text = CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, data.SkillTitle, "count", skillValue);
        m_spSkillChangeDescription[m_skillIndex].text = CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, data.MyInfoSkillDesc,"after", skillValue);

        m_skillIndex++;
    }

    public void OnClickPlayTitle()
    {
        Close();
        CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE._2048PLAYER_TITLE_DLG);
    }
}
