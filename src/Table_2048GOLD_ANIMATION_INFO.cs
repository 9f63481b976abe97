/*
 * Loads the gold animation table, turning every reader row into a _2048GOLD_ANIMATION_INFO and
 * handing it to the _2048MapManager singleton through AddGoldEffectInfoData; parsing always
 * returns true.
 */
using UnityEngine.UI;


public class Table_2048GOLD_ANIMATION_INFO : CTableBase
{
    public Table_2048GOLD_ANIMATION_INFO() : base("gold_animation_info", true)
    {

    }

    public override bool ParseDataFromNDT(CDataReader dr)
    {
        foreach (CDataReader.Row row in dr)
        {
            _2048GOLD_ANIMATION_INFO info = new _2048GOLD_ANIMATION_INFO();
            info.SetData(row);
            CSingleton<_2048MapManager>.Instance.AddGoldEffectInfoData(info);
        }

        return true;
    }
}
