/*
 * One row of the title list, filled by SetData from a title entry: name, required population, gem
 * reward, spaceship frame, and at most one item reward icon with its count.
 */
using UnityEngine;

public class _2048PlayTitleSubList : SubDlgBase
{
    public SpaceshipFrame m_spaceShipFrame;
    public UISprite m_spSpaceShipBG;
    public UILabel  m_lbTitle;
    public UILabel  m_lbValue;
    public UILabel  m_lbCash;
    public UISprite m_spItemIcon;
    public UILabel  m_lbItemCount;

    public void SetData(_2048TITLE_INFO data) 
    {
        m_lbTitle.text      = CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, data.Title_TextKey);
        m_lbValue.text      = StringTool.GetCommaNum(data.Population);
        m_lbCash.text       = StringTool.GetCommaNum(data.RewardGem);
        // Stays 0 when the title grants none of the four item rewards; the icon then keeps its
        // prefab sprite.
        m_lbItemCount.text  = "0";

        _2048SPACESHIP_INFO spaceShipFrame = CSingleton<_2048TitleManager>.Instance.GetSpaceShipData(data.IconName);
        m_spaceShipFrame.Set(spaceShipFrame);

        // Only the first positive reward in the order bomb, auto play, upgrade building, gold-exp
        // buff is shown, so a title with 2 bombs and 1 auto play shows just the 2 bombs.
        if (data.Reward_Bomb > 0)
        {
            SetItemIcon(e2048SKILL_TYPE.BOMB, data.Reward_Bomb);
        }else
        if (data.Reward_Auto > 0)
        {
            SetItemIcon(e2048SKILL_TYPE.AUTO_PLAY, data.Reward_Auto);
        }else
        if (data.Reward_UpgradeBuilding > 0)
        {
            SetItemIcon(e2048SKILL_TYPE.UPGRADE_BUILGIND, data.Reward_UpgradeBuilding);
        }else
        if (data.Reward_ExpGoldBuff > 0)
        {
            SetItemIcon(e2048SKILL_TYPE.GOLD_EXP_BUFF, data.Reward_ExpGoldBuff);
        }
    }

    public void SetItemIcon(e2048SKILL_TYPE type, int count) 
    {
        GameTool.SetSprite(m_spItemIcon.gameObject, "Atlas/DreamAtlas", CSingleton<SkillManager2>.Instance.GetSkillIcon(type));
        m_lbItemCount.text = StringTool.GetCommaNum(count);
    }
}
