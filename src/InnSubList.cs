using UnityEngine;

/// <summary>
/// One recruitable soldier row in the inn list. It keeps the slot index and the cost computed when
/// it was filled.
/// </summary>
public class InnSubList : MonoBehaviour
{
    public UIButton m_btEmploy;       // 영입 버튼.
    public UISprite m_spIcon;         // 인벤토리 아이템 아이콘.
    public UISprite m_spIconBG;       // 인벤토리 아이템 아이콘BG.
    public UILabel m_lbName;          // 인벤토리 아이템 이름.
    public UISprite m_spGrade;        // 인벤토리 아이템 등급.
    public UILabel m_lbLevel;         // 인벤토리 아이템 레벨.
    public UILabel m_lbAttack;        // 인벤토리 아이템 공격력.
    public UILabel m_lbHP;            // 인벤토리 아이템 HP.
    public UILabel m_lbDefence;       // 인벤토리 아이템 물리 방어력.
    public UILabel m_lbMagicDefence;  // 인벤토리 아이템 마법 방어력.
    public UILabel m_lbNeedGold;      // 인벤토리 아이템 고용 비용.
    public UILabel m_lbButtonText;    // 영입 버튼 텍스트.

    private int m_index;              // 인덱스.
    private CharBase m_charBase;      // 데이터.
    private long m_needGold;          // 고용 비용.

    //--------------------------------------------------------------------------------------
    //--------------------------------------------------------------------------------------
    // 베이스 데이터 설정.
    public void SetBaseData(int index, CharBase charBase)
    {
        m_index = index;
        m_charBase = charBase;

        // 아이템 아이콘.
        GameTool.SetSprite(m_spIcon.gameObject, "Atlas/CharAtlas", charBase.m_kindInfoData.CharImg);

        // 아이템 등급.
        SOLGRADE_INFO solGradeData = CSingleton<CharManager>.Instance.GetSolGradeData(charBase.m_grade);
        if (solGradeData != null)
        {
            GameTool.SetSprite(m_spGrade.gameObject, "Atlas/PlayAtlas", solGradeData.StarImage);

            // 메뉴 BG.
            GameTool.SetSprite(m_spIconBG.gameObject, "Atlas/PlayAtlas", solGradeData.GradeBGImage);
        }

        // 아이템 이름.
        m_lbName.text = TextManager.Instance.GetText(eTEXT.CHAR_INFO, charBase.m_kindInfoData.TextKey);
        // 아이템 레벨.
        m_lbLevel.text = TextManager.Instance.GetText(eTEXT.INTERFASE, 15, "count", charBase.GetLevel());
        // 아이템 공격력.
        m_lbAttack.text = charBase.m_damage.ToString();
        // 아이템 HP.
        m_lbHP.text = charBase.m_hp.ToString();
        // 아이템 물리 방어력.
        m_lbDefence.text = charBase.m_defence.ToString();
        // 아이템 마법 방어력.
        m_lbMagicDefence.text = charBase.m_magicDefence.ToString();

        // 코스트.
        m_needGold = CSingleton<SolEmployManager>.Instance.GetEmployGold(charBase.GetLevel(), charBase.m_grade);
        // Cached here and charged by OnClickEmploy, so the price shown and the price paid stay the
        // same.
        m_lbNeedGold.text = m_needGold.ToString();

        // 영입 버튼.
        m_lbButtonText.text = TextManager.Instance.GetText(m_lbButtonText.text);
    }
    //--------------------------------------------------------------------------------------
    //--------------------------------------------------------------------------------------
    // 영입버튼 클릭.
    public void OnClickEmploy()
    {
        // 목록에 영입 가능한 군인이 있는지 체크.
        if (!CSingleton<SolEmployManager>.Instance.IsExistCanEmployList(m_index))
            return;

        // 가지고 있는 골드 체크.
        if (PlayerRepository.Instance.GetMoney() < m_needGold)
        {
            MessageManager.Notify(eTEXT_COLLOR.RED, eTEXT.NOTIFY, 2);
            return;
        }

        // 병영에 등록 할수 있는지 체크.
        if (CSingleton<CharManager>.Instance.GetSoldierListCount() >= PlayerRepository.Instance.GetMaxEmployConut())
        {
            MessageManager.Notify(eTEXT_COLLOR.RED, eTEXT.NOTIFY, 4);
            return;
        }

        // 군인 제출.
        if (!CSingleton<SolEmployManager>.Instance.RemoveCanEmployList(m_index))
            return;

        CSingleton<CharManager>.Instance.AddSoldier(m_charBase);

        CSingleton<PlayerRepository>.Instance.AddMoney(-m_needGold);

        // 리스트 새로고침.
        InnDlg innDlg = CSingleton<DlgManager>.Instance.GetDlg(eDLG_TYPE.INN_DLG) as InnDlg;
        if (innDlg != null)
        {
            // This rebuild destroys every row, this one included. After it, the code touches only
            // singletons.
            innDlg.RefreshSubLit();
        }

        // 병영 리스트 새로고침.
        BarrackDlg barrackDlg = CSingleton<DlgManager>.Instance.GetDlg(eDLG_TYPE.BARRACK_DLG) as BarrackDlg;
        if (barrackDlg != null)
        {
            barrackDlg.RefreshSubLit();
        }

        // 퀘스트.
        CSingleton<GameQuestManager>.Instance.AddQuestSaveInfoCount(1005, 1);
    }
}
