/*
 * A tappable flyer that drifts left and destroys itself past the left screen edge. SetMode spawns
 * the gold or gem model, collects and pauses its fade tweens, and sets how many taps count. Each
 * counted release gives gold from the map bonus or one gem, or for a buff flyer starts an
 * experience buff. The last counted tap starts the fades, pays a percentage bonus on the total
 * collected, and spawns a rising text whose end callback shows the bonus. SetMode must run before
 * any tap, because the tween array is filled there.
 */
using UnityEngine;
using Spine.Unity;

public class _2048Airport : MonoBehaviour 
{
	public GameObject		m_objAirport = null;

	private UIPanel			m_panel = null;
	private TweenAlpha[]	m_tweenAlpha = null;

	private eAIRPORT_TYPE	m_aiportType = eAIRPORT_TYPE.GOLD;
	private int				m_clickCount = 0;
	private long			m_totalGold = 0;
	private long			m_totalGem = 0;
	private long			m_bonus = 0;

	private int				m_maxClickCount = 1;
	private float			m_speed = 70f;

	private SpineAni		m_spineTap = new SpineAni();
	public SkeletonAnimation	m_tapAni = null;

	public void Awake()
	{
		m_spineTap.SetSkeletonImg(m_tapAni, this.gameObject);

		// m_panel is used by LateUpdate and for effect render order, so Awake must find a UIPanel
		// on this object.
		m_panel = this.gameObject.GetComponent<UIPanel>();
	}

	public void SetMode(eAIRPORT_TYPE type)
	{
		m_aiportType = type;

		// Any type other than GEM, including BUFF, gets the gold model.
		if (type == eAIRPORT_TYPE.GEM)
		{
			m_objAirport = ObjectManager.CreateGameObject("Images/Char/TapUfo/ChrGemTap", this.gameObject.transform);
		}
		else
		{
			m_objAirport = ObjectManager.CreateGameObject("Images/Char/TapUfo/ChrGoldTap", this.gameObject.transform);
		}

		// The tweens are disabled, inactive children included, so the fade waits for the last
		// counted tap.
		m_tweenAlpha = m_objAirport.GetComponentsInChildren<TweenAlpha>(true);
		for (int i = 0; i < m_tweenAlpha.Length; ++i)
		{
			m_tweenAlpha[i].enabled = false;
		}

		// 버프만이 예외적으로 골드랑 경험치 둘다 획득이 가능하기에
		if (type == eAIRPORT_TYPE.BUFF)
		{
			if (CSingleton<SkillManager2>.Instance.IsUsing(e2048SKILL_TYPE.GOLD_EXP_BUFF)
			&&	CSingleton<SkillManager2>.Instance.IsUsing(e2048SKILL_TYPE.EXP_BUFF))
				type = eAIRPORT_TYPE.GOLD;
		}

		// 버프를 제외한 ufo의 경우에는 10번 찍먹이 가능하다.
		if (type == eAIRPORT_TYPE.GOLD ||
			type == eAIRPORT_TYPE.GEM)
		{
			// Other cases keep the default limit of 1.
			m_maxClickCount = 10;
		}
	}

	public void LateUpdate()
	{
		// Keeps the spine tap animation one queue above the panel's start each frame.
		m_spineTap.SetRenderQue(m_panel.startingRenderQueue + 1);
	}

	public void Update()
	{
		this.transform.localPosition = new Vector3(this.transform.localPosition.x - (Time.deltaTime * m_speed), this.transform.localPosition.y, this.transform.localPosition.z);

		// The flyer is removed past half the screen width plus 130 to the left of center. A width
		// of 720 removes it below x = -490.
		if (this.transform.localPosition.x < -((CSingleton<ObjectManager>.Instance.ScreenWidth / 2f) + 130f))
		{
			Destroy(this.gameObject);
		}
	}

	private void OnPress(bool isPressed)
	{
		// Only the release acts. The board event is sent on every release, even after the limit.
		if (isPressed == false)
		{
			// 비행선 터치 이벤트전달
			CSingleton<_2048EventManager>.Instance.SendGoogleBoard(eEVENT_TYPE.GOOGLE_BOARD_AIRPORT_CLICK);
			
			// Once the limit is reached, later taps end here.
			if (m_clickCount >= m_maxClickCount)
			{
				return;
			}

			// 반복횟수 체크
			CSingleton<_2048ChallengeManager>.Instance.CheckRepeatChallenge(eCHALLENGE_TYPE.AIRSHIP_TOUCH, 1);
			// 단일횟수 체크
			CSingleton<_2048ChallengeManager>.Instance.CheckOneChallenge(eCHALLENGE_TYPE.AIRSHIP_TOUCH, 1);

			++m_clickCount;

			// 연속 클릭수가 10 도달시 tweenalpha 실행
			if (m_clickCount >= m_maxClickCount)
			{
				for (int i = 0; i < m_tweenAlpha.Length; ++i)
				{
					m_tweenAlpha[i].enabled = true;
				}

				if (m_tapAni != null)
				{
					m_tapAni.gameObject.SetActive(false);
				}
			}

			if (m_aiportType == eAIRPORT_TYPE.GOLD)
			{
				long gold = CSingleton<_2048GridManager>.Instance.m_mapInfo.Get_Bonus_Gold;
				m_totalGold += gold;
				CSingleton<_2048User>.Instance.m_money.Add(gold);

				_2048GOLD_ANIMATION_INFO info = CSingleton<_2048MapManager>.Instance.GetGoldEffectInfoData(gold);
				// The coin effect and label appear only when effect data exists for this amount.
				// The gold is added either way.
				if (info != null)
				{
					SpineEffectObj spineObj = ObjectManager.SetSpineEffect("gold_coin1_10/coin_ani_SkeletonData", 
						this.transform.localPosition,
						info.AniName);

					if (spineObj != null)
					{
						spineObj.SetRenderQue(m_panel.startingRenderQueue + 1);
					}

					GameObject labelObj = ObjectManager.CreateGameObject("Object/Dlg/2048/GetGoldLabel", this.gameObject.transform);
					labelObj.transform.localPosition = new Vector3(0, 0, 0);
					UILabel uiLabel = labelObj.GetComponent<UILabel>();
					uiLabel.text = string.Format("+{0:n0}", gold);
				}

				// 퍼펙트 체크
				if (m_clickCount >= m_maxClickCount)
				{
					// 10번 터치 성공시 사운드
					CSingleton<GameSoundManager>.Instance.PlaySound(eAUDIO_TYPE.SFX, "AIRSHIP_PERFECT");

					// The bonus is a percentage of the gold total, and the skill buff adds to it:
					// a total of 500 at rate 20 gives 100 before the buff.
					m_bonus = m_totalGold * CSingleton<_2048GridManager>.Instance.AIRSHIP_BONUS_GOLD / 100;

					// 보너스 버프 체크
					m_bonus += CSingleton<SkillManager2>.Instance.GetBuffRateVlaue(e2048SKILL_TYPE.GOLDSPACESHIPBONUS, m_bonus);

					CSingleton<_2048User>.Instance.m_money.Add(m_bonus);

					// 추가
					GameObject effObj = ObjectManager.CreateGameObject("Object/Dlg/2048/fx/TapPerfectRising", this.gameObject.transform);
					effObj.transform.localPosition = new Vector3(0f, 0, 0f);

					TapTextRising effRise = effObj.GetComponentInChildren<TapTextRising>();
					if (effRise != null)
					{
						effRise.SetEndEvent(OnGoldPerffectEffectEnd);
					}
				}

				CSingleton<GameSoundManager>.Instance.PlaySound(eAUDIO_TYPE.SFX, "AIRSHIP");
			}
			else if (m_aiportType == eAIRPORT_TYPE.GEM)
			{
				// Each tap gives exactly one gem, so after 10 taps the bonus is 10 * rate / 100,
				// which is 5 at rate 50.
				long gem = 1;
				m_totalGem += gem;
				CSingleton<_2048User>.Instance.m_gem.Add(gem);

				ObjectManager.SetSpineEffect("gem_ani/Gem_get_Ani_SkeletonData",
					this.transform.localPosition,
					"animation");

				GameObject labelObj = ObjectManager.CreateGameObject("Object/Dlg/2048/GetGoldLabel", this.gameObject.transform);
				labelObj.transform.localPosition = new Vector3(0, 0, 0);
				UILabel uiLabel = labelObj.GetComponent<UILabel>();
				uiLabel.text = string.Format("+{0:n0}", gem);

				// 퍼펙트 체크
				if (m_clickCount >= m_maxClickCount)
				{
					// 10번 터치 성공시 사운드
					CSingleton<GameSoundManager>.Instance.PlaySound(eAUDIO_TYPE.SFX, "AIRSHIP_PERFECT");

					m_bonus = m_totalGem * CSingleton<_2048GridManager>.Instance.AIRSHIP_BONUS_GEM / 100;

					m_bonus += CSingleton<SkillManager2>.Instance.GetBuffRateVlaue(e2048SKILL_TYPE.GEMSPACESHIPBONUS, m_bonus);

					CSingleton<_2048User>.Instance.m_gem.Add(m_bonus);

					GameObject effObj = ObjectManager.CreateGameObject("Object/Dlg/2048/fx/TapPerfectRising", this.gameObject.transform);
					effObj.transform.localPosition = new Vector3(0f, 0, 0f);

					TapTextRising effRise = effObj.GetComponentInChildren<TapTextRising>();
					if (effRise != null)
					{
						effRise.SetEndEvent(OnGoldPerffectEffectEnd);
					}
				}

				CSingleton<GameSoundManager>.Instance.PlaySound(eAUDIO_TYPE.SFX, "SPACESHIP");
			}
			else
			{
				// 둘다일경우 강제로 exp버프만
				if (CSingleton<SkillManager2>.Instance.IsUsing(e2048SKILL_TYPE.EXP_BUFF))
				{
					CSingleton<SkillManager2>.Instance.Use(e2048SKILL_TYPE.GOLD_EXP_BUFF, 1);
				}
				else if (CSingleton<SkillManager2>.Instance.IsUsing(e2048SKILL_TYPE.GOLD_EXP_BUFF))
				{
					CSingleton<SkillManager2>.Instance.Use(e2048SKILL_TYPE.EXP_BUFF, 1);
				}
				else
				{
					int seed = Random.Range(0, 2);

					if (seed == 0)
					{
						CSingleton<SkillManager2>.Instance.Use(e2048SKILL_TYPE.GOLD_EXP_BUFF, 1);
					}
					else
					{
						CSingleton<SkillManager2>.Instance.Use(e2048SKILL_TYPE.EXP_BUFF, 1);
					}
				}
			}
		}
	}

	public void OnGoldPerffectEffectEnd(object obj)
	{
		// obj is unused. Nothing appears when integer division left the bonus at 0, for example 10
		// gems at rate 5.
		if (m_bonus <= 0)
			return;

		GameObject effObj = ObjectManager.CreateGameObject("Object/Dlg/2048/fx/TapNumRising", this.gameObject.transform); 
		effObj.transform.localPosition = new Vector3(0, 0, 0);
		UILabel uiLabel = effObj.GetComponentInChildren<UILabel>();
		uiLabel.text = string.Format("Bonus +{0:n0}", m_bonus);
	}
}
