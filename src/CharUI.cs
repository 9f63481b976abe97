/*
 * Per-character view helper linked to its CharBase through m_owner, which the owner sets. It
 * passes battle text to the non-grid battle room's log, reports deaths to the grid battle room,
 * and puts an enemy's random drop into the inventory. Damage and heal values below zero are
 * filtered out before any text is built.
 */
using UnityEngine;

public class CharUI
{
	public CharBase m_owner;

	private float m_lastShowHeadUpTextTime = 0.0f;

	private System.Collections.Generic.List<string> m_listShowHeadUpText = new System.Collections.Generic.List<string>();		// 표시되는 Text

	public bool m_bIsMainCharater;

	public BattleRoomBase_NoGrid m_battleRoomBase_NoGrid;

	public BattleRoomBase_Grid m_battleRoomBase_Grid;

	public void Init()
	{
		m_listShowHeadUpText.Clear();
		m_lastShowHeadUpTextTime = 0;
	}

	/// <summary>
	///  적 관련 : 적 캐릭오브젝트 설정
	/// </summary>
	public void SetEnemyObjInfo()
	{
	}

	public void CreateEnemyCharObj(CHARKIND_INFO kindInfo, int level)
	{
	}

	public void CreatePlayerCharObj()
	{
	}

	public void DestroyObj()
	{
	}

	public void SetActive(bool active)
	{
	}

	public void SetCharObjAttackRact()
	{
	}

	public void Update()
	{
		
	}

	public void SetDlg_SkllInfo(int slotNum)
	{
	}

	public void SetEnerge()
	{
	}

	public void HPHeadOverUpdate()
	{
	}

	public void MPHeadOverUpdate()
	{
		SetEnerge();
	}

	/// <summary>
	/// 텍스트 표시 : HeadUp
	/// </summary>
	/// <param name="text"></param>
	public void ShowHeadUpText(string text)
	{
	}

	public void ShowDamage(CharBaseStat attacker, long damage, bool isCritical = false)
	{
		// A damage of 0 is still logged; only negative values are dropped.
		if (damage < 0)
			return;

		// The log line is written only when the attacker is a CharBase; the text comes from the
		// BATTLE text group, entry 2, with attacker name, target name and amount filled into its
		// named fields.
		CharBase sol = attacker as CharBase;

		if (sol != null)
		{
			AddLog(CSingleton<TextManager>.Instance.GetText(eTEXT.BATTLE, 2, "tergetname", sol.m_kindInfoData.GetName(), "tergetname2", m_owner.m_kindInfoData.GetName(), "count", damage.ToString()));
		}
	}

	public void ShowHealText(long heal)
	{
		// Unlike ShowDamage, a value of 0 is also skipped.
		if (heal <= 0)
			return;

		ShowHeadUpText(string.Format("[1DDB16]{0}", heal));
	}

	public void RefleshBuffIcon()
	{
	}

	public void SetAction(eACTION_STATE eAction, float delay = 0.0f)
	{
	}

	public void SetNockBack()
	{
	}

	public void CreateDropItem()
	{
		// Only enemies drop items; for any other owner this does nothing.
		Enemy enemy = m_owner as Enemy;

		if (enemy == null)
			return;

		Item item = enemy.GetRandDropItem();

		if (item == null)
			return;

		CSingleton<InventoryManager>.Instance.AddInven(item);
	}

	// ====== Skill

	public void DeAciveAuraSkillUI(SkillInfo removeSkill)
	{

	}

	public void ReflashPlayDataUI()
	{
	}

	public void SetPlayerDie()
	{
		// m_battleRoomBase_Grid is used without a null check, so it must be set before either die
		// method runs; AddLog, by contrast, returns quietly when the non-grid room is missing.
		HPHeadOverUpdate();

		// 화면 해제
		m_battleRoomBase_Grid.SetDie(m_owner.m_charID, m_owner.m_allyType);
	}

	public void SetEnemyDie()
	{
		// 화면 해제
		m_battleRoomBase_Grid.SetDie(m_owner.m_charID, m_owner.m_allyType);
	}

	public void SetStatUI()
	{
	}

	public void SetLevelUI()
	{
	}

	public void AddLog(string text)
	{
		// Log lines are dropped when no non-grid battle room is attached.
		if (m_battleRoomBase_NoGrid == null)
			return;

		m_battleRoomBase_NoGrid.AddBattleLog(text);
	}
}
