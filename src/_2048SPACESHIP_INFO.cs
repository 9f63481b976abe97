using UnityEngine;

/// <summary>
/// Spaceship row. BuffCode names the e2048SKILL_TYPE of the ship's buff; BuffValue is the buff of
/// one copy, and each further copy raises it by that skill's SpaceShopGradeAddBuff for the count.
/// </summary>
public class _2048SPACESHIP_INFO
{
	public int Index;
	public string SpaceshipCode = string.Empty;
	public int SpaceshipTextKey;
	public int SpaceShipPoint;
	public string BuffCode = string.Empty;
	public int BuffValue;
	public e2048SKILL_TYPE eBuffType = e2048SKILL_TYPE.MAX;

	public void SetData(CDataReader.Row row)
	{
		int idx = 0;

		row.GetColumn(idx++, out Index);
		row.GetColumn(idx++, out SpaceshipCode);
		row.GetColumn(idx++, out SpaceshipTextKey);
		row.GetColumn(idx++, out SpaceShipPoint);
		row.GetColumn(idx++, out BuffCode);
		row.GetColumn(idx++, out BuffValue);

		for (int i = 0; i < (int)e2048SKILL_TYPE.MAX; ++i)
		{
			if (BuffCode == ((e2048SKILL_TYPE)i).ToString())
				eBuffType = (e2048SKILL_TYPE)i;
		}

		if (eBuffType == e2048SKILL_TYPE.MAX)
			MessageManager.LogError("Error _2048SPACESHIP_INFO SetData BuffCode {0}", BuffCode);
	}

	/// <summary>
	/// Copies 2 to 6 add SpaceShopGradeAddBuff[0] to [4]; none or one copy gives BuffValue alone.
	/// </summary>
	public int GetBuffValue(int count)
	{
		SkillData skillData = CSingleton<SkillManager2>.Instance.GetSkillData(eBuffType);
		if (skillData == null || count < 2)
			return BuffValue;

		return BuffValue + skillData.SpaceShopGradeAddBuff[Mathf.Min(count, 6) - 2];
	}

	public string GetSpaceShipName()
	{
		return CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, SpaceshipTextKey);
	}
}
