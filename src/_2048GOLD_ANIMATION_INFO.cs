/*
 * Holds one gold animation row: SetData skips the first column, then reads the gold amount and the
 * animation name.
 */
using UnityEngine;

public class _2048GOLD_ANIMATION_INFO
{
    public long Gold;
    public string AniName;

    public _2048GOLD_ANIMATION_INFO()
    {

    }

    public void SetData(CDataReader.Row row)
    {
        int idx = 0;

        idx++;
        row.GetColumn(idx++, out Gold);
        row.GetColumn(idx++, out AniName);
    }
}
