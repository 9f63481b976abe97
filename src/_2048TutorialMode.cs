/*
 * Runs the in-game tutorial through static calls. StartTutorialMode sets the flag, hides the play
 * base dialog, opens the tutorial dialog at page 1, closes the start window and places a block.
 * While the tutorial runs, IsCanMove limits moves by page. SetEnd clears the flag, closes the
 * tutorial dialog and shows the play base again. IsTutorialModeStage and IsTutorialMode return
 * false whatever the state.
 */
using UnityEngine;

public class _2048TutorialMode 
{
    static bool bIsTutorialMode = false;

	public _2048TutorialMode() {}

    public static bool IsTutorialModeStage()
    {
        return false;
    }

    public static bool IsTutorialMode()
    {
        return false;
    }

    public static void StartTutorialMode()
    {
        bIsTutorialMode = true;

        PlayBaseDlg tPlayBase = CSingleton<DlgManager>.Instance.GetDlg(eDLG_TYPE.PLAY_BASE_DLG) as PlayBaseDlg;
        if (tPlayBase != null)
            tPlayBase.gameObject.SetActive(false);

        _2048PlayTutorialDlg tDlg = CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE._2048PLAY_TUTORIAL_DLG) as _2048PlayTutorialDlg;
        if (tDlg != null)
            tDlg.SetPage(1);

        _2048StartWindowDlg tStart = CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE._2048START_DLG) as _2048StartWindowDlg;
        if (tStart != null)
            tStart.Close();

        // 임시로 강제 생성
        CSingleton<_2048GridManager>.Instance.AddNewBlock(8, 2);
    }

    /// <summary>
    /// With no tutorial dialog every move is allowed. Page 1 allows only RIGHT, page 2 allows
    /// nothing, page 3 allows only DOWN, and any other page allows nothing.
    /// </summary>
    public static bool IsCanMove(eCOMMAND_TYPE type)
    {
        _2048PlayTutorialDlg tDlg = CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE._2048PLAY_TUTORIAL_DLG) as _2048PlayTutorialDlg;
        if (tDlg == null)
            return true;

        int nCurPage = tDlg.GetCurPage();

        // 튜토리얼로 가능한 방향만 선택 가능
        switch( nCurPage )
        {
            // 오른쪽
            case 1: 
                if (type == eCOMMAND_TYPE.RIGHT)
                    return true;
                break;

            // 아직 움직이면 안됨
            case 2:
                return false;

            // 아래
            case 3:
                if (type == eCOMMAND_TYPE.DOWN)
                    return true;
                break;
        }

        return false;
    }

    public static void SetEnd()
    {
        // Cleared before the dialogs change, as StartTutorialMode sets it first.
        bIsTutorialMode = false;

        CSingleton<DlgManager>.Instance.Close(eDLG_TYPE._2048PLAY_TUTORIAL_DLG);


        PlayBaseDlg tPlayBase = CSingleton<DlgManager>.Instance.GetDlg(eDLG_TYPE.PLAY_BASE_DLG) as PlayBaseDlg;
        if (tPlayBase != null)
            tPlayBase.gameObject.SetActive(true);
    }
}
