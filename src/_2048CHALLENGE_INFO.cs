/*
 * Holds one challenge row. SetData reads the columns in a fixed order and skips one of them. It
 * then sets Type by matching Challenges_Code against enum names and sets Mode from the numeric
 * Challenges_Type, logging an error when either is left unresolved.
 */
using UnityEngine;

public class _2048CHALLENGE_INFO
{
    public eCHALLENGE_TYPE Type;

    public string Challenges_Code = string.Empty;
    public int Challenges_Grade;
    public int Challenges_Type;
    public int Title_TextKey;
    public int DESC_TextKey;
    public string Challenges_Icon = string.Empty;
    public long Clear_Condition;
    public int Reward_Gem;
    /// <summary>
    /// Starts at MAX so that an unrecognised Challenges_Type can be detected after parsing.
    /// </summary>
    public eCHALLENGE_MODE Mode = eCHALLENGE_MODE.MAX;

    public _2048CHALLENGE_INFO()
    {

    }

    public void SetData(CDataReader.Row row)
    {
        int idx = 0;

        row.GetColumn(idx++, out Challenges_Code);
        row.GetColumn(idx++, out Challenges_Grade);
        row.GetColumn(idx++, out Challenges_Type);
        row.GetColumn(idx++, out Title_TextKey);
        // Steps past one column without reading it, so that DESC_TextKey and every later field
        // line up with their columns.
        idx++;
        row.GetColumn(idx++, out DESC_TextKey);
        row.GetColumn(idx++, out Challenges_Icon);
        row.GetColumn(idx++, out Clear_Condition);
        row.GetColumn(idx++, out Reward_Gem);

        // Compares the code with the names of enum values 0 to 7; if nothing matches, Type keeps
        // its default and the error below is logged.
        for (int i = 0; i < 8; ++i)
        {
            if (Challenges_Code == ((eCHALLENGE_TYPE)i).ToString())
                Type = (eCHALLENGE_TYPE)i;
        }

        if (Challenges_Type == 1)
            Mode = eCHALLENGE_MODE.ONE;
        else if (Challenges_Type == 2)
            Mode = eCHALLENGE_MODE.REPEAT;

        if (Type == default(eCHALLENGE_TYPE))
            MessageManager.LogError("Error _2048CHALLENGE_INFO SetData Type {0}", new object[]{Type.ToString()});

        if (Mode == eCHALLENGE_MODE.MAX)
            MessageManager.LogError("Error _2048CHALLENGE_INFO SetData Mode {0}", new object[] { Mode.ToString() });
    }
}
