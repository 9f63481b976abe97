/*
 * Title-up reward dialog. Awake reads the player's current title level and, when a title entry
 * exists, creates that title's reward spaceship under m_spSpaceShipBG, fits its sprites to the
 * background, shows the spaceship name and plays the title-up sound. SetTitleText is called
 * separately with a title entry and fills the congratulation text, gem reward, reward spaceship
 * frame and at most one item reward. The dialog type is registered with the grid manager while the
 * dialog exists.
 */
using UnityEngine;

public class _2048PlayerTitleGetDlg : DlgBase
{
    public UISprite         m_backGround;
    public UISprite         m_spSpaceShipBG;
    public UILabel          m_lbSpaceShipName;
    public UILabel          m_lbText;
    public UISprite         m_spRewardIcon;
    public UILabel          m_lbReward;
    public UILabel          m_lbCash;
    public SpaceshipFrame   m_rewardSpaceship;

    void Awake()
    {
        m_bBackKeyClose = true;
        InitDlgBase(eDLG_TYPE._2048PLAYER_TITLE_GET_DLG, DLG_POSITION.MIDDLE);
        CSingleton<_2048GridManager>.Instance.m_setOpenDlg.Add(GetDlgType());

        int titleLevel = CSingleton<_2048User>.Instance.GetTitleLevel();
        _2048TITLE_INFO titleData = CSingleton<_2048TitleManager>.Instance.GetTitleInfoData(titleLevel);
        // With no title entry nothing below runs, and the title-up sound does not play.
        if (titleData == null)
            return;

        GameObject obj = ObjectManager.CreateGameObject("Images/Char/SpaceShips/" + titleData.Reward_Spaceship, m_spSpaceShipBG.gameObject.transform);
        // Centers the ship on the background it was parented to.
        obj.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);

        UISprite[] sprites = obj.GetComponentsInChildren<UISprite>();
        for (int i = 0; i < sprites.Length; i++)
        {
            // Offsets each child depth by the background's depth, so every part sorts at or above
            // the background and the parts keep their order; background depth 10 with child depth
            // 2 gives 12.
            sprites[i].depth = m_spSpaceShipBG.depth + sprites[i].depth;
            // Every sprite is stretched to the background's width and height, whatever its own
            // size was.
            sprites[i].width = m_spSpaceShipBG.width;
            sprites[i].height = m_spSpaceShipBG.height;
        }

        _2048SPACESHIP_INFO spaceShip = CSingleton<_2048TitleManager>.Instance.GetSpaceShipData(titleData.Reward_Spaceship);
        if (spaceShip != null)
        {
            m_lbSpaceShipName.text = CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, spaceShip.SpaceshipTextKey);
        }

        CSingleton<GameSoundManager>.Instance.PlaySound(eAUDIO_TYPE.SFX, "TITLE_UP");
    }

    public override void OnDestroy()
    {
        CSingleton<_2048GridManager>.Instance.m_setOpenDlg.Remove(GetDlgType());
        base.OnDestroy();
    }

    public void SetTitleText(_2048TITLE_INFO data) {
        // Text 46 gets the title's localized name in its 'title' placeholder.
        m_lbText.text = CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, 46, "title", CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, data.Title_TextKey));
        m_lbCash.text = StringTool.GetCommaNum(data.RewardGem);
        m_rewardSpaceship.Set(data.Reward_Spaceship);

        // Same priority as the title list rows: only the first positive reward among bomb, auto
        // play, upgrade building and gold-exp buff is shown.
        if (data.Reward_Bomb > 0)
        {
            SetItemIcon(e2048SKILL_TYPE.BOMB, data.Reward_Bomb);
        }
        else
        if (data.Reward_Auto > 0)
        {
            SetItemIcon(e2048SKILL_TYPE.AUTO_PLAY, data.Reward_Auto);
        }
        else
        if (data.Reward_UpgradeBuilding > 0)
        {
            SetItemIcon(e2048SKILL_TYPE.UPGRADE_BUILGIND, data.Reward_UpgradeBuilding);
        }
        else
        if (data.Reward_ExpGoldBuff > 0)
        {
            SetItemIcon(e2048SKILL_TYPE.GOLD_EXP_BUFF, data.Reward_ExpGoldBuff);
        }
    }

    public void SetItemIcon(e2048SKILL_TYPE type, int count)
    {
        GameTool.SetSprite(m_spRewardIcon.gameObject, "Atlas/DreamAtlas", CSingleton<SkillManager2>.Instance.GetSkillIcon(type));
        m_lbReward.text = StringTool.GetCommaNum(count);
    }

    public void Update() {
        
    }
}
