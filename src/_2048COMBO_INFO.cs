/*
 * Holds one combo row, filled by SetData from nine consecutive columns starting at the first; the
 * initial zeros on the bonus and count fields are overwritten once SetData runs.
 */
using UnityEngine;

public class _2048COMBO_INFO
{
    public int Index;
    public string EffectSkin;
    public string Combo_Image;
    public int Bonus_Gold_Rate;
    public int Bonus_Population_Rate;
    public string Sound;
    public int Bonus_Gem = 0;

    public int Combo_GoldCount = 0;
    public int Combo_GemCount = 0;

    public _2048COMBO_INFO()
    {

    }

    /// <summary>
    /// The column order here must match the table, because each read takes the next index.
    /// </summary>
    public void SetData(CDataReader.Row row)
    {
        int idx = 0;

        row.GetColumn(idx++, out Index);
        row.GetColumn(idx++, out EffectSkin);
        row.GetColumn(idx++, out Combo_Image);
        row.GetColumn(idx++, out Bonus_Gold_Rate);
        row.GetColumn(idx++, out Bonus_Population_Rate);
        row.GetColumn(idx++, out Sound);
        row.GetColumn(idx++, out Bonus_Gem);
        row.GetColumn(idx++, out Combo_GoldCount);
        row.GetColumn(idx++, out Combo_GemCount);
    }
}
