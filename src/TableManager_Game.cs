/// <summary>
/// Loads sound table rows. Each row becomes a GAME_SOUND_DATA holding a code and a file name. That
/// pair is handed straight to GameSoundManager under the audio type the table was built with, so
/// the table keeps no rows itself.
/// </summary>
public class GAME_SOUND_DATA
{
    public string Code = string.Empty;

    public string SoundFile = string.Empty;

    public GAME_SOUND_DATA()
    {
    }

    public void SetData(CDataReader.Row row)
    {
        int col = 0;
        row.GetColumn(col++, out Code);
        // The second column is skipped, so SoundFile comes from the third.
        col++;
        row.GetColumn(col++, out SoundFile);
    }
}

public class Table_GAME_SOUND_DATA : CTableBase
{
    private eAUDIO_TYPE m_eAudioType;

    public Table_GAME_SOUND_DATA(eAUDIO_TYPE type, string strPath)
    {
        // Every row parsed later is registered under this audio type.
        m_eAudioType = type;
        Construct(strPath);
    }

    public override bool ParseDataFromNDT(CDataReader dr)
    {
        foreach (CDataReader.Row row in dr)
        {
            GAME_SOUND_DATA data = new GAME_SOUND_DATA();
            data.SetData(row);
            CSingleton<GameSoundManager>.Instance.AddGameSound(m_eAudioType, data.Code, data.SoundFile);
        }
        return true;
    }
}
