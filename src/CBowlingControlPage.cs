/*
 * Runs the bowling input page. After the page's slide-in tween finishes, an auto-moving slider
 * picks the bounce length. The player then drags a line up the pitch widget that must cross a
 * bowler-end line and a bounce line, each while moving upward, before releasing. Every frame,
 * OnGameUpdate runs DrawLineForBowlingControl, a state machine over m_states fed by the
 * OnPress/OnRelease flags; it converts the UI camera hit into pitch-local space and tests each
 * frame's drag segment against those horizontal lines with LineIntersection. A correct crossing
 * plays a green ripple, and a downward or missing one plays a red cross and resets the drag. Once
 * both crossings are correct, the rest of the drag sets a spin deviation clamped to leg and off
 * limits; on release the drag time becomes a speed, the angle goes into the bowling data, and
 * after a delay the game FSM is told input is done. The page also mirrors fielder and ball
 * positions onto a HUD map and cycles field presets with horizontal swipes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


public partial class CBowlingControlPage : CUIPage {

    /// <summary>
    /// Static handle to the page, assigned in Initialize, so it refers to whichever page instance
    /// initialized last.
    /// </summary>
    public static CBowlingControlPage instance;
    /// <summary>
    /// When true, ResetAll destroys the start, end and bounce marker objects before a new drag.
    /// </summary>
    public bool showSmilePoints;

    public Transform m_pitchTransform; //Transform of the pitch/wicket so that whatever position we calculate is in the context of this transform. So that bowler diection and side is taken into account.
    public GameObject m_thumbObject; //Is a physical object for which the script will generate points.
    /// <summary>
    /// Guide line at the chosen bounce length; hidden after a correct bounce crossing, tinted red
    /// on an error, and re-shown neutral when a ripple completes.
    /// </summary>
    public GameObject m_RedLineThumb;
    bool m_RedLineThumbState;
    /// <summary>
    /// Guide line at the bowler-end crossing line; handled the same way as m_RedLineThumb but
    /// driven by m_BowlerEndInputState.
    /// </summary>
    public GameObject m_RedLineBowlersEnd;
    bool m_RedLineBowlersEndState;
    public GameObject m_ballInfoParent;
    public UILabel m_ballInfoLabel;
    /// <summary>
    /// Drag-space deviation limits, derived by SetDeviationFromBowler from the base limits through
    /// atan(2·tan(angle)); LimitTheAngleOfDeviation clamps against these and InvokeBowlBall maps
    /// from them.
    /// </summary>
    public float m_AngleLegPositiveLimitDegree;
    public float m_AngleOffNegativeLimitDegree;
    /// <summary>
    /// Base (output) deviation limits taken straight from the bowling module; InvokeBowlBall maps
    /// the drag angle into this range before storing it as SpinAngle.
    /// </summary>
    public float m_BaseAngleLegPositiveLimitDegree;
    public float m_BaseAngleOffNegativeLimitDegree;
    public GameObject m_fieldingContainer;
    public GameObject m_RippleAnimationObject; //For player input bounce position (Green ripple)
    public GameObject m_RippleAnimationObject1; // For player input bowler end position (Green ripple)
    public GameObject m_RippleAnimationCrossObject; //For player input bounce position (Red cross)
    public GameObject m_RippleAnimationCrossObject1; // For player input bowler end position (Red cross)

    public LineRenderer userLine;
    public LineRenderer actualLine;
    bool m_bDrawActualLine;

    CRippleAnimation m_rippleScript;
    CRippleAnimation m_rippleScript1;
    CRippleAnimation m_rippleCrossScript;
    CRippleAnimation m_rippleCrossScript1;

    public GameObject m_ControlerAIcon;
    public GameObject m_ControlerSideSelectionIcon;
    public GameObject m_ControlerLAnalogIcon;
    public GameObject m_ControlerRAnalogIcon;
    public GameObject m_ControllerDPadIcon;

    public CBowlingSliderAutoDragScript m_bowlingSliderAutoDragScript;
    /// <summary>
    /// World-space points of the raw drag, one appended per frame by LineDrawing and rendered by
    /// userLine.
    /// </summary>
    List<Vector3> m_listOfUserPoints;
    /// <summary>
    /// After ResetAll this always holds exactly three entries: [0] release point, [1] bounce point,
    /// [2] end of the deviation segment, all in world space; code writes by index, so the three
    /// seeds must exist.
    /// </summary>
    List<Vector3> m_listOfActualPoints;
    bool m_isMousePress = false;
    bool m_mouseOutOfScreen = false;
    /// <summary>
    /// Each flag latches the first crossing of its line during one drag, so a later crossing of the
    /// same line in that drag is ignored until ResetAll clears it.
    /// </summary>
    bool m_bowlerEndIntersection = false;
    bool m_bounceIntersection = false;
    /// <summary>
    /// Pitch-local release point snapped by SetStartPosition; the sign of its x decides over or
    /// round the wicket in CalculateBowlerSide.
    /// </summary>
    Vector3 m_startPoint;
    Vector3 m_endPoint;
    Vector3 m_bouncePoint;
    GameObject m_startPointGO;
    GameObject m_endPointGO;
    GameObject m_bouncePointGO;
    /// <summary>
    /// While the speed slider is held this is false, and DrawLineForBowlingControl returns at once,
    /// freezing both the drag state machine and the fielding HUD.
    /// </summary>
    bool isSliderReleased;
    /// <summary>
    /// Bounce length from the slider, used everywhere as a percentage of the pitch height (divided
    /// by 100).
    /// </summary>
    float m_percent;
    /// <summary>
    /// Drag durations in seconds passed as the range ends to NormaliseInRange, with the fastest
    /// time paired to speed 1 and the slowest to speed 0.
    /// </summary>
    public float m_fastestTime = 0.3f;
    public float m_slowestTime = 2f;

    /// <summary>
    /// Holds Time.timeSinceLevelLoad at the start of the drag, then InvokeBowlBall overwrites it
    /// with the elapsed duration.
    /// </summary>
    float m_timeTakenForInput;
    float m_speed;

    RaycastHit currentHit;
    /// <summary>
    /// UI hit point with z forced to -1, in world space; this is what the user line draws.
    /// </summary>
    Vector3 m_lastHitPoint;
    /// <summary>
    /// Current touch in pitch-local space; intersection tests use it together with
    /// m_lastLocalTouchPos, the previous frame's value, as one segment.
    /// </summary>
    Vector3 m_localTouchPos;
    Vector3 m_lastLocalTouchPos;
    /// <summary>
    /// Touch at drag start; ResetStateToIdleStart compares it with the final touch to tell a tap
    /// from a real drag.
    /// </summary>
    Vector3 m_firstTouchPos;

    /// <summary>
    /// Edge flags set by OnPress/OnRelease and consumed by CheckIfPressed/CheckIfReleased, so each
    /// press or release is acted on once.
    /// </summary>
    public bool m_Press = false;
    public bool m_Release = false;

    public Vector3 m_ToScaleHorizontal = new Vector3(1, 0, 1);
    /// <summary>
    /// Target scale written into both guide lines' TweenScale when the drag phase starts and when
    /// it resets.
    /// </summary>
    public Vector3 m_ToScaleVertical = new Vector3(2, 1, 1);

    /// <summary>
    /// Per-line crossing result: NeedInput until crossed, Correct when crossed moving up the pitch
    /// (y increasing), Error when crossed moving down or, on a long drag, never crossed.
    /// </summary>
    enum InputState
    {
        NeedInput,
        Error,
        Correct
    }

    InputState m_BowlerEndInputState = InputState.NeedInput;
    InputState m_BounceInputState = InputState.NeedInput;

    /// <summary>
    /// Delay before InvokeDoneWithInput fires; it is longer than the 0.3 s feedback delay, so the
    /// actual line is drawn before the FSM moves on.
    /// </summary>
    private float m_waitForRippleAnimation = 0.8f;

    //For pitch field control variables
    public GameObject m_BowlingContainer;
    public GameObject m_FielderSpriteContainer;
    public GameObject m_FielderHudSprite;
    public GameObject m_BallSpritePrefab;
    public UILabel m_FieldSetLabel;

    /// <summary>
    /// World transforms of the fielders, fetched in OnStart and projected onto the HUD map.
    /// </summary>
    List<Transform> m_FielderTransformList = new List<Transform>();
    GameObject m_BallSprite;
    Transform m_BallTransform;
    /// <summary>
    /// +1 or -1 depending on the in-game camera switch; multiplies both HUD map axes, so -1 mirrors
    /// the map through its centre.
    /// </summary>
    int m_CameraDirection = 1;


	//For FTUE
	public GameObject m_FieldSettingControl;
	public GameObject m_LengthSelectionThumbFTUEOverlay;
	public TweenPosition m_PosTween;


    /// <summary>
    /// Tints both guide-line sprites with the given colour.
    /// </summary>
    public void ChangeLineColor(Color a_color)
    {
        m_UISpriteRedLineThumb.color = a_color;
        m_UISpriteRedLineBowlersEnd.color = a_color;
    }

    public void ChangeLineColorToNeutral()
    {
        // Same neutral tint used by every "Neutral" variant below.
        m_UISpriteRedLineThumb.color = new Color(0.854f, 1, 0.992f, 1);
        m_UISpriteRedLineBowlersEnd.color = new Color(0.854f, 1, 0.992f, 1);
    }
    public void ChangeLineColorToRedFromPitchingArea()
    {
        // 255/255 is 1, so this is pure red.
        m_UISpriteRedLineThumb.color = new Color(255.0f / 255.0f, 0, 0, 1);
    }
    public void ChangeLineColorToRedFromBowlerEnd()
    {
        m_UISpriteRedLineBowlersEnd.color = new Color(255.0f / 255.0f, 0, 0, 1);
    }
    public void ChangeLineColorToNeutralFromPitchingArea()
    {
        m_UISpriteRedLineThumb.color = new Color(0.854f, 1, 0.992f, 1);
    }
    public void ChangeLineColorToNeutralFromBowlerEnd()
    {
        m_UISpriteRedLineBowlersEnd.color = new Color(0.854f, 1, 0.992f, 1);
    }

    /// <summary>
    /// Sets the static handle and the page id, finds the pitch holder widgets by name, then sets up
    /// the HUD scale, point lists, ripple objects and field-bound values.
    /// </summary>
    public override void Initialize()
    {
        instance = this;
        base.Initialize();
        m_PageId = EUIPageId.BOWLING_CONTROL_PAGE;
        GetReferences();
        // HUD map radius: 170 on 16:9, 115 otherwise; the ratio m_maxHudInput / m_maxGroundInput
        // converts ground metres to HUD units.
        if (CGameSettings.CurrentResolution == CGameSettings.EResolution.Res_16_9)
        {
            m_maxHudInput = 170f;
        }
        else
        {
            m_maxHudInput = 115f;
        }
        
        // Forces the debug bowling input type to FollowFinger whenever this page initializes.
        CDebugSettings.Instance.bowlingInputType = CDebugSettings.EBowlingInputType.FollowFinger;
        m_listOfUserPoints = new List<Vector3>();
        m_listOfActualPoints = new List<Vector3>();

        // Ripples are parented to the pitch so their localPosition can be set directly from
        // pitch-local intersection points.
        m_RippleAnimationObject.transform.parent = m_pitchTransform;
        m_RippleAnimationObject1.transform.parent = m_pitchTransform;
        m_RippleAnimationCrossObject.transform.parent = m_pitchTransform;
        m_RippleAnimationCrossObject1.transform.parent = m_pitchTransform;

        m_rippleScript = m_RippleAnimationObject.GetComponent<CRippleAnimation>();
        m_rippleScript1 = m_RippleAnimationObject1.GetComponent<CRippleAnimation>();

        m_rippleCrossScript = m_RippleAnimationCrossObject.GetComponent<CRippleAnimation>();
        m_rippleCrossScript1 = m_RippleAnimationCrossObject1.GetComponent<CRippleAnimation>();

        // Replaces any inspector value with the component on the thumb object.
        m_bowlingSliderAutoDragScript = m_thumbObject.GetComponent<CBowlingSliderAutoDragScript>();

        m_PosTween = m_BowlingContainer.GetComponent<TweenPosition>();
        // Caches the pitch and marker bounds for the current bowler; OnStart calls it again
        // because the bowler can change between deliveries.
        SetBoundsValuesToTest();

        // Recreated here so Instantiations, which runs afterwards in the page lifecycle, can fill
        // it.
        m_FielderSpriteList = new List<GameObject>();
        // The fielding HUD is hidden in Nets mode and shown in every other mode.
        if (GameFSM.CurrentGameMode != CGameFSM.EGameMode.Nets)
        {
            NGUITools.SetActive(m_fieldingContainer, true);
        }
        else
        {
            NGUITools.SetActive(m_fieldingContainer, false);
        }
    }

    public override void Instantiations()
    {
        base.Instantiations();
        // Ten fielder sprites are pre-made; setHudFielderPosition positions at most as many as
        // there are fielder transforms.
        for (int i = 0; i < 10; i++)
        {
            GameObject _fielderSprite = NGUITools.AddChild(m_FielderSpriteContainer, m_FielderHudSprite);
            NGUITools.AdjustDepth(_fielderSprite, 15);
            if (_fielderSprite != null)
            {
                m_FielderSpriteList.Add(_fielderSprite);
            }
        }
        m_BallSprite = NGUITools.AddChild(m_FielderSpriteContainer, m_BallSpritePrefab);
    }

    /// <summary>
    /// Prepares a delivery: refreshes bounds, HUD map, release points and deviation limits, sets
    /// FTUE overlays, clears the input flags and slides the widget in.
    /// </summary>
    protected override void OnStart()
    {
        base.OnStart();

        SetBoundsValuesToTest();
        // The camera switch flag sets the HUD map direction: on gives +1, off gives -1.
        if (CCameraSetting.m_SwitchInGameCamera)
        {
            m_CameraDirection = 1;
        }
        else
        {
            m_CameraDirection = -1;
        }
        EnableFastOrSpinBowlingHud();
        // Slides the bowling widget in; m_states stays None (from OnStop) until
        // OnBowlingWidgetTweenComplete moves it to length selection.
        m_PosTween.PlayForward();
        NGUITools.SetActive(m_RippleAnimationObject, false);
        NGUITools.SetActive(m_RippleAnimationObject1, false);
        NGUITools.SetActive(m_RippleAnimationCrossObject, false);
        NGUITools.SetActive(m_RippleAnimationCrossObject1, false);

        m_FielderTransformList = CGameFSM.ModuleHandler.getFieldersTransform();
        m_BallTransform = CObjectBehaviourSingleton<CBallModuleHandler>.Instance.Ball.m_transform;
        NGUITools.AdjustDepth(m_BallSprite, 15);
        // The bounds from SetBoundsValuesToTest must already be cached here, because
        // SetStartPositions maps release points into m_PitchLeftBound..m_PitchRightBound.
        setHudFielderPosition();
        setBallSpritePosition();
        SetStartPositions();
        SetDeviationFromBowler();

		// If the "let's learn bowling" FTUE step is still running, its card is removed as the page
		// opens.
		if(GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Bowling, CFTUEManager.eFTUEState.BowlingLetsLearnBowling, CFTUEManager.eFTUEStateStatus.Executing))
		{
			GameFSM.FTUEManager.EventRaiseForRemoval();
		}
        if (GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Bowling, CFTUEManager.eFTUEState.BowlingLetsLearnBowling, CFTUEManager.eFTUEStateStatus.Complete)
            || GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Bowling, CFTUEManager.eFTUEState.BowlingNoBallControl, CFTUEManager.eFTUEStateStatus.Complete)
            || GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Bowling, CFTUEManager.eFTUEState.BowlingBestFieldSetting, CFTUEManager.eFTUEStateStatus.Complete))
		{
			GameFSM.FTUEManager.EventRaiseForShow();
		}
        else if (GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Bowling, CFTUEManager.eFTUEState.BowlingContinuePlay, CFTUEManager.eFTUEStateStatus.Complete))
        {
            GameFSM.FTUEManager.CompleteFTUE();
        }

		// During the moving-line FTUE step, the length overlay replaces the field setting control;
		// otherwise the field control is shown.
		if(GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Bowling, CFTUEManager.eFTUEState.BowlingMovingLine, CFTUEManager.eFTUEStateStatus.Executing))
		{
			m_LengthSelectionThumbFTUEOverlay.SetActive(true);
			m_FieldSettingControl.SetActive(false);
		}
		else
		{
			m_LengthSelectionThumbFTUEOverlay.SetActive(false);
			m_FieldSettingControl.SetActive(true);
		}

        // The D-pad hint is hidden on non-PC builds.
        if (!CDebugSettings.Instance.RunningForPCBuild)
        {
            NGUITools.SetActive(m_ControllerDPadIcon, false);
        }
        
		isSliderReleased = true;
        m_isMousePress = false;
        m_mouseOutOfScreen = false;
        m_timeTakenForInput = 0f;
        m_bDrawActualLine = false;
        // Reseeds the three actual points and clears any pending Invoke or coroutine left from the
        // previous delivery.
        ResetAll();

		if(m_bowlingSliderAutoDragScript != null)
		{
            m_bowlingSliderAutoDragScript.InitialisUpperLowerBound(CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.CurrentBowlingAnimData.m_Animation);
		}
    }

    /// <summary>
    /// Fast and medium animations, and NONE, show the fast pitch holder and leave the spin holder
    /// inactive; any other animation shows only the spin holder.
    /// </summary>
    void EnableFastOrSpinBowlingHud()
    {
        if (CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.CurrentBowlingAnimData.m_Animation == CAnimationEnums.BowlerAnimation.NONE)
        {
            if (FastPitchHolderContainer.gameObject != null)
            {
                NGUITools.SetActive(FastPitchHolderContainer.gameObject, true);
            }
            if (SpinPitchHolderContainer.gameObject != null)
            {
                NGUITools.SetActive(SpinPitchHolderContainer.gameObject, false);
                NGUITools.SetActive(SpinPitchHolderContainer.gameObject, true);
                NGUITools.SetActive(SpinPitchHolderContainer.gameObject, false);
            }
        }
        else if (CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.CurrentBowlingAnimData.m_Animation == CAnimationEnums.BowlerAnimation.NONE ||
                    CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.CurrentBowlingAnimData.m_Animation == CAnimationEnums.BowlerAnimation.Fast_Bowler_Left ||
                    CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.CurrentBowlingAnimData.m_Animation == CAnimationEnums.BowlerAnimation.Fast_Bowler_Right ||
                    CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.CurrentBowlingAnimData.m_Animation == CAnimationEnums.BowlerAnimation.MEDIUM_START ||
                    CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.CurrentBowlingAnimData.m_Animation == CAnimationEnums.BowlerAnimation.Medium_Bowler_Left ||
                    CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.CurrentBowlingAnimData.m_Animation == CAnimationEnums.BowlerAnimation.Medium_Bowler_Right
                    )
        {
            if (FastPitchHolderContainer.gameObject != null)
            {
                NGUITools.SetActive(FastPitchHolderContainer.gameObject, true);
            }
            if (SpinPitchHolderContainer.gameObject != null)
            {
                NGUITools.SetActive(SpinPitchHolderContainer.gameObject, false);
                NGUITools.SetActive(SpinPitchHolderContainer.gameObject, true);
                NGUITools.SetActive(SpinPitchHolderContainer.gameObject, false);
            }
        }
        else
        {
            if (FastPitchHolderContainer.gameObject != null)
            {
                NGUITools.SetActive(FastPitchHolderContainer.gameObject, false);
            }
            if (SpinPitchHolderContainer.gameObject != null)
            {
                NGUITools.SetActive(SpinPitchHolderContainer.gameObject, true);
            }
        }
    }

    /// <summary>
    /// Tears down the delivery: rewinds the tween, clears both lines and point lists, and sets
    /// m_states to None, so updates do nothing until the next tween completes.
    /// </summary>
    protected override void OnStop()
    {
        base.OnStop();
        m_PosTween.ResetToBeginning();
        m_listOfUserPoints.Clear();
        m_listOfActualPoints.Clear();

        m_BowlerEndInputState = InputState.NeedInput;
        m_BounceInputState = InputState.NeedInput;
        m_BowlAroundWicket = false;

        m_states = InternalStates.None;
        m_bDrawActualLine = false;

        userLine.SetVertexCount(0);
        actualLine.SetVertexCount(0);

        // Returns the speed slider thumb to its zero position for the next delivery.
        m_bowlingSliderAutoDragScript.ResetToZeroPos();
        m_ballInfoParent.SetActive(false);
    }

    /// <summary>
    /// Projects world x,z of each fielder to HUD x,y by scaling with m_maxHudInput /
    /// m_maxGroundInput and the camera direction. For example, on 16:9 a fielder at x equal to half
    /// of m_maxGroundInput lands at HUD x 85 with direction +1, or -85 with -1.
    /// </summary>
    void setHudFielderPosition()
    {
        for (int i = 0; i < m_FielderTransformList.Count; i++)
        {
            // The transform and sprite lists can differ in length (ten sprites), so indices past
            // either list are skipped.
            if (i < m_FielderSpriteList.Count && i < m_FielderTransformList.Count)
            {
                if (m_FielderTransformList[i] != null && m_FielderSpriteList[i] != null)
                {
                    m_FielderSpriteList[i].transform.localPosition = new Vector3(m_FielderTransformList[i].position.x * (m_maxHudInput / m_maxGroundInput) * m_CameraDirection, m_FielderTransformList[i].position.z * (m_maxHudInput / m_maxGroundInput) * m_CameraDirection, 0f);
                }
            }
        }
    }

    /// <summary>
    /// Places the ball marker on the HUD map with the same scale and direction as the fielders.
    /// </summary>
    void setBallSpritePosition()
    {
        if (m_BallTransform != null)
        {
            m_BallSprite.transform.localPosition = new Vector3(m_BallTransform.position.x * (m_maxHudInput / m_maxGroundInput) * m_CameraDirection, m_BallTransform.position.z * (m_maxHudInput / m_maxGroundInput) * m_CameraDirection, 0f);
        }
    }

    /// <summary>
    /// Slider hold and release callbacks; while held, the per-frame drag and HUD update is skipped.
    /// </summary>
    public void SliderPressed()
    {
        DebugUtils.Log("Slider pressed...", 0, DebugCategory.ALL);
        isSliderReleased = false;
    }

    public void SliderReleased()
    {
        DebugUtils.Log("Slider released...", 0, DebugCategory.ALL);
        isSliderReleased = true;
    }

    /// <summary>
    /// Receives the slider position; it becomes the bounce-length percentage once the length tap
    /// stops the slider.
    /// </summary>
    public void SliderPercent(float percent)
    {
        m_percent = percent;
    }

    /// <summary>
    /// Whether the drag from a_point1 to a_point2 crosses the pitch-wide horizontal line
    /// a_yFromLower above the lower bound; a_intersection is the crossing point in pitch space.
    /// </summary>
    bool CheckForIntersection(Vector3 a_point1, Vector3 a_point2, float a_yFromLower, out Vector3 a_intersection)
    {
        a_intersection = Vector3.zero;
        float _y = m_PitchLowerBound + a_yFromLower;
        Vector2 _hit = Vector2.zero;
        if (!LineIntersection(new Vector2(a_point1.x, a_point1.y), new Vector2(a_point2.x, a_point2.y), new Vector2(m_PitchLeftBound, _y), new Vector2(m_PitchRightBound, _y), ref _hit))
        {
            return false;
        }
        // LineIntersection works in 2D, so the crossing keeps the z of the segment's end point.
        a_intersection = new Vector3(_hit.x, _hit.y, a_point2.z);
        return true;
    }

    /// <summary>
    /// Tests one frame's drag segment against the bounce line, which sits m_percent of the pitch
    /// height above the lower bound. For example, top 200, lower -100 and percent 40 give an offset
    /// of 120, so the line is at y 20.
    /// </summary>
    void CheckForIntersectionBounce(Vector3 a_point1, Vector3 a_point2, float a_percent)
    {
        DebugUtils.Log(">>>> m_PitchTopBound = " + m_PitchTopBound + " m_PitchLowerBound = " + m_PitchLowerBound, 5, DebugCategory.ALL);
        Vector3 _intersection;
        float f = (m_PitchTopBound - m_PitchLowerBound) * a_percent / 100;
        DebugUtils.Log(">>>> f = " + f, 5, DebugCategory.ALL);
        // Only the first crossing in a drag counts; m_bounceIntersection stays set until ResetAll.
        if (!m_bounceIntersection && CheckForIntersection(a_point1, a_point2, (m_PitchTopBound - m_PitchLowerBound) * a_percent / 100, out _intersection))
        {
            m_bouncePoint = _intersection;
            DebugUtils.Log(m_bouncePoint, 6, DebugCategory.USER5);
            // The bounce point is also handed to the FTUE card manager for its spin deflection
            // display.
            MBSingleton<FTUECardManager>.Instance.SpinDeflectionPoint = m_bouncePoint;
            SetRippleAnimationPosition(m_bouncePoint);
            // Stores the bounce as x and z mapping factors in the shared bowling data.
            CalculateXZFactorForMarker(m_bouncePoint);
            m_bounceIntersection = true;
            // Crossing while moving up the pitch is correct; crossing while moving down is an
            // error.
            if (a_point1.y < a_point2.y)
            {
                m_BounceInputState = InputState.Correct;
            }
            else
            {
                m_BounceInputState = InputState.Error;
            }
            SetBounceStateEffect();
            // Slot 1 of the actual line becomes the bounce in world space, with z from the current
            // touch, then moved by -1 in z.
            m_listOfActualPoints[1] = m_pitchTransform.TransformPoint(new Vector3(m_bouncePoint.x, m_bouncePoint.y, m_localTouchPos.z));
            m_listOfActualPoints[1] = m_listOfActualPoints[1] + new Vector3(0, 0, -1f);   //To make the lines closer to other UI elements.
        }
    }

    /// <summary>
    /// Tests the drag segment against the bowler-end line at m_LowerDrawBound.y; the offset passed
    /// is relative to the lower bound, because CheckForIntersection adds m_PitchLowerBound back.
    /// </summary>
    void CheckForIntersectionBowlerEnd(Vector3 a_point1, Vector3 a_point2)
    {
        Vector3 _intersection;
        if (!m_bowlerEndIntersection && CheckForIntersection(a_point1, a_point2, m_LowerDrawBound.y - m_PitchLowerBound, out _intersection))
        {
            SetRippleAnimationPosition1(_intersection);
            m_bowlerEndIntersection = true;
            if (a_point1.y < a_point2.y)
            {
                m_BowlerEndInputState = InputState.Correct;
            }
            else
            {
                m_BowlerEndInputState = InputState.Error;
            }
            SetBowlerEndStateEffect();
            // The release point is snapped on any first crossing, correct or not, so slot 0 of the
            // actual line is set before the bounce is found.
            SetStartPosition();
        }
    }
    /// <summary>
    /// Correct plays the green ripple without a callback and hides the guide line. Error plays the
    /// red cross, whose completion (RippleCompleted) resets the drag, and turns the guide line red.
    /// </summary>
    void SetBounceStateEffect()
    {

        switch (m_BounceInputState)
        {
            case InputState.Correct:
                {
                    InitialiseRippleAnimationType(null);
                    NGUITools.SetActive(m_RedLineThumb, false);
                }
                break;
            case InputState.Error:
                {
                    InitialiseRippleCrossAnimationType(RippleCompleted);
                    ChangeLineColorToRedFromPitchingArea();
                }
                break;
            case InputState.NeedInput:
                break;

        }
    }
    /// <summary>
    /// Same pattern as SetBounceStateEffect for the bowler-end line, using the second ripple pair
    /// and Ripple1Completed.
    /// </summary>
    void SetBowlerEndStateEffect()
    {

        switch (m_BowlerEndInputState)
        {
            case InputState.Correct:
                {
                    InitialiseRipple1AnimationType(null);
                    NGUITools.SetActive(m_RedLineBowlersEnd, false);
                }
                break;
            case InputState.Error:
                {
                    InitialiseRipple1CrossAnimationType(Ripple1Completed);
                    ChangeLineColorToRedFromBowlerEnd();
                }
                break;
            case InputState.NeedInput:
                break;

        }
    }


    /// <summary>
    /// Expresses a pitch-local point as percentages: x as a percentage of half the pitch width, z
    /// as a percentage of the full pitch height. For example, bounds -50/50 give a half-width of
    /// 50, so x 25 becomes 50; a height of 300 and a y of 150 give 50.
    /// </summary>
    void CalculateXZFactorForMarker(Vector3 a_forPoint)
    {
        //if f = 100 means that the pitch is 2.2 meters wide and 20 meters long i.e Width = 2.2 x Height = 20.
        float x = 0; //cross = 0, squar = 0.25, proper = 2.2/2 = 1.1
        float z = 0; // max = 20/2
        float bit = Mathf.Abs(m_PitchLeftBound - m_PitchRightBound);
        float height = Mathf.Abs(m_PitchTopBound - m_PitchLowerBound);
        bit = bit / 2;
        x = (a_forPoint.x * 100) / bit;  //0 - 2.2   i.e f[0 - 1.1]
        // y is measured from the pitch-local origin, not from the lower bound.
        z = (a_forPoint.y * 100) / height; // 0 - 20m   ie f[0-1]
        CBowlingData _data = CGameFSM.ModuleHandler.BowlingData;
        _data.xMappingFactor = x;
        _data.zMappingFactor = z;
    }
    /// <summary>
    /// Runs by name via Invoke after the release; the bowler side must be set before the start
    /// position is pushed and before the FSM is told input is done.
    /// </summary>
    void InvokeDoneWithInput()
    {
        CalculateBowlerSide();
        CGameModuleHandler.Instance.SetBowlerDataStartPos();
        GameFSM.BowlingInputDone();
    }

    /// <summary>
    /// The ripple and its red cross share one position, so whichever plays appears at the crossing.
    /// </summary>
    public void SetRippleAnimationPosition(Vector3 a_pos)
    {
        m_RippleAnimationObject.transform.localPosition = a_pos;
        m_RippleAnimationCrossObject.transform.localPosition = a_pos;
    }

    public void SetRippleAnimationPosition1(Vector3 a_pos)
    {
        m_RippleAnimationObject1.transform.localPosition = a_pos;
        m_RippleAnimationCrossObject1.transform.localPosition = a_pos;
    }

    public void SetRippleAnimationType(int a_val)
    {
        m_rippleScript.SetAnimationType(0);
        m_rippleCrossScript.SetAnimationType(0);
    }

    /// <summary>
    /// Activates the ripple object, then hands the callback to its CRippleAnimation; the
    /// Initialise/Test variants below follow the same pattern for the other three ripple objects.
    /// </summary>
    public void InitialiseRippleAnimationType(Action aCallBack)
    {
        NGUITools.SetActive(m_RippleAnimationObject, true);
        m_rippleScript.InitialiseAnimation(aCallBack);
    }

    /// <summary>
    /// ResetStateToIdleStart treats a true result as "a ripple is still playing" and enters
    /// ErrorPause until the callback resets the drag.
    /// </summary>
    public bool TestRippleAnimationType(Action aCallBack)
    {
        return m_rippleScript.TestAnimation(aCallBack);
    }
    public void InitialiseRipple1AnimationType(Action aCallBack)
    {
        NGUITools.SetActive(m_RippleAnimationObject1, true);
        m_rippleScript1.InitialiseAnimation(aCallBack);

    }

    public bool TestRipple1AnimationType(Action aCallBack)
    {
        return m_rippleScript1.TestAnimation(aCallBack);
    }

    public void InitialiseRippleCrossAnimationType(System.Action aCallBack)
    {
        NGUITools.SetActive(m_RippleAnimationCrossObject, true);
        m_rippleCrossScript.InitialiseAnimation(aCallBack);
    }

    public bool TestRippleCrossAnimationType(System.Action aCallBack)
    {
        return m_rippleCrossScript.TestAnimation(aCallBack);
    }
    public void InitialiseRipple1CrossAnimationType(System.Action aCallBack)
    {
        NGUITools.SetActive(m_RippleAnimationCrossObject1, true);
        m_rippleCrossScript1.InitialiseAnimation(aCallBack);
    }

    public bool TestRipple1CrossAnimationType(System.Action aCallBack)
    {
        return m_rippleCrossScript1.TestAnimation(aCallBack);
    }

    /// <summary>
    /// Segment–segment intersection: bounding-box rejection first, then parametric tests that alpha
    /// and beta both lie in [0,1]. For p1(0,0), p2(0,10), p3(-5,4), p4(5,4): d -40, f -100, e -50,
    /// both tests pass, and the result is (0, 0 + (-40·10)/-100) = (0,4).
    /// </summary>
    public bool LineIntersection(Vector2 p1, Vector2 p2, Vector2 p3, Vector2 p4, ref Vector2 intersection)
    {

        float Ax, Bx, Cx, Ay, By, Cy, d, e, f, num, x1lo, x1hi, y1lo, y1hi;

        Ax = p2.x - p1.x;
        // Bx and By are taken as p3 − p4, the reverse of Ax/Ay, which the sign rules in the alpha
        // and beta tests rely on.
        Bx = p3.x - p4.x;

        // X bound box test
        if (Ax < 0)
        {
            x1lo = p2.x;
            x1hi = p1.x;
        }
        else
        {
            x1hi = p2.x;
            x1lo = p1.x;
        }

        if (Bx > 0)
        {
            // Rejects when the first segment's x span does not overlap the second's, ordering p3
            // and p4 by the sign of Bx.
            if (x1hi < p4.x || p3.x < x1lo) return false;

        }
        else
        {
            if (x1hi < p3.x || p4.x < x1lo) return false;
        }

        Ay = p2.y - p1.y;
        By = p3.y - p4.y;

        // Y bound box test
        if (Ay < 0)
        {
            y1lo = p2.y;
            y1hi = p1.y;
        }
        else
        {
            y1hi = p2.y;
            y1lo = p1.y;
        }

        if (By > 0)
        {
            // Same overlap rejection on the y spans.
            if (y1hi < p4.y || p3.y < y1lo) return false;

        }
        else
        {
            if (y1hi < p3.y || p4.y < y1lo) return false;
        }

        Cx = p1.x - p3.x;
        Cy = p1.y - p3.y;
        d = By * Cx - Bx * Cy;	// alpha numerator
        f = Ay * Bx - Ax * By;	// both denominator

        // alpha tests
        if (f > 0)
        {
            // alpha = d/f must be within [0,1]; comparing d with 0 and f, by the sign of f, avoids
            // a division.
            if (d < 0 || d > f) return false;
        }
        else
        {
            if (d > 0 || d < f) return false;
        }

        e = Ax * Cy - Ay * Cx;  // beta numerator

        // beta tests
        if (f > 0)
        {
            // beta = e/f must also be within [0,1] for the hit to lie on the second segment.
            if (e < 0 || e > f) return false;
        }
        else
        {
            if (e > 0 || e < f) return false;
        }

        // check if they are parallel
        if (f == 0) return false;

        // compute intersection coordinates
        num = d * Ax;		// numerator
        // Intersection = p1 + alpha·(p2 − p1), with alpha = d/f.
        intersection.x = p1.x + num / f;
        num = d * Ay;
        intersection.y = p1.y + num / f;
        return true;
    }

    /// <summary>
    /// Returns the drag to a clean start: clears lines, latches and crossing states, reseeds the
    /// three actual points, drops the around-wicket flag, and cancels pending Invoke calls and
    /// coroutines, including any queued feedback or done-with-input.
    /// </summary>
    void ResetAll()
    {
        if (showSmilePoints)
        {
            if (m_startPointGO != null)
            {
                GameObject.Destroy(m_startPointGO);
            }
            if (m_endPointGO != null)
            {
                GameObject.Destroy(m_endPointGO);
            }
            if (m_bouncePointGO != null)
            {
                GameObject.Destroy(m_bouncePointGO);
            }
        }

        userLine.SetVertexCount(0);
        actualLine.SetVertexCount(0);
        m_isMousePress = false;
        m_bounceIntersection = false;
        m_bowlerEndIntersection = false;
        m_listOfUserPoints.Clear();
        m_listOfActualPoints.Clear();
        m_listOfActualPoints.Add(Vector3.zero);
        m_listOfActualPoints.Add(Vector3.zero);
        m_listOfActualPoints.Add(Vector3.zero);
        m_timeTakenForInput = 0f;
        m_BowlerEndInputState = InputState.NeedInput;
        m_BounceInputState = InputState.NeedInput;
        m_BowlAroundWicket = false;
        StopAllCoroutines();
        CancelInvoke();
    }

    /// <summary>
    /// Heading of the segment in degrees, measured from +y with clockwise positive (90 − atan2).
    /// Straight up gives 0, right gives 90, and up-left (-1,1) gives 90 − 135 = -45.
    /// </summary>
    float GetAngleBetweenTwoVectors(Vector2 a_startPos, Vector2 a_endPos)
    {
        float yDiff = a_endPos.y - a_startPos.y;
        float xDiff = a_endPos.x - a_startPos.x;
        float angleInRadians = Mathf.Atan2(yDiff, xDiff);
        float angleInDegree = angleInRadians * 180 / Mathf.PI;
        angleInDegree = 90 - angleInDegree;
        return angleInDegree;
    }

    /// <summary>
    /// A release point with x below 0 is over the wicket; 0 or above is round the wicket. The
    /// module then applies the side.
    /// </summary>
    void CalculateBowlerSide()
    {
        CBowlingData _data = CGameFSM.ModuleHandler.BowlingData;
        if (m_startPoint.x < 0)
        {
            _data.bowlingSide = CBowlingData.EBowlingSide.OverTheWicket;
        }
        else
        {
            _data.bowlingSide = CBowlingData.EBowlingSide.RoundTheWicket;
        }
        CGameFSM.ModuleHandler.SetBowlerSide();
    }

    bool CheckIfValidInput(Vector3 a_fromPos, Vector3 a_toPos)
    {
        if (m_ConsiderLowerBound && !m_ValidInput)
        {
            return false;
        }
        if (a_fromPos.y > a_toPos.y)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// A touch at or beyond either side bound counts as off the widget and ends the drag; the flag
    /// it sets is cleared by the caller.
    /// </summary>
    bool CheckIfMouseIsOutOfScreen(Vector3 a_point)
    {
        if (a_point.x <= m_PitchLeftBound || a_point.x >= m_PitchRightBound)
        {
            m_mouseOutOfScreen = true;
            return true;
        }
        return false;

    }

    /// <summary>
    /// Chooses the fast or spin top/bottom bound markers depending on the current bowler.
    /// </summary>
    void SetNewUpperAndLowerBoundSpecificToBowler()
    {
        if (CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.IsCurrentBowlerIsFastBowler())
        {
            m_PitchTopBoundGO = m_FinalPitchTopBoundGameObjectFastBowler;
            m_PitchLowerBoundGO = m_FinalPitchBottomBoundGameObjectFastBowler;
        }
        else
        {
            m_PitchTopBoundGO = m_FinalPitchTopBoundGameObjectSpinBowler;
            m_PitchLowerBoundGO = m_FinalPitchBottomBoundGameObjectSpinBowler;
        }
    }

    /// <summary>
    /// Caches the pitch bound, over/around-wicket and draw-bound coordinates from marker local
    /// positions, then deactivates the marker parents; later code uses only the cached values.
    /// </summary>
    void SetBoundsValuesToTest()
    {
        SetNewUpperAndLowerBoundSpecificToBowler();

        m_PitchTopBound = m_PitchTopBoundGO.transform.localPosition.y;
        m_PitchLowerBound = m_PitchLowerBoundGO.transform.localPosition.y;
        m_PitchLeftBound = m_PitchLeftBoundGO.transform.localPosition.x;
        m_PitchRightBound = m_PitchRightBoundGO.transform.localPosition.x;
        DebugUtils.Log(" Top : " + m_PitchTopBound + " Lower : " + m_PitchLowerBound + " Left : " + m_PitchLeftBound + " Right : " + m_PitchRightBound, 5, DebugCategory.ALL);
        m_PitchTopBoundGO.transform.parent.gameObject.SetActive(false);

        m_OverWicket = m_OverWicketGO.transform.localPosition;
        m_AroundWicket = m_AroundWicketGO.transform.localPosition;
        m_LowerDrawBound = m_LowerDrawBoundGO.transform.localPosition;
        m_OverWicketGO.transform.parent.gameObject.SetActive(false);
    }

    protected override void OnGameUpdate(float a_fDeltaTime)
    {
        base.OnGameUpdate(a_fDeltaTime);
        DrawLineForBowlingControl(a_fDeltaTime);
    }

    /// <summary>
    /// Per-frame driver; nothing runs, not even the fielding HUD, while the game is paused or the
    /// speed slider is held.
    /// </summary>
    private void DrawLineForBowlingControl(float a_fDeltaTime)
    {
        if (GameFSM.PauseGame)
        {
            return;
        }
        if (!isSliderReleased)
        {
            return;
        }

        UpdateFieldingHud();

        // goto case runs the next state in the same frame, so the press or touch that caused the
        // transition is processed at once.
        switch (m_states)
        {
            case InternalStates.Idle:
                break;
            case InternalStates.W8ingForPitchLenghtSelection:
				// CheckIfPressed consumes the press flag and also clears any pending release.
				if(CheckIfPressed())
				{
					// In the moving-line FTUE step, the first tap only dismisses the overlay and
					// advances the tutorial; the length is not taken.
					if(GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Bowling, CFTUEManager.eFTUEState.BowlingMovingLine, CFTUEManager.eFTUEStateStatus.Executing))
					{
						m_LengthSelectionThumbFTUEOverlay.SetActive(false);
						GameFSM.FTUEManager.EventRaiseForRemoval();
						GameFSM.FTUEManager.EventRaiseForShow();
						return;
					}
					else
					{
						if (m_bowlingSliderAutoDragScript != null)
						{
							if(GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Bowling, CFTUEManager.eFTUEState.BowlingLength, CFTUEManager.eFTUEStateStatus.Executing))
							{
								GameFSM.FTUEManager.EventRaiseForRemoval();
								GameFSM.FTUEManager.EventRaiseForShow();
							}

							// Stopping the slider freezes m_percent as the bounce length for this
							// delivery.
							m_bowlingSliderAutoDragScript.StopAnimation();
							m_RedLineThumb.SetActive(true);
							m_RedLineThumb.GetComponent<TweenScale>().to = m_ToScaleVertical;
							m_RedLineBowlersEnd.SetActive(true);
							m_RedLineBowlersEnd.GetComponent<TweenScale>().to = m_ToScaleVertical;

							ChangeLineColorToNeutral();
							m_states = InternalStates.W8ingForStartDrag;
							// Re-arms m_Press, which CheckIfPressed just cleared, so the same tap
							// also starts the drag in W8ingForStartDrag.
							ResetPressed();
							goto case InternalStates.W8ingForStartDrag;
						}
					}
				}
                break;
            case InternalStates.W8ingForStartDrag:
				if(GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Bowling, CFTUEManager.eFTUEState.BowlingLineOfTheBall, CFTUEManager.eFTUEStateStatus.Executing))
				{
					if (CheckIfReleased())
					{
						m_states = InternalStates.W8ingForIntersections;
						goto case InternalStates.W8ingForIntersections;
					}
					return;
				}
				else
				{
					if (CheckIfPressed())
					{
						// A new drag: clears the previous one, captures the first touch and point,
						// and records the start time for the speed calculation.
						ResetAll();
						SetVectorValues();
						m_timeTakenForInput = Time.timeSinceLevelLoad;
						m_listOfUserPoints.Add(m_lastHitPoint);
						m_firstTouchPos = m_localTouchPos;
						m_states = InternalStates.W8ingForIntersections;
						goto case InternalStates.W8ingForIntersections;
					}
				}
                break;
            case InternalStates.W8ingForIntersections:
			{
					if(GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Bowling, CFTUEManager.eFTUEState.BowlingLineOfTheBall, CFTUEManager.eFTUEStateStatus.Executing))
					{
						if (CheckIfReleased())
						{
							GameFSM.FTUEManager.EventRaiseForRemoval();
							GameFSM.FTUEManager.EventRaiseForShow();
							ResetStateToIdleStart();
						}
						return;
					}
					else
					{
						// Shifts the current touch into m_lastLocalTouchPos before reading the new
						// one, so the tests below use exactly this frame's movement.
						SetVectorValues();
						// Releasing or sliding off the side before both lines are correctly
						// crossed ends the attempt through ResetStateToIdleStart.
						if (CheckIfMouseIsOutOfScreen(m_localTouchPos) || CheckIfReleased())
						{
							m_mouseOutOfScreen = false;
							ResetStateToIdleStart();
							return;
						}
						else
						{
							// Both lines are tested every frame; each latches its first crossing
							// independently, so they can be crossed in either order or in one
							// frame.
							CheckForIntersectionBounce(m_lastLocalTouchPos, m_localTouchPos, m_percent);
							CheckForIntersectionBowlerEnd(m_lastLocalTouchPos, m_localTouchPos);
							LineDrawing(m_lastHitPoint);

							// Only when both crossings are correct does the drag move on to
							// shaping the deviation; an error is reset by the cross ripple's
							// callback.
							if (m_BounceInputState == InputState.Correct && m_BowlerEndInputState == InputState.Correct)
							{
								m_states = InternalStates.W8ingForAfterBounceDrag;
								goto case InternalStates.W8ingForAfterBounceDrag;
							}
						}
					}
			}
                break;
            case InternalStates.W8ingForAfterBounceDrag:
                // After both crossings, each frame tracks the end point and extends the lines; a
                // release bowls the ball and sets InputComplete, so later frames do nothing.
                SetVectorValues();
                m_endPoint = m_localTouchPos;
                if (CheckIfReleased())
                {
                    InvokeBowlBall();
                }
                LineDrawing(m_lastHitPoint);
                break;
            case InternalStates.InputComplete:
                break;
            case InternalStates.ErrorPause:
                break;
        }
        
        //Testing the fielding temporary
        if (FieldingModuleHandler != null && FieldingModuleHandler.FieldSetting != null && FieldingModuleHandler.FieldSetting.m_ListOfFieldingPresets != null)
        {
            string _names;
            if (CGameModuleHandler.Instance.IsPowerPlayOn())
            {
                _names = FieldingModuleHandler.FieldSetting.m_ListOfFieldingPresets[FieldingModuleHandler.m_ifieldsetID].m_PowerPlayName;
            }
            else
            {
                _names = FieldingModuleHandler.FieldSetting.m_ListOfFieldingPresets[FieldingModuleHandler.m_ifieldsetID].m_NormalName;
            }

            m_FieldSetLabel.text = _names;
        }
    }

    /// <summary>
    /// Handles an aborted drag. Movement of 30 pitch-local units or less counts as a tap and just
    /// resets. A longer drag shows feedback for each line that was missed or wrong.
    /// </summary>
    void ResetStateToIdleStart()
    {
        DebugUtils.Log("Distance Value is : " + m_firstTouchPos + " " + m_localTouchPos, 0, DebugCategory.ALL);
        m_RedLineThumb.GetComponent<TweenScale>().to = m_ToScaleVertical;
        m_RedLineBowlersEnd.GetComponent<TweenScale>().to = m_ToScaleVertical;
        if (Vector3.Distance(m_firstTouchPos, m_localTouchPos) > 30f)
        {
            switch (m_BounceInputState)
            {
                case InputState.Error:
                    SetBounceStateEffect();
                    NGUITools.SetActive(m_RedLineThumb, true);
                    break;
                case InputState.NeedInput:
                    // A line never crossed becomes an error, with its cross placed at x 0 and y =
                    // m_PitchTopBound·m_percent/100.
                    m_BounceInputState = InputState.Error;
                    SetRippleAnimationPosition(new Vector3(0, m_PitchTopBound * m_percent / 100, 0));
                    SetBounceStateEffect();
                    NGUITools.SetActive(m_RedLineThumb, true);
                    break;
                case InputState.Correct:
                    // For a line that was crossed correctly, a true ripple test pauses in
                    // ErrorPause; RippleCompleted later restores W8ingForStartDrag. Otherwise the
                    // guide is re-shown neutral.
                    if (TestRippleAnimationType(RippleCompleted))
                    {
                        m_states = InternalStates.ErrorPause;
                    }
                    else
                    {
                        NGUITools.SetActive(m_RedLineThumb, true);
                        ChangeLineColorToNeutral();
                    }
                    break;
            }
            switch (m_BowlerEndInputState)
            {
                case InputState.Error:
                    SetBowlerEndStateEffect();
                    NGUITools.SetActive(m_RedLineBowlersEnd, true);
                    break;
                case InputState.NeedInput:
                    m_BowlerEndInputState = InputState.Error;
                    // The bowler-end cross for a missed crossing is placed at x 0 on the
                    // draw-bound line.
                    SetRippleAnimationPosition1(new Vector3(0, m_LowerDrawBound.y, 0));
                    SetBowlerEndStateEffect();
                    NGUITools.SetActive(m_RedLineBowlersEnd, true);
                    break;
                case InputState.Correct:
                    if (TestRipple1AnimationType(Ripple1Completed))
                    {
                        m_states = InternalStates.ErrorPause;
                    }
                    else
                    {
                        NGUITools.SetActive(m_RedLineBowlersEnd, true);
                        ChangeLineColorToNeutral();
                    }
                    break;
            }
        }
        // Unless waiting on a ripple callback, return to the start-drag state and reset
        // immediately.
        if (m_states != InternalStates.ErrorPause)
        {
            m_states = InternalStates.W8ingForStartDrag;
            ResetAll();
        }
    }

    void TestLowerBoundDrawing()
    {
        float _val = m_localTouchPos.y;
        DebugUtils.Log("Drawing above the lower bound : " + _val + " ++++ " + m_LowerDrawBound.y, 0, DebugCategory.ALL);
        if (_val > m_LowerDrawBound.y)
        {
            m_ValidInput = false;
        }
        else
        {
            m_ValidInput = true;
        }
    }

    bool AboveTheLine()
    {
        float _deviateAboveBy = (m_PitchTopBound - m_PitchLowerBound) * m_percent / 100;
        if (m_localTouchPos.y > _deviateAboveBy)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Snaps the touch to the preset release point, around the wicket if the crossing was right of
    /// centre. Because m_localTouchPos is overwritten, the next frame's segment starts from that
    /// release point.
    /// </summary>
    void SetStartPosition()
    {
        // The around-wicket flag only ever turns on here, and stays on until ResetAll or OnStop
        // clears it.
        if (m_localTouchPos.x > 0)
        {
            //Around the wicket
            m_BowlAroundWicket = true;
        }
        if (m_BowlAroundWicket)
        {
            m_localTouchPos = new Vector3(m_AroundWicket.x, m_AroundWicket.y, m_localTouchPos.z);
            m_listOfActualPoints[0] = m_pitchTransform.TransformPoint(m_localTouchPos);
            m_listOfActualPoints[0] = m_listOfActualPoints[0] + new Vector3(0, 0, -1f);
        }
        else
        {
            //Over the wicket
            m_localTouchPos = new Vector3(m_OverWicket.x, m_OverWicket.y, m_localTouchPos.z);
            m_listOfActualPoints[0] = m_pitchTransform.TransformPoint(m_localTouchPos);
            m_listOfActualPoints[0] = m_listOfActualPoints[0] + new Vector3(0, 0, -1f);
        }
        m_startPoint = m_localTouchPos;
    }

    void SetVectorValues()
    {
        currentHit = UICamera.lastHit; //need to do it this way because the control need not be on the pitch, but on this widget, when drawing.
        // z is forced to -1 so the drawn user line sits at a fixed depth.
        m_lastHitPoint = new Vector3(currentHit.point.x, currentHit.point.y, -1);
        m_lastLocalTouchPos = m_localTouchPos;
        m_localTouchPos = m_pitchTransform.InverseTransformPoint(m_lastHitPoint);    //local touch pos Needed for calculation later on and also for smilie points.


    }

    /// <summary>
    /// Appends this frame's point to the user line, updates the deviation end once both crossings
    /// are correct, and redraws. The actual three-point line is drawn only after InvokeShowFeedback
    /// sets m_bDrawActualLine.
    /// </summary>
    void LineDrawing(Vector3 lastHitPoint)
    {

        m_listOfUserPoints.Add(lastHitPoint);

        if (m_BounceInputState == InputState.Correct && m_BowlerEndInputState == InputState.Correct)
        {
            m_listOfActualPoints[2] = lastHitPoint;
            // The end point is clamped right after being set, so slot 2 always stays within the
            // deviation limits.
            LimitTheAngleOfDeviation();
        }

        userLine.SetVertexCount(m_listOfUserPoints.Count);
        int i = 0;
        for (i = 0; i < m_listOfUserPoints.Count; i++)
        {
            userLine.SetPosition(i, m_listOfUserPoints[i]);
        }


        if (m_bDrawActualLine)
        {

            actualLine.SetVertexCount(m_listOfActualPoints.Count);
            i = 0;
            for (i = 0; i < m_listOfActualPoints.Count; i++)
            {
                actualLine.SetPosition(i, m_listOfActualPoints[i]);
            }
            DebugUtils.Log("position" + CGameModuleHandler.Instance.BowlingData.SpinAngle, 5, DebugCategory.USER5);
            // The spin FTUE card is triggered once, the first time the actual line is drawn.
            if (!MBSingleton<FTUECardManager>.Instance.m_FTUE_Bowler_Spin_Shown)
            {
                MBSingleton<FTUECardManager>.Instance.FTUEBowlerSpin();
            }
        }
    }

    /// <summary>
    /// Compares the heading from release to bounce with the heading from bounce to end, and rotates
    /// the end point about the bounce to clamp the difference. For example, previous 10 and new -30
    /// give -40; an off limit of -25 gives an angle of -25 − (-40) = 15, so the end is rotated by
    /// -15 about z, bringing the heading to -15 and the difference to -25.
    /// </summary>
    void LimitTheAngleOfDeviation()
    {
        float _prevAngle = GetAngleBetweenTwoVectors(new Vector2(m_listOfActualPoints[0].x, m_listOfActualPoints[0].y), new Vector2(m_listOfActualPoints[1].x, m_listOfActualPoints[1].y));
        float _newAngle = GetAngleBetweenTwoVectors(new Vector2(m_listOfActualPoints[1].x, m_listOfActualPoints[1].y), new Vector2(m_listOfActualPoints[2].x, m_listOfActualPoints[2].y));
        if (_newAngle - _prevAngle < 0 && Mathf.Abs(_newAngle - _prevAngle) > Mathf.Abs(m_AngleOffNegativeLimitDegree))
        {
            float _angle = m_AngleOffNegativeLimitDegree - (_newAngle - _prevAngle);
            m_listOfActualPoints[2] = RotatePointAroundPivot(m_listOfActualPoints[2], m_listOfActualPoints[1], new Vector3(0, 0, -_angle));
        }
        if (_newAngle - _prevAngle > 0 && _newAngle - _prevAngle > m_AngleLegPositiveLimitDegree)
        {
            float _angle = m_AngleLegPositiveLimitDegree - (_newAngle - _prevAngle);
            m_listOfActualPoints[2] = RotatePointAroundPivot(m_listOfActualPoints[2], m_listOfActualPoints[1], new Vector3(0, 0, -_angle));
        }
    }

    /// <summary>
    /// Rotates a point about a pivot by the given Euler angles; positive z turns +x toward +y.
    /// </summary>
    Vector3 RotatePointAroundPivot(Vector3 point, Vector3 pivot, Vector3 angle)
    {
        Vector3 dir = point - pivot;
        dir = Quaternion.Euler(angle) * dir;
        point = dir + pivot;
        return point;
    }

    /// <summary>
    /// Finishes the input on release: converts the drag time to speed and the deviation to
    /// SpinAngle, schedules feedback at 0.3 s and the FSM hand-off at m_waitForRippleAnimation,
    /// then locks the state machine.
    /// </summary>
    void InvokeBowlBall()
    {
		if(GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Bowling, CFTUEManager.eFTUEState.BowlingTrajectory, CFTUEManager.eFTUEStateStatus.Executing))
		{
			GameFSM.FTUEManager.EventRaiseForRemoval();
		}

        // Both scheduled calls are made by method name, so renaming InvokeShowFeedback or
        // InvokeDoneWithInput silently stops them; ResetAll's CancelInvoke also cancels them.
        Invoke("InvokeShowFeedback", 0.3f);

        // The stored start time becomes the elapsed drag duration.
        m_timeTakenForInput = Time.timeSinceLevelLoad - m_timeTakenForInput;
        float speed = CUtilities.NormaliseInRange(m_timeTakenForInput, m_fastestTime, m_slowestTime, 1, 0);
        CGameModuleHandler.Instance.SetBowlingSpeed(speed);
        float _prevAngle = GetAngleBetweenTwoVectors(new Vector2(m_listOfActualPoints[0].x, m_listOfActualPoints[0].y), new Vector2(m_listOfActualPoints[1].x, m_listOfActualPoints[1].y));
        float _newAngle = GetAngleBetweenTwoVectors(new Vector2(m_listOfActualPoints[1].x, m_listOfActualPoints[1].y), new Vector2(m_listOfActualPoints[2].x, m_listOfActualPoints[2].y));
        DebugUtils.Log("Angle Diff : " + (_newAngle - _prevAngle).ToString(), 0, DebugCategory.ALL);
        // The drag-space angle difference is mapped from the widened drag limits onto the base
        // limits taken from the bowling module.
        float _angle = CUtilities.NormaliseInRange(_newAngle - _prevAngle, m_AngleOffNegativeLimitDegree, m_AngleLegPositiveLimitDegree, m_BaseAngleOffNegativeLimitDegree, m_BaseAngleLegPositiveLimitDegree);
        DebugUtils.Log("Final Angle Diff : " + _angle.ToString(), 5, DebugCategory.USER5);
        CGameModuleHandler.Instance.BowlingData.SpinAngle = _angle; //in degrees +- 20.
        Invoke("InvokeDoneWithInput", m_waitForRippleAnimation);
        m_states = InternalStates.InputComplete;
    }

    /// <summary>
    /// Turns on the actual-line rendering, shows the ball speed, and redraws so the actual line
    /// appears immediately.
    /// </summary>
    void InvokeShowFeedback()
    {
        m_bDrawActualLine = true;
        ShowSpeedOfTheBallData();
        LineDrawing(m_lastHitPoint);
    }

    /// <summary>
    /// Shows the ball speed label only for pace bowlers, as decided by GetType.
    /// </summary>
    void ShowSpeedOfTheBallData()
    {
        m_ballInfoLabel.text = CGameSettings.GetSpeedText(CGameModuleHandler.Instance.BowlingData.BowlingAttributes.Speed);
        if (GetType(CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.Bowler.IGPlayer.PlayerBowlerType))
        {
            m_ballInfoParent.SetActive(true);
        }
        else
        {
            m_ballInfoParent.SetActive(false);
        }
    }

    /// <summary>
    /// True for fast and medium types and for any type not listed; false only for the leg and off
    /// spin types.
    /// </summary>
    bool GetType(CIGModelPlayer.EBowlerType eBowlerType)
    {
        bool _IsFastBowler = false;
        switch (eBowlerType)
        {
            case CIGModelPlayer.EBowlerType.Fast_RH:
            case CIGModelPlayer.EBowlerType.Fast_LH:
            case CIGModelPlayer.EBowlerType.Medium_RH:
            case CIGModelPlayer.EBowlerType.Medium_LH:
            case CIGModelPlayer.EBowlerType.Fast:
            case CIGModelPlayer.EBowlerType.Medium:
                {
                    _IsFastBowler = true;
                }
                break;

            case CIGModelPlayer.EBowlerType.LegSpin_RH:
            case CIGModelPlayer.EBowlerType.LegSpin_LH:
            case CIGModelPlayer.EBowlerType.OffSpin_RH:
            case CIGModelPlayer.EBowlerType.OffSpin_LH:
            case CIGModelPlayer.EBowlerType.LegSpin:
            case CIGModelPlayer.EBowlerType.OffSpin:
                {
                    _IsFastBowler = false;
                }
                break;
            default:
                {
                    _IsFastBowler = true;
                }
                break;
        }
        return (_IsFastBowler);
    }
    /// <summary>
    /// Keeps the module's off and leg angles as base limits and widens them for the drag with
    /// atan(2·tan(a)). For example, 20° gives atan(0.728), about 36°.
    /// </summary>
    void SetDeviationFromBowler()
    {
        float a_angleOfOff = 0f;
        float a_angleOfLeg = 0f;
        CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.GetOutputAngleToUse(out a_angleOfOff, out a_angleOfLeg);

        m_BaseAngleOffNegativeLimitDegree = a_angleOfOff;
        m_BaseAngleLegPositiveLimitDegree = a_angleOfLeg;

        a_angleOfOff = Mathf.Atan2(2 * Mathf.Tan(a_angleOfOff * Mathf.Deg2Rad), 1) * Mathf.Rad2Deg;
        a_angleOfLeg = Mathf.Atan2(2 * Mathf.Tan(a_angleOfLeg * Mathf.Deg2Rad), 1) * Mathf.Rad2Deg;

        m_AngleOffNegativeLimitDegree = a_angleOfOff;
        m_AngleLegPositiveLimitDegree = a_angleOfLeg;
    }

    /// <summary>
    /// When animation data is used, maps the x of each animation release position from the bowler's
    /// pitch range into the widget's left–right bounds; y stays from the markers.
    /// </summary>
    void SetStartPositions()
    {
        if (!CGameSettings.m_UseBowlerAnimationData)
        {
            return;
        }

        Vector3 minPitch;
        Vector3 maxPitch;
        CGameModuleHandler.Instance.BowlerPictchData(out minPitch, out maxPitch);

        Vector3 _pos = CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.CurrentBowlingAnimData.m_ReleasePostionOverWicket;
        float _val = CUtilities.NormaliseInRange(_pos.x, minPitch.x, maxPitch.x, m_PitchLeftBound, m_PitchRightBound);
        m_OverWicket.x = _val;
        _pos = CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.CurrentBowlingAnimData.m_ReleasePostionAroundWicket;
        _val = CUtilities.NormaliseInRange(_pos.x, minPitch.x, maxPitch.x, m_PitchLeftBound, m_PitchRightBound);
        m_AroundWicket.x = _val;
    }

    
    /// <summary>
    /// Press callback: when the player is not batting it hides the idle stats card, then raises the
    /// press flag.
    /// </summary>
    public void OnPress()
    {
        if (!CGameSettings.IsPlayerBatting)
        {
            DebugUtils.Log("User Give Input", 3, DebugCategory.USER6);
            MBSingleton<CPlayerStatsOnCardAtActionOrIdle>.Instance.StopCouroutineForIdleState(false);
            MBSingleton<CPlayerStatsOnCardAtActionOrIdle>.Instance.HideAnimation();
        }
        m_Press = true;
    }

    /// <summary>
    /// Returns and clears the press flag and also discards any pending release, so an old release
    /// cannot end the new press.
    /// </summary>
    bool CheckIfPressed()
    {
        bool retVal = m_Press;
        m_Release = false;
        m_Press = false;
        return retVal;
    }

    void ResetPressed()
    {
        m_Press = true;
    }

    /// <summary>
    /// Release callback; it also clears a press not yet consumed.
    /// </summary>
    public void OnRelease()
    {
        m_Release = true;
        m_Press = false;
    }

    /// <summary>
    /// Returns and clears the release flag.
    /// </summary>
    bool CheckIfReleased()
    {
        bool retVal = m_Release;
        m_Release= false;
        return retVal;
    }

    /// <summary>
    /// Completion callbacks for the bounce and bowler-end crosses and ripples: re-show the neutral
    /// guide line, return to the start-drag state, and reset the drag.
    /// </summary>
    void RippleCompleted()
    {
        NGUITools.SetActive(m_RedLineThumb, true);
        ChangeLineColorToNeutralFromPitchingArea();
        m_states = InternalStates.W8ingForStartDrag;
        ResetAll();
    }

    void Ripple1Completed()
    {
        NGUITools.SetActive(m_RedLineBowlersEnd, true);
        ChangeLineColorToNeutralFromBowlerEnd();
        m_states = InternalStates.W8ingForStartDrag;
        ResetAll();
    }

    /// <summary>
    /// Called when the widget's slide-in finishes: sets the slider range for the bowler's
    /// animation, starts the slider moving, and opens the length-selection state.
    /// </summary>
    public void OnBowlingWidgetTweenComplete()
    {
        //Start the bowling pitch ball speed marker animation
        m_bowlingSliderAutoDragScript.InitialisUpperLowerBound(CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.CurrentBowlingAnimData.m_Animation);
        m_bowlingSliderAutoDragScript.Initialise();
        m_bowlingSliderAutoDragScript.StartAnimation();
        m_states = InternalStates.W8ingForPitchLenghtSelection;
    }

    /// <summary>
    /// Swipe detection on the HUD ground: the hit is remembered on mouse-down, and on mouse-up a
    /// leftward move selects the previous preset and a rightward one the next; no horizontal
    /// movement does nothing.
    /// </summary>
    public void UpdateFieldingHud()
    {
        if (Input.GetMouseButtonDown(0))
        {
            currentHit_fieldingHud = UICamera.lastHit;
        }
        // currentHit_fieldingHud keeps its value between frames, so the swipe counts only if the
        // press began on GroundSprite.
        if (currentHit_fieldingHud.collider != null && currentHit_fieldingHud.collider.name == "GroundSprite")
        {
            if (FreeHitStrikerChangeCheck())
            {
                return;
            }
            if (Input.GetMouseButtonDown(0))
            {
                firstClickPosition = Input.mousePosition;
            }
            if (Input.GetMouseButtonUp(0))
            {
                secondClickPosition = Input.mousePosition;
                if (secondClickPosition.x < firstClickPosition.x)
                {
                    PreviouseButtonClicked();
                }
                if (secondClickPosition.x > firstClickPosition.x)
                {
                    NextButtonClicked();
                }
            }
        }
    }

    /// <summary>
    /// Moves to the previous field preset and redraws the HUD fielders, unless the free-hit check
    /// blocks it while a match score manager exists; advances the field-control FTUE step.
    /// </summary>
    public void PreviouseButtonClicked()
    {
        if (FreeHitStrikerChangeCheck() && CGameFSM.Instance.MatchScoreManager)
        {
            return;
        }

        FieldingModuleHandler.SetPreviouseFieldingPosition();
        setHudFielderPosition();
        if (GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Bowling, CFTUEManager.eFTUEState.BowlingFieldControl, CFTUEManager.eFTUEStateStatus.Executing))
        {
            GameFSM.FTUEManager.EventRaiseForRemoval();
            GameFSM.FTUEManager.EventRaiseForShow();
        }
    }

    /// <summary>
    /// True only when a free hit is on and the last recorded ball was faced by the current striker,
    /// which blocks field changes. A null or empty ball list logs and returns false.
    /// </summary>
    bool FreeHitStrikerChangeCheck()
    {
        if ((GameFSM.MatchScoreManager.BallDataVO != null) && (GameFSM.MatchScoreManager.BallDataVO.Count > 0) && ((GameFSM.MatchScoreManager.BallDataVO.Count - 1) < (GameFSM.MatchScoreManager.BallDataVO.Count)))
        {
            CBallDataVO _ballDataObj = GameFSM.MatchScoreManager.BallDataVO[GameFSM.MatchScoreManager.BallDataVO.Count - 1];
            if (CGameSettings.m_bIsFreeHit && _ballDataObj.m_BatsmanId == CGameFSM.Instance.GetStriker().m_IGPlayer.m_iID)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        int _lastIndex = (GameFSM.MatchScoreManager.BallDataVO != null) ? GameFSM.MatchScoreManager.BallDataVO.Count - 1 : -1;
        DebugUtils.Log("Error - > Required index is out of bounds of the array " + _lastIndex, 8, DebugCategory.ALL);
        return false;
    }

    /// <summary>
    /// Same as PreviouseButtonClicked but moves to the next preset; it is blocked by the free-hit
    /// check alone.
    /// </summary>
    public void NextButtonClicked()
    {
        if (FreeHitStrikerChangeCheck())
        {
            return;
        }

        FieldingModuleHandler.SetNextFieldingPosition();
        setHudFielderPosition();
        if (GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Bowling, CFTUEManager.eFTUEState.BowlingFieldControl, CFTUEManager.eFTUEStateStatus.Executing))
        {
            GameFSM.FTUEManager.EventRaiseForRemoval();
            GameFSM.FTUEManager.EventRaiseForShow();
        }
    }

    /// <summary>
    /// Lays out nine HUD fielders from the current entry in Dics, scaling ground coordinates by 120
    /// / m_BoundaryCheck. Setting index 0 is labelled AGGRESSIVE and any other index NORMAL 1.
    /// </summary>
    public void SetPosition()
    {
        if (CGameSettings.m_CurrentFieldSettings < CGameSettings.m_TotalFieldSettings)
        {
            float exelCoordinates = CGameSettings.m_BoundaryCheck;
            float hudCoordinates = 120f;
            List<Vector3> _fieldPositions = Dics[CGameSettings.m_CurrentFieldSettings];

            if (CGameSettings.m_CurrentFieldSettings == 0)
            {
                m_FieldingName.text = "AGGRESSIVE";
            }
            else
            {
                m_FieldingName.text = "NORMAL 1";
            }
            for (int i = 0; i < 9; i++)
            {
                if (_fieldPositions != null)
                {
                    Vector3 _value = new Vector3(_fieldPositions[i].x * (hudCoordinates / exelCoordinates), _fieldPositions[i].z * (hudCoordinates / exelCoordinates), 0);
                    m_FielderList[i].transform.localPosition = _value;
                }
            }
        }
    }

    /// <summary>
    /// Clears and drops the field layout lists and clears the temporary lists.
    /// </summary>
    public void OnDestroyFieldElements()
    {
        if (m_FielderList != null)
        {
            m_FielderList.Clear();
            m_FielderList = null;

        }
        if (Dics != null)
        {
            Dics.Clear();
            Dics = null;

        }
        if (temp1 != null)
        {
            temp1.Clear();
            temp2.Clear();
        }
    }
    #region extra data members Code
    /// <summary>
    /// Sprites of the two guide lines, tinted by the ChangeLineColor methods.
    /// </summary>
    public UI2DSprite m_UISpriteRedLineThumb;
    public UI2DSprite m_UISpriteRedLineBowlersEnd;


    //For pitch Variables
	public GameObject m_PitchTopBoundGO;
	/// <summary>
	/// Markers whose local positions define the widget's pitch rectangle; the top and lower ones
	/// are reassigned per bowler type before being read.
	/// </summary>
	public GameObject m_PitchLeftBoundGO;
	public GameObject m_PitchRightBoundGO;
	public GameObject m_PitchLowerBoundGO;

    /// <summary>
    /// Top and bottom bound markers for fast bowlers; the next pair is for spin bowlers.
    /// </summary>
    public GameObject m_FinalPitchTopBoundGameObjectFastBowler;
    public GameObject m_FinalPitchBottomBoundGameObjectFastBowler;

    public GameObject m_FinalPitchTopBoundGameObjectSpinBowler;
    public GameObject m_FinalPitchBottomBoundGameObjectSpinBowler;
    

    //for points
    public GameObject m_OverWicketGO;
    /// <summary>
    /// Markers for the around-wicket release point and the bowler-end crossing line; their
    /// positions are cached, and the markers are hidden by SetBoundsValuesToTest.
    /// </summary>
    public GameObject m_AroundWicketGO;
    public GameObject m_LowerDrawBoundGO;


	//For cross
    float m_PitchTopBound;
	/// <summary>
	/// Cached pitch-local bounds; intersection lines, the off-screen test and the release-point
	/// mapping all use these.
	/// </summary>
	float m_PitchLeftBound;
	float m_PitchRightBound;
	float m_PitchLowerBound;



	/// <summary>
	/// Cached release points and bowler-end line position in pitch-local space; SetStartPositions
	/// overrides the x of the two release points.
	/// </summary>
	Vector3 m_OverWicket;
	Vector3 m_AroundWicket;
	Vector3 m_LowerDrawBound;

    public bool m_ConsiderLowerBound = false;
    bool m_ValidInput = false;
	
    

    /// <summary>
    /// Set by SetStartPosition when the crossing was right of centre; selects the around-wicket
    /// release point.
    /// </summary>
    bool m_BowlAroundWicket = false;


    /// <summary>
    /// Main flow: None, then W8ingForPitchLenghtSelection, W8ingForStartDrag,
    /// W8ingForIntersections, W8ingForAfterBounceDrag and InputComplete, with ErrorPause while a
    /// ripple callback is pending.
    /// </summary>
    enum InternalStates
    {
        None,
        Idle,
        W8ingForPitchLenghtSelection,
        W8ingForStartDrag,
        W8ingForFirstIntersection,
        W8ingForIntersections,
        FirstDragOnGoing,
        W8ingForAfterBounceDrag,
        InputComplete,
        ErrorPause,
    }
    InternalStates m_states = InternalStates.None;

    #region PitchFieldControl

    //Fields

    public List<GameObject> m_FielderSpriteList = new List<GameObject>();
    /// <summary>
    /// Ground distance that maps to the HUD radius m_maxHudInput.
    /// </summary>
    private float m_maxGroundInput = CGameSettings.m_BoundaryCheck;
    private float m_maxHudInput = 115f;

    Vector3 firstClickPosition = new Vector3(0f, 0f, 0f);
    Vector3 secondClickPosition = new Vector3(0f, 0f, 0f);

    List<Vector3> temp1 = new List<Vector3>();
    List<Vector3> temp2 = new List<Vector3>();

    /// <summary>
    /// Field layouts keyed by field-setting index, read by SetPosition.
    /// </summary>
    Dictionary<int, List<Vector3>> Dics = new Dictionary<int, List<Vector3>>();

    //For fielding control through Hud
    public UILabel m_FieldingName;
    List<GameObject> m_FielderList;
    CFieldingModuleHandler m_FieldingModuleHandler;
    /// <summary>
    /// Last UI hit recorded on a mouse-down; persists until the next press.
    /// </summary>
    RaycastHit currentHit_fieldingHud;


    #endregion

    /// <summary>
    /// Fetches the fielding module from the module handler on first use and caches it.
    /// </summary>
    public CFieldingModuleHandler FieldingModuleHandler
    {
        get
        {
            if (m_FieldingModuleHandler == null)
            {
                m_FieldingModuleHandler = CGameFSM.ModuleHandler.FieldingModuleHandler;
            }
            return m_FieldingModuleHandler;
        }
    }

    #region NEW_AUTHOMATION_CODE

    #region UI_WIDGET_REFERENCES

    private UIWidget FastPitchHolderContainer; //FastPitchHolderContainer
    private UIWidget SpinPitchHolderContainer; //SpinPitchHolderContainer

    #endregion

    /// <summary>
    /// Finds the fast and spin pitch holder widgets by object name; EnableFastOrSpinBowlingHud
    /// depends on them.
    /// </summary>
    private void GetReferences()
    {
        FastPitchHolderContainer = GetComponentInChildren<UIWidget>("FastPitchHolderContainer");
        SpinPitchHolderContainer = GetComponentInChildren<UIWidget>("SpinPitchHolderContainer");
    }

    /// <summary>
    /// Searches all children, inactive ones included, and returns the first component on an object
    /// with exactly this name, or null if none matches.
    /// </summary>
    private T GetComponentInChildren<T>(string a_strGOName) where T : Component
    {
        T component = gameObject.GetComponentsInChildren<T>(true).FirstOrDefault(item => item.gameObject.name == a_strGOName);
        DebugUtils.Assert((object)component != (object)null || (object)component != (object)null, string.Format("Could not find the component {0} with name {1} in the hierarchy", (object)typeof(T), (object)a_strGOName));
        return component;
    }

    #endregion

    #endregion
}
