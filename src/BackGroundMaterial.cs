/*
 * Animates a floor strip that dips and springs back, plus two expanding effects built from pooled
 * sprites. Awake places the strip at m_topY and sets m_timer to MoveTimeTerm. Update advances
 * motion and effects only when m_timer.IsEnd_SetNext returns true. OnAction starts a dip, which
 * Update_MoveMaterial carries down to m_bottomY and back up to m_topY. ShowEffect starts one
 * circle and one spread sprite, and Update_Effect grows them to their maximum scale, then hides
 * them and returns them to their pools.
 */
using UnityEngine;
using System.Collections.Generic;

// 배경 재질 (바닥) 연출용.
public class BackGroundMaterial : MonoBehaviour
{
    FrameTimer m_timer = new FrameTimer();
    EmptyObjectPool<UISprite> m_emptyCircleEffect = new EmptyObjectPool<UISprite>();
    EmptyObjectPool<UISprite> m_emptySpreadEffect = new EmptyObjectPool<UISprite>();

    const float MoveTimeTerm = 0.01f;

    /// <summary>
    /// Vertical range of the dip; the strip rests at m_topY.
    /// </summary>
    public float m_bottomY = 670f;
    public float m_topY = 700f;
    /// <summary>
    /// Units per second of vertical motion, scaled by Time.deltaTime.
    /// </summary>
    public float m_speed = 1000f;

    public float m_circleEffectFrameSizeUp = 7f;
    public float m_spreadEffectFrameSizeUp = 10f;

    public float m_minSizeX = 0.5f;
    public float m_minSizeY = 0.5f;
    public float m_maxCircleSizeX = 1.5f;
    public float m_maxSpreadSizeX = 2f;

    public float m_effectPositionX;
    public float m_effectPositionY;

    /// <summary>
    /// True while moving down; it is cleared when the bottom is reached, after which the strip
    /// climbs back up.
    /// </summary>
    bool m_isDownMove;

    List<UISprite> m_listActiveCircleEffect = new List<UISprite>();
    List<UISprite> m_listActiveSpreadEffect = new List<UISprite>();

    void Awake()
    {
        m_timer.SetDelayTime(MoveTimeTerm, 0);

        gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, m_topY, 0);
    }

    public void OnAction()
    {
        m_isDownMove = true;
    }

    void Update()
    {
        if (!m_timer.IsEnd_SetNext())
            return;

        Update_MoveMaterial();
        Update_Effect();
    }

    /// <summary>
    /// With no dip active and the strip at or above the top, nothing moves. Otherwise the strip
    /// moves down while m_isDownMove is set and up after it clears. With speed 1000 and a 0.016 s
    /// frame each step is 16 units, so the 30-unit default range takes two steps each way. Bounds
    /// are checked before moving, so a step can pass a bound by up to its own length.
    /// </summary>
    void Update_MoveMaterial()
    {
        if (!m_isDownMove)
        {
            if (gameObject.transform.localPosition.y >= m_topY)
                return;
        }

        if (gameObject.transform.localPosition.y <= m_bottomY)
        {
            m_isDownMove = false;
        }

        if (m_isDownMove)
            gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y - Time.deltaTime * m_speed, 0);
        else
            gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y + Time.deltaTime * m_speed, 0);
    }

    void Update_Effect()
    {
        // 원.
        {
            int count = 0;
            // The index advances only when the sprite stays, because RemoveAt shifts the next
            // sprite into the current slot.
            while(count < m_listActiveCircleEffect.Count)
            {
                UISprite sprite = m_listActiveCircleEffect[count];

                if (sprite.gameObject.transform.localScale.x >= m_maxCircleSizeX)
                {
                    sprite.gameObject.SetActive(false);
                    m_listActiveCircleEffect.RemoveAt(count);
                    m_emptyCircleEffect.AddEmpty(sprite);
                    continue;
                }

                // Both axes grow by the rate times deltaTime; with the defaults, a circle goes
                // from 0.5 to 1.5 after about 0.14 s of frame time.
                sprite.gameObject.transform.localScale = new Vector3(sprite.gameObject.transform.localScale.x + Time.deltaTime * m_circleEffectFrameSizeUp, sprite.gameObject.transform.localScale.y + Time.deltaTime * m_circleEffectFrameSizeUp, 0f);

                ++count;
            }
        }

        // 확산 이펙트.
        {
            int count = 0;
            while(count < m_listActiveSpreadEffect.Count)
            {
                UISprite sprite = m_listActiveSpreadEffect[count];

                if (sprite.gameObject.transform.localScale.x >= m_maxSpreadSizeX)
                {
                    sprite.gameObject.SetActive(false);
                    m_listActiveSpreadEffect.RemoveAt(count);
                    m_emptySpreadEffect.AddEmpty(sprite);
                    continue;
                }

                // Spread sprites grow from 0.5 to 2 at 10 per second, about 0.15 s of frame time.
                sprite.gameObject.transform.localScale = new Vector3(sprite.gameObject.transform.localScale.x + Time.deltaTime * m_spreadEffectFrameSizeUp, sprite.gameObject.transform.localScale.y + Time.deltaTime * m_spreadEffectFrameSizeUp, 0f);
                ++count;
            }
        }
    }

    /// <summary>
    /// Each call starts one circle and one spread effect. A pooled sprite is reused when one is
    /// available; otherwise a new sprite object is created. Either way, scale and position are
    /// reset here because pooled sprites keep the values they had when retired.
    /// </summary>
    public void ShowEffect()
    {
        // circle effect.
        {
            UISprite circleSprite = m_emptyCircleEffect.GetEmpty();

            if(circleSprite == null)
            {
                GameObject go = ObjectManager.CreateGameObject("Object/SpriteObj", ePARENT_OBJ_TYPE.LOW);
                GameTool.SetSprite(go, "Atlas/PlayAtlas", "CircleEffect", true);

                circleSprite = go.GetComponent<UISprite>();
            }

            circleSprite.gameObject.SetActive(true);
            m_listActiveCircleEffect.Add(circleSprite);

            circleSprite.gameObject.transform.localScale = new Vector3(m_minSizeX, m_minSizeY, 0);
            circleSprite.transform.localPosition = new Vector3(m_effectPositionX, m_effectPositionY, 0);
        }

        {
            UISprite effectSprite = m_emptySpreadEffect.GetEmpty();

            if(effectSprite == null)
            {
                GameObject go = ObjectManager.CreateGameObject("Object/SpriteObj", ePARENT_OBJ_TYPE.LOW);
                go.transform.localPosition = new Vector3(m_effectPositionX, m_effectPositionY, 0);
                GameTool.SetSprite(go, "Atlas/PlayAtlas", "SpreadEffect", true);

                effectSprite = go.GetComponent<UISprite>();
            }
            effectSprite.gameObject.SetActive(true);
            m_listActiveSpreadEffect.Add(effectSprite);

            effectSprite.gameObject.transform.localScale = new Vector3(m_minSizeX, m_minSizeY, 0f);
            effectSprite.gameObject.transform.localPosition = new Vector3(m_effectPositionX, m_effectPositionY, 0f);
        }
    }
}
