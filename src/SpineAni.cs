/*
 * Wraps a Spine SkeletonAnimation for a game object: it loads skeleton data, plays animations on
 * track 0 by name or by action state, switches skins and sets the atlas render queue.
 * SetSkeletonImg must run before the other calls. It initializes the skeleton, hooks EndCallback
 * to the animation state's Complete event, and has SetMesh fit the owner's box colliders to the
 * mesh bounds. EndCallback records a time 0.4 seconds after an animation completes, and
 * IsAnimationEnd reports whether that time has passed, so an owner can poll for the end.
 */
using UnityEngine;

using Spine;

public class SpineAni
{
    // 애님 끝에 이벤트
	public delegate void TrackEntryDelegate(Spine.TrackEntry trackEntry);
	
	// 스파인 애니메이션 파일
	public Spine.Unity.SkeletonAnimation m_animation;

	// 오너 오브젝트
	public GameObject m_ownerGameObj;

    [HideInInspector]
	// 스파인 에니메이션의 현재 상태
	public eACTION_STATE m_eAnimationState = eACTION_STATE.IDLE;

    [HideInInspector]    // 방향(-1값이 오른쪽)
	public float m_directionX;

	// 스파인 메쉬 렌더
	private MeshRenderer m_meshRenderer;

	// 애니메이션 종료시간
	private float m_DieAniEndTime;

    [HideInInspector]    // 박스 콜라이더의 센터위치
	public Vector3 m_centerLocalPos = new Vector3(0, 0, 0);

    [HideInInspector]    // 박스 콜라이더의 크기
	public Vector3 m_size = new Vector3(0, 0, 0);

    [HideInInspector]    // 공격 목표 사각영역
	public Rect m_attackRect = new Rect(0, 0, 0, 0);

    [HideInInspector] // 캐릭터가 공격했을때 거리
    public float m_attackRange = 100.0f;
    
    // 현재 렌더큐 값
    private int m_lastSetSpineRenderQueue = -1;

    // 박스컬라이더 인가?
    bool m_isBoxCollider = false;

	public event TrackEntryDelegate Start;
	public event TrackEntryDelegate Interrupt;
    public event TrackEntryDelegate End;
	public event TrackEntryDelegate Dispose;
	public event TrackEntryDelegate Complete;

	// 메쉬 세팅
	public void SetMesh(Spine.Unity.SkeletonAnimation animation, GameObject ownerGameObj, bool isBoxCollider = true)
	{
		if (ownerGameObj == null || animation == null)
			return;

		m_animation = animation;
		m_ownerGameObj = ownerGameObj;
        m_isBoxCollider = isBoxCollider;

		m_meshRenderer = m_animation.gameObject.GetComponent<MeshRenderer>();

        if (m_meshRenderer != null && isBoxCollider)
        {
            // Bounds are taken relative to the owner's position and scaled by half the screen
            // height. A bounds width of 0.5 with ScreenHeight 720 gives a collider width of 180.
            m_centerLocalPos = new Vector3((m_meshRenderer.bounds.center.x - m_ownerGameObj.transform.position.x) * ObjectManager.Instance.ScreenHeight / 2
                , (m_meshRenderer.bounds.center.y - m_ownerGameObj.transform.position.y) * ObjectManager.Instance.ScreenHeight / 2
                , 0.0f);

            // Depth is fixed at 100 whatever the mesh.
            m_size = new Vector3(m_meshRenderer.bounds.size.x * ObjectManager.Instance.ScreenHeight / 2
                , m_meshRenderer.bounds.size.y * ObjectManager.Instance.ScreenHeight / 2
                , 100.0f);

            // 콜라이더 다 바꿔줌
            System.Collections.Generic.List<BoxCollider> list = new System.Collections.Generic.List<BoxCollider>();
            // Every BoxCollider on the owner receives the same center and size.
            m_ownerGameObj.GetComponents<BoxCollider>(list);
            for (int i = 0; i < list.Count; i++)
            {
                list[i].center = m_centerLocalPos;
                list[i].size = m_size;
            }
        }
    }

	// Spine 이미지 타입 설정
	public void SetSkeletonImg(Spine.Unity.SkeletonAnimation animation, GameObject ownerGameObj, bool isBoxCollider = true)
	{
		if(ownerGameObj == null || animation == null)
			return;

		m_animation = animation;
		m_ownerGameObj = ownerGameObj;
        m_isBoxCollider = isBoxCollider;

        // Initialize(true) rebuilds the skeleton so a newly assigned data asset and skin take
        // effect before the Complete handler is attached.
        m_animation.Initialize(true);

        m_animation.state.Complete += new Spine.AnimationState.TrackEntryDelegate(EndCallback);

		SetMesh(animation, ownerGameObj, isBoxCollider);
	}

    // Spine 이미지 타입 설정
    public void SetSkeletonImg(string imgPath, Spine.Unity.SkeletonAnimation animation, GameObject ownerGameObj, bool isBoxCollider = true)
    {
        if (ownerGameObj == null || animation == null)
            return;

        Spine.Unity.SkeletonDataAsset skeletonAsset = Resources.Load(imgPath, typeof(Spine.Unity.SkeletonDataAsset)) as Spine.Unity.SkeletonDataAsset;
        if (skeletonAsset == null)
        {
            MessageManager.LogError(string.Format("Hero Img Is Not Exists {0}", imgPath));
            return;
        }

        animation.skeletonDataAsset = skeletonAsset;
        // The skeleton data's default skin becomes the starting skin before initialization.
        animation.initialSkinName = skeletonAsset.GetSkeletonData(false).DefaultSkin.name;

        SetSkeletonImg(animation, ownerGameObj, isBoxCollider);
    }

	// 애님바이션 끝인가?
	public bool IsAnimationEnd()
	{
		// Zero means no completion has been seen since the last SetAnimation, so no end is
		// reported before the first Complete.
		if(m_DieAniEndTime == 0.0f)
			return false;
		if(m_DieAniEndTime < Time.realtimeSinceStartup)
			return true;
		return false;
	}

	// 애니메이션 세팅(이름넣기)
	public void SetAnimation(string name, bool loop, float speed = 1.0f)
	{		
		// Always plays on track 0, replacing whatever was there. The speed is set on the returned
		// track entry's timeScale.
		m_animation.state.SetAnimation(0, name, loop).timeScale = speed;
		// Clearing the end time stops a completion from the previous animation being reported for
		// this one.
		m_DieAniEndTime = 0.0f;
	}

	// 애니메이션 세팅(이넘값 넣기)
	public void SetAnimation(eACTION_STATE move, bool loop = false, float speed = 1.0f)
	{
		string name = GetAnimationName(move);

		// States without a mapped name leave both the animation and m_eAnimationState unchanged.
		if(name == string.Empty)
			return;

		m_eAnimationState = move;
		SetAnimation(name, loop, speed);
	}

	// 스킨 세팅
	public void SetSkin(string skinName)
	{
		// Checking first keeps an unknown skin name from reaching Skeleton.SetSkin. The name is
		// logged and the current skin stays.
		if(m_animation.skeleton.data.FindSkin(skinName) == null)
		{
			MessageManager.LogError("Error SetSkin {0}", skinName);
			return;
		}
		m_animation.skeleton.SetSkin(skinName);
	}

	// eState값에 따른 스파인 에니메이션 이름
	public string GetAnimationName(eACTION_STATE move)
	{
		switch(move)
		{
			case eACTION_STATE.IDLE:
				return "idle";

			case eACTION_STATE.ATTACK:
				return "attack2";
			case eACTION_STATE.DIE:
				return "die1";
			case eACTION_STATE.HIT:
				return "hit1";
			case eACTION_STATE.RUN:
				return "run1";
			case eACTION_STATE.JUMP:
				return "jump1";
            case eACTION_STATE.SKILL:
                return "skill1";
            // STURN reuses the hit animation.
            case eACTION_STATE.STURN:
                return "hit1";
		}
		return string.Empty;
	}

	// 스파인 애니메이션 종료되었을때 이벤트
	public void EndCallback(Spine.TrackEntry trackEntry)
	{
		// The end is reported 0.4 seconds of real time after completion. Using
		// realtimeSinceStartup means time scale changes do not affect it.
		m_DieAniEndTime = Time.realtimeSinceStartup + 0.4f;

        if (End != null)
            End(trackEntry);
	}

    // 스파인에니메이션을 맞는 렌더큐 세팅
    public void SetRenderQue(int rendQ)
    {
		// Skips the material loop when the queue is unchanged since this instance last set it.
		if(m_lastSetSpineRenderQueue == rendQ)
			return;
		
		m_lastSetSpineRenderQueue = rendQ;

		for (int i = 0; i < m_animation.skeletonDataAsset.atlasAssets.Length; i++)
		{
			Spine.Unity.AtlasAsset atlas = m_animation.skeletonDataAsset.atlasAssets[i];
			for (int j = 0; j < atlas.materials.Length; j++)
			{
				// These materials belong to the skeleton data's atlas assets, so the new queue
				// applies to every object drawn with them, not only this one.
				atlas.materials[j].renderQueue = rendQ;
			}
		}
    }
}
