using UnityEngine;

/// <summary>
/// What a GridBatchInfo reports to when fighters come, go or die. The plain room, a batch's default
/// before it is placed in a real room, ignores the reports.
/// </summary>
public class BattleRoomBase_Grid
{
	public virtual void OnAddChar(BattleChar battleChar, int x, int y, eALLY ally)
	{
	}

	public virtual void OnRemoveChar(BattleChar battleChar, int x, int y, eALLY ally)
	{
	}

	public virtual void SetDie(long charID, eALLY ally)
	{
	}
}
