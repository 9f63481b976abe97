/*
 * Announces a level-up. Awake registers the dialog, shows the new level, max hearts and a sound,
 * then hands the current level's exp data to SetData. SetData shows one reward item and the gem
 * count. It then calls SetIcon for four skills, and each skill whose value changed since the
 * previous level fills the next slot. Finally it hides the two slots after the last filled one.
 */
using System.Collections.Generic;
using UnityEngine;

public class _2048LevelUpDlg : DlgBase
{
	public UISprite m_backGround;
	public UILabel m_lbLevelUpText;

	//보상아이템
	public UISprite m_spItemIcon;
	public UILabel m_lbItem;

	public UILabel m_lbGem;
	public UILabel m_lbMaxHeart;

	//스킬
	public List<UISprite> m_spSkillIcon = new List<UISprite>() ;
	public List<UILabel> m_spSkillName = new List<UILabel>() ;
	public List<UILabel> m_spSkillDescription = new List<UILabel>();
	public List<UILabel> m_spSkillChangeDescription = new List<UILabel>();

	/// <summary>
	/// The next free skill slot, shared by SetIcon and SetData's hide calls. It is never reset, so
	/// a second SetData call continues from where the first stopped.
	/// </summary>
	private int m_skillIndex = 0;

	// Use this for initialization
	void Awake()
	{
		InitDlgBase(eDLG_TYPE._2048LEVELUP_DLG, DLG_POSITION.MIDDLE);
		CSingleton<_2048GridManager>.Instance.m_setOpenDlg.Add(GetDlgType());

		// The text entry takes the level through the named argument "level".
		m_lbLevelUpText.text = CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, 41, new object[] { "level", CSingleton<_2048User>.Instance.GetLevel().ToString() } );

		_2048LEVEL_EXP expData = CSingleton<_2048User>.Instance.GetCurLevelExpData();
		m_lbMaxHeart.text = expData.MaxHeartCount.ToString();

		CSingleton<GameSoundManager>.Instance.PlaySound(eAUDIO_TYPE.SFX, "LEVEL_UP");

		SetData(CSingleton<_2048User>.Instance.GetCurLevelExpData());
	}

	public override void OnDestroy()
	{
		CSingleton<_2048GridManager>.Instance.m_setOpenDlg.Remove(GetDlgType());

		base.OnDestroy();
	}

	public void Update()
	{

	}

	public void SetItemIcon(e2048SKILL_TYPE type, int count)
	{
		GameTool.SetSprite(m_spItemIcon.gameObject, "Atlas/DreamAtlas", CSingleton<SkillManager2>.Instance.GetSkillIcon(type));
		m_lbItem.text = StringTool.GetCommaNum(count);
	}

	public void SetData(_2048LEVEL_EXP data)
	{
		// 아이템
		if(data.Reward_Auto > 0)
		{
			SetItemIcon(e2048SKILL_TYPE.AUTO_PLAY, data.Reward_Auto);
		}
		else if(data.Reward_Bomb > 0)
		{
			SetItemIcon(e2048SKILL_TYPE.BOMB, data.Reward_Bomb);
		}
		else if(data.Reward_UpgradeBuilding > 0)
		{
			SetItemIcon(e2048SKILL_TYPE.UPGRADE_BUILGIND, data.Reward_UpgradeBuilding);
		}
		else if(data.Reward_CoinBuff > 0)
		{
			SetItemIcon(e2048SKILL_TYPE.GOLD_EXP_BUFF, data.Reward_CoinBuff);
		}
		m_lbGem.text = StringTool.GetCommaNum(data.RewardGem);

		// 스킬
		//bomb
		SetIcon(CSingleton<SkillManager2>.Instance.GetSkillData(e2048SKILL_TYPE.BOMB));
		//auto
		SetIcon(CSingleton<SkillManager2>.Instance.GetSkillData(e2048SKILL_TYPE.AUTO_PLAY));
		//upgrade
		SetIcon(CSingleton<SkillManager2>.Instance.GetSkillData(e2048SKILL_TYPE.UPGRADE_BUILGIND));
		//Buff
		SetIcon(CSingleton<SkillManager2>.Instance.GetSkillData(e2048SKILL_TYPE.GOLD_EXP_BUFF));

		// This hides the two slots after the filled ones. If one skill changed, the index goes
		// from 1 to 2, so slots 1 and 2 are hidden. With four slots all filled, both calls return
		// early.
		HideSkillInfo(m_skillIndex++);
		HideSkillInfo(m_skillIndex);
	}

	public void SetIcon(SkillData data)
	{
		// A missing skill or a full set of slots leaves m_skillIndex unchanged.
		if (data == null || m_skillIndex >= m_spSkillIcon.Count)
			return;

		_2048LEVEL_EXP curData = CSingleton<_2048User>.Instance.GetCurLevelExpData();
		if ( curData == null )
			return;

		// A skill counts as changed only against the data for Level - 1. If that level has no
		// data, the slot is left unused.
		_2048LEVEL_EXP beforData = CSingleton<_2048User>.Instance.GetLevelExpData(curData.Level - 1);
		if ( beforData == null )
			return;

		// SkillValue is indexed by the skill type cast to int. Equal values mean no change, and no
		// slot is used.
		if ( beforData.SkillValue[(int)data.eSkillType] == curData.SkillValue[(int)data.eSkillType] ) 
		{
			return;
		}

		GameTool.SetSprite(m_spSkillIcon[m_skillIndex].gameObject, "Atlas/DreamAtlas", data.SkillIcon);
		m_spSkillName[m_skillIndex].text = CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, data.SkillName);
		// The text entries take named arguments: "count" for the new value, and "before" and
		// "after" for the change.
		m_spSkillDescription[m_skillIndex].text = CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, data.SkillTitle, new object[] { "count", curData.SkillValue[(int)data.eSkillType] } );
		m_spSkillChangeDescription[m_skillIndex].text = CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, data.SkillDesc, new object[] { "before", beforData.SkillValue[(int)data.eSkillType], "after", curData.SkillValue[(int)data.eSkillType] } );
		m_skillIndex++;
	}

	public void HideSkillInfo(int skillIndex)
	{
		// This guard lets SetData's two hide calls run safely when the index has reached the slot
		// count.
		if(skillIndex >= m_spSkillIcon.Count)
			return;

		m_spSkillIcon[skillIndex].gameObject.SetActive(false);
		m_spSkillName[skillIndex].gameObject.SetActive(false);
		m_spSkillDescription[skillIndex].gameObject.SetActive(false);
		m_spSkillChangeDescription[skillIndex].gameObject.SetActive(false);
	}
}
