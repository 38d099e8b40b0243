/// <summary>
/// Description : Card Pass animation and open card.
/// </summary>

using UnityEngine;
using System.Collections.Generic;

public class CCardPackContainerScript : MonoBehaviour
{
		public GameObject m_CardPack1stContainer;
		public GameObject m_CardPack2ndContainer;
		public GameObject m_OpenCardButton;
		public UILabel m_ButtonLabel;

		private List<CFlipCard> m_ListFlipCard;
		private List<CCardData> m_CardDataList;

		public GameObject m_CardPackAnimationPrefabRef;
		CCardPackAnimation m_CardPackAnimationScript;
		GameObject m_CardPackAnimationObject;

		List<CPlayerData> m_PlayerListToSet;

		public static CCardPackContainerScript Instance;
		
		private void Awake()
		{
				Initialise ();
				// Removing the handler before adding it keeps a repeated Awake from subscribing
				// twice, so each OnCardFliped event runs OpenCardAnimationDone once for this
				// instance.
				CFlipCard.OnCardFliped -= OpenCardAnimationDone;
				CFlipCard.OnCardFliped += OpenCardAnimationDone;
		}

		public void Initialise ()
		{
				// The static Instance points at whichever container ran Initialise last.
				Instance = this;
				if (m_ListFlipCard == null) {
						m_ListFlipCard = new List<CFlipCard> ();
				}
				if (m_CardDataList == null) {
						m_CardDataList = new List<CCardData> ();
				}
		}

		public void Reset ()
		{
				NGUITools.SetActive (m_CardPack1stContainer.gameObject, false);
				NGUITools.SetActive (m_CardPack2ndContainer.gameObject, false);
		}

		public void ShowCardPackContainer (int a_Id)
		{
				// Any earlier animation object is destroyed first, whatever a_Id is, so this
				// script keeps at most one animation instance at a time.
				if (m_CardPackAnimationObject != null) {
						DebugUtils.Log ("m_CardPackAnimationObject IS NOT NULL SO DESTROYING IT !!!!");
						DestroyImmediate (m_CardPackAnimationObject, true);
				} else {
						DebugUtils.Log ("------ m_CardPackAnimationObject IS NULL SO COULD NOT DESTROY IT !!!!");
				}

				// An a_Id of 1 shows only the first container, and 2 shows the second one and
				// builds a fresh card animation inside it. Any other value hides both containers
				// and destroys the animation again.
				if (a_Id == 1) {
						NGUITools.SetActive (m_CardPack1stContainer.gameObject, true);
						NGUITools.SetActive (m_CardPack2ndContainer.gameObject, false);
				} else if (a_Id == 2) {
						NGUITools.SetActive (m_CardPack1stContainer.gameObject, false);
						NGUITools.SetActive (m_CardPack2ndContainer.gameObject, true);
						ShowOpenCardButton (false);
						//instantiate the card pack animation prefab object here.
						m_CardPackAnimationObject = NGUITools.AddChild (m_CardPack2ndContainer.gameObject, m_CardPackAnimationPrefabRef);
						m_CardPackAnimationScript = m_CardPackAnimationObject.GetComponent <CCardPackAnimation> ();
						if (m_CardPackAnimationScript != null) {
								// Clearing empties the list the field currently refers to, which
								// can be the list owned by the previous animation script.
								if (m_ListFlipCard == null) {
										m_ListFlipCard = new List<CFlipCard> ();
								} else {
										m_ListFlipCard.Clear ();
								}
			
								if (m_CardDataList == null) {
										m_CardDataList = new List<CCardData> ();
								} else {
										m_CardDataList.Clear ();
								}

								// From here on these fields refer to the animation script's own
								// lists rather than copies, so flip-state checks see that script's
								// cards directly.
								m_ListFlipCard = m_CardPackAnimationScript.m_ListFlipCard;
								m_CardDataList = m_CardPackAnimationScript.m_ListCardData;
								// SetPlayerList must run before ShowCardPackContainer(2), or the
								// cards get the older list or null.
								m_CardPackAnimationScript.SetDataToCards (m_PlayerListToSet);
								m_CardPackAnimationScript.StartAnimation ();
						}
				} else {
						NGUITools.SetActive (m_CardPack1stContainer.gameObject, false);
						NGUITools.SetActive (m_CardPack2ndContainer.gameObject, false);
						if (m_CardPackAnimationObject != null) {
								DebugUtils.Log ("222222 m_CardPackAnimationObject IS NOT NULL SO DESTROYING IT !!!!");
								DestroyImmediate (m_CardPackAnimationObject, true);
						} else {
								DebugUtils.Log ("22222 ------ m_CardPackAnimationObject IS NULL SO COULD NOT DESTROY IT !!!!");
						}
				}
		}

		public void ShowOpenCardButton (bool flag)
		{
				NGUITools.SetActive (m_OpenCardButton, flag);
				// The label goes back to "OPEN ALL" on every call, including hide calls, so a new
				// pack never starts on "CONTINUE".
				if (m_ButtonLabel != null) {
						m_ButtonLabel.text = "OPEN ALL";
				}
				if (flag) {
						NGUITools.SetActive (m_OpenCardButton, true);
						NGUITools.SetActive (m_OpenCardButton, false);
						NGUITools.SetActive (m_OpenCardButton, true);
				}
		}

		public void SetPlayerList (List<CPlayerData> a_PlayerList)
		{
				// Only the reference is stored, and it is used when the next pack animation is
				// built.
				m_PlayerListToSet = a_PlayerList;
		}

		/// <summary>
		/// With an empty card list the loop never runs, so this returns true and the button acts as
		/// "CONTINUE".
		/// </summary>
		public bool IsAllCardOpened ()
		{
				bool flag = true;
				for (int i = 0; i < m_ListFlipCard.Count; i++) {
						if (m_ListFlipCard [i].GetState () == false) {
								flag = false;
								break;
						}
				}
				return flag;
		}

		public void OnOpenAllCardsButtonClicked ()
		{
				// The same button works in two steps: while any card is face-down it opens the
				// cards, and once all are face-up it destroys the animation and closes the
				// purchase page.
				if (IsAllCardOpened ()) {
						if (m_CardPackAnimationObject != null) {
								DebugUtils.Log ("222222 m_CardPackAnimationObject IS NOT NULL SO DESTROYING IT !!!!");
								DestroyImmediate (m_CardPackAnimationObject, true);
						} else {
								DebugUtils.Log ("22222 ------ m_CardPackAnimationObject IS NULL SO COULD NOT DESTROY IT !!!!");
						}
			
						CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage (CUIPage.EUIPageId.PURCHASE_COMMON_FLOW_PAGE);
				} else {
						OpenAllCards ();
			
						DebugUtils.Log ("OPENING ALL CARDS");
				}
		}

		public void OpenAllCards ()
		{
				// Each call plays the card sound, but face-up or mid-flip cards do not flip again.
				// For cards with a rewardCard, the first flip clears the static isAnimDone before
				// its first yield, so the later reward cards in the loop return without flipping.
				for (int i = 0; i < m_ListFlipCard.Count; i++) {
						m_ListFlipCard [i].OnCardClicked ();
				}
		}

		/// <summary>
		/// OnCardFliped is raised only when a card lands face-up, so the label changes to
		/// "CONTINUE" right after the last card turns over.
		/// </summary>
		public void OpenCardAnimationDone ()
		{
				if (IsAllCardOpened () && m_ButtonLabel != null) {
						m_ButtonLabel.text = "CONTINUE";
				}
		}
}
