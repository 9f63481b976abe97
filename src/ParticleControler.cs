/*
 * Drives all ParticleSystems under this object as one effect. Awake caches the systems and
 * renderers, and Play and Stop forward to each of them. Update waits until none is playing, then
 * fires m_onEndEffect with m_endReturnObj and, by default, destroys the object.
 */
using UnityEngine;

public class ParticleControler : MonoBehaviour {

	private ParticleSystem[] m_particles = null;
	private Renderer[]	m_renderer = null;
	private	int	m_lastSetSpineRenderQueue = -1;
	public delegate void OnEndEffect(object obj);
	public OnEndEffect m_onEndEffect = null;
	public object m_endReturnObj = null;
	public bool m_ifEndDestroy = true;


	// Use this for initialization
	public void Awake () {
		// Passing true also collects systems and renderers on inactive children.
		m_particles = gameObject.GetComponentsInChildren<ParticleSystem>(true);
		m_renderer = gameObject.GetComponentsInChildren<Renderer>(true);
	}
	
	public void Play () {
		if( m_particles == null ) {
			return;
		}
		for( int i = 0 ; i < m_particles.Length ; i++ ) {
			m_particles[i].Play();
		}
	}
	public void Stop () {
		if( m_particles == null ) {
			return;
		}
		for( int i = 0 ; i < m_particles.Length ; i++ ) {
			m_particles[i].Stop();
			// Clear removes particles already emitted, so the effect vanishes at once instead of
			// fading out.
			m_particles[i].Clear();
		}
	}
	public void SetRenderQue( int renderQueue ) {
		// Skips the work when the queue is unchanged, since otherwise every material is rewritten.
		if( m_lastSetSpineRenderQueue == renderQueue ) {
			return;
		}
		m_lastSetSpineRenderQueue = renderQueue;

		for( int i = 0 ; i < m_renderer.Length ; i++ ) {
			for( int j = 0 ; j < m_renderer[i].materials.Length ; j++ ) {
				// Renderer.materials hands out per-renderer material instances, so shared
				// materials keep their queue.
				m_renderer[i].materials[j].renderQueue = renderQueue;
			}
		}
	}
	public void Update()
	{
		if( m_particles == null ) {
			return;
		}

		bool endEffect = true;
		for( int i = 0 ; i < m_particles.Length ; i++ ) {
			if( m_particles[i].isPlaying == true ) {
				endEffect = false;
			}
		}

		// With no systems this is true on the first frame; when m_ifEndDestroy is false, the
		// callback runs again each frame while all stay stopped.
		if( endEffect == true ) {
			if( m_onEndEffect != null ) {
				m_onEndEffect( m_endReturnObj );
			}
			if( m_ifEndDestroy == true ) {
				GameObject.Destroy( gameObject );
			}
		}
	}
}
