using UnityEngine;

/// <summary>
/// Root of the jump-and-run scene (DefinePath.PlayScenePath): creates the objects the code finds by
/// name, loads the jump values and stage tables, and places the stage (camera, backdrop, ground,
/// jump button) and the stage editor, whose Start builds stage 1; ticks the game's timers.
/// </summary>
public class PlaySceneRoot : MonoBehaviour
{
	static bool m_isInitialized = false;

	void Awake()
	{
		GameObject uiRoot = GameSceneRoot.CreateUIRoot();
		// NGUI's UIRoot scales itself so that the screen height is 2 world units.
		uiRoot.transform.localScale = Vector3.one * (2f / uiRoot.GetComponent<UIRoot>().manualHeight);

		if (m_isInitialized == false)
		{
			m_isInitialized = true;
			GameSceneRoot.InitBaseManagers();
			StageManager.Instance.Initialize(false);
		}

		GameObject stage = GameObject.Instantiate(Resources.Load("Object/JumpRun/JumpRunStage") as GameObject);
		stage.transform.parent = uiRoot.transform;
		stage.transform.localScale = Vector3.one;
		GameObject.Instantiate(Resources.Load("Object/Dlg/EditorBaseDlg") as GameObject);
	}

	void Update()
	{
		// Runs the game's timers, e.g. the one that takes a notice off the screen.
		PlayTime.Update();
	}
}
