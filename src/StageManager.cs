using UnityEngine;

/// <summary>
/// The jump-run settings from common_constant and the run state. In editor mode a stage waits for
/// the start button.
/// </summary>
public class StageManager : CSingleton<StageManager>
{
	public float m_fJumpPower = 2f;
	public float m_fSpringJumpPower = 1f;
	public float m_fSpeed = 300f;
	public string m_fBaseCharName = string.Empty;

	public bool m_isEditorMode = false;
	public bool m_isStart = false;

	private StageManager()
	{
	}

	public bool Initialize(bool isEditorMode)
	{
		m_isEditorMode = isEditorMode;
		m_isStart = !isEditorMode;

		new Table_COMMON_CONSTANT_DATA();
		CSingleton<JumpRunMapManager>.Instance.Load();

		return true;
	}

	/// <summary>
	/// Puts the player back at the stage's start point and runs.
	/// </summary>
	public void SetRestartStart()
	{
		CSingleton<JumpRunMapManager>.Instance.InitPlayer();
		m_isStart = true;
	}

	public void SetStop()
	{
		m_isStart = false;
	}
}
