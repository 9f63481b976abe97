/*
 * Drives the player: while the stage is started it slides right at a fixed speed each frame with
 * the camera following, it jumps by an upward impulse when grounded, and trigger contacts decide
 * landing, death, completion, springs and pickups. After death it waits for the animation to end,
 * then asks StageManager to restart.
 */
using UnityEngine;
using Spine.Unity;

public class JumpRunPlayer : MonoBehaviour {

	public static JumpRunPlayer Instance = null;

	public SkeletonAnimation m_animation;
	UISprite m_uiSprite;
	Rigidbody m_rigidbody;

	SpineAni m_spineAni = new SpineAni();

	/// <summary>
	/// Position from the previous frame; an x of 0 counts as not yet sampled.
	/// </summary>
	Vector3 m_lastPos = new Vector3(0f, 0f, 0f);

	float m_speed = 300f;

	bool m_isCanJump = false;
	/// <summary>
	/// True while the jump button is held, so a landing jumps again at once.
	/// </summary>
	bool m_isClickedJump = false;

	float m_jumpPower = 2f;

	bool m_isDie = false;
	float m_DieAniEndTime = 0f;

	public void Awake()
	{
		JumpRunPlayer.Instance = this;
		m_rigidbody = GetComponent<Rigidbody>();
		m_uiSprite = GetComponent<UISprite>();
	}

	public void SetInstance()
	{
		JumpRunPlayer.Instance = this;
	}

	public void Init()
	{
		CameraMove.Instance.m_player = gameObject;
		CameraMove.Instance.Init();
		m_rigidbody.velocity = Vector3.zero;
		m_speed = StageManager.Instance.m_fSpeed;
		m_jumpPower = StageManager.Instance.m_fJumpPower;

		m_spineAni.SetSkeletonImg("Images/Char/" + StageManager.Instance.m_fBaseCharName, m_animation, gameObject, true);
		m_spineAni.SetAnimation(eACTION_STATE.RUN, true, 1f);

		m_lastPos = new Vector3(0f, 0f, 0f);
		gameObject.transform.localPosition = new Vector3(CSingleton<JumpRunMapManager>.Instance.m_startPosX, CSingleton<JumpRunMapManager>.Instance.m_startPosY, 0f);
		m_isDie = false;
	}

	public void Start () 
	{
		Init();
	}
	
	public void Update () 
	{
		if (m_isDie)
		{
			if (m_spineAni.IsAnimationEnd())
			{
				StageManager.Instance.SetRestartStart();
			}
			return;
		}

		if (StageManager.Instance.m_isStart == false)
		{
			return;
		}

		// Moving backwards by more than 0.1 since the last frame means something pushed the player
		// back, which kills them: a last x of 500 and a current x of 499.8 gives 500 > 499.9.
		if (m_lastPos.x != 0f)
		{
			if (m_lastPos.x > (transform.localPosition.x + 0.1))
			{
				SetDie();
				return;
			}
		}

		if (m_lastPos.x == 0f)
		{
			m_lastPos = transform.localPosition;
		}
		

		// The two-component Vector3 sets z to 0.
		transform.localPosition = new Vector3(transform.localPosition.x + (Time.deltaTime * m_speed), transform.localPosition.y);

		CameraMove.Instance.SetCameraPos(transform.localPosition);

		m_lastPos = transform.localPosition;
			
	}

	public void SetJump(float mul = 1f)
	{
		if (m_isDie)
		{
			return;
		}

		if (m_isCanJump)
		{
			// Clearing velocity first makes the jump height independent of falling speed; mul
			// scales the impulse for springs.
			m_rigidbody.velocity = Vector3.zero;
			m_rigidbody.AddForce(Vector3.up * m_jumpPower * mul, ForceMode.Impulse);

			SetAnimation(eACTION_STATE.JUMP, false, 1f);
			
			m_isCanJump = false;
			SetCanJump(false);
		}
	}

	public void FixedUpdate()
	{
	}

	public void SetAnimation(eACTION_STATE state, bool loop = false, float speed = 1f)
	{
		// Once DIE is playing, only DIE can replace it.
		if (state != eACTION_STATE.DIE && m_spineAni.m_eAnimationState == eACTION_STATE.DIE)
		{
			return;
		}

		m_spineAni.SetAnimation(state, loop, speed);
	}

	public void SetDie()
	{
		m_isDie = true;
		SetAnimation(eACTION_STATE.DIE, false, 1f);
	}

	public void SetGameComplete()
	{
		// Reuses the death flag, so Update stops moving the player and SetJump ignores input.
		m_isDie = true;
	}

	public void OnClickJump(bool isClickedJump)
	{
		m_isClickedJump = isClickedJump;
		if (m_isCanJump && m_isClickedJump)
		{
			SetJump(1f);
		}
	}

	/// <summary>
	/// When ifCanJump is false, the player is marked grounded without the held-button auto jump;
	/// springs use this because they jump on their own right after.
	/// </summary>
	private void SetCanJump(bool isCanJump, bool ifCanJump = true)
	{
		m_isCanJump = isCanJump;
		if (m_isClickedJump && isCanJump && ifCanJump)
		{
			SetJump(1f);
		}
		else if (isCanJump)
		{
			SetAnimation(eACTION_STATE.RUN, true, 1f);
		}
	}

	public void OnTriggerEnter(Collider other)
	{
		// Any collider named Ground counts as a landing, without needing a MapObject.
		if (other.gameObject.name == "Ground")
		{
			SetCanJump(true);
			return;
		}

		MapObject mapObj = other.gameObject.GetComponent<MapObject>();
		if (mapObj == null)
		{
			return;
		}
		SetObjectTrigger(mapObj);		
	}

	public void SetObjectTrigger(MapObject mapObj)
	{
		if (mapObj == null)
		{
			return;
		}

		switch (mapObj.m_eObjType)
		{
			
			case eMAP_OBJ_TYPE.GROUND:
				SetCanJump(true);
				break;
			case eMAP_OBJ_TYPE.END_POINT:
				SetGameComplete();
				m_isDie = true;
				break;
			case eMAP_OBJ_TYPE.DIE_BLOCK:
			case eMAP_OBJ_TYPE.DIE_SPACE:
				SetDie();
				break;
			case eMAP_OBJ_TYPE.SPRING:
			case eMAP_OBJ_TYPE.SPRING_SPACE:
				SetCanJump(true, false);
				SetJump(StageManager.Instance.m_fSpringJumpPower);
				break;
			case eMAP_OBJ_TYPE.STAR:
				// m_isCanUse limits each star or gold object to one notification.
				if (mapObj.m_isCanUse == true)
				{
					MessageManager.Notify("STAR");
					mapObj.m_isCanUse = false;
				}
				break;
			case eMAP_OBJ_TYPE.GOLD:
				if (mapObj.m_isCanUse == true)
				{
					MessageManager.Notify("GOLD");
					mapObj.m_isCanUse = false;
				}
				break;

		}
	}
}
