/*
 * A singleton that stores text strings by category and integer index. Load builds one
 * Table_TEXT_DATA per category from its resource path, and AddText fills the nested dictionaries
 * while keeping the first text for each index. GetText returns a stored string and can swap
 * "@key@" tokens for values given as pairs. The string overload resolves references such as
 * "Interface:12". ReLoad clears the store before loading, so reloaded entries are not rejected as
 * duplicates.
 */
using System.Collections.Generic;

// 각종 텍스트들은 해당 enum을 이용해서 불러옮.

public class TextManager : CSingleton<TextManager>
{
	Dictionary<eTEXT, Dictionary<int, string>> m_text = new Dictionary<eTEXT, Dictionary<int, string>>();

	private TextManager()
	{
	}

	public bool Initialize()
	{
		Load();
		return true;
	}

	public void Load()
	{
		// 캐릭터 정보용
		new Table_TEXT_DATA(eTEXT.CHAR_INFO,		"Textmanager/CharInfo");		
		new Table_TEXT_DATA(eTEXT.INTERFASE,		"Textmanager/Interface");	
		new Table_TEXT_DATA(eTEXT.ITEM_INFO,		"Textmanager/ItemInfo");
		new Table_TEXT_DATA(eTEXT.OPTION_TYPE_INFO,	"Textmanager/OptionTypeInfo");
		new Table_TEXT_DATA(eTEXT.NOTIFY,			"Textmanager/Notify");
		new Table_TEXT_DATA(eTEXT.BATTLE,			"Textmanager/BattleInfo");
		new Table_TEXT_DATA(eTEXT.QUEST,			"Textmanager/QuestInfo");
	}

	public void ReLoad()
	{
		// Without this clear, every index would already exist and AddText would reject it.
		m_text.Clear();
		Load();
	}

	public void AddText(eTEXT eTextType, int index, string text)
	{
		if (m_text.ContainsKey(eTextType) == false)
			m_text[eTextType] = new Dictionary<int, string>();

		Dictionary<int, string> textTable = m_text[eTextType];
		// A duplicate index is logged and ignored, so the first text stays.
		if (textTable.ContainsKey(index))
		{
			MessageManager.LogError("Already Exists AddText {0}, {1}", eTextType.ToString(), index.ToString()); 
			return;
		}

		textTable.Add(index, text);
	}

	// 인덱스에 따른 텍스트하기
	public string GetText(eTEXT eTextType, int index, params object[] args)
	{
		// A missing category or index gives an empty string, which the string overload treats as
		// not found.
		if (m_text.ContainsKey(eTextType) == false)
			return string.Empty;

		Dictionary<int, string> textTable = m_text[eTextType];
		if (textTable.ContainsKey(index) == false)
			return string.Empty;

		// Args are read as key/value pairs and an odd last arg is dropped. With
		// ("name","Bob","lv"), len becomes 2, so "@name@" is replaced by "Bob". A single arg does
		// no substitution.
		if (args.Length > 1)
		{
			int len = args.Length;
			len = len - (len % 2);

			string retStr = string.Format("{0}", textTable[index]);

			for (int i = 0; i < len; i += 2)
			{
				// 키워드
				string keyStr = string.Format("@{0}@", args[i].ToString());
				string repStr = args[i + 1].ToString();

				retStr = retStr.Replace(keyStr, repStr);
			}

			return retStr;
		}

		return textTable[index];	
	}

	// 인터페이스 스트링 변경용
	public string GetText(string interfaceString, params object[] args)
	{
		// The text splits on spaces and colons, so "Interface:12" gives "Interface" and "12". Any
		// tokens after the second are ignored.
		string[] Info = interfaceString.Split(' ', ':');  // [] 안에 지정된 내용을 기준으로 쪼갬
		if (Info.Length < 2) return interfaceString;

		Info[0] = Info[0].Trim();
		// Upper-casing makes the category match ignore case. MAPINFO reads from the same table as
		// INTERFACE.
		Info[0] = Info[0].ToUpper();

		eTEXT eTextType = eTEXT.MAX;

		if (Info[0] == "INTERFACE")
			eTextType = eTEXT.INTERFASE;
		else if (Info[0] == "CHARINFO")
			eTextType = eTEXT.CHAR_INFO;
		else if (Info[0] == "ITEMINFO")
			eTextType = eTEXT.ITEM_INFO;
		else if (Info[0] == "MAPINFO")
			eTextType = eTEXT.INTERFASE;
		else if (Info[0] == "NOTIFY")
			eTextType = eTEXT.NOTIFY;
		
		// An unknown category, a non-numeric index or a missing text all return the input
		// unchanged.
		if (eTextType == eTEXT.MAX) return interfaceString;
		
		Info[1] = Info[1].Trim();

		int iIndex = 0;
		if (int.TryParse(Info[1], out iIndex) == false) return interfaceString;

		string ret = GetText(eTextType, iIndex, args);
		if (ret == string.Empty)
			return interfaceString;

		return ret;
	}
}
