/*
 * Logo dialog that registers its type in the grid manager's open-dialog set while it exists.
 * Closing it opens the game logo dialog.
 */
using UnityEngine;

public class CompanyLogoDlg : DlgBase {


    #region 초기화
    public void Awake()
    {
        InitDlgBase( eDLG_TYPE.COMPANY_LOGO_DLG, DLG_POSITION.MIDDLE);
        CSingleton<_2048GridManager>.Instance.m_setOpenDlg.Add(GetDlgType());
    }
    #endregion

    #region 업데이트
    public override void Close()
    {
        CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE.GAME_LOGO_DLG);
        base.Close();
    }

    public override void OnDestroy()
    {
        CSingleton<_2048GridManager>.Instance.m_setOpenDlg.Remove(GetDlgType());
        base.OnDestroy();
    }
    #endregion
}
