/*
 * Builds the scene's object tree, with UI Root and its named manager children, before anything
 * looks those children up by name. Awake then sets up the managers and game tables once per run,
 * and spawns the ad manager, the play base dialog and the logo on every load. Update ticks the
 * play timer, input, grid and help text each frame and handles the back key. A pause, but not a
 * resume, and a quit both save the RPG state.
 */
using UnityEngine;

/// <summary>
/// Root of GameScene: creates the scene objects the code finds by name, initialises the singletons in
/// the order their code needs, places the company logo, ticks the non-MonoBehaviour managers and
/// saves the RPG of its dialogs when the application pauses or quits.
/// </summary>
public class GameSceneRoot : MonoBehaviour
{
	/// <summary>
	/// Static, so the flag outlives a scene reload: a second Awake builds the scene objects again
	/// but skips InitManagers.
	/// </summary>
	static bool m_isInitialized = false;
	static bool m_isBaseInitialized = false;

	void Awake()
	{
		GameObject uiRoot = CreateUIRoot();
		// GameObject.Find only succeeds because CreateUIRoot has just made GroundManager; the
		// tween is added with autoPlay off, so it waits until something plays it.
		DG.Tweening.DOTweenAnimation shake = GameObject.Find("GroundManager").AddComponent<DG.Tweening.DOTweenAnimation>();
		shake.autoPlay = false;
		shake.endValueV3 = new Vector3(10, 5, 0);
		CreateChild(uiRoot, "CollectingEffectController").AddComponent<CollectingEffectController>();

		if (m_isInitialized == false)
		{
			m_isInitialized = true;
			InitManagers();
		}
		// Made on every Awake, outside the once-only block, so each load of the scene gets its own
		// AdMobManager and dialogs.
		new GameObject("AdMobManager").AddComponent<AdMobManager>();
		GameObject.Instantiate(Resources.Load("Object/Dlg/2048/PlayBaseDlg") as GameObject);

		GameObject logo = Resources.Load("Object/Dlg/CompanyLogoDlg") as GameObject;
		GameObject.Instantiate(logo);
	}

	/// <summary>
	/// The objects the code of every scene finds by name.
	/// </summary>
	public static GameObject CreateUIRoot()
	{
		GameObject uiRoot = new GameObject("UI Root");
		uiRoot.AddComponent<UIRoot>();
		CreateChild(uiRoot, "GroundManager").AddComponent<UIPanel>();
		CreateChild(uiRoot, "LowDlgManager");
		CreateChild(uiRoot, "MiddleDlgManager");
		CreateChild(uiRoot, "TopDlgManager");
		CreateChild(uiRoot, "EffectObjectManager");
		CreateChild(uiRoot, "ObjectManager");
		return uiRoot;
	}

	static GameObject CreateChild(GameObject parent, string name)
	{
		GameObject obj = new GameObject(name);
		obj.transform.parent = parent.transform;
		return obj;
	}

	/// <summary>
	/// The managers every scene's dialogs use, once a run.
	/// </summary>
	public static void InitBaseManagers()
	{
		// InitManagers calls this, and so can other callers; only the first call does any work.
		if (m_isBaseInitialized)
			return;
		m_isBaseInitialized = true;
		PlayTime.Init();
		CSingleton<LanguageManager>.Instance.Initialize();
		CSingleton<TextManager>.Instance.Initialize();
		CSingleton<DlgManager>.Instance.Initialize();
		CSingleton<GameSoundManager>.Instance.Initialize();
	}

	static void InitManagers()
	{
		CSingleton<PlatformManager>.Instance.Initialize();
		InitBaseManagers();
		new Table_2048COMMON_DATA();
		new TABLE_DailyAccessInfoDATA();
		CSingleton<_2048TitleManager>.Instance.Initialize();
		CSingleton<_2048ChallengeManager>.Instance.Initialize();
		CSingleton<_2048MapManager>.Instance.Initialize();
		CSingleton<_2048User>.Instance.Initialize();
		CSingleton<_2048QuestManager>.Instance.Initialize();
		CSingleton<_2048ShopManager>.Instance.Initialize();
		CSingleton<CompleteProject._2048Purchaser>.Instance.InitializePurchasing();
		CSingleton<_2048GachaManager>.Instance.Initialize();
		CSingleton<PostManager_ClientOnly>.Instance.Initialize();
		CSingleton<_2048EventManager>.Instance.Initialize();
		CSingleton<AllalorAppCounpon>.Instance.Initialize();
		CSingleton<SkillManager2>.Instance.Initialize();
		CSingleton<HelpTextManager>.Instance.Initialize();
		CSingleton<GMCommand>.Instance.Initialize();
		CSingleton<_2048HistoryManager>.Instance.Initialize();
		CSingleton<_2048GridManager>.Instance.Initialize();
		LobbySceneRoot.InitRpgManagers();
	}

	void Update()
	{
		PlayTime.Update();
		InputManager.Instance.Update();
		CSingleton<_2048GridManager>.Instance.Update();
		CSingleton<HelpTextManager>.Instance.Update();

		// LastDlgClose is called only when Escape is down; if it returns false, the game end
		// dialog is loaded.
		if (Input.GetKeyDown(KeyCode.Escape) && CSingleton<DlgManager>.Instance.LastDlgClose() == false)
		{
			CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE.GAME_END_DLG);
		}
	}

	void OnApplicationPause(bool pause)
	{
		// Saves only when pause is true; the call with false on resume does nothing.
		if (pause)
			LobbySceneRoot.SaveRpg();
	}

	void OnApplicationQuit()
	{
		LobbySceneRoot.SaveRpg();
	}
}
