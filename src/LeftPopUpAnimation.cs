/*
 * Slides this object from m_from to m_to while scaling it from 0 to 1 over 0.5, counted in fixed
 * steps per frame, then snaps to the exact end. Both endpoints are read again every frame, so a
 * moving target is followed.
 */
using UnityEngine;
using System.Collections;

public class LeftPopUpAnimation : MonoBehaviour {
	
	public GameObject m_from;
	public GameObject m_to;
	TweenScale sc;
	
	public void doAnimation()
	{
		StartCoroutine(ScaleMe());
	}
	
	IEnumerator ScaleMe()
	{
		float timer = 0f;
		float sc = 0;
		float totalTime = 0.5f;
		
		while (timer < totalTime)
		{
			sc  = Mathf.Lerp(0f,1f,timer/totalTime);
			
			Vector3 pos = Vector3.Lerp(m_from.transform.position,m_to.transform.position, timer/totalTime);
			
			timer += Time.fixedDeltaTime;

			gameObject.transform.position = pos;
			
			transform.localScale  = new Vector3(sc,sc,1);
			
			yield return 0;
		}
		
		gameObject.transform.position = m_to.transform.position;
		transform.localScale  = new Vector3(1,1,1);
	}
}
