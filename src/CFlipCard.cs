/*
 * Turns a UI card over with a coroutine that rotates it about the Y axis in small steps and swaps
 * the NGUI depths of front and back once it passes 90°. OnCardClicked starts a flip only for an
 * idle, face-down card. When the card lands face-up, the code tells the reward card, the store
 * page and starter-pack instances that exist, then raises the static OnCardFliped event. The
 * static isAnimDone flag is shared by all cards, so cards with a rewardCard wait while any flip is
 * running.
 */
using System.Collections;
using UnityEngine;

public class CFlipCard : MonoBehaviour
{
	public delegate void CardFliped();
	public static event CardFliped OnCardFliped;

	Transform m_Transform;
	public CStorePage_new m_TargetGameObject;
	public CFTUEStarterPackOpen m_ftueStarterPackObject;
	private int fps = 60;

	private float roatateDegreePerSecond = 180;

	public UI2DSprite back;
	public UIWidget front;

	public int current_max_depth;
	public bool isFaceUp = false;

	public float speed = 4f;

	private const float FLIP_LIMIT = 180;

	private float waitTime;
	private bool isAnimationProcessing = false;

	static bool isAnimDone = true;

	public RewardCard rewardCard;

	Quaternion rotation;

	// Use this for initialization
	void Start()
	{
		// At 60 fps the wait between steps is 1/60, about 0.0167 seconds.
		waitTime = 1.0f / fps;

		m_Transform = transform;

		// Reset later puts the card back to this captured rotation.
		rotation = m_Transform.transform.rotation;
	}

	private void OnEnable()
	{
		// Because OnEnable calls Start, the rest rotation is captured again each time the card is
		// enabled.
		Start();
	}

	private void OnDisable()
	{
		// A flip stopped part way no longer holds the shared flag.
		if (isAnimationProcessing)
		{
			isAnimationProcessing = false;
			isAnimDone = true;
		}
	}

	public void Reset()
	{
		isFaceUp = false;
		isAnimationProcessing = false;
		waitTime = 1.0f / fps;

		m_Transform = transform;
		m_Transform.transform.rotation = rotation;
	}

	public void FaceDown()
	{
		if (isFaceUp)
		{
			// Face-down order: the back is drawn one level above the front.
			front.depth = current_max_depth;
			back.depth = current_max_depth + 1;

			m_Transform.rotation = Quaternion.identity;
			isFaceUp = false;
		}
	}

	public bool GetState()
	{
		return isFaceUp;
	}

	public void OnCardClicked()
	{
		CGameFSM.Instance.p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_cardBattle_card_select_01, 1f, 1f);
		// The sound and the FTUE check run before the guards, so ignored clicks still play the
		// sound.
		if (CGameFSM.Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.MainMenuWorldCupMatch, CFTUEManager.eFTUEState.WorldTourOpenAllCards, 
			CFTUEManager.eFTUEStateStatus.Executing))
			CGameFSM.Instance.FTUEManager.EventRaiseForRemoval();

		if (isAnimationProcessing) return;
		if (rewardCard != null && !isAnimDone) return;

		if (isFaceUp) return;

		StartCoroutine(Flip());

		// The Flip coroutine has already run to its first yield by this point, so isAnimDone is
		// false when SetCardData runs.
		if (rewardCard != null)
			rewardCard.SetCardData();
	}

	IEnumerator Flip()
	{
		isAnimDone = false;
		isAnimationProcessing = true;

		bool isDone = false;
		bool bringLayerToTopOnce = true;

		while (!isDone)
		{
			// With speed 4 and a fixed step of 0.02 s, each step turns 180 × 4 × 0.02 = 14.4°.
			float degree = roatateDegreePerSecond * speed * Time.fixedDeltaTime;

			if (isFaceUp)
			{
				degree = -degree;
			}

			m_Transform.Rotate(new Vector3(0, degree, 0));

			// The front moves above the back only once per flip, the first time the angle passes
			// 90°. At 14.4° a step, that happens at 100.8°.
			if (transform.eulerAngles.y > 90.0f)
			{
				if (!isFaceUp)
				{
					{
						if (bringLayerToTopOnce)
						{
							bringLayerToTopOnce = false;

							front.depth = current_max_depth + 1;
							back.depth = 0;
						}
					}
				}
			}
			else
			{
				if (isFaceUp)
				{
					if (bringLayerToTopOnce)
					{
						bringLayerToTopOnce = false;

						front.depth = current_max_depth;
						back.depth = current_max_depth + 1;
					}
				}
			}

			// When a step goes past 180°, that step is undone. Starting at 0°, the step that
			// reaches 187.2° is rolled back to 172.8°, and the loop ends.
			if (FLIP_LIMIT < transform.eulerAngles.y)
			{
				m_Transform.Rotate(new Vector3(0, -degree, 0));
				isDone = true;
			}
			yield return new WaitForSeconds(waitTime);
		}

		// The face state changes only after the rotation loop finishes, so GetState reports
		// face-down for the whole flip.
		isFaceUp = !isFaceUp;
		
		if (isFaceUp)
		{
			SendAnimationDoneEventToTarget();
		}

		// Clearing both flags lets this card and any waiting reward card start a new flip.
		isAnimationProcessing = false;
		isAnimDone = true;
	}

	private void SendAnimationDoneEventToTarget()
	{
		if (rewardCard != null)
			rewardCard.CardSelected();
		// This tries to call certain function on target gameobject but only if key gameobject already set
		if (CStorePage_new.Instance != null)
		{
			CStorePage_new.Instance.OpenCardAnimationDone();
		}

		if (CFTUEStarterPackOpen.Instance != null)
		{
			CFTUEStarterPackOpen.Instance.OpenCardAnimationDone();
		}

		// Listeners such as the pack container hear only about flips that end face-up.
		if (OnCardFliped != null)
			OnCardFliped();
	}
}
