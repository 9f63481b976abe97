using System.Collections.Generic;
using UnityEngine;

public class DungeonSubList : MonoBehaviour
{
    public UILabel m_lbComment;               // 설명.
    public UISprite m_spMap;                  // 맵 이미지.
    public UILabel m_lbDungeonName;           // 던전 이름.
    public ItemSlotScript m_soldierIcon;      // 군인 아이콘.
    public GaugeBarScript m_barPlayerHPBar;   // 군인 HP바.
    public GaugeBarScript m_barPlayerExpBar;  // 군인 EXP바.
    public ItemSlotScript m_enemyIcon;        // 적 아이콘.
    public GaugeBarScript m_barEnemyHPBar;    // 적 HP바.
    public UILabel m_lbButtonText;

    public UILabel m_lbLevelUpButtonText;

    /// <summary>
    /// Stage set by SetBaseData; the click handlers read it, and OnClickSoldier uses it without a
    /// null check, so SetBaseData must run first.
    /// </summary>
    private DUNGEON_STAGE m_stage;

    public void SetBaseData(DUNGEON_STAGE stage)
    {
        this.m_stage = stage;

        m_lbComment.text = TextManager.Instance.GetText(eTEXT.INTERFASE, stage.Map_CommentTextKey);
        // 맵 이미지.
        GameTool.SetSprite(m_spMap.gameObject, "Atlas/PlayAtlas", stage.Map_BackGround);
        // 던전 이름.
        m_lbDungeonName.text = TextManager.Instance.GetText(eTEXT.INTERFASE, stage.DungeonTextKey);

        // The label's preset text serves as the lookup key and is replaced by the looked-up text.
        m_lbButtonText.text = TextManager.Instance.GetText(m_lbButtonText.text);

        m_lbLevelUpButtonText.text = TextManager.Instance.GetText(m_lbLevelUpButtonText.text);

        // 대결방 데이터가 없을 경우 생성.
        DungeonManager.Instance.SetBattleRoom(stage.Index, m_stage);
        // 전투방 정보.
        DungeonBattleRoom_NoGrid dungeonBattleRoomNoGridInfo =
            DungeonManager.Instance.GetBattleRoom_NoGrid(stage.Index);

        // With no room, the icons keep whatever they showed before.
        if (dungeonBattleRoomNoGridInfo == null)
            return;

        // 군인 아이콘.
        BattleChar battleChar = dungeonBattleRoomNoGridInfo.GetFirstPlayerChar();
        // The soldier icon is cleared with null when there is no player character, while the enemy
        // icon is left unchanged when there is no enemy.
        this.m_soldierIcon.SetChar(battleChar != null ? battleChar.m_charBase : null);

        // 적 아이콘.
        BattleChar enemyChar = dungeonBattleRoomNoGridInfo.GetFirstEnemyChar();
        if (enemyChar != null)
            this.m_enemyIcon.SetChar(enemyChar.m_charBase);
    }

    /// <summary>
    /// Fills each bar from the first fitting entry in enumeration order. An empty dictionary leaves
    /// its bars unchanged.
    /// </summary>
    public void UpdateInfo(Dictionary<long, BattleChar> playerChar, Dictionary<long, BattleChar> enemyChar)
    {
        // 군인 HP/Exp 바.
        foreach (KeyValuePair<long, BattleChar> pair in playerChar)
        {
            // Entries that are not a PlayerSoldier are skipped, so the bars show the first soldier
            // found.
            PlayerSoldier playerSoldier = pair.Value.m_charBase as PlayerSoldier;
            if (playerSoldier == null)
                continue;

            this.m_barPlayerHPBar.UpdateNum(playerSoldier.m_hp, playerSoldier.m_maxHP);
            // The EXP bar's maximum is the experience stored in the soldier's level data.
            this.m_barPlayerExpBar.UpdateNum(playerSoldier.m_exp, playerSoldier.m_levelExpData.Exp);

            break;
        }

        // 적 HP바.
        foreach (KeyValuePair<long, BattleChar> pair in enemyChar)
        {
            CharBase enemy = pair.Value.m_charBase;
            this.m_barEnemyHPBar.UpdateNum(enemy.m_hp, enemy.m_maxHP);

            break;
        }
    }

    public void OnClickSoldier()
    {
        // Opens the soldier list for this stage in the mode that allows placing soldiers into the
        // dungeon.
        SoldierListDlg soldierListDlg = CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE.SOLDIER_LIST_DLG) as SoldierListDlg;
        if (soldierListDlg == null) return;

        soldierListDlg.SetDungeonIndex(this.m_stage.Index);
        soldierListDlg.RefreshSubLit(eOPEN_TYPE.CAN_INSERT_DUNGEON);
    }

    public void OnClickDungeonLevelUp()
    {
        if (this.m_stage == null) return;

        long levelUpCost = this.m_stage.GetLevelUpMoney();
        // A cost of zero or less means the level cannot be raised.
        if (levelUpCost <= 0) return;

        int dungeonLevel = PlayerRepository.Instance.GetDungeonLevel(this.m_stage.Index);
        // AddMoney takes the negative cost, and the level is raised only if it returns true.
        if (!PlayerRepository.Instance.AddMoney(-levelUpCost)) return;
        // The prefix increment stores the next level, for example level 3 becomes 4.
        PlayerRepository.Instance.SetDungeonLevel(this.m_stage.Index, ++dungeonLevel);
    }

    public void OnClickDungeonDetail()
    {
        DungeonDetailInfoDlg dlg = CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE.DUNGEON_DETAIL_DLG) as DungeonDetailInfoDlg;
        if (dlg != null)
        {
            dlg.SetData(this.m_stage);
        }
    }
}
