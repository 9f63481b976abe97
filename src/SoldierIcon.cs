/*
 * Drives one icon cell that shows either a character or an item, updating each optional widget
 * only when it is assigned. Init blanks everything, the two SetChar overloads fill it from a
 * CharBase or an Item, SetDepth layers the widgets, and OnClick forwards the stored item to the
 * registered item callback.
 */
using UnityEngine;

using DG.Tweening;

/// <summary>
/// 용병 아이콘
/// 1. 용병 이미지
/// 2. 용병 이름
/// 3. 레벨
/// 4. 버프
/// 5. 공격력
/// 6. 방어력
/// 7. 마법 방어력
/// </summary>
public class SoldierIcon : MonoBehaviour
{
    public UISprite m_spIcon;
    public UISprite m_spBG;

    public UILabel m_lbName;
    public UISprite m_spGrade;
    public UISprite m_spGradeBG;
    public UILabel m_lbLevel;

    public UILabel m_lbAttack;
    public UILabel m_lbHP;
    public UILabel m_lbDefence;
    public UILabel m_lbMagicDefence;

    public delegate void ItemClickEventDelegate(Item item);
    public delegate void CharClickEventDelegate(CharBase item);

    ItemClickEventDelegate m_itemClickEventDelgate;

    CharClickEventDelegate m_charClickEventDelgate;

    CharBase m_charBase;

    Item m_item;

    [HideInInspector]
    public int m_invenIndex;


    public void Init()
    {
        // m_spIcon is used without a null check, so it must be assigned; the other widgets are
        // optional.
        GameTool.SetSprite(m_spIcon.gameObject, "Atlas/CharAtlas", string.Empty);
        if(null != m_spGrade)
            GameTool.SetSprite(m_spGrade.gameObject, "Atlas/PlayAtlas", string.Empty);
        if (null != m_spBG)
            GameTool.SetSprite(m_spBG.gameObject, "Atlas/PlayAtlas", string.Empty);

        if (null != m_lbName)
            m_lbName.text = string.Empty;

        if (null != m_lbLevel)
            m_lbLevel.text = string.Empty;

        if (null != m_lbAttack)
            m_lbAttack.text = string.Empty;

        if (null != m_lbHP)
            m_lbHP.text = string.Empty;

        if (null != m_lbDefence)
            m_lbDefence.text = string.Empty;

        if (null != m_lbMagicDefence)
            m_lbMagicDefence.text = string.Empty;
    }


    public void SetChar(CharBase charBase)
    {
        // A null character blanks the icon through Init.
        if (null == charBase)
        {
            Init();
            return;
        }

        GameTool.SetSprite(m_spIcon.gameObject, "Atlas/CharAtlas", charBase.m_kindInfoData.CharImg);

        if (null != m_lbName)
            m_lbName.text = charBase.m_kindInfoData.GetName();

        // The level label is formatted by TextManager with the level passed as the "count"
        // parameter.
        if (null != m_lbLevel)
            m_lbLevel.text = CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, 15, "count", charBase.GetLevel());

        if (null != m_lbAttack)
            m_lbAttack.text = charBase.m_damage.ToString();

        if (null != m_lbHP)
            m_lbHP.text = charBase.m_hp.ToString();

        if (null != m_lbDefence)
            m_lbDefence.text = charBase.m_defence.ToString();

        if (null != m_lbMagicDefence)
            m_lbMagicDefence.text = charBase.m_magicDefence.ToString();


        // Star and background sprites come from the grade row; with no row for the grade both keep
        // their previous sprites, and the background changes only when the star widget exists.
        if(null != m_spGrade)
        {
            SOLGRADE_INFO gradeInfo = CSingleton<CharManager>.Instance.GetSolGradeData(charBase.m_grade);
            if (null != gradeInfo)
            {
                GameTool.SetSprite(m_spGrade.gameObject, "Atlas/PlayAtlas", gradeInfo.StarImage);
                if (null != m_spBG)
                {
                    GameTool.SetSprite(m_spBG.gameObject, "Atlas/PlayAtlas", gradeInfo.GradeBGImage);
                }
            }
        }
    }

    public void SetChar(Item item)
    {
        

        // The item is stored before the null check, so a null item also clears the reference
        // OnClick uses.
        m_item = item;

        if (null == item)
        {
            Init();
            return;
        }

        GameTool.SetSprite(m_spIcon.gameObject, "Atlas/ItemAtlas", item.GetImgCode());

        if (null != m_lbName)
            m_lbName.text = item.GetItemName();

        if (null != m_lbLevel)
            m_lbLevel.text = string.Format("Lv.{0}", item.GetItemLevel());

        if (null != m_lbAttack)
            m_lbAttack.text = item.m_damage.ToString();

        if (null != m_lbHP)
            m_lbHP.text = item.m_addHP.ToString();

        if (null != m_lbDefence)
            m_lbDefence.text = item.m_defence.ToString();

        if (null != m_lbMagicDefence)
            m_lbMagicDefence.text = item.m_magicDefence.ToString();

        // For items only the background shows the grade, and only when both the grade and
        // background widgets exist.
        if (null != m_spGrade && null != m_spBG)
        {
            GameTool.SetSprite(m_spBG.gameObject, "Atlas/PlayAtlas", item.m_gradeData.GradeImageBG);
        }
    }

    public void SetDepth(int depth)
    {
        // Stacks widgets above the root sprite: background +1, icon +2, grade +3, level +4, so
        // depth 10 gives 11, 12, 13 and 14. The root object must carry a UISprite.
        UISprite sprite = this.gameObject.GetComponent<UISprite>();
        sprite.depth = depth;

        if (null != m_spBG)
            m_spBG.depth = depth + 1;

        if (null != m_spIcon)
            m_spIcon.depth = depth + 2;
        if (null != m_spGrade)
            m_spGrade.depth = depth + 3;

        if (null != m_lbLevel)
            m_lbLevel.depth = depth + 4;
    }


    public void SetDelegate(ItemClickEventDelegate eventDelgate)
    {
        m_itemClickEventDelgate = eventDelgate;
    }

    public void SetDelegate(CharClickEventDelegate eventDelgate)
    {
        m_charClickEventDelgate = eventDelgate;
    }


    public void OnClick()
    {
        // Only item clicks are forwarded: nothing happens without a stored item or without an item
        // callback.
        if(null == m_item)
            return;

        if(null != m_itemClickEventDelgate)
        {
            m_itemClickEventDelgate(m_item);
            return;
        }

    }
}
