/*
 * Steps the material's vertical texture offset one banner at a time. Every 5 seconds it moves up
 * by a sixth at 0.002 per frame, then snaps to the exact target so small overshoot does not build
 * up.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PerimeterScrolling : MonoBehaviour {

	#region members
	Material m_matScroll;
	float m_fTimeBetweenScroll;
	float m_fScrollSpeed;
	int m_nNumberOfBanners = 6;
	float m_fIncrementValue;
	float m_fInitialXOffset;
	#endregion
	
	#region Base Methods
	void Awake()
	{
		if (gameObject.GetComponent<Renderer>() != null) {
			// Renderer.material gives this object its own material instance, so scrolling here
			// does not move other objects that share the source material.
			m_matScroll = gameObject.GetComponent<Renderer>().material;
		}

		m_fTimeBetweenScroll = 5.0f;
		m_fScrollSpeed = 0.002f;
		m_nNumberOfBanners = 6; 
		m_fIncrementValue = 1.0f/(float)m_nNumberOfBanners;
		m_fInitialXOffset = 0.0f;

		if (m_matScroll != null) {
			m_matScroll.mainTextureOffset = new Vector2(m_fInitialXOffset, 0);	
		}

	}
	
	// Use this for initialization
	void Start () {
		if (m_matScroll != null) {
			StartCoroutine (ScrollTexture ());
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	#endregion


	IEnumerator ScrollTexture()
	{	
		while (true) {
		
			yield return new WaitForSeconds(m_fTimeBetweenScroll);

			float fInitialOffset = m_matScroll.mainTextureOffset.y;

			// A sixth is about 0.1667, so at 0.002 per frame each scroll takes about 83 frames
			// before the gap falls under 0.001.
			while((fInitialOffset+m_fIncrementValue) - m_matScroll.mainTextureOffset.y > 0.001f)
			{
				float offset = (m_fScrollSpeed);
				m_matScroll.mainTextureOffset += new Vector2(m_fInitialXOffset, offset);
				yield return null;
			}

			m_matScroll.mainTextureOffset = new Vector2(m_fInitialXOffset, fInitialOffset+m_fIncrementValue);
		}
	}
}
