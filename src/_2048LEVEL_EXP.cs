/*
 * Holds one level's experience threshold, rewards, heart cap and skill values, read by SetData
 * from a row after Init has zeroed the scalar fields.
 */
using UnityEngine;


public class _2048LEVEL_EXP
{
    public int Level;
    public long Exp;

    public long RewardGold;
    public long RewardGem;
    public int Reward_Bomb;
    public int Reward_Auto;
    public int Reward_UpgradeBuilding;
    public int Reward_CoinBuff;
    public int MaxHeartCount;

    /// <summary>
    /// The four skill columns fill slots 0, 4, 5 and 2 in that order; SetData never sets slots 1
    /// and 3, so on a new instance they stay 0.
    /// </summary>
    public int[] SkillValue = new int[6];

    public _2048LEVEL_EXP()
    {

    }

    private void Init()
    {
        Level = 0;
        Exp = 0;
        RewardGold = 0;
        RewardGem = 0;
        Reward_Bomb = 0;
        Reward_Auto = 0;
        Reward_UpgradeBuilding = 0;
        Reward_CoinBuff = 0;
        MaxHeartCount = 0;
    }

    public void SetData(CDataReader.Row row)
    {
        // Zeroes the scalar fields before reading; SkillValue is left as it is.
        Init();

        int idx = 0;

        row.GetColumn(idx++, out Level);
        row.GetColumn(idx++, out Exp);
        row.GetColumn(idx++, out SkillValue[0]);
        row.GetColumn(idx++, out SkillValue[4]);
        row.GetColumn(idx++, out SkillValue[5]);
        row.GetColumn(idx++, out SkillValue[2]);
        row.GetColumn(idx++, out RewardGold);
        row.GetColumn(idx++, out RewardGem);
        row.GetColumn(idx++, out Reward_Bomb);
        row.GetColumn(idx++, out Reward_Auto);
        row.GetColumn(idx++, out Reward_UpgradeBuilding);
        row.GetColumn(idx++, out Reward_CoinBuff);
        row.GetColumn(idx++, out MaxHeartCount);
    }
}
