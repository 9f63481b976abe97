/*
 * Holds one map row. SetData reads twenty-one columns in a fixed order and drops the continent
 * column. The rest cover the map's level and price, its gold, experience and population values,
 * the wonder cap, auto-play and demolish costs, the icon and background paths, and the star-piece
 * rewards.
 */
using UnityEngine;
using UnityEngine.Analytics;

public class _2048_MAP_INFO
{
    public int Map_IDX;
    public string Map_Code;
    public int Map_TextKey;
    public string Map_Category;
    public string Map_Unit;
    /// <summary>
    /// The quest manager compares this with the user's level to decide whether the map is open.
    /// </summary>
    public int Map_Level;
    public long Cost_Map;
    public long Get_Gold;
    public long Get_Exp;
    public long Get_Population;
    public int Max_Wonder;
    public long Get_Bonus_Gold;
    public long Cost_AutoPlay;
    public long Cost_Demolish;
    public string Map_Icon;
    public string BackGroundTexturePath = string.Empty;

    public int Get_SpaceShip_Gem;

    public int Clear_Star_Condition = 0;        // 별조각 날리기 조건
    public int Reward_Star_Coin = 0;            // 조각당 지급되는 코인
    public int Reward_Star_Gem = 0;             // 조각당 지급되는 젬

    public _2048_MAP_INFO()
    {
    }
    public void SetData(CDataReader.Row row)
    {
        int idx = 0;
        row.GetColumn(idx++, out Map_IDX);
        row.GetColumn(idx++, out Map_Code);
        row.GetColumn(idx++, out Map_TextKey);
        // The continent column is read only to move the index forward.
        string Continent_Code; row.GetColumn(idx++, out Continent_Code);
        row.GetColumn(idx++, out Map_Category);
        row.GetColumn(idx++, out Map_Unit);
        row.GetColumn(idx++, out Map_Level);
        row.GetColumn(idx++, out Cost_Map);
        row.GetColumn(idx++, out Get_Gold);
        row.GetColumn(idx++, out Get_Exp);
        row.GetColumn(idx++, out Get_Population);
        row.GetColumn(idx++, out Max_Wonder);
        row.GetColumn(idx++, out Get_Bonus_Gold);
        row.GetColumn(idx++, out Cost_AutoPlay);
        row.GetColumn(idx++, out Cost_Demolish);
        row.GetColumn(idx++, out Map_Icon);
        row.GetColumn(idx++, out BackGroundTexturePath);
        
        // The last four columns follow the background path, so reordering the table would shift
        // them.
        row.GetColumn(idx++, out Get_SpaceShip_Gem);
	    row.GetColumn(idx++, out Clear_Star_Condition);       
        row.GetColumn(idx++, out Reward_Star_Coin);           
        row.GetColumn(idx++, out Reward_Star_Gem);            
    }
}
