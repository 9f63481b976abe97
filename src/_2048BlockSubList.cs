/*
 * One row of the block list: it sets the level label and, when isOpenImg is true, the tile sprite.
 */
using UnityEngine;

public class _2048BlockSubList : DlgBase {
    public UISprite m_spBlockImg;
    public UILabel m_lbBlockLevel;

    public void SetData(_2048_BUILDING_INFO data, bool isOpenImg)
    {
        if (data == null)
            return;     

        m_lbBlockLevel.text = string.Format( "Level {0}" , data.Level);
        // When closed, the sprite is left as it is; the sprite name is the grid manager's
        // m_mapImgKey, an underscore and the tile value.
        if (isOpenImg)
            GameTool.SetSprite(m_spBlockImg.gameObject, "Atlas/TileAtlas", CSingleton<_2048GridManager>.Instance.m_mapImgKey + "_" + data.TileValue.ToString());
    }
}
