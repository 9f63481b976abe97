/*
 * Plays a Spine animation as a scene object through a SpineAni. On the frame its end is detected,
 * it either destroys or hides itself and then calls an optional end callback with a stored
 * argument.
 */
using UnityEngine;

using Spine;

public class SpineEffectObj : MonoBehaviour
{
    public delegate void OnEndEvent(object obj);

    // 스파인 에니메이션 파일
    public Spine.Unity.SkeletonAnimation m_animation;

    // 스파인에니메이션
    [HideInInspector]
    public SpineAni m_spineAni = new SpineAni();

    // 애니 끝나면 삭제?
    public bool m_endAnimtion_Destroy = true;

    // 끝났을때 보낼 메세지
    private OnEndEvent m_endEvent;
    private object m_endEventObj;

    public void SetEffect(string name, eSPINE_OBJECT_TYPE eType, string aninameName = "animation")
    {
        string imgPath = string.Empty;
        switch (eType)
        {
            // Other types add no folder, so the name is used as the whole Resources path.
            case eSPINE_OBJECT_TYPE.CHAR:
                imgPath = "Images/Char/";
                break;
            case eSPINE_OBJECT_TYPE.EFFECT:
                imgPath = "Images/SFX/";
                break;
        }

        imgPath += name;
        m_spineAni.SetSkeletonImg(imgPath, m_animation, gameObject);
        // Plays once without looping, so Complete fires and Update can detect the end.
        m_spineAni.SetAnimation(aninameName, false);
    }

    public void SetAnimation(string name, bool loop, float speed = 1.0f)
    {
        // Activating first lets a hidden, reused effect run Update again.
        gameObject.SetActive(true);
        m_spineAni.SetAnimation(name, loop, speed);
    }

    public void SetSkin(string skinName)
    {
        m_spineAni.SetSkin(skinName);
    }

    public void SetEndEvent(OnEndEvent endEvent, object obj = null)
    {
        m_endEvent = endEvent;
        m_endEventObj = obj;
    }

    public void SetDestroy()
    {
        // Detaching from the parent takes the object out of the hierarchy at once, while Destroy
        // only takes effect later in the frame.
        gameObject.transform.parent = null;
        Destroy(gameObject);
    }

    public void Update()
    {
        if (m_spineAni.IsAnimationEnd())
        {
            if (m_endAnimtion_Destroy)
                SetDestroy();
            else
                gameObject.SetActive(false);

            // Runs after the destroy or hide, still within this frame, with the object given to
            // SetEndEvent.
            if (m_endEvent != null)
                m_endEvent(m_endEventObj);
        }
    }

    public void SetRenderQue(int rendQ)
    {
        m_spineAni.SetRenderQue(rendQ);
    }
}
