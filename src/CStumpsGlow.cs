/*
 * Flashes the stumps by toggling the mesh material's main texture offset between zero and half a
 * texture width, on a timer fed by OnGameUpdate while glowing is enabled.
 */
using UnityEngine;

public class CStumpsGlow : CObjectBehaviour {

	enum eState
	{
		NoGlow = 0,
		Glow = 1
	}

	public SkinnedMeshRenderer m_MeshRenderer;
	public float m_OnInterval = 0.05f;
	public float m_OffInterval = 0.02f;

	bool m_GlowStumps = false;

	private float m_timeIntervalPassed;
	private eState m_State;

	protected override void OnStart()
	{
		base.OnStart ();

		if( m_MeshRenderer == null )
			DebugUtils.Error("Mesh renderer for stumps not set");

		m_GlowStumps = false;
		SetStumpsToNotGlowing ();
	}

	protected override void OnGameUpdate( float a_fDeltaTime )
	{
		base.OnGameUpdate (a_fDeltaTime);

		if (m_GlowStumps == false) 
			return;

		// With the defaults, StartGlowing shows offset 0.5 at once, returns to zero after 0.05 s,
		// shows 0.5 again after a further 0.02 s, a 0.07 s cycle; the timer resets on each switch,
		// so overshoot is dropped.
		m_timeIntervalPassed += a_fDeltaTime;
		switch (m_State) 
		{
		case eState.NoGlow:
			if( m_timeIntervalPassed >= m_OffInterval )
				SetStumpsToGlowing();
			break;
		case eState.Glow:
			if( m_timeIntervalPassed >= m_OnInterval )
				SetStumpsToNotGlowing ();
			break;
		}
	}

	void SetStumpsToNotGlowing()
	{
		// Reading .material gives this renderer its own material instance, so other renderers
		// sharing the material are not changed.
		m_MeshRenderer.material.SetTextureOffset( "_MainTex" , Vector2.zero );
		m_State = eState.NoGlow;
		m_timeIntervalPassed = 0.0f;
	}

	void SetStumpsToGlowing()
	{
		m_MeshRenderer.material.SetTextureOffset( "_MainTex" , new Vector2( 0.5f , 0.0f ) );
		m_State = eState.Glow;
		m_timeIntervalPassed = 0.0f;
	}

	public void StartGlowing()
	{
		SetStumpsToGlowing ();
		m_GlowStumps = true;
	}

	public void StopGlowing()
	{
		SetStumpsToNotGlowing ();
		m_GlowStumps = false;
	}
}
