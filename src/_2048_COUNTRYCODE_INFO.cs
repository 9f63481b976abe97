/*
 * Holds one country code row, which SetData reads in column order into the code, building name,
 * map text key and world map icon.
 */
using UnityEngine;

public class _2048_COUNTRYCODE_INFO
{
    public string CountryCode; //국가코드
    public string Language; //언어
    public string Building_name; //빌딩이름
    public int MapTextKey;
    public string WorldMapIcon = string.Empty;

    public _2048_COUNTRYCODE_INFO()
    {

    }
    

    public void SetData(CDataReader.Row row)
    {
        int idx = 0;
        row.GetColumn(idx++, out CountryCode);
        // The language column is read into a local so that the columns after it line up.
        string strLanguage; row.GetColumn(idx++, out strLanguage);
        row.GetColumn(idx++, out Building_name);
        row.GetColumn(idx++, out MapTextKey);
        row.GetColumn(idx++, out WorldMapIcon);
    }

}
