/*
 * Loads the challenge table: ParseDataFromNDT builds a _2048CHALLENGE_INFO from each row of the
 * reader and registers it with the _2048ChallengeManager singleton, then reports success.
 */
using UnityEngine.UI;

public class Table_2048CHALLENGE_INFO : CTableBase
{
	public Table_2048CHALLENGE_INFO() : base ("quest/challenges_info", true)
	{
	    
	}

    public override bool ParseDataFromNDT(CDataReader dr)
    {
        foreach (CDataReader.Row row in dr)
        {
            _2048CHALLENGE_INFO info = new _2048CHALLENGE_INFO();
            info.SetData(row);
            CSingleton<_2048ChallengeManager>.Instance.AddChallengeData(info);
        }

        return true;
    }
}
