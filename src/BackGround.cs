/*
 * Lays out a horizontal strip of child SpriteRenderer tiles as one background layer and keeps that
 * strip covering the camera. Awake reads the screen size from the UI root. Init places the layer
 * at the top, middle or bottom, collects the child tiles and lines them up edge to edge. SetMap
 * swaps the texture on every tile and can clone the old tiles so Update cross-fades them out while
 * the new ones fade in. A camera driver calls MoveBackGround and SetCameraMoveRight/Left, which
 * move an end tile to the other side when the camera nears an edge.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Selects the vertical placement used by Init and the sprite pivot used by SetMap.
/// </summary>
public enum eBACK_GROUND_TYPE
{
    SKY,
    MIDDLE,
    GROUND
}

public class BackGround : MonoBehaviour
{
    public eBACK_GROUND_TYPE m_eMapType;

    /// <summary>
    /// Tiles of the layer, kept sorted by local x so index 0 is the leftmost and the last index is
    /// the rightmost; the edge and recycling methods rely on that order.
    /// </summary>
    List<SpriteRenderer> m_listSprite = new List<SpriteRenderer>();
    /// <summary>
    /// Clones of the previous tiles that fade out after a smooth SetMap; null when no cross-fade is
    /// running.
    /// </summary>
    List<SpriteRenderer> m_listLastSprite;

    public float ScreenWidth;
    public float ScreenHeight;

    /// <summary>
    /// Used both as the seconds between fade steps and as the alpha change per step, so a full fade
    /// takes about 100 steps.
    /// </summary>
    const float m_fadeoutTerm = 0.01f;
    /// <summary>
    /// Real time of the next fade step; zero means no fade is running, and Update then does
    /// nothing.
    /// </summary>
    float m_lastFadeoutTime;

    void Awake()
    {
        // Screen size comes from the UI root's manual width and height, so this Awake requires an
        // object named "UI Root" that carries a UIRoot component.
        GameObject uiRootObj = GameObject.Find("UI Root") as GameObject;
        UIRoot uiRoot = uiRootObj.GetComponent<UIRoot>();
        ScreenWidth = uiRoot.manualWidth;
        ScreenHeight = uiRoot.manualHeight;

        Init();
    }

    public void Init()
    {
        // 높이 설정
        float yPos = 0;

        // SKY sits at half the screen height, GROUND at minus half, and MIDDLE stays at 0; with a
        // manual height of 720, SKY goes to y 360 and GROUND to -360.
        if (m_eMapType == eBACK_GROUND_TYPE.SKY)
            yPos = ScreenHeight / 2;
        else if (m_eMapType == eBACK_GROUND_TYPE.GROUND)
            yPos = (ScreenHeight / 2) * -1;

        gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, yPos, gameObject.transform.localPosition.z);

        LoadChildSprite();

        SetMapPosition();
    }

    /// <summary>
    /// 자식들 오브젝트 찾기
    /// </summary>
    public void LoadChildSprite()
    {
        m_listSprite.Clear();
        // GetComponentsInChildren also returns a SpriteRenderer on this object itself, along with
        // those on nested descendants.
        var sprites = gameObject.GetComponentsInChildren<SpriteRenderer>();

        for(int i=0;i< sprites.Length; i++)
        {
            m_listSprite.Add(sprites[i]);
        }
    }

    /// <summary>
    /// Orders tiles by ascending local x for List.Sort.
    /// </summary>
    public int Compare(SpriteRenderer x, SpriteRenderer y)
    {
        if (x.gameObject.transform.localPosition.x > y.gameObject.transform.localPosition.x)
            return 1;
        else if (x.gameObject.transform.localPosition.x < y.gameObject.transform.localPosition.x)
            return -1;
        return 0;
    }

    /// <summary>
    /// Packs the tiles edge to edge from local x 0, left to right. The leftmost tile goes to 0, and
    /// each next tile is placed at the previous tile's x plus its sprite width, with y and z set to
    /// 0. For example, three tiles 100 wide end at x 0, 100 and 200.
    /// </summary>
    void SetMapPosition()
    {
        m_listSprite.Sort(Compare);

        Vector3 prePosition = new Vector3(0f, 0f, 0f);

        if (m_listSprite.Count > 0)
            m_listSprite[0].transform.localPosition = new Vector3(0f, 0f, 0f);

        for (int i = 0; i < m_listSprite.Count; i++)
        {
            // Skipped on the first pass, while prePosition is still zero, because the first tile
            // was already placed at the origin.
            if (prePosition.x != 0)
            {
                m_listSprite[i].transform.localPosition = prePosition;
            }

            prePosition = new Vector3(m_listSprite[i].sprite.bounds.size.x + m_listSprite[i].transform.localPosition.x, 0f, 0f);
        }
    }

    public void SetShowMap(bool isShow)
    {
        for (int i = 0; i < m_listSprite.Count; i++)
        {
            m_listSprite[i].gameObject.SetActive(isShow);
        }
    }

    /// <summary>
    /// Hides the layer for an empty name or "0". Otherwise it shows the layer and, unless the
    /// leftmost tile already carries a sprite of that name, loads Images/BackGround/&lt;name&gt;
    /// and builds a new sprite for every tile. A texture that fails to load leaves the current
    /// tiles shown unchanged.
    /// </summary>
    public void SetMap(string mapName, bool smoothChange = false)
    {
        if (mapName == string.Empty || mapName == "0")
        {
            SetShowMap(false);
            return;
        }

        SetShowMap(true);
        if ( (m_listSprite.Count > 0) && (m_listSprite[0].sprite.name == mapName) )
        {
            return;
        }

        Texture2D mapTexture = ResourceLoad.LoadTexture2D("Images/BackGround/" + mapName);
        if (mapTexture == null)
            return;

        // The old tiles are cloned before their sprites are replaced below, so the clones keep the
        // previous image for the fade-out.
        if (smoothChange)
        {
            SetLastBackGround();
        }


        for (int i = 0; i < m_listSprite.Count; i++)
        {
            float fPivotY = 0.5f;
            // Pivot y follows the layer: 1 for SKY, -1 for GROUND and 0.5 otherwise. Pivot x is
            // always centred, which the edge getters rely on when they add or subtract half the
            // sprite width.
            if (m_eMapType == eBACK_GROUND_TYPE.SKY)
                fPivotY = 1f;
            else if (m_eMapType == eBACK_GROUND_TYPE.GROUND)
                fPivotY = -1f;

            // At 1 pixel per unit, the sprite's bounds width equals the texture width in pixels,
            // and SetMapPosition uses that width as its step.
            m_listSprite[i].sprite = Sprite.Create(mapTexture, new Rect(0, 0, mapTexture.width, mapTexture.height), new Vector2(0.5f, fPivotY), 1f);
            // Naming the sprite after the texture lets the name check above recognise the map
            // currently shown.
            m_listSprite[i].sprite.name = mapTexture.name;

            if (smoothChange)
            {
                // New tiles start transparent, and Update raises their alpha while the clones
                // fade.
                Color color = m_listSprite[i].color;
                color.a = 0f;
                m_listSprite[i].color = color;
            }

        }
        // Re-packs the tiles because the new sprite width may differ from the old one.
        SetMapPosition();
    }

    /// <summary>
    /// Clones every tile under this object at the same local position with unit scale. It keeps the
    /// clone list for Update to fade and destroy, and schedules the first fade step.
    /// </summary>
    public void SetLastBackGround()
    {
        m_listLastSprite = new List<SpriteRenderer>();

        for (int i = 0; i < m_listSprite.Count; i++)
        {
            GameObject loadObj = Instantiate(m_listSprite[i].gameObject) as GameObject;
            loadObj.transform.parent = gameObject.transform;
            loadObj.transform.localScale = new Vector3(1f, 1f, 1f);
            loadObj.transform.localPosition = m_listSprite[i].transform.localPosition;

            SpriteRenderer sprite = loadObj.GetComponent<SpriteRenderer>();
            if (sprite != null)
            {
                sprite.sprite = m_listSprite[i].sprite;
                m_listLastSprite.Add(sprite);
            }
        }
        m_lastFadeoutTime = Time.realtimeSinceStartup + m_fadeoutTerm;
    }

    /// <summary>
    /// A step runs at most once per frame, with at least m_fadeoutTerm seconds of real time between
    /// steps. Each step raises the new tiles' alpha by 0.01 while it is below 1 and lowers the
    /// clones' alpha by 0.01 while it is above 0. Once the clones reach 0 they are destroyed and
    /// the schedule is cleared, which also ends the fade-in.
    /// </summary>
    void Update()
    {
        if (m_lastFadeoutTime == 0f)
            return;

        if (m_lastFadeoutTime > Time.realtimeSinceStartup)
            return;

        m_lastFadeoutTime = Time.realtimeSinceStartup + m_fadeoutTerm;

        // Only the leftmost tile's alpha is checked, since all tiles are changed together.
        if (m_listSprite[0].color.a < 1)
        {
            for (int i = 0; i < m_listSprite.Count; i++)
            {
                Color color = m_listSprite[i].color;
                color.a += m_fadeoutTerm;
                m_listSprite[i].color = color;
            }
        }
        

        // 알파값 설정.
        if(m_listLastSprite != null && m_listLastSprite.Count > 0)
        {
            if(m_listLastSprite[0].color.a > 0)
            {
                for (int i = 0; i < m_listLastSprite.Count; i++)
                {
                    Color color = m_listLastSprite[i].color;
                    color.a -= m_fadeoutTerm;
                    m_listLastSprite[i].color = color;
                }

            }
            else
            {
                for (int i = 0; i < m_listLastSprite.Count; i++)
                {
                    Destroy(m_listLastSprite[i].gameObject);
                }
                m_listLastSprite = null;
                m_lastFadeoutTime = 0;
            }
        }
    }

    /// <summary>
    /// Left edge of the layer in its parent's space: layer x plus the leftmost tile's centre minus
    /// half its width. With the layer at -30 and a 100-wide tile at 0, this gives -80.
    /// </summary>
    public float GetLeftLocalPosX()
    {
        float xpos = (gameObject.transform.localPosition.x + m_listSprite[0].transform.localPosition.x) - m_listSprite[0].sprite.bounds.size.x / 2;
        return xpos;
    }

    /// <summary>
    /// Mirror of GetLeftLocalPosX, using the right edge of the rightmost tile.
    /// </summary>
    public float GetRightLocaPosX()
    {
        float xpos = (gameObject.transform.localPosition.x + m_listSprite[m_listSprite.Count - 1].transform.localPosition.x) + m_listSprite[m_listSprite.Count - 1].sprite.bounds.size.x / 2;
        return xpos;
    }

    public int CompareRendereList(SpriteRenderer x, SpriteRenderer y)
    {
        if (x.transform.localPosition.x == y.transform.localPosition.x)
            return 0;
        else if (x.transform.localPosition.x < y.transform.localPosition.x)
            return -1;
        else
            return 1;
    }

    public void SetBGMoveLeft()
    {
        // Recycles the last tile by placing it just past the left edge of the first tile, then
        // reorders the list.
        SpriteRenderer render = m_listSprite[m_listSprite.Count - 1];
        render.transform.localPosition = new Vector3(m_listSprite[0].transform.localPosition.x - render.sprite.bounds.size.x, render.transform.localPosition.y, render.transform.localPosition.z);
        m_listSprite.Sort(CompareRendereList);
    }

    /// <summary>
    /// Moves the leftmost tile to just past the right edge of the rightmost tile, then re-sorts so
    /// that tile becomes the last entry.
    /// </summary>
    public void SetBGMoveRight()
    {
        SpriteRenderer render = m_listSprite[m_listSprite.Count - 1];
        SpriteRenderer startrender = m_listSprite[0];
        startrender.transform.localPosition = new Vector3(render.transform.localPosition.x + render.sprite.bounds.size.x, startrender.transform.localPosition.y, startrender.transform.localPosition.z);
        m_listSprite.Sort(CompareRendereList);
    }

    public void MoveBackGround(float movePosX)
    {
        gameObject.transform.localPosition += new Vector3(movePosX, 0f, 0f);
    }

    /// <summary>
    /// When the given right edge comes within 50 units of the layer's right edge, one tile moves
    /// from the left end to the right end. An empty layer does nothing.
    /// </summary>
    public void SetCameraMoveRight(float cameraRightLocalPosX)
    {
        if (m_listSprite.Count <= 0)
            return;

        if (cameraRightLocalPosX > GetRightLocaPosX() - 50f)
            SetBGMoveRight();
    }

    /// <summary>
    /// Same as SetCameraMoveRight for the left edge: within 50 units, the rightmost tile moves to
    /// the left end.
    /// </summary>
    public void SetCameraMoveLeft(float cameraLeftLocalPosX)
    {
        if (m_listSprite.Count <= 0)
            return;

        if (cameraLeftLocalPosX < GetLeftLocalPosX() + 50f)
            SetBGMoveLeft();
    }
}
