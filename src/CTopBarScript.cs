/*
 * Drives a top bar UI. When woken, it finds its child widgets by name. It writes gold, dust,
 * inventory, level, XP, team name and team strength into labels, and plays short tween-and-count
 * animations when those values change. Awake must run before the other methods, since they use the
 * references GetRefrences stores. Each animation is a chain: a step sets a tween's from and to,
 * plays it, and adds the next step as a one-shot onFinished handler, while coroutines count a
 * label from a previous value to the current one. Button handlers set the game mode and store page
 * on CGameFSM and then call MainMenuCallBack.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


public class CTopBarScript : MonoBehaviour {
  private bool showFullStrip;
  private bool disableClick;
  /// <summary>
  /// Set by StartInventorySlotAnimation. It picks which number StotAnimationScaleDownDone counts:
  /// the item count (left) or the slot total (right).
  /// </summary>
  private bool isLeftAnimation;
  private UISprite m_RingGold;
  private UISprite m_GoldWithGlow;
  private UISprite m_RingSilver;
  private UISprite m_SilverGlowSprite;
  private UIButton m_GoldAddButton;
  private UIButton m_InvAddButton;

  /// <summary>
  /// Scale and alpha tweens taken from the ring and glow sprites in GetRefrences. The gold glow
  /// scale tween is reused for both the grow and shrink halves, with from and to rewritten before
  /// each play.
  /// </summary>
  private TweenScale m_GoldRingTwScale;
  private TweenScale m_GoldTwScale;
  private TweenScale m_SilverRingTwScale;
  private TweenScale m_SilverCoinTwScale;
  private TweenScale m_XpsTwScale;
  private TweenScale m_TweenScaleSlotContainer;
  private TweenAlpha m_GoldRingTwAlpha;
  private TweenAlpha m_GoldTwAlpha;
  private TweenAlpha m_SilverRingTwAlpha;
  private TweenAlpha m_SilverCoinTwAlpha;
  private TweenAlpha m_XpsTwAlpha;
  private TweenAlpha m_SlotSprite_Glow_Alpha;
  /// <summary>
  /// The four slot sprites light up one after another in StartRotation. The glow sprite's parent
  /// carries the container scale tween.
  /// </summary>
  private UISprite m_SlotSprite_1;
  private UISprite m_SlotSprite_2;
  private UISprite m_SlotSprite_3;
  private UISprite m_SlotSprite_4;
  private UISprite m_SlotSprite_Glow;
  /// <summary>
  /// Assigned in the inspector, except m_RingXP, which GetRefrences overwrites with the child named
  /// XP_Ring.
  /// </summary>
  public GameObject m_TeamName;
  public UISprite m_RingXP;
  public UISlider m_XPFillBar;
  public UILabel m_Level_Label;
  public UILabel m_LevelNoIndicator_Label;
  public UILabel m_XP_Label;
  public UILabel m_Team_Label;
  public UILabel m_Gold_Label;
  public UILabel m_Dust_Label;
  public UILabel m_Inventory_Label;

  public UIPanel teamStrengthContainer;
  /// <summary>
  /// Collider on the team strength container. UpdateTopBar disables it along with hiding the
  /// container.
  /// </summary>
  private BoxCollider boxColliderTS;
  private UILabel teamStrengthNumber_top;
  private UISprite teamStrengthIcon_top;
  private UIButton teamStrengthButton_icon;
  
  /* top bar refrance */
  private BoxCollider goldButtonCollider;
  /// <summary>
  /// Button colliders that UpdateTopBar re-enables. OpenProfilePage disables teamNameButtonCollider
  /// while online so a second tap does nothing until the bar is refreshed.
  /// </summary>
  private BoxCollider inventoryButtonCollider;
  private BoxCollider teamNameButtonCollider;
  private BoxCollider teamStrengthButtonCollider;
 
  /// <summary>
  /// Single shared instance. Awake sets it, so the last CTopBarScript to wake is the one other code
  /// reaches through Instance.
  /// </summary>
  private static CTopBarScript m_Instance;
  public static CTopBarScript Instance {
    get { return m_Instance; }
    set { m_Instance = value; }
  }

  /// <summary>
  /// GetRefrences must come before TopBarChanges, because TopBarChanges colours
  /// teamStrengthNumber_top, which is only found there.
  /// </summary>
  private void Awake() {
    m_Instance = this;
    GetRefrences();
    TopBarChanges();
  }
  /// <summary>
  /// Forces plain white text on the top bar labels. For the team label it also turns off the
  /// gradient and effect style set on the widget.
  /// </summary>
  private void TopBarChanges() {
    m_Team_Label.applyGradient = false;
    m_Team_Label.effectStyle = UILabel.Effect.None;
    m_Team_Label.color = Color.white;
    m_Gold_Label.color = Color.white;
    m_Dust_Label.color = Color.white;
    m_Level_Label.color = Color.white;
    m_Inventory_Label.color = Color.white;
    m_LevelNoIndicator_Label.color = Color.white;
    teamStrengthNumber_top.color = Color.white;
  }
  /// <summary>
  /// On a PC build the team name object and both add buttons are hidden. Their colliders are still
  /// re-enabled by UpdateTopBar, but inactive objects receive no clicks.
  /// </summary>
  public void StartAfterMainMenuIsInitialized() {
    if (m_TeamName != null && CDebugSettings.Instance.RunningForPCBuild) {
      m_TeamName.SetActive(false);
    }
    showFullStrip = false;
    if (CDebugSettings.Instance.RunningForPCBuild) {
      NGUITools.SetActive(m_GoldAddButton.gameObject, false);
      NGUITools.SetActive(m_InvAddButton.gameObject, false);
    }
  }
  /// <summary>
  /// Starts true and is not set false anywhere in this class, so the bodies it guards run.
  /// </summary>
  private bool isTesting = true;
  /// <summary>
  /// Apart from XP_Ring, every object found here is used directly, so each named child must exist
  /// under this object. A serialized teamStrengthContainer is kept, and only looked up by name when
  /// empty.
  /// </summary>
  private void GetRefrences() {
    if (isTesting) {
      m_RingXP = FindComponentsInChildren<UISprite>("XP_Ring");
      if (m_RingXP != null) {
        m_XpsTwScale = m_RingXP.gameObject.GetComponent<TweenScale>();
        m_XpsTwAlpha = m_RingXP.gameObject.GetComponent<TweenAlpha>();
      }
      m_RingGold = FindComponentsInChildren<UISprite>("GoldRing");
      m_GoldWithGlow = FindComponentsInChildren<UISprite>("GoldGlowIcon");
      m_RingSilver = FindComponentsInChildren<UISprite>("CoinRing");
      m_SilverGlowSprite = FindComponentsInChildren<UISprite>("CoinGlowIcon");
      m_GoldRingTwScale = m_RingGold.gameObject.GetComponent<TweenScale>();
      m_GoldRingTwAlpha = m_RingGold.gameObject.GetComponent<TweenAlpha>();
      m_GoldTwScale = m_GoldWithGlow.gameObject.GetComponent<TweenScale>();
      m_GoldTwAlpha = m_GoldWithGlow.gameObject.GetComponent<TweenAlpha>();

      m_SilverRingTwScale = m_RingSilver.gameObject.GetComponent<TweenScale>();
      m_SilverRingTwAlpha = m_RingSilver.gameObject.GetComponent<TweenAlpha>();
      m_SilverCoinTwScale = m_SilverGlowSprite.gameObject.GetComponent<TweenScale>();
      m_SilverCoinTwAlpha = m_SilverGlowSprite.gameObject.GetComponent<TweenAlpha>();
      /* for invevatry slot  */
      m_SlotSprite_1 = FindComponentsInChildren<UISprite>("SlotSprite1");
      m_SlotSprite_2 = FindComponentsInChildren<UISprite>("SlotSprite2");
      m_SlotSprite_3 = FindComponentsInChildren<UISprite>("SlotSprite3");
      m_SlotSprite_4 = FindComponentsInChildren<UISprite>("SlotSprite4");
      m_SlotSprite_Glow = FindComponentsInChildren<UISprite>("SlotGlowSprite");

      m_SlotSprite_Glow_Alpha = m_SlotSprite_Glow.gameObject.GetComponent<TweenAlpha>();
      // The slot container scale tween sits on the parent of SlotGlowSprite, not on the glow
      // itself, so the whole slot group scales together.
      m_TweenScaleSlotContainer = m_SlotSprite_Glow.gameObject.transform.parent.GetComponent<TweenScale>();

      m_GoldAddButton = FindComponentsInChildren<UIButton>("GoldAddbutton");
      m_InvAddButton = FindComponentsInChildren<UIButton>("Inventoryaddbutton");

      if(teamStrengthContainer == null) teamStrengthContainer = FindComponentsInChildren<UIPanel>("TeamStrengthBGWidgetContainer");
      // The team strength panel starts hidden. UpdateTopBar hides it again on every refresh.
      teamStrengthContainer.gameObject.SetActive(false);
      boxColliderTS = teamStrengthContainer.gameObject.GetComponent<BoxCollider>();
      teamStrengthNumber_top = FindComponentsInChildren<UILabel>("StrengthNumber");
      teamStrengthIcon_top = FindComponentsInChildren<UISprite>("StrengthIcon");
      teamStrengthButton_icon = teamStrengthIcon_top.gameObject.GetComponent<UIButton>();

      /* top bar refrance */
      goldButtonCollider = m_GoldAddButton.GetComponent<BoxCollider>();
      inventoryButtonCollider = m_InvAddButton.GetComponent<BoxCollider>();
      // The team name button's collider is taken from the child sprite named Bg.
      teamNameButtonCollider = FindComponentsInChildren<UISprite>("Bg").GetComponent<BoxCollider>();
      teamStrengthButtonCollider = teamStrengthIcon_top.GetComponent<BoxCollider>();
    }
  }

  /// <summary>
  /// Searches every child, including inactive ones, and returns the first component of type T whose
  /// GameObject name matches exactly. With duplicate names the first in hierarchy order wins; with
  /// no match it logs the name and returns null.
  /// </summary>
  private T FindComponentsInChildren<T>(string a_strGoName) where T : Component {
    T t = gameObject.GetComponentsInChildren<T>(true).FirstOrDefault(item => item.gameObject.name == a_strGoName);
    if (t == null) {
      DebugUtils.Log("Could not find component in hierarchy name = " + a_strGoName, 0, DebugCategory.ALL);
    }
    return t;
  }
  /// <summary>
  /// Gold chain, step 1: the ring shrinks from 1.5 to 0 while its alpha tween plays. When the scale
  /// tween finishes it calls GoldScaleAnimationDone. Nothing happens if the ring or glow sprite was
  /// not found.
  /// </summary>
  public void StartGoldAnimation() {
    if (isTesting) {
      if (m_RingGold == null || m_GoldWithGlow == null) {
        return;
      }
      if (m_GoldRingTwScale != null) {
        NGUITools.SetActive(m_GoldRingTwScale.gameObject, true);
        m_GoldRingTwScale.from = new Vector3(1.5f, 1.5f, 1.5f);
        m_GoldRingTwScale.to = Vector3.zero;
        m_GoldRingTwScale.ResetToBeginning();
        m_GoldRingTwScale.PlayForward();
        // The one-shot flag removes the handler after it fires once, so calling this again does
        // not stack extra handlers.
        EventDelegate.Add(m_GoldRingTwScale.onFinished, GoldScaleAnimationDone, true);
      }
      if (m_GoldRingTwAlpha != null) {
        m_GoldRingTwAlpha.ResetToBeginning();
        m_GoldRingTwAlpha.PlayForward();
        DebugUtils.Log("StartGoldAnimation 1", 5, DebugCategory.ALL);
      }
    }
  }
  /// <summary>
  /// Step 2: the glow is made fully opaque and grows from 1 to 1.5, then hands off to
  /// GoldGlowAnimationHalfDone.
  /// </summary>
  public void GoldScaleAnimationDone() {
    if (isTesting) {
      DebugUtils.Log("GoldScaleAnimationDone 2", 5, DebugCategory.ALL);
      m_GoldWithGlow.alpha = 1;
      Vector3 from = new Vector3(1, 1, 1);
      Vector3 to = new Vector3(1.5f, 1.5f, 1.5f);
      m_GoldTwScale.from = from;
      m_GoldTwScale.to = to;
      m_GoldTwScale.ResetToBeginning();
      m_GoldTwScale.PlayForward();
      EventDelegate.Add(m_GoldTwScale.onFinished, GoldGlowAnimationHalfDone, true);
    }
  }
  /// <summary>
  /// Step 3: the same tween shrinks the glow back from 1.5 to 1 and starts the gold count-up
  /// coroutine alongside it. The next handler is GoldGlowAnimationDone.
  /// </summary>
  public void GoldGlowAnimationHalfDone() {
    DebugUtils.Log("GoldHalfAnimationDone 3", 5, DebugCategory.ALL);
    if (isTesting) {
      Vector3 from = new Vector3(1.5f, 1.5f, 1.5f);
      Vector3 to = new Vector3(1, 1, 1);
      m_GoldTwScale.from = from;
      m_GoldTwScale.to = to;
      m_GoldTwScale.ResetToBeginning();
      m_GoldTwScale.PlayForward();
      StartCoroutine(AnimationNo());
      EventDelegate.Add(m_GoldTwScale.onFinished, GoldGlowAnimationDone, true);
    }
  }
  /// <summary>
  /// Step 4: the glow fades from alpha 1 to 0, then GoldAnimationCompleted writes the final value.
  /// </summary>
  public void GoldGlowAnimationDone() {
    if (isTesting) {
      DebugUtils.Log("GoldCoinScaleAnimationDone 4", 5, DebugCategory.ALL);
      float from = 1;
      float to = 0;
      m_GoldTwAlpha.from = from;
      m_GoldTwAlpha.to = to;
      m_GoldTwAlpha.ResetToBeginning();
      m_GoldTwAlpha.PlayForward();
      EventDelegate.Add(m_GoldTwAlpha.onFinished, GoldAnimationCompleted, true);
    }
  }
  /// <summary>
  /// Writes the final gold total, so the label ends on the exact value even if the count-up
  /// coroutine is still running or was cut short.
  /// </summary>
  public void GoldAnimationCompleted() {
    if (isTesting) {
      DebugUtils.Log("GoldScaleAnimationDone 5", 5, DebugCategory.ALL);
      DebugUtils.Log("Gold Animation Done", 5, DebugCategory.ALL);
      m_Gold_Label.text = string.Empty + Singleton<CUserInventory>.Instance.UserProfile.Gold;
    }
  }
  private bool startGoldAnimation;
  private bool startNoAnimation;
  private bool passedOne;
  private bool passedTwo;
  private bool passedThree;
  private bool passedFol;
  /// <summary>
  /// Counts the gold label from PreviousGold to Gold. Mathf.Lerp clamps t to 0..1, and the cast
  /// truncates toward zero. Example: from 100 to 200 with counter at 0.3, t is 0.5 and the label
  /// shows 150.
  /// </summary>
  private IEnumerator AnimationNo() {
    if (isTesting) {
      startNoAnimation = true;
      CGameFSM.Instance.p_SoundManagerInstance.PlaySound(SoundType.Score_counter, 1, 1);
      float totalTime = 0.6f;
      float counter = 0;
      DebugUtils.Log("Previous==>" + Singleton<CUserInventory>.Instance.UserProfile.PreviousGold + " Current===>" + Singleton<CUserInventory>.Instance.UserProfile.Gold, 0, DebugCategory.ALL);
      while(counter < totalTime) {
        int no = 0;
        no = (int)Mathf.Lerp(Singleton<CUserInventory>.Instance.UserProfile.PreviousGold * 1.0f, Singleton<CUserInventory>.Instance.UserProfile.Gold * 1.0f, counter / totalTime);
        m_Gold_Label.text = string.Empty + no;
        // The counter advances by fixedDeltaTime once per rendered frame, not by real time. With a
        // fixedDeltaTime of 0.02, the 0.6 total takes 30 frames whatever the frame rate.
        counter += Time.fixedDeltaTime;
        yield return null;
      }
      m_Gold_Label.text = string.Empty + Singleton<CUserInventory>.Instance.UserProfile.Gold;
      // The extra sound plays only when gold went up. An equal or lower total gets only the
      // counter sound.
      if(Singleton<CUserInventory>.Instance.UserProfile.PreviousGold < Singleton<CUserInventory>.Instance.UserProfile.Gold) {
        CGameFSM.Instance.p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_cardBattle_buy_gold_02, 1, 1);
      }
      NoAnimationDone();
    }
  }
  /// <summary>
  /// Same count-up as AnimationNo, but for dust into m_Dust_Label, using PreviousDust and Dust. It
  /// is started from SilverScaleAnimationDone.
  /// </summary>
  private IEnumerator AnimationNoSilver() {
    if (isTesting) {
      startNoAnimation = true;
      CGameFSM.Instance.p_SoundManagerInstance.PlaySound(SoundType.Score_counter, 1, 1);
      float totalTime = 0.6f;
      float counter = 0;
      while(counter < totalTime) {
        int no = 0;
        no = (int)Mathf.Lerp(Singleton<CUserInventory>.Instance.UserProfile.PreviousDust * 1.0f, Singleton<CUserInventory>.Instance.UserProfile.Dust * 1.0f, counter / totalTime);
        m_Dust_Label.text = string.Empty + no;
        counter += Time.fixedDeltaTime;
        yield return null;
      }
      m_Dust_Label.text = string.Empty + Singleton<CUserInventory>.Instance.UserProfile.Dust;
      if(Singleton<CUserInventory>.Instance.UserProfile.PreviousDust < Singleton<CUserInventory>.Instance.UserProfile.Dust) {
        CGameFSM.Instance.p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_cardBattle_add_silver_02, 1, 1);
      }
      NoAnimationDone();
    }
  }
  private void NoAnimationDone() {
  }
  /// <summary>
  /// Fades the gold glow out over 0.3 seconds with a fresh TweenAlpha.Begin and writes the current
  /// gold total. It is not part of the onFinished chain above.
  /// </summary>
  private void ResetGlow() {
    if (isTesting) {
      if (m_RingGold == null || m_GoldWithGlow == null) {
        return;
      }
      m_GoldWithGlow.alpha = 1;
      TweenAlpha.Begin(m_GoldWithGlow.gameObject, 0.3f, 0);
      startNoAnimation = false;
      m_Gold_Label.text = string.Empty + Singleton<CUserInventory>.Instance.UserProfile.Gold;
    }
  }
  /// <summary>
  /// Plays the silver ring's scale and alpha tweens with whatever from and to they already hold.
  /// Unlike the gold path it adds no onFinished handler, so the chain continues at
  /// SilverScaleAnimationDone only when that public method is called.
  /// </summary>
  public void StartSilverAnimation() {
    if (isTesting) {
      if (m_SilverRingTwScale != null) {
        NGUITools.SetActive(m_SilverRingTwScale.gameObject, true);
        m_SilverRingTwScale.ResetToBeginning();
        m_SilverRingTwScale.PlayForward();
      }
      if (m_SilverRingTwAlpha != null) {
        m_SilverRingTwAlpha.ResetToBeginning();
        m_SilverRingTwAlpha.PlayForward();
      }
    }
  }
  /// <summary>
  /// Silver glow grows from 1 to 1.5 and the dust count-up starts at the same time. Then
  /// SilverCoinHalfAnimationDone shrinks it back.
  /// </summary>
  public void SilverScaleAnimationDone() {
    if (isTesting) {
      m_SilverGlowSprite.alpha = 1;
      Vector3 from = new Vector3(1, 1, 1);
      Vector3 to = new Vector3(1.5f, 1.5f, 1.5f);
      m_SilverCoinTwScale.from = from;
      m_SilverCoinTwScale.to = to;
      m_SilverCoinTwScale.ResetToBeginning();
      m_SilverCoinTwScale.PlayForward();
      StartCoroutine(AnimationNoSilver());
      EventDelegate.Add(m_SilverCoinTwScale.onFinished, SilverCoinHalfAnimationDone, true);
    }
  }
  /// <summary>
  /// Shrinks the silver glow from 1.5 to 1 and hands off to SilverCoinScaleAnimationDone for the
  /// fade.
  /// </summary>
  public void SilverCoinHalfAnimationDone() {
    if (isTesting) {
      Vector3 from = new Vector3(1.5f, 1.5f, 1.5f);
      Vector3 to = new Vector3(1, 1, 1);
      m_SilverCoinTwScale.from = from;
      m_SilverCoinTwScale.to = to;
      m_SilverCoinTwScale.ResetToBeginning();
      m_SilverCoinTwScale.PlayForward();
      EventDelegate.Add(m_SilverCoinTwScale.onFinished, SilverCoinScaleAnimationDone, true);
    }
  }
  /// <summary>
  /// Fades the silver glow from 1 to 0. SilverAnimationCompleted then sets the exact dust total.
  /// </summary>
  public void SilverCoinScaleAnimationDone() {
    if (isTesting) {
      DebugUtils.Log("SilverCoinScaleAnimationDone 4", 5, DebugCategory.ALL);
      float from = 1;
      float to = 0;
      m_SilverCoinTwAlpha.from = from;
      m_SilverCoinTwAlpha.to = to;
      m_SilverCoinTwAlpha.ResetToBeginning();
      m_SilverCoinTwAlpha.PlayForward();
      EventDelegate.Add(m_SilverCoinTwAlpha.onFinished, SilverAnimationCompleted, true);
    }
  }
  public void SilverAnimationCompleted() {
    if (isTesting) {
      DebugUtils.Log("SilverCoinScaleAnimationDone 5", 5, DebugCategory.ALL);
      DebugUtils.Log("Silver Animation Done", 5, DebugCategory.ALL);
      m_Dust_Label.text = string.Empty + Singleton<CUserInventory>.Instance.UserProfile.Dust;
    }
  }
  /// <summary>
  /// Resets the slot sprites for a new run. The glow is hidden but set to full alpha so it is
  /// visible when shown later, all four slots are shown, and the passed flags are cleared. Because
  /// the flags are cleared here, StartRotation runs all four of its steps.
  /// </summary>
  public void StartInventorySlotAnimation(bool a_Left = false) {
    if (isTesting) {
      isLeftAnimation = a_Left;
      m_SlotSprite_3.spriteName = "Slot00";
      m_SlotSprite_Glow.alpha = 1;
      NGUITools.SetActive(m_SlotSprite_Glow.gameObject, false);
      NGUITools.SetActive(m_SlotSprite_1.gameObject, true);
      NGUITools.SetActive(m_SlotSprite_2.gameObject, true);
      NGUITools.SetActive(m_SlotSprite_3.gameObject, true);
      NGUITools.SetActive(m_SlotSprite_4.gameObject, true);
      passedOne = false;
      passedTwo = false;
      passedThree = false;
      passedFol = false;
      StartCoroutine(StartRotation());
    }
  }
  /// <summary>
  /// Switches slots 4, 1, 2, 3 in that order to Slot01 for 0.2 seconds each, setting the first
  /// three back to Slot00. Slot 3 stays on Slot01 and is reset at the next start. The container
  /// then scales from 1 to 0 and calls StotAnimationScaleDownDone.
  /// </summary>
  private IEnumerator StartRotation() {
    if (isTesting) {
      float time = 0.2f;
      if (!passedOne) {
        m_SlotSprite_4.spriteName = "Slot01";
        yield return new WaitForSeconds(time);
        m_SlotSprite_4.spriteName = "Slot00";
        passedOne = true;
        DebugUtils.Log("passedOne", 0, DebugCategory.ALL);
      }
      if (!passedTwo) {
        m_SlotSprite_1.spriteName = "Slot01";
        yield return new WaitForSeconds(time);
        m_SlotSprite_1.spriteName = "Slot00";
        passedTwo = true;
        DebugUtils.Log("passedTwo", 0, DebugCategory.ALL);
      }
      if (!passedThree) {
        m_SlotSprite_2.spriteName = "Slot01";
        yield return new WaitForSeconds(time);
        m_SlotSprite_2.spriteName = "Slot00";
        passedThree = true;
        DebugUtils.Log("passedThree", 0, DebugCategory.ALL);
      }
      if (!passedFol) {
        m_SlotSprite_3.spriteName = "Slot01";
        yield return new WaitForSeconds(time);
        passedFol = true;
        DebugUtils.Log("passedFol", 0, DebugCategory.ALL);
        Vector3 from = new Vector3(1, 1, 1);
        Vector3 to = new Vector3(0, 0, 0);
        m_TweenScaleSlotContainer.ResetToBeginning();
        m_TweenScaleSlotContainer.from = from;
        m_TweenScaleSlotContainer.to = to;
        m_TweenScaleSlotContainer.PlayForward();
        EventDelegate.Add(m_TweenScaleSlotContainer.onFinished, StotAnimationScaleDownDone, true);
      }
    }
  }
  /// <summary>
  /// Shows the glow and scales the container from 0 up to 1.5. It starts the inventory number count
  /// on the side chosen by isLeftAnimation, and chains to StotAnimationScaleDownUpDone.
  /// </summary>
  private void StotAnimationScaleDownDone() {
    if (isTesting) {
      Vector3 from = new Vector3(0, 0, 0);
      Vector3 to = new Vector3(1.5f, 1.5f, 1.5f);
      NGUITools.SetActive(m_SlotSprite_Glow.gameObject, true);
      m_TweenScaleSlotContainer.ResetToBeginning();
      m_TweenScaleSlotContainer.from = from;
      m_TweenScaleSlotContainer.to = to;
      m_TweenScaleSlotContainer.PlayForward();
      EventDelegate.Add(m_TweenScaleSlotContainer.onFinished, StotAnimationScaleDownUpDone, true);

      if (isLeftAnimation) {
        StartCoroutine(StartSlotNoAnimationLeft());
      } else {
        StartCoroutine(StartSlotNoAnimationRight());
      }
    }
  }
  /// <summary>
  /// Settles the container from 1.5 back to 1, then StotAnimationScaleDone begins the glow fade.
  /// </summary>
  private void StotAnimationScaleDownUpDone() {
    if (isTesting) {
      Vector3 from = new Vector3(1.5f, 1.5f, 1.5f);
      Vector3 to = new Vector3(1, 1, 1);
      m_TweenScaleSlotContainer.ResetToBeginning();
      m_TweenScaleSlotContainer.from = from;
      m_TweenScaleSlotContainer.to = to;
      m_TweenScaleSlotContainer.PlayForward();
      EventDelegate.Add(m_TweenScaleSlotContainer.onFinished, StotAnimationScaleDone, true);
    }
  }
  private void StotAnimationScaleDone() {
    StartCoroutine(StartSlotAlphaAnimation());
  }
  /// <summary>
  /// Length in seconds of the inventory number count. It is public so it can be tuned in the
  /// inspector.
  /// </summary>
  public float slotNoAnimationTime = 0.2f;
  /// <summary>
  /// Waits 0.4 seconds at full size, fades the glow from 1 to 0, and hides it once the fade
  /// finishes.
  /// </summary>
  private IEnumerator StartSlotAlphaAnimation() {
    yield return new WaitForSeconds(0.4f);
    m_SlotSprite_Glow_Alpha.from = 1;
    m_SlotSprite_Glow_Alpha.to = 0;
    m_SlotSprite_Glow_Alpha.ResetToBeginning();
    m_SlotSprite_Glow_Alpha.PlayForward();
    EventDelegate.Add(m_SlotSprite_Glow_Alpha.onFinished, SlotAlphaAnimationDone, true);
    DebugUtils.Log("Slot animation scaling done", 5, DebugCategory.ALL);
  }
  private void SlotAlphaAnimationDone() {
    NGUITools.SetActive(m_SlotSprite_Glow.gameObject, false);
  }
  /// <summary>
  /// Keeps the item count fixed and counts the slot total from the previous number of slots to the
  /// current one. Example: 3 to 5 slots at the halfway point shows "items / 4".
  /// </summary>
  private IEnumerator StartSlotNoAnimationRight() {
    float counter = 0;
    CGameFSM.Instance.p_SoundManagerInstance.PlaySound(SoundType.Score_counter, 1, 1);
    while (counter < slotNoAnimationTime) {
      int no = (int)(Mathf.Lerp(Singleton<CUserInventory>.Instance.GetPreviousInventorySlot(), Singleton<CUserInventory>.Instance.GetInventorySlots(), counter / slotNoAnimationTime));
      DebugUtils.Log("No =============== " + no, 5, DebugCategory.ALL);
      m_Inventory_Label.text = Singleton<CUserInventory>.Instance.GetInventoryItemCount() + " / " + no; 
      counter += Time.fixedDeltaTime;
      yield return null;
    }
    m_Inventory_Label.text = Singleton<CUserInventory>.Instance.GetInventoryItemCount() + " / " + Singleton<CUserInventory>.Instance.GetInventorySlots();
  }
  /// <summary>
  /// Keeps the slot total fixed and counts the item count up from 0. After the loop, both numbers
  /// are written exactly.
  /// </summary>
  private IEnumerator StartSlotNoAnimationLeft() {
    float counter = 0;
    CGameFSM.Instance.p_SoundManagerInstance.PlaySound(SoundType.Score_counter, 1, 1);
    while (counter < slotNoAnimationTime) {
      int no = (int)(Mathf.Lerp(0, Singleton<CUserInventory>.Instance.GetInventoryItemCount(), counter / slotNoAnimationTime));
      DebugUtils.Log("No =============== " + no, 5, DebugCategory.ALL);
      m_Inventory_Label.text = no + " / " + Singleton<CUserInventory>.Instance.GetInventorySlots(); 
      counter += Time.fixedDeltaTime;
      yield return null;
    }
    m_Inventory_Label.text = Singleton<CUserInventory>.Instance.GetInventoryItemCount() + " / " + Singleton<CUserInventory>.Instance.GetInventorySlots();
  }

  public void StartExpPointsAnimation() {
    StartCoroutine(ExpPointsAnimationNo());
  }

  /// <summary>
  /// After a one-second delay, the XP ring shrinks from 1.5 to 0 and fades. The XP label counts
  /// from m_UserPreviousExperiencePoints to GameXP over 0.6 seconds and ends on the exact GameXP
  /// value.
  /// </summary>
  private IEnumerator ExpPointsAnimationNo() {
    yield return new WaitForSeconds(1);
    if (m_XpsTwScale != null) {
      NGUITools.SetActive(m_XpsTwScale.gameObject, true);
      m_XpsTwScale.from = new Vector3(1.5f, 1.5f, 1.5f);
      m_XpsTwScale.to = Vector3.zero;
      m_XpsTwScale.ResetToBeginning();
      m_XpsTwScale.PlayForward();
    }
    if (m_XpsTwAlpha != null) {
      m_XpsTwAlpha.ResetToBeginning();
      m_XpsTwAlpha.PlayForward();
    }
    CGameFSM.Instance.p_SoundManagerInstance.PlaySound(SoundType.Score_counter, 1, 1);
    float totalTime = 0.6f;
    float counter = 0;
    while(counter < totalTime) {
      int no = 0;
      no = (int)Mathf.Lerp(CExperiencePointsSystem.p_ExperiencePointsInstance.m_UserPreviousExperiencePoints , CUserProfileRC.Instance.RCProfileData.GameXP, counter / totalTime);
      m_XP_Label.text = "XP " + no;
      counter += Time.fixedDeltaTime;
      yield return null;
    }
    m_XP_Label.text = "XP " +  CUserProfileRC.Instance.RCProfileData.GameXP.ToString();
    CGameFSM.Instance.p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_cardBattle_instant_time_buy_03, 1, 1);
  }

  public void UpdateTeamName() {
    m_Team_Label.text = CUserProfileRC.Instance.RCProfileData.TeamName;
  }

  /// <summary>
  /// Shows the fractional part of the level value. Flooring is subtracted, and then the absolute
  /// value is taken. 3.25 gives 0.25, 3.70 gives 0.70. The result is
  /// formatted to two decimals and parsed back. a_ProgressValue is not read.
  /// </summary>
  public void UpdateXPFillBar( int a_ProgressValue = 0) {
    float f = Singleton<CMasterTables>.Instance.EconomyValuesInstance.GetPlayerLevel(CUserProfileRC.Instance.RCProfileData.GameXP);
    f -= Mathf.FloorToInt(f);
    // The round trip rounds to two decimals, for example 0.256 becomes "0.26" and then 0.26.
    // ToString and float.Parse both use the current culture, so the decimal separator matches.
    string LocalResult = f.ToString("0.00");
    float result = float.Parse(LocalResult);
    m_XPFillBar.value = Mathf.Abs(result);
  }

  /// <summary>
  /// Values are shown when online, on a PC build, or when a local user is logged in. Otherwise both
  /// labels show "-" and the arguments are ignored.
  /// </summary>
  public void InitialiseGoldAndDust(int a_Gold, int a_Dust) {
    if (Singleton<NetworkManager>.Instance.IsOnline || CDebugSettings.Instance.RunningForPCBuild) {
      m_Gold_Label.text = string.Empty + a_Gold;
      m_Dust_Label.text = string.Empty + a_Dust;
    }
    else if (CGameFSM.Instance.LocalUserLoggedInOrNot()) {
      m_Gold_Label.text = string.Empty + a_Gold;
      m_Dust_Label.text = string.Empty + a_Dust;
    }
    else {
      m_Gold_Label.text = "-";
      m_Dust_Label.text = "-";
    }
  }

  public void InitialiseInventryCount(int a_Count, int a_Total) {
    m_Inventory_Label.text = a_Count + " / " + a_Total;
  }
  /// <summary>
  /// The level label always reads "LEVEL". The number goes to the indicator label, which is
  /// optional.
  /// </summary>
  public void InitialiseLevelAndXp(int a_Level, int a_Xp) {
    m_Level_Label.text = ("LEVEL");
    if (m_LevelNoIndicator_Label != null) {
      m_LevelNoIndicator_Label.text = a_Level.ToString();
    }
    m_XP_Label.text = "XP " + a_Xp;
  }
  /// <summary>
  /// Each add button follows the same order: it marks the store as the next state, switches the
  /// game mode to Store, and tells the store state which page to open. Only then does it call
  /// MainMenuCallBack, so the page choice is set before the switch.
  /// </summary>
  public void CoinAddButtonClicked() {
    CGameFSM.Instance.m_stateEventCardDeckManagement = CGameState.StateEvents.STORE_STATE;
    CGameFSM.Instance.CurrentGameMode = CGameFSM.EGameMode.Store;
    CGameFSM.Instance.GetStateByTransitionEvent<CStoreState>(CGameState.StateEvents.STORE_STATE).SetDirectlyFor(CStoreState.StartPage.Gold);
    CGameFSM.Instance.MainMenuCallBack();
  }
  public void SilverCoinAddButtonClicked() {
    CGameFSM.Instance.m_stateEventCardDeckManagement = CGameState.StateEvents.STORE_STATE;
    CGameFSM.Instance.CurrentGameMode = CGameFSM.EGameMode.Store;
    CGameFSM.Instance.GetStateByTransitionEvent<CStoreState>(CGameState.StateEvents.STORE_STATE).SetDirectlyFor(CStoreState.StartPage.Silver);
    CGameFSM.Instance.MainMenuCallBack();
  }
  public void InventoryAddButtonClicked() {
    CGameFSM.Instance.m_stateEventCardDeckManagement = CGameState.StateEvents.STORE_STATE;
    CGameFSM.Instance.CurrentGameMode = CGameFSM.EGameMode.Store;
    CGameFSM.Instance.GetStateByTransitionEvent<CStoreState>(CGameState.StateEvents.STORE_STATE).SetDirectlyFor(CStoreState.StartPage.Inventory);
    CGameFSM.Instance.MainMenuCallBack();
  }
  /// <summary>
  /// The collider is looked up again before being disabled. It is disabled only while online, and
  /// UpdateTopBar re-enables it.
  /// </summary>
  public void OpenProfilePage() {
    if (Singleton<NetworkManager>.Instance.IsOnline) {
      //to avoid multiple click
      teamNameButtonCollider = FindComponentsInChildren<UISprite>("Bg").GetComponent<BoxCollider>(); 
      teamNameButtonCollider.enabled = false;
    }
    CGameFSM.Instance.OpenProfilePageClicked();

  }

  /// <summary>
  /// Refreshes every value on the bar from the current profile and inventory. With false, the XP
  /// label shows m_UserPreviousExperiencePoints instead of GameXP, the value ExpPointsAnimationNo
  /// counts up from. It then hides the strength panel and disables its collider, and re-enables the
  /// four button colliders.
  /// </summary>
  internal void UpdateTopBar(bool a_bInitializeLevelAndXPFromUserProfileRC = true) {
    UpdateTeamName();
    UpdateXPFillBar(CExperiencePointsSystem.p_ExperiencePointsInstance.GetUserLevelProgressionPoints());
    InitialiseInventryCount(Singleton<CUserInventory>.Instance.GetInventoryItemCount(), Singleton<CUserInventory>.Instance.GetInventorySlots());
    InitialiseGoldAndDust(Singleton<CUserInventory>.Instance.UserProfile.Gold, Singleton<CUserInventory>.Instance.UserProfile.Dust);

    if (a_bInitializeLevelAndXPFromUserProfileRC) {
      InitialiseLevelAndXp(CExperiencePointsSystem.p_ExperiencePointsInstance.GetUserCurrentLevel(), CUserProfileRC.Instance.RCProfileData.GameXP);
    }
    else {
      InitialiseLevelAndXp(CExperiencePointsSystem.p_ExperiencePointsInstance.GetUserCurrentLevel(), (int)CExperiencePointsSystem.p_ExperiencePointsInstance.m_UserPreviousExperiencePoints);
    }

    if(teamStrengthContainer.gameObject.activeInHierarchy && teamStrengthContainer != null){
      teamStrengthContainer.gameObject.SetActive(false);
    }

    if(boxColliderTS != null && boxColliderTS.enabled){
      boxColliderTS.enabled = false;
    }

    SetTopBarTeamStrength();
    
    goldButtonCollider.enabled = true;
    inventoryButtonCollider.enabled = true;
    teamNameButtonCollider.enabled = true;
    teamStrengthButtonCollider.enabled = true;
  }

  /// <summary>
  /// A highest team strength of 0 or more shows the icon and number, and sets the button's normal
  /// sprite to the icon name CTeamStrengthManager gives for that strength. A negative value hides
  /// both.
  /// </summary>
  public void SetTopBarTeamStrength(){
    if(CTeamStrengthManager.highestMyTeamStrength >= 0){
      teamStrengthIcon_top.gameObject.SetActive(true);
      teamStrengthNumber_top.gameObject.SetActive(true);
      CTeamStrengthManager.teamStrengthManager.setTeamStrengthParamaters(CTeamStrengthManager.highestMyTeamStrength,0);
      teamStrengthButton_icon.normalSprite = CTeamStrengthManager.teamStrengthManager.getMyTeamStrengthIconName();
      teamStrengthNumber_top.text = string.Empty + CTeamStrengthManager.highestMyTeamStrength;
    }else{
      teamStrengthIcon_top.gameObject.SetActive(false);
      teamStrengthNumber_top.gameObject.SetActive(false); 
    }
  }

  /// <summary>
  /// Callback for the generic popup page. The page is cast with as, then filled with a network-lost
  /// error message.
  /// </summary>
  private void ShowNetworkLostPopup(CUIPage aPage) {
    CGenericPopupPage u_page = (aPage as CGenericPopupPage);
    u_page.ShowPopUp("You are not connected to Internet. Kindly Check your internet Connection", CGenericPopupPage.eMessageType.Error, "Network Lost", CGenericPopupPage.EPopupId.Popup3, CGenericPopupPage.EPopupType.Other);
  }

  /// <summary>
  /// Offline, this plays a button sound and opens a popup whose content ShowNetworkLostPopup fills
  /// in, and the mode is not changed. Online, it switches to ManageTeam.
  /// </summary>
  public void OnClickMyTeam() {
    //Open Manage team Page
    if (!Singleton<NetworkManager>.Instance.IsOnline) {
      CGameFSM.Instance.p_SoundManagerInstance.PlaySound(SoundType.old_button_over_effect, 1, 1);
      CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP, ShowNetworkLostPopup);
      return;
    }
    CGameFSM.Instance.CurrentGameMode = CGameFSM.EGameMode.ManageTeam;
    CGameFSM.Instance.MainMenuCallBack();
  }

  /// <summary>
  /// Same switch to ManageTeam as OnClickMyTeam, but without the online check.
  /// </summary>
  public void OnManageTeamClick() {
    CGameFSM.Instance.CurrentGameMode = CGameFSM.EGameMode.ManageTeam;
    CGameFSM.Instance.MainMenuCallBack();
  }

  public void OnClickSettingButtons() {
    CGameFSM.Instance.OnSettingsClicked();
  }


  /// <summary>
  /// Offline, this shows CGameFSM's network error popup and returns. Online, it opens the store on
  /// the Silver page, the same way SilverCoinAddButtonClicked does.
  /// </summary>
  public void OnStoreButtonClicked() {
    if (!Singleton<NetworkManager>.Instance.IsOnline) {
      CGameFSM.Instance.p_SoundManagerInstance.PlaySound(SoundType.old_button_over_effect, 1, 1);
      CGameFSM.Instance.NetworkErrorPopup("You are not connected to internet kindly check your internet connection");

      return;
    }

    CGameFSM.Instance.m_stateEventCardDeckManagement = CGameState.StateEvents.STORE_STATE;
    CGameFSM.Instance.CurrentGameMode = CGameFSM.EGameMode.Store;
    CGameFSM.Instance.GetStateByTransitionEvent<CStoreState>(CGameState.StateEvents.STORE_STATE).SetDirectlyFor(CStoreState.StartPage.Silver);
    CGameFSM.Instance.MainMenuCallBack();
  }

  /// <summary>
  /// Coin clicks go through OnStoreButtonClicked, so they get the same online check and open the
  /// Silver page.
  /// </summary>
  public void OnClickCoins() {
    OnStoreButtonClicked();
  }

}
