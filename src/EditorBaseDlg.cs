/*
 * Lets an editor screen choose a stage number in a text field and pass it, with the stage type, to
 * the jump-run map manager. Awake fills the field from m_curStage and Start loads that stage. The
 * buttons start, stop, save or reload it.
 */
using UnityEngine;

public class EditorBaseDlg : DlgBase {
	public UIInput m_inputText;

	[HideInInspector]
	public int m_curStage = 1;
	[HideInInspector]
	public eSTAGE_TYPE m_curStageType = eSTAGE_TYPE.NORMAL;

	void Awake ()
	{
		InitDlgBase(eDLG_TYPE.EDITORBASE_DLG, DLG_POSITION.MIDDLE);

		m_inputText.value = m_curStage.ToString();
	}

	// Use this for initialization
	void Start ()
	{
		CSingleton<JumpRunMapManager>.Instance.SetStage(m_curStage, m_curStageType);
	}

	public void OnClickStart()
	{
		StageManager.Instance.SetRestartStart();
	}

	public void OnClickStop()
	{
		StageManager.Instance.SetStop();
	}

	public void OnClickSave()
	{
		CSingleton<JumpRunMapManager>.Instance.SetFileSave();
	}

	public void OnClickLoad()
	{
		OnChangeStage();

		CSingleton<JumpRunMapManager>.Instance.SetStage(m_curStage, m_curStageType);
	}

	public void OnChangeStage()
	{
		string str = m_inputText.value;

		int value = 0;
		// Non-numeric text leaves m_curStage as it was, so Load reloads the previous stage.
		if (!int.TryParse(str, out value))
		{
			return;
		}

		m_curStage = value;
	}
}
