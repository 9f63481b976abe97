/*
 * Keeps the character reference tables in memory and owns the roster of employed soldiers, which
 * it saves to and loads from the "Employ" XML store. Table loader objects are constructed in
 * Initialize and the Add* methods fill the dictionaries; the Get* methods return null on a miss,
 * and some of them also log it. The roster methods write the whole file again after each add,
 * remove or clear. One counter, advanced by GetLastCharID, supplies IDs both for new soldiers and
 * for enemies.
 */
using UnityEngine;

using System.Xml;
using System.Collections.Generic;

public class CharManager : CSingleton<CharManager>
{
	/// <summary>
	/// Counter shared by AddSoldier and Enemy.SetEnemy; it is not saved, so it starts at 0 on every
	/// run and the first call returns 1.
	/// </summary>
	private long m_lastCharID;

	private long m_enemyCharID;

	// 솔저 Grade 1~3 별 레벨 기반 스탯 순수한 스탯 / 직업(charKind) + grade = key
	private MultiKeyDictionary<string, byte, CHARKIND_SOLGRADE_STAT_INFO>
		m_listSolGradeStatData = new MultiKeyDictionary<string, byte, CHARKIND_SOLGRADE_STAT_INFO>();
	// 직업 정보 Table_CHARKIND
	private Dictionary<int, CHARKIND_INFO>
		m_listCharKind_InfoData_ByKind = new Dictionary<int, CHARKIND_INFO>();
	// 직업 정보 Table_CHARKIND
	private Dictionary<string, CHARKIND_INFO>
		m_listCharKind_InfoData_ByCode = new Dictionary<string, CHARKIND_INFO>();
	// 레벨
	private Dictionary<int, LEVEL_EXP>
		m_listLevelExpData = new Dictionary<int, LEVEL_EXP>();
	// 솔저 Grade 별
	private Dictionary<byte, SOLGRADE_INFO>
		m_listSolGradeData = new Dictionary<byte, SOLGRADE_INFO>();
	// 몬스터종류 Level 개별 스텟
	private Dictionary<string, Dictionary<int, MON_STAT_INFO>>
		m_listEnemyData = new Dictionary<string, Dictionary<int, MON_STAT_INFO>>();
	// 몬스터종류 Table_MON_TYPE_INFO
	private Dictionary<string, MON_TYPE_INFO>
		m_listMonTypeInfo = new Dictionary<string, MON_TYPE_INFO>();
	// 고용한 유닛 리스트 Employ.xml
	private Dictionary<long, CharBase>
		m_dicSoldier = new Dictionary<long, CharBase>();

	CharManager()
	{
		Init();
	}

	void Init()
	{
		// Only these three tables are cleared here; the other collections start empty from their
		// field initializers.
		m_listCharKind_InfoData_ByKind.Clear();
		m_listLevelExpData.Clear();
		m_listEnemyData.Clear();
	}

	public bool Initialize()
	{
		// The table objects are built only for what their constructors do; the instances are
		// thrown away.
		new Table_CHARKIND_INFO();
		new Table_LEVEL_EXP();
		new Table_BATTLE_CONSTANT();
		new Table_MON_STAT_INFO();
		new Table_MON_TYPE_INFO();
		new Table_CHARKIND_SOLGRADE_STAT_INFO();
		new Table_SOLGRADE_INFO();

		ReadXML_EmploySoldier();

		return true;
	}

	public void AddLevelExp(LEVEL_EXP data)
	{
		// Dictionary.Add throws on a repeated level, unlike the other Add methods here, which log
		// or skip duplicates.
		m_listLevelExpData.Add(data.Level, data);
	}

	public LEVEL_EXP GetLevelExp(int level)
	{
		if (!m_listLevelExpData.ContainsKey(level))
			return null;

		return m_listLevelExpData[level];
	}

	public void AddCharKind_Info(CHARKIND_INFO data)
	{
		// Kind and code are checked separately, so a row whose kind is already present is still
		// registered under its code, and the reverse.
		if (m_listCharKind_InfoData_ByKind.ContainsKey(data.CharKind))
			MessageManager.LogError("Already Exist AddCharKind_Info {0}", data.CharKind);
		else
			m_listCharKind_InfoData_ByKind.Add(data.CharKind, data);

		if (m_listCharKind_InfoData_ByCode.ContainsKey(data.CharCode))
			MessageManager.LogError("Already Exist AddCharKind_Info {0}", data.CharCode);
		else
			m_listCharKind_InfoData_ByCode.Add(data.CharCode, data);
	}

	public CHARKIND_INFO GetCharKind_Info(int charKind)
	{
		if (!m_listCharKind_InfoData_ByKind.ContainsKey(charKind))
			return null;

		return m_listCharKind_InfoData_ByKind[charKind];
	}

	public CHARKIND_INFO GetCharKind_Info(string charCode)
	{
		if (!m_listCharKind_InfoData_ByCode.ContainsKey(charCode))
			return null;

		return m_listCharKind_InfoData_ByCode[charCode];
	}

	public void AddMonStatInfoData(MON_STAT_INFO data)
	{
		Dictionary<int, MON_STAT_INFO> levelMonTypeInfo;

		// Builds a two-level map, type code to level to stats; the first row of a type creates its
		// inner dictionary.
		if (m_listEnemyData.ContainsKey(data.MonTypeCode))
		{
			levelMonTypeInfo = m_listEnemyData[data.MonTypeCode];
		}
		else
		{
			levelMonTypeInfo = new Dictionary<int, MON_STAT_INFO>();
			m_listEnemyData[data.MonTypeCode] = levelMonTypeInfo;
		}

		// A repeated level for the same monster type throws here.
		levelMonTypeInfo.Add(data.Level, data);
	}

	public MON_STAT_INFO GetMonStatInfoData(string MonTypeCode, int level)
	{
		if (!m_listEnemyData.ContainsKey(MonTypeCode))
			return null;

		Dictionary<int, MON_STAT_INFO> levelMonTypeInfo = m_listEnemyData[MonTypeCode];

		if (!levelMonTypeInfo.ContainsKey(level))
			return null;

		return levelMonTypeInfo[level];
	}

	public void AddMonTypeData(MON_TYPE_INFO info)
	{
		// Duplicates are ignored without logging, so the first row for a code is the one kept.
		if (m_listMonTypeInfo.ContainsKey(info.CharCode))
			return;

		m_listMonTypeInfo.Add(info.CharCode, info);
	}

	public MON_TYPE_INFO GetMonTypeData(string charCode)
	{
		if (!m_listMonTypeInfo.ContainsKey(charCode))
		{
			MessageManager.LogError("GetMonTypeData not Exist {0}", charCode);
			return null;
		}

		return m_listMonTypeInfo[charCode];
	}

	public void AddSolGradeStatData(CHARKIND_SOLGRADE_STAT_INFO data)
	{
		if (m_listSolGradeStatData.ContainsKey(data.CharCode, data.SolGrade))
		{
			MessageManager.LogError("AddSolGradeStatData Error : Exist CHARKIND_SOLGRADE_STAT_INFO Code {0} Grade {1}", data.CharCode, data.SolGrade);
			return;
		}

		m_listSolGradeStatData.Add(data.CharCode, data.SolGrade, data);
	}

	public CHARKIND_SOLGRADE_STAT_INFO GetSolGradeStatInfoData(string charCode, byte grade)
	{
		if (!m_listSolGradeStatData.ContainsKey(charCode, grade))
		{
			MessageManager.LogError("GetSolGradeStatInfo Error : Not Exist CHARKIND_SOLGRADE_STAT_INFO Code {0} Grade {1}", charCode, grade);
			return null;
		}

		return m_listSolGradeStatData[charCode, grade];
	}

	public void AddSolGradeData(SOLGRADE_INFO data)
	{
		if (m_listSolGradeData.ContainsKey(data.SoldierGrade))
		{
			MessageManager.LogError("AddSolGradeData Error : Exist SOLGRADE_INFO Grade {0}", data.SoldierGrade);
			return;
		}

		m_listSolGradeData.Add(data.SoldierGrade, data);
	}

	public SOLGRADE_INFO GetSolGradeData(byte grade)
	{
		if (!m_listSolGradeData.ContainsKey(grade))
		{
			MessageManager.LogError("GetSolGradeData Error : Not Exist SOLGRADE_INFO Grade {0}", grade);
			return null;
		}

		return m_listSolGradeData[grade];
	}

	public void GMCommand_AllDelSoldier()
	{
		// The file is written again at once, so the saved roster is also emptied.
		m_dicSoldier.Clear();
		WriteXML_EmploySoldier();
	}

	// ============================= Soldier

	public Dictionary<long, CharBase> GetSoldierList()
	{
		// Returns the live dictionary; changes a caller makes here are not written to the file
		// until the next save.
		return m_dicSoldier;
	}

	public int GetSoldierListCount()
	{
		return m_dicSoldier.Count;
	}

	public bool AddSoldier(CharBase charBase)
	{
		// Tries ID 1 first and then draws from the shared counter until it finds a free key, e.g.
		// if keys 1 and 2 are taken and the counter is at 0, the loop draws 1 and then 2, both
		// taken, and settles on 3.
		long GUID = 1;
		while (m_dicSoldier.ContainsKey(GUID))
		{
			GUID = CSingleton<CharManager>.Instance.GetLastCharID();
		}

		charBase.m_charID = GUID;
		m_dicSoldier.Add(GUID, charBase);

		WriteXML_EmploySoldier();

		return true;
	}

	public bool RemoveSoldier(long charID)
	{
		// Returns false with no file write when the ID is not in the roster.
		if (!m_dicSoldier.ContainsKey(charID))
			return false;

		m_dicSoldier.Remove(charID);
		WriteXML_EmploySoldier();

		return true;
	}

	public void Save()
	{
		WriteXML_EmploySoldier();
	}

	private void WriteXML_EmploySoldier()
	{
		XMLWrite write = new XMLWrite("Employ");

		XmlElement charRoot = write.CreateSubRoot("EmploySoldier");

		foreach (KeyValuePair<long, CharBase> pair in m_dicSoldier)
		{
			// Only PlayerSoldier entries are serialized; any other CharBase in the roster is
			// skipped and will not come back on the next load.
			PlayerSoldier sol = pair.Value as PlayerSoldier;

			if (sol == null)
				continue;

			sol.WriteXml(write, charRoot);
		}

		write.Save();
	}

	public void ReadXML_EmploySoldier()
	{
		XMLRead read = new XMLRead("Employ");

		XmlElement Root = read.GetCategoryRoot("EmploySoldier");

		if (Root == null)
			return;

		XmlNodeList nodeList = Root.GetElementsByTagName("Soldier");

		if (nodeList == null)
			return;

		// Loaded entries are added to the existing dictionary without clearing it first.
		foreach (XmlNode node in nodeList)
		{
			PlayerSoldier data = new PlayerSoldier(node);

			// GUID가 0인 Soldier가 등록됬다? 
			if (data.m_charID == 0)
			{
				MessageManager.LogError("Load EmploySoldier CharID = 0");
			}

			// A zero or already used ID is bumped upward until it is free, e.g. two saved soldiers
			// with ID 3 load as 3 and 4.
			while (data.m_charID == 0 || m_dicSoldier.ContainsKey(data.m_charID))
			{
				data.m_charID++;
			}

			m_dicSoldier.Add(data.m_charID, data);
		}
	}

	public CharBase GetCreateSol(string charCode, byte grade, int level)
	{
		// The new soldier is not added to the roster; AddSoldier must be called to keep and save
		// it.
		CharBase retChar = new PlayerSoldier(charCode, grade, level);
		return retChar;
	}

	public Enemy CreateEnemy(string charCode, int level)
	{
		CHARKIND_INFO charInfo = CSingleton<CharManager>.Instance.GetCharKind_Info(charCode);

		if (charInfo == null)
		{
			MessageManager.LogError("CreateEnemy not Exist code {0}", charCode);
			return null;
		}

		Enemy retChar = new Enemy(charInfo, level);

		return retChar;
	}

	public long GetLastCharID()
	{
		// Pre-increment, so IDs start at 1 and 0 is never handed out.
		return ++m_lastCharID;
	}

	public long GetLastEnemyCharID()
	{
		return ++m_enemyCharID;
	}

	public void SolLevelUp(CharBase charBase)
	{
		if (charBase == null)
			return;

		PlayerSoldier sol = charBase as PlayerSoldier;

		if (sol == null)
			return;

		// The price is read from the soldier's level and grade before the level-up is applied.
		long cost = CSingleton<SolEmployManager>.Instance.GetEmployGold(charBase.GetLevel(), charBase.m_grade);

		// With too little money nothing changes, so the AddMoney result below never needs
		// checking.
		if (CSingleton<PlayerRepository>.Instance.GetMoney() < cost)
			return;

		CSingleton<PlayerRepository>.Instance.AddMoney(-cost);

		sol.SetLevelUp();

		// Any open barracks and soldier info dialogs are refreshed so they show the new level.
		BarrackDlg dlg = CSingleton<DlgManager>.Instance.GetDlg(eDLG_TYPE.BARRACK_DLG) as BarrackDlg;

		if (dlg != null)
			dlg.SetSolList(sol.m_charID, sol);

		SoldierInfoDlg infoDlg = CSingleton<DlgManager>.Instance.GetDlg(eDLG_TYPE.SOLDIER_INFO_DLG) as SoldierInfoDlg;

		if (infoDlg != null)
			infoDlg.Reflash();
	}
}
