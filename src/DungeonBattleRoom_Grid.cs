using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A dungeon stage's room: one soldier cell against one monster cell, fighting by themselves. On
/// each Update every living fighter whose attack timer has ended uses a ready skill or attacks the
/// first living fighter of the other side. While a soldier is in, a monster of the stage at the
/// dungeon's level takes the place of each one killed.
/// </summary>
public class DungeonBattleRoom_Grid : BattleRoomBase_Grid
{
	public GridBatchInfo m_playerBatch = new GridBatchInfo();
	public GridBatchInfo m_enemyBatch = new GridBatchInfo();

	DUNGEON_STAGE m_data;

	/// <summary>
	/// Called each time the stage row is shown, so soldiers already placed stay.
	/// </summary>
	public void SetBattle(DUNGEON_STAGE stage)
	{
		m_data = stage;
		if (!m_playerBatch.IsValid())
		{
			m_playerBatch.SetBattleRoomGrid(1, 1, this, eALLY.PLAYER);
			m_enemyBatch.SetBattleRoomGrid(1, 1, this, eALLY.ENEMY);
		}
	}

	/// <summary>
	/// A cell holds one soldier: the one standing there leaves the room.
	/// </summary>
	public void AddSoldier(CharBase charBase, int x, int y)
	{
		if (m_playerBatch.IsValid() && m_playerBatch.m_charGrid.GetLength(0) > x && m_playerBatch.m_charGrid.GetLength(1) > y)
			m_playerBatch.RemoveChar(m_playerBatch.m_charGrid[x, y]);

		m_playerBatch.AddChar(charBase, x, y);
	}

	public override void OnAddChar(BattleChar battleChar, int x, int y, eALLY ally)
	{
		// A new fighter swings first after one full attack delay.
		battleChar.m_charBase.m_attackTimer.SetEndTime();
	}

	/// <summary>
	/// A dead monster gives its exp to every living soldier; the dead fighter leaves the room.
	/// </summary>
	public override void SetDie(long charID, eALLY ally)
	{
		GridBatchInfo batch = ally == eALLY.PLAYER ? m_playerBatch : m_enemyBatch;
		BattleChar dead = batch.GetBattleChar(charID);
		if (dead == null) return;

		Enemy enemy = dead.m_charBase as Enemy;
		if (enemy != null && enemy.m_statInfoData != null)
		{
			for (int i = 0; i < m_playerBatch.GetCharCount(); i++)
			{
				PlayerSoldier sol = m_playerBatch.GetBattleCharByIndex(i).m_charBase as PlayerSoldier;
				if (sol != null && !sol.IsDie()) sol.AddExp(enemy.m_statInfoData.Exp);
			}
		}

		batch.RemoveChar(dead);
	}

	public void Update()
	{
		if (m_data == null) return;

		if (m_playerBatch.GetCharCount() > 0 && m_enemyBatch.GetCharCount() == 0)
		{
			Enemy enemy = CSingleton<CharManager>.Instance.CreateEnemy(m_data.EnemyCharCode, CSingleton<PlayerRepository>.Instance.GetDungeonLevel(m_data.Index));
			if (enemy != null && !enemy.IsDie()) m_enemyBatch.AddChar(enemy, 0, 0);
		}

		UpdateChar(m_playerBatch);
		UpdateChar(m_enemyBatch);

		Attack(m_playerBatch, m_enemyBatch);
		Attack(m_enemyBatch, m_playerBatch);

		DungeonDlg dlg = CSingleton<DlgManager>.Instance.GetDlg(eDLG_TYPE.DUNGEON_DLG) as DungeonDlg;
		if (dlg != null) dlg.UpdateList(m_data.Index, m_playerBatch.m_listByCharID, m_enemyBatch.m_listByCharID);
	}

	void UpdateChar(GridBatchInfo batch)
	{
		for (int i = 0; i < batch.GetCharCount(); i++) batch.GetBattleCharByIndex(i).m_charBase.Update();
	}

	BattleChar GetTarget(GridBatchInfo batch)
	{
		for (int i = 0; i < batch.GetCharCount(); i++)
		{
			BattleChar target = batch.GetBattleCharByIndex(i);
			if (!target.m_charBase.IsDie()) return target;
		}
		return null;
	}

	void Attack(GridBatchInfo attackers, GridBatchInfo defenders)
	{
		attackers.SetTurnReady();
		while (!attackers.IsEndTurn())
		{
			CharBase owner = attackers.GetCurAttacker().m_charBase;
			attackers.SetAttackerIndex();

			BattleChar target = GetTarget(defenders);
			if (target == null) return;
			if (owner.IsDie() || !owner.m_attackTimer.IsEnd_SetNext()) continue;

			if (UseSkill(owner, target.m_charBase)) continue;

			// The defender's level lead over the attacker cuts the damage by its level defence rate.
			long damage = owner.m_damage;
			damage -= damage * CSingleton<BattleManager>.Instance.GetLevelDefenceRate(target.m_charBase.GetLevel() - owner.GetLevel()) / 10000;
			owner.SetAttack(target.m_charBase, damage, null);
		}
	}

	/// <summary>
	/// The first active skill off cooldown with enough MP, passing its use rate roll, is used instead
	/// of the attack: cooldown started, MP spent, duration started, applied to its target.
	/// </summary>
	bool UseSkill(CharBase owner, CharBase enemy)
	{
		foreach (KeyValuePair<int, SkillInfo> slot in owner.m_skillSlot)
		{
			SkillInfo info = slot.Value;
			if (!info.IsValid() || info.SkillBaseData.eActiveType != eSKILL_ACTIVE_TYPE.ACTIVE) continue;
			if (info.m_delayTimer != null && !info.m_delayTimer.IsEnd()) continue;
			if (owner.m_mp < info.SkillDetailData.NeedMP || !NumTool.IsRandomSuccess(info.SkillDetailData.SkillUseRate)) continue;

			owner.ActiveSkill(slot.Key);
			owner.AddMP(-info.SkillDetailData.NeedMP);
			// A buff lasts its duration from now.
			info.TimerReset();
			info.ActiveSkill(owner, info.SkillBaseData.eTargetType == eTARGET_TYPE.SELF ? owner : enemy);
			return true;
		}
		return false;
	}
}
