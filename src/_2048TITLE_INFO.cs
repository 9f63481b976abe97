/// <summary>
/// Player title row: the total population that reaches it and what reaching it pays. IconName is
/// the title's sprite and also a spaceship code; an empty Reward_Spaceship gives no ship.
/// </summary>
public class _2048TITLE_INFO
{
	public int Level;
	public long Population;
	public int Title_TextKey;
	public string IconName = string.Empty;
	public long RewardGold;
	public long RewardGem;
	public int Reward_Bomb;
	public int Reward_Auto;
	public int Reward_UpgradeBuilding;
	public int Reward_ExpGoldBuff;
	public string Reward_Spaceship = string.Empty;

	public void SetData(CDataReader.Row row)
	{
		int idx = 0;

		row.GetColumn(idx++, out Level);
		row.GetColumn(idx++, out Population);
		row.GetColumn(idx++, out Title_TextKey);
		row.GetColumn(idx++, out IconName);
		row.GetColumn(idx++, out RewardGold);
		row.GetColumn(idx++, out RewardGem);
		row.GetColumn(idx++, out Reward_Bomb);
		row.GetColumn(idx++, out Reward_Auto);
		row.GetColumn(idx++, out Reward_UpgradeBuilding);
		row.GetColumn(idx++, out Reward_ExpGoldBuff);
		row.GetColumn(idx++, out Reward_Spaceship);
	}
}
