/*
 * Plays a card pack opening sequence on NGUI widgets as a chain of tweens and coroutines. A glow
 * sweeps down and the pack art swells. Then the art shrinks into the pack centre with yellow
 * effects, a particle blast replaces it, and the card container appears with an open card button.
 * Each stage starts the next from a one-shot tween finish callback or a coroutine, so the order is
 * fixed by those callbacks. Child components are found by GameObject name and kept in fields that
 * every stage reads. After ForwardAnimationDone has been called four times, glow sprites blink,
 * fireworks play and the third flip card is clicked.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CCardPackAnimation : MonoBehaviour {

	private UISprite m_CardPackBg; // CardPackImage
	private UIWidget m_FlagContainer;
	private UI2DSprite m_BatsmanSprite;
	private UISprite m_Logo;
	private UIWidget m_PurpleGlowWidget;
	private UIWidget m_YellowVFXWidget;
	private UISprite m_GlowSprite;
	private UISprite m_GlowStartPivot;
	private UISprite m_GlowEndPivot;
	private UISprite m_CenterPivot;
	private List<UI2DSprite> m_ListYelloSprite;
	private ParticleSystem m_BlastAnimation;
	private ParticleRenderer m_BigBattleAnimationFireworks;
	public List<CFlipCard> m_ListFlipCard;
	public List<CCardData> m_ListCardData;
	public List<BazierCurve> m_ListBazierCurve;
	List<UISprite> m_ListBlinkSprite;
	private UIWidget m_CardContainer;

	/// <summary>
	/// Counts ForwardAnimationDone calls; reset to zero when the card container is shown.
	/// </summary>
	private int animationDone;

	// Use this for initialization
	void Awake () {
		// Created here because GetReferences adds to this list without a null check, and Awake
		// runs before Start calls GetReferences.
		m_ListBlinkSprite = new List<UISprite>();
	}

	void Start () {
		GetReferences();
		StartAnimation();
	}

	private void GetReferences () {

		// Clearing keeps repeated calls from appending a second set of eight yellow sprites.
		if(m_ListYelloSprite == null) { m_ListYelloSprite = new List<UI2DSprite>(); }
		else { m_ListYelloSprite.Clear();  }
		
		//Get reference to all components

		m_CardPackBg = GetComponentInChildren<UISprite>("BG");
		m_FlagContainer = GetComponentInChildren<UIWidget>("FlagsContainer");
		m_BatsmanSprite = GetComponentInChildren<UI2DSprite>("batsman");
		m_Logo = GetComponentInChildren<UISprite>("logo");
		m_PurpleGlowWidget = GetComponentInChildren<UIWidget>("PurpleEffectsContainer");
		m_YellowVFXWidget = GetComponentInChildren<UIWidget> ("YellowEffectsContainer");
		m_GlowSprite = GetComponentInChildren<UISprite> ("Glow");
		m_GlowStartPivot = GetComponentInChildren<UISprite> ("GlowStartPivot");
		m_GlowEndPivot = GetComponentInChildren<UISprite> ("GlowEndPivot");
		m_CenterPivot = GetComponentInChildren<UISprite> ("Center");
			
		UI2DSprite yellowDownLeft = GetComponentInChildren<UI2DSprite> ("Yellow_DownLeftSprite");
		UI2DSprite yellowDownRight = GetComponentInChildren<UI2DSprite> ("Yellow_DownRightSprite");
		UI2DSprite yellowDown = GetComponentInChildren<UI2DSprite> ("Yellow_DownSprite");
		UI2DSprite yellowLeft = GetComponentInChildren<UI2DSprite> ("Yellow_LeftSprite");
		UI2DSprite yellowRight = GetComponentInChildren<UI2DSprite> ("Yellow_RightSprite");
		UI2DSprite yellowUpLeft = GetComponentInChildren<UI2DSprite> ("Yellow_UpLeftSprite");
		UI2DSprite yellowUpRight = GetComponentInChildren<UI2DSprite> ("Yellow_UpRightSprite");
		UI2DSprite yellowUp = GetComponentInChildren<UI2DSprite> ("Yellow_UpSprite");
		m_BlastAnimation = GetComponentInChildren<ParticleSystem>("rainbowExplosion_01");
		m_CardContainer = GetComponentInChildren<UIWidget>("CardContainer");
		m_BigBattleAnimationFireworks = GetComponentInChildren<ParticleRenderer>("BigBattleAnimationFireworks");
		DebugUtils.Log(m_CardContainer, DebugUtils.DebugLevel.DEBUG);


		// This insertion order fixes indices 0 to 7, which StartYellowFireAnimation walks with a
		// hard-coded count of eight.
		m_ListYelloSprite.Add (yellowDownLeft);
		m_ListYelloSprite.Add (yellowDownRight);
		m_ListYelloSprite.Add (yellowDown);
		m_ListYelloSprite.Add (yellowLeft);
		m_ListYelloSprite.Add (yellowRight);
		m_ListYelloSprite.Add (yellowUpLeft);
		m_ListYelloSprite.Add (yellowUpRight);
		m_ListYelloSprite.Add (yellowUp);

		UISprite glowSprite1 = GetComponentInChildren<UISprite> ("GlowSprite1");
		UISprite glowSprite2 = GetComponentInChildren<UISprite> ("GlowSprite2");
		UISprite glowSprite3 = GetComponentInChildren<UISprite> ("GlowSprite3");
		UISprite glowSprite4 = GetComponentInChildren<UISprite> ("GlowSprite4");
		UISprite glowSprite5 = GetComponentInChildren<UISprite> ("GlowSprite5");

		// Five entries here match the hard-coded count of five in ShowBlinkAnimation.
		m_ListBlinkSprite.Add (glowSprite1);
		m_ListBlinkSprite.Add (glowSprite2);
		m_ListBlinkSprite.Add (glowSprite3);
		m_ListBlinkSprite.Add (glowSprite4);
		m_ListBlinkSprite.Add (glowSprite5);
	}

	/// <summary>
	/// Searches this object's children, inactive ones included, and takes the first component of
	/// type T whose GameObject name matches exactly. It returns null after the assert message when
	/// no name matches.
	/// </summary>
	private T GetComponentInChildren<T>(string a_strGOName) where T : Component {

		T component = gameObject.GetComponentsInChildren<T>( true ).FirstOrDefault(item => item.gameObject.name == a_strGOName);
		DebugUtils.Assert(component != null || component != null, "Could not find the component " + typeof(T) + " with name " + a_strGOName + " in the hierarchy");
		return component;
	}
	// Start the animation
	public void StartAnimation() {
		// References are read again so StartAnimation also works when called from outside after
		// Start. The pack art is shown and the effect containers are hidden before the glow sweep
		// starts.
		GetReferences();
		NGUITools.SetActive( m_CardPackBg.gameObject, true );
		NGUITools.SetActive( m_FlagContainer.gameObject, true );
		NGUITools.SetActive( m_BatsmanSprite.gameObject, true );
		NGUITools.SetActive( m_Logo.gameObject, true );
		NGUITools.SetActive( m_PurpleGlowWidget.gameObject, false );
		NGUITools.SetActive( m_YellowVFXWidget.gameObject, false );
		NGUITools.SetActive( m_BlastAnimation.gameObject, false );

		MoveGlowUpToDown();
	}

	public void ResetAnimation() {
	}

	void MoveGlowUpToDown() {

		// Begin starts the tween from the glow's current position. The from value set below makes
		// it jump to the start pivot and move to the end pivot over 2 seconds.
		TweenPosition tweenPos = TweenPosition.Begin( m_GlowSprite.gameObject, 2.0f, m_GlowEndPivot.gameObject.transform.localPosition );
		tweenPos.method = UITweener.Method.EaseInOut;
		tweenPos.from = m_GlowStartPivot.gameObject.transform.localPosition;
		tweenPos.to = m_GlowEndPivot.gameObject.transform.localPosition;
		// The last argument makes the callback one-shot, so it fires once per tween run.
		EventDelegate.Add(tweenPos.onFinished, GlowUpToDownOnFinished, true);
	}

	void GlowUpToDownOnFinished() {

		NGUITools.SetActive( m_GlowSprite.gameObject, false );		
		StartFlagSetAnimation();
	}
	
	// Animation for flag setting behind card pack
	void StartFlagSetAnimation() {
		
		Vector3 defaultScale = new Vector3(1.0f, 1.0f, 1.0f);
		Vector3 maxScale = new Vector3(1.7f, 1.7f, 1.7f);
		float totalTime = 0.2f;
		
		// Flags, batsman and logo all grow from 1 to 1.7 over 0.2 seconds. Only the flag tween's
		// finish moves the sequence on, and the others end at the same time.
		TweenScale tweenScale = TweenScale.Begin( m_FlagContainer.gameObject, totalTime, maxScale );
		tweenScale.from = defaultScale;
		tweenScale.to = maxScale;
		EventDelegate.Add(tweenScale.onFinished, FlagSetAnimationPartOneFinished, true);
		
		TweenScale batsmanTScale = TweenScale.Begin( m_BatsmanSprite.gameObject, totalTime, maxScale );
		batsmanTScale.from = defaultScale;
		batsmanTScale.to = maxScale;
		
		TweenScale logoTScale = TweenScale.Begin( m_Logo.gameObject, totalTime, maxScale );
		logoTScale.from = defaultScale;
		logoTScale.to = maxScale;

		NGUITools.SetActive(m_PurpleGlowWidget.gameObject, true);
		// The 0.1 duration and target passed to Begin are kept, but from and to are replaced, so
		// the purple glow grows from 0.4 to 15 in 0.1 seconds.
		TweenScale purpleTScale = TweenScale.Begin(m_PurpleGlowWidget.gameObject, 0.1f, maxScale);
		purpleTScale.from = new Vector3(0.4f, 0.4f, 0.4f);
		purpleTScale.to = new Vector3(15.0f, 15.0f, 15.0f);
		// Ignoring time scale keeps the burst running at its set speed even when Time.timeScale is
		// changed.
		purpleTScale.ignoreTimeScale = true;
		purpleTScale.method = UITweener.Method.Linear;
		EventDelegate.Add(purpleTScale.onFinished, HidePurpleAnimation, true);
	}

	void HidePurpleAnimation(){
		NGUITools.SetActive(m_PurpleGlowWidget.gameObject, false);
	}

	//Animation for flag title and other sprites came out
	void FlagSetAnimationPartOneFinished() {

		Vector3 maxScale = new Vector3(1.6f, 1.6f, 1.6f);
		Vector3 minScale = new Vector3(0.6f, 0.6f, 0.6f);
		Vector3 defaultScale = new Vector3(1.0f, 1.0f ,1.0f);

		// The scale values above are not used; this step only hands on to the yellow effect stage.
		StartYellowFireAnimation ();
	}

	//Animation for card pack images
	void StartYellowFireAnimation() {

		float totalTime = 0.5f;
		Vector3 minScale = new Vector3(0.5f, 0.5f, 0.5f);
		Vector3 packScale = new Vector3(0.1f, 0.1f, 0.1f);

		NGUITools.SetActive(m_YellowVFXWidget.gameObject, true);
		// Each yellow sprite shrinks to 0.5 and moves onto the pack centre over 0.5 seconds, so
		// they converge on the pack.
		for (int i = 0; i < 8; i++) {
			TweenScale tweenScale = TweenScale.Begin( m_ListYelloSprite[i].gameObject, totalTime, minScale );
			TweenPosition tweenPostn = TweenPosition.Begin( m_ListYelloSprite[i].gameObject, totalTime, m_CardPackBg.transform.localPosition );
			m_YellowVFXWidget.gameObject.transform.localPosition = m_CardPackBg.transform.localPosition;
		}

		Vector3 maxCardScale = new Vector3(1.7f, 1.7f, 1.7f);

		// The pack shrinks to 0.1 over 0.5 seconds, and its finish triggers the blast. The flag,
		// batsman and logo tweens share that duration, so they end together.
		TweenScale tweenCardScale = TweenScale.Begin(m_CardPackBg.gameObject, totalTime, packScale );
		EventDelegate.Add(tweenCardScale.onFinished, ShowBlastAnimation, true);

		TweenScale.Begin(m_FlagContainer.gameObject, totalTime, packScale);
		// The flags end 45 units above the pack centre, and the logo ends 45 units below it.
		Vector3 flagPosition = new Vector3(m_CardPackBg.transform.localPosition.x, m_CardPackBg.transform.localPosition.y + 45f, m_CardPackBg.transform.localPosition.z);
		TweenPosition.Begin(m_FlagContainer.gameObject, totalTime, flagPosition);

		TweenScale.Begin(m_BatsmanSprite.gameObject, totalTime, packScale);
		TweenPosition.Begin(m_BatsmanSprite.gameObject, totalTime, m_CardPackBg.transform.localPosition);

		Vector3 logoPosition = new Vector3(m_CardPackBg.transform.localPosition.x, m_CardPackBg.transform.localPosition.y - 45f, m_CardPackBg.transform.localPosition.z);
		TweenScale.Begin(m_Logo.gameObject, totalTime, packScale);
		TweenPosition.Begin(m_Logo.gameObject, totalTime, logoPosition);

		// The blast is placed on the pack now, while it is still inactive, so it appears in the
		// right spot when ShowBlastAnimation enables it.
		m_BlastAnimation.gameObject.transform.localPosition = m_CardPackBg.transform.localPosition;
	}

	void ShowBlastAnimation()
	{
		NGUITools.SetActive(m_BlastAnimation.gameObject, true);
		NGUITools.SetActive(m_CardPackBg.gameObject, false);
		NGUITools.SetActive(m_FlagContainer.gameObject, false);
		NGUITools.SetActive(m_BatsmanSprite.gameObject, false);
		NGUITools.SetActive(m_Logo.gameObject, false);
		NGUITools.SetActive(m_PurpleGlowWidget.gameObject, false);
		NGUITools.SetActive(m_YellowVFXWidget.gameObject, false);

		
		StartCoroutine(HideCardpack());
	}

	IEnumerator HideCardpack()
	{
		// Waits 0.1 seconds less than the blast system's duration, so the cards start just before
		// the particles finish.
		yield return new WaitForSeconds(m_BlastAnimation.duration - 0.1f);

		NGUITools.SetActive(m_BlastAnimation.gameObject, false);

		StartCoroutine(StartCardAnimation());
	}

	//Animations for cards
	IEnumerator StartCardAnimation() {

		// Yielding 0 waits one frame before the card container is shown.
		yield return 0;

		NGUITools.SetActive(m_CardContainer.gameObject, true);
        // In the store state, with the store page present and a tab other than HotDeals selected,
        // the button is shown on the store page's card pack container. In every other case the
        // singleton container script is used.
        if (CGameFSM.Instance.CurrentState.m_stateEvent == CGameState.StateEvents.STORE_STATE && CStorePage_new.Instance != null && CStorePage_new.Instance.m_SelectedTabId != CStorePage_new.EStoreTabId.HotDeals)
        {
            if (CStorePage_new.Instance != null)
            {
                CStorePage_new.Instance.m_CardPackContainer.gameObject.GetComponent<CCardPackContainerScript>().ShowOpenCardButton(true);
            }
        }
        else
        {
            CCardPackContainerScript.Instance.ShowOpenCardButton(true);
        }
        animationDone=0;
	}

	public void ForwardAnimationDone()
	{
		animationDone++;
		// Four calls must arrive before the blink runs; any call after that also starts a blink.
		if(animationDone >= 4)
			StartCoroutine(ShowBlinkAnimation());
	}

	IEnumerator ShowBlinkAnimation() {

		int blinkFactor = 0;
		float totalTime = 1.5f;
		float currentTime = 0;
		while (currentTime < totalTime) {
			// blinkFactor cycles 0 to 4, so the sprites are on for one frame in every five and off
			// for the other four.
			if(blinkFactor % 5 == 0) {
				for (int i = 0; i < 5; i++) {
					NGUITools.SetActive(m_ListBlinkSprite[i].gameObject, true);
				}
			}
			else {
				for (int i = 0; i < 5; i++) {
					NGUITools.SetActive(m_ListBlinkSprite[i].gameObject, false);
				}
			}
			blinkFactor++;
			if(blinkFactor >= 5) {
				blinkFactor = 0;
			}

			// Time advances by the fixed step per rendered frame, not by frame time. With a fixed
			// step of 0.02 the loop runs 75 frames, whatever the frame rate.
			currentTime += Time.fixedDeltaTime;
			yield return 0;
		}
		for (int i = 0; i < 5; i++) {
			NGUITools.SetActive(m_ListBlinkSprite[i].gameObject, false);
		}

		m_BigBattleAnimationFireworks.gameObject.transform.localPosition = m_CardPackBg.gameObject.transform.localPosition;
		NGUITools.SetActive(m_BigBattleAnimationFireworks.gameObject, true);
		StartCoroutine(OpenCard());
	}

	IEnumerator OpenCard()
	{
		yield return new WaitForSeconds(0.5f);
		NGUITools.SetActive(m_BigBattleAnimationFireworks.gameObject, false);

		// The third entry of m_ListFlipCard is flipped, so that list must hold at least three
		// cards.
		m_ListFlipCard[2].OnCardClicked();
	}

	public void SetDataToCards( List<CPlayerData> a_PlayerList) {

		// Player i goes to card i, so m_ListCardData needs at least as many entries as
		// a_PlayerList. An empty player list changes no cards.
		for (int i = 0; i < a_PlayerList.Count; i++) {
			m_ListCardData[i].SetDataToCard(a_PlayerList[i]);
		}
	}
}
