using UnityEngine;

/// <summary>
/// Root of the jump-and-run scene (DefinePath.PlayScenePath): creates the objects the code finds by
/// name, loads the jump values and stage tables, and places the stage (camera, backdrop, ground,
/// jump button) and the stage editor, whose Start builds stage 1.
/// </summary>
public class PlaySceneRoot : MonoBehaviour
{
	static bool m_isInitialized = false;

	void Awake()
	{
		GameObject uiRoot = new GameObject("UI Root");
		UIRoot root = uiRoot.AddComponent<UIRoot>();
		// NGUI's UIRoot scales itself so that the screen height is 2 world units.
		uiRoot.transform.localScale = Vector3.one * (2f / root.manualHeight);
		CreateChild(uiRoot, "GroundManager").AddComponent<UIPanel>();
		CreateChild(uiRoot, "LowDlgManager");
		CreateChild(uiRoot, "MiddleDlgManager");
		CreateChild(uiRoot, "TopDlgManager");
		CreateChild(uiRoot, "EffectObjectManager");
		CreateChild(uiRoot, "ObjectManager");

		if (m_isInitialized == false)
		{
			m_isInitialized = true;
			CSingleton<LanguageManager>.Instance.Initialize();
			CSingleton<TextManager>.Instance.Initialize();
			CSingleton<DlgManager>.Instance.Initialize();
			StageManager.Instance.Initialize(false);
		}

		GameObject stage = GameObject.Instantiate(Resources.Load("Object/JumpRun/JumpRunStage") as GameObject);
		stage.transform.parent = uiRoot.transform;
		stage.transform.localScale = Vector3.one;
		GameObject.Instantiate(Resources.Load("Object/Dlg/EditorBaseDlg") as GameObject);
	}

	static GameObject CreateChild(GameObject parent, string name)
	{
		GameObject obj = new GameObject(name);
		obj.transform.parent = parent.transform;
		return obj;
	}
}
