/*
 * Loops the play sprites on sp, one every 0.2 seconds, without end.
 */
using UnityEngine;
using System.Collections;

public class PlayAnimation : MonoBehaviour {

	public Sprite[] play;
	public UI2DSprite sp;

	void Start () {
		StartCoroutine ("playAnim");
	}
	
	IEnumerator playAnim()
	{
		for (int i = 0; i < play.Length; i++) 
		{
			sp.sprite2D = play[i];
			yield return new WaitForSeconds (0.2f);
		}
		// Starting a fresh run after the last frame makes the animation loop.
		StartCoroutine ("playAnim");
	}
	
	void Update () {
	
	}
}
