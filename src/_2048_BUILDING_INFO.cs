/// <summary>
/// Holds one building row: SetData discards the first column, reads the level and the gold,
/// experience and population yields, and sets TileValue to 2 to the power of Level, so level 5
/// gives 32.
/// </summary>
public class _2048_BUILDING_INFO
{
    public int Level;
    public int TileValue;

    public int Get_Gold;
    public int Get_Exp;
    public int Get_Population;

    public _2048_BUILDING_INFO()
    {
    }

    public void SetData(CDataReader.Row row)
    {
        int idx = 0;
        int iTemp = 0;

        row.GetColumn(idx++, out iTemp);
        row.GetColumn(idx++, out Level);
        row.GetColumn(idx++, out Get_Gold);
        row.GetColumn(idx++, out Get_Exp);
        row.GetColumn(idx++, out Get_Population);

        TileValue = (int)UnityEngine.Mathf.Pow(2, Level);
    }
}
