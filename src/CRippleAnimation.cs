using UnityEngine;
using System;

/// <summary>
/// Plays correct or incorrect frame names twice through, then hides the sprites and calls the
/// completion callback.
/// </summary>
public class CRippleAnimation : MonoBehaviour 
{

	// :a_Callback-Function will be called after play animation(2times)

	public UI2DSprite sprite;
	public UI2DSprite SecondSprite;		// Only for Six_Hit as I want change color
	public int m_AnimationType = 1;
	public string[] frames;
	public string[] incorrectFrames;
	
	public int framerate = 20;

	private System.Action CompleteCallBack;
	private int  mIndex = 0;
	private float mUpdate = 0f;

	private bool m_DisplayAnimation = false;
	private int m_LoopCount = 0;
	
	// Use this for initialization
	void Start () 
	{	
		
	}
	public void InitialiseAnimation(System.Action aCallBack)
	{
		sprite.enabled = true;
		if (SecondSprite != null)
		{
			SecondSprite.enabled = true;
		}
		m_DisplayAnimation = true;
		m_LoopCount = 0;
		CompleteCallBack = aCallBack;
	}

	/// <summary>
	/// a_AnimationType
	/// 0 : Correct Shot
	/// 1 : Inccorect Shot
	/// </summary>
	/// <param name="val">Value.</param>
	public void SetAnimationType(int val)
	{
		m_AnimationType = val;
	}

	public  void SetColor(Color a_color)
	{
		sprite.color = a_color;
	}

	void Update ()
	{
		if (m_DisplayAnimation)
		{
			float time = Time.time;
			
			if (mUpdate < time)
			{
				mUpdate = time;

				// Shot is corrcet and clean shot
				if( 0==m_AnimationType)
				{
					// Increment or decrement the frame index
					mIndex = NGUIMath.RepeatIndex(framerate > 0 ? mIndex + 1 : mIndex - 1, frames.Length);
					// Next frame is due after one over framerate seconds; a framerate of zero
					// gives an infinite delay and the animation stalls.
					mUpdate = time + Mathf.Abs(1f / framerate);
					
					if (mIndex < frames.Length)
					{
						// Shows the sprite loaded under the frame's name.
						sprite.sprite2D = Resources.Load<Sprite>(frames[mIndex]);
						
						// A loop counts each time the last frame is shown; the second time ends
						// playback.
						if(mIndex == frames.Length-1)
						{
							m_LoopCount += 1 ;
							if( m_LoopCount == 2)
							{
								m_DisplayAnimation = false;
								sprite.enabled = false;
								if (SecondSprite != null)
								{
									SecondSprite.enabled = false;
								}
								// Callback to function
								if(CompleteCallBack!=null){CompleteCallBack();}
							}
						}
						
					}

				}

				// Shot is incorcet and unclean shots
				else
				{
					
					mIndex = NGUIMath.RepeatIndex(framerate > 0 ? mIndex + 1 : mIndex - 1, incorrectFrames.Length);
					mUpdate = time + Mathf.Abs(1f / framerate);
					
					if (mIndex < incorrectFrames.Length)
					{
						sprite.sprite2D = Resources.Load<Sprite>(incorrectFrames[mIndex]);
						
						if(mIndex == incorrectFrames.Length-1)
						{
							m_LoopCount += 1 ;
							if( m_LoopCount == 2)
							{
								m_DisplayAnimation = false;
								sprite.enabled = false;
								if (SecondSprite != null)
								{
									SecondSprite.enabled = false;
								}
								// Callback to function
								if(CompleteCallBack!=null){CompleteCallBack();}
							}
						}
						
					}
				}
				
			}
		}
	}

	/// <summary>
	/// Replaces the callback only while playing; returns whether playback is still running.
	/// </summary>
	internal bool TestAnimation(System.Action aCallBack)
	{
		if (m_DisplayAnimation)
		{
			CompleteCallBack = aCallBack;
		}

		return m_DisplayAnimation;
	}
}
