/*
 * Finds the scene's fixed parent objects by name once, caches them in static fields, and derives
 * screen bounds from the UI root's manual size. Prefabs loaded from Resources are then
 * instantiated under whichever parent an ePARENT_OBJ_TYPE selects. Lookup runs lazily: the
 * ObjObjectManager property, Initialize, the typed CreateGameObject and ShakeObjectManager each
 * call InitObjectManager when the object-manager reference is still null. GetObjectManager does
 * not initialize, so it returns null fields until one of those has run. Spine effects are built on
 * top of the same creation path.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using System;

public class ObjectManager : CSingleton<ObjectManager>
{
    /// <summary>
    /// Cached root for plain objects, and the field InitObjectManager checks to decide whether the
    /// one-time lookup has already happened.
    /// </summary>
    [HideInInspector]
    private static GameObject m_objObjectManager = null;
    [HideInInspector]
    public static GameObject m_uiCameraObj = null;
    [HideInInspector]
    public static GameObject m_lowDlgManagerObj = null;
    [HideInInspector]
    public static GameObject m_middleDlgManagerObj = null;
    [HideInInspector]
    public static GameObject m_topDlgManagerObj = null;
    [HideInInspector]
    public static GameObject m_audioManagerObj = null;
    [HideInInspector]
    public static GameObject m_effectObjectManager = null;
    [HideInInspector]
    public static GameObject m_groundManager = null;
    [HideInInspector]
    public static UIPanel m_groundManagerPanel = null;
    [HideInInspector]
    public static GameObject m_rootObj = null;
    [HideInInspector]
    public static UIRoot m_uiRoot = null;

    /// <summary>
    /// Screen extents in UI units centred on the origin, filled by InitObjectManager from UIRoot's
    /// manual width and height.
    /// </summary>
    public float ScreenWidth;
    public float ScreenHeight;
    public float ScreenTopY;
    public float ScreenBottomY;
    public float ScreenLeftX;
    public float ScreenRightY;
    [HideInInspector]
    public bool m_bTestPositionMode;
    
    ObjectManager()
    {
    }

    /// <summary>
    /// Lazy accessor, so callers can reach the root without calling Initialize first.
    /// </summary>
    public static GameObject ObjObjectManager
    {
        get
        {
            if (m_objObjectManager == null)
            {
                InitObjectManager();
            }

            return m_objObjectManager;
        }
    }

    public static void InitObjectManager()
    {
        // Only this one field is checked, so all the other lookups below run together exactly
        // once.
        if (m_objObjectManager != null)
        {
            return;
        }

        m_objObjectManager = GameObject.Find("ObjectManager");

        m_uiCameraObj = GameObject.Find("UICamera");
        m_lowDlgManagerObj = GameObject.Find("LowDlgManager");
        m_middleDlgManagerObj = GameObject.Find("MiddleDlgManager");
        m_topDlgManagerObj = GameObject.Find("TopDlgManager");
        m_audioManagerObj = GameObject.Find("AudioManager");
        m_effectObjectManager = GameObject.Find("EffectObjectManager");
        m_groundManager = GameObject.Find("GroundManager");
        // The ground parent's UIPanel is cached alongside it, and the UI root's UIRoot component
        // is cached below.
        m_groundManagerPanel = m_groundManager.GetComponent<UIPanel>();

        m_rootObj = GameObject.Find("UI Root");
        m_uiRoot = m_rootObj.GetComponent<UIRoot>();

        // Example: manual size 720x1280 gives ScreenTopY 640, ScreenBottomY -640, ScreenLeftX -360
        // and ScreenRightY 360.
        CSingleton<ObjectManager>.Instance.ScreenWidth = m_uiRoot.manualWidth;
        CSingleton<ObjectManager>.Instance.ScreenHeight = m_uiRoot.manualHeight;
        CSingleton<ObjectManager>.Instance.ScreenTopY = CSingleton<ObjectManager>.Instance.ScreenHeight / 2.0f;
        CSingleton<ObjectManager>.Instance.ScreenBottomY = -(CSingleton<ObjectManager>.Instance.ScreenHeight / 2.0f);
        CSingleton<ObjectManager>.Instance.ScreenLeftX = -(CSingleton<ObjectManager>.Instance.ScreenWidth / 2.0f);
        CSingleton<ObjectManager>.Instance.ScreenRightY = CSingleton<ObjectManager>.Instance.ScreenWidth / 2.0f;
    }

    /// <summary>
    /// Always returns true; its only effect is making sure the scene lookup has run.
    /// </summary>
    public bool Initialize()
    {
        if (m_objObjectManager == null)
        {
            InitObjectManager();
        }

        return true;
    }

    /// <summary>
    /// Destroys every active descendant of the object-manager root while keeping the root itself.
    /// </summary>
    public void ClearObject()
    {
        // The result includes the root's own Transform, which is why the name check below is
        // needed.
        Transform[] childsTran = ObjObjectManager.GetComponentsInChildren<Transform>();
        List<GameObject> deleteObjs = new List<GameObject>();
        for (int i = 0; i < childsTran.Length; i++)
        {
            // Any object named "ObjectManager" is kept, not just the root.
            if (childsTran[i].name == "ObjectManager")
            {
                continue;
            }

            // Detaching first takes the object out of the hierarchy at once, because Destroy only
            // takes effect at the end of the frame.
            childsTran[i].parent = null;
            UnityEngine.Object.Destroy(childsTran[i].gameObject);
        }
    }

    /// <summary>
    /// Maps a parent type to its cached object; a type without a case yields null.
    /// </summary>
    public static GameObject GetObjectManager(ePARENT_OBJ_TYPE type)
    {
        switch(type)
        {
            case ePARENT_OBJ_TYPE.AUDIO:
                return m_audioManagerObj;

            case ePARENT_OBJ_TYPE.OBJ:
                return m_objObjectManager;

            case ePARENT_OBJ_TYPE.LOW:
                return m_lowDlgManagerObj;

            case ePARENT_OBJ_TYPE.MIDDLE:
                return m_middleDlgManagerObj;

            case ePARENT_OBJ_TYPE.TOP:
                return m_topDlgManagerObj;

            case ePARENT_OBJ_TYPE.EFFECT:
                return m_effectObjectManager;

            case ePARENT_OBJ_TYPE.GROUND:
                return m_groundManager;
        }

        return null;
    }

    public void ClearObjectPool()
    {

    }
    

    /// <summary>
    /// Loads a prefab from Resources and instantiates it under the given parent, logging and
    /// returning null if the path does not load.
    /// </summary>
    public static GameObject CreateGameObject(string strPrefabPath, Transform parentTrans)
    {
        GameObject prefabObj = Resources.Load(strPrefabPath) as GameObject;
        if (prefabObj == null)
        {
            MessageManager.LogError(string.Format("Not Exist {0}", strPrefabPath));
            return null;
        }

        GameObject obj = UnityEngine.Object.Instantiate(prefabObj) as GameObject;
        // Reparenting keeps the world transform, so the prefab's local scale and position are
        // copied back to place the clone relative to its new parent.
        obj.transform.parent = parentTrans;
        obj.transform.localScale = prefabObj.transform.localScale;
        obj.transform.localPosition = prefabObj.transform.localPosition;

        return obj;
    }

    /// <summary>
    /// Resolves the parent from the type, and for EFFECT also gives the clone the effect root's
    /// layer so it renders with the other effects.
    /// </summary>
    public static GameObject CreateGameObject(string strPrefabPath, ePARENT_OBJ_TYPE type)
    {
        if (m_objObjectManager == null)
        {
            InitObjectManager();
        }

        GameObject parentObject = GetObjectManager(type);
        Transform parentTrans = parentObject.transform;
        GameObject obj = CreateGameObject(strPrefabPath, parentTrans);

        if(obj != null
            && type == ePARENT_OBJ_TYPE.EFFECT)
        {
            obj.gameObject.layer = m_effectObjectManager.gameObject.layer;
        }

        return obj;
    }

    /// <summary>
    /// Original shake end values per parent type, recorded the first time each type is shaken.
    /// </summary>
    static Dictionary<ePARENT_OBJ_TYPE, Vector3> m_dicShakeTo = new Dictionary<ePARENT_OBJ_TYPE, Vector3>();
    /// <summary>
    /// Replays the DOTweenAnimation on the chosen parent with its end value scaled per axis from
    /// the recorded original.
    /// </summary>
    public static void ShakeObjectManager(ePARENT_OBJ_TYPE type, float multiplicationX =1f, float multiplicationY = 1f)
    {
        if (m_objObjectManager == null)
        {
            InitObjectManager();
        }
        GameObject parentObject = GetObjectManager(type);
        DOTweenAnimation shakeInfo = parentObject.GetComponent<DOTweenAnimation>();

        // Storing the first end value means multipliers never compound: base (10,5,0) with 2 and
        // 0.5 gives (20,2.5,0), and a later call with 1 and 1 returns to (10,5,0).
        if (!m_dicShakeTo.ContainsKey(type))
            m_dicShakeTo.Add(type, shakeInfo.endValueV3);


        shakeInfo.endValueV3 = new Vector3(
            m_dicShakeTo[type].x * multiplicationX, 
            m_dicShakeTo[type].y * multiplicationY,
            m_dicShakeTo[type].z);

        // The tween is rewound and rebuilt before restarting so the changed end value is used.
        shakeInfo.DORewind();
        shakeInfo.CreateTween();
        shakeInfo.DORestart();
    }

    /// <summary>
    /// Spawns a Spine effect under the effect parent and plays the named animation at the given
    /// local position.
    /// </summary>
    public static SpineEffectObj SetSpineEffect(string spineName, Vector3 localPosition, string aninameName = "animation")
    {
        GameObject obj = ObjectManager.CreateGameObject("Object/SpineEffectObj", ePARENT_OBJ_TYPE.EFFECT);
        SpineEffectObj effectObj = obj.GetComponent<SpineEffectObj>();
        effectObj.SetEffect(spineName, eSPINE_OBJECT_TYPE.EFFECT, aninameName);
        effectObj.transform.localPosition = localPosition;
        return effectObj;
    }

    /// <summary>
    /// Same as above but under any transform; the effect layer is set here by hand because the
    /// Transform overload of CreateGameObject does not set it.
    /// </summary>
    public static SpineEffectObj SetSpineEffect(string spineName, Transform tran, Vector3 localPosition, string aninameName = "animation")
    {
        GameObject obj = ObjectManager.CreateGameObject("Object/SpineEffectObj", tran);
        obj.layer = m_effectObjectManager.layer;
        SpineEffectObj effectObj = obj.GetComponent<SpineEffectObj>();
        effectObj.SetEffect(spineName, eSPINE_OBJECT_TYPE.EFFECT, aninameName);
        effectObj.transform.localPosition = localPosition;
        return effectObj;
    }
}
