/*
 * Drives the batting HUD: a joystick-set shot-direction arrow, a right-side panel of shot buttons
 * and a minimap showing fielders and the ball. Instantiations creates ten fielder markers and one
 * ball marker under the fielding container. OnStart resets the tweens and flags, picks the minimap
 * radius and camera sign, and places the markers. Each OnGameUpdate then recomputes the shot angle
 * from the drag object and moves the markers again. The first joystick hover after a start calls
 * PrepareForNextDelivery once. Later hovers turn the arrow and may open the shot panel, and the
 * loft and ground buttons pass the normalized swipe vector to GameFSM once the ball has left the
 * bowler's hand.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

#endregion

public class CBattingControlPage : CUIPage
{
    #region DirectionalVariables

    /// <summary>
    /// Its local position, measured from the joystick centre, is read every frame as the raw shot
    /// direction.
    /// </summary>
    public UISprite m_DragObject;
    public UIRect m_Container;
    /// <summary>
    /// Normalized XZ direction built from the drag position; it is sign-flipped when the in-game
    /// camera switch is off, and it is the vector handed to OnShotTappedForBatting.
    /// </summary>
    private Vector3 m_vDirectionalSwipe;
    public UILabel m_AngleLabel;
    public GameObject m_AngleSelectionArrow;
    public GameObject m_FieldingContainer;
    public UISprite m_FielderHudSprite;
    public UI2DSprite m_BallSpritePrefab;
    /// <summary>
    /// Filled once in Instantiations with exactly ten markers; index i is positioned from fielder
    /// transform i.
    /// </summary>
    public List<GameObject> m_FielderSpriteList;
    /// <summary>
    /// Replaced in OnStart by the list from getFieldersTransform; markers with no matching
    /// transform are not moved.
    /// </summary>
    public List<Transform> m_FielderTransformList;
    /// <summary>
    /// startPos stays at zero in the hover handler, so the drag vector equals the joystick's local
    /// position.
    /// </summary>
    private Vector3 startPos = Vector3.zero;
    private Vector3 edPos = Vector3.zero;
    /// <summary>
    /// Degree bounds checked only during the batting-direction and bounce-position tutorial steps;
    /// an integer angle outside them counts as off target.
    /// </summary>
    public float m_MinAngle = 80f;
    public float m_MaxAngle = 100f;

    private GameObject m_BallSprite;
    private Transform m_BallTransform;
    private Vector2 fieldingWidgetDimentions;
    /// <summary>
    /// World radius that is mapped onto m_MiniMapRadius; every marker coordinate is multiplied by
    /// m_MiniMapRadius / m_GroundRadius.
    /// </summary>
    private float m_GroundRadius = CGameSettings.m_BoundaryCheck;
    /// <summary>
    /// Set in OnStart to 170 for 16:9 and to 115 otherwise.
    /// </summary>
    private float m_MiniMapRadius = 115f;
    /// <summary>
    /// +1 when the in-game camera switch is on and -1 when it is off; it multiplies both minimap
    /// axes, so the map turns 180 degrees with the camera.
    /// </summary>
    private int m_CameraDirection = 1;

    #endregion DirectionalVariables

    #region Shot Variable
    /// <summary>
    /// 1 charge, 2 defensive, 3 loft, 4 ground, and 0 after OnStart; only the loft and ground
    /// handlers act on the shot immediately.
    /// </summary>
    public int selectedShot = 0;
    #endregion

    #region RightHUDVariables

    /// <summary>
    /// Mirrors whether the right panel is active. m_bDoOnceRightHUD limits EnableShotButtons to one
    /// run per page start.
    /// </summary>
    private bool m_bShowRightHUD = false;
    private bool m_bDoOnceRightHUD = false;

    #endregion RightHUDVariables
    public GameObject shotDirection;
    private bool m_BattingControlClickedOnce = false;
    /// <summary>
    /// Raw Atan2 result in degrees, in the range -180 to 180, from the latest hover; it is zeroed
    /// on joystick reset.
    /// </summary>
    private float m_swipeAngle;
    public CBattingControlPage()
    {
    }

    /// <summary>
    /// Set by OnResetJoystics and cleared by a hover; while it is true the per-frame update keeps
    /// the last m_vDirectionalSwipe.
    /// </summary>
    private bool m_StopUpdate = false;
    /// <summary>
    /// Ensures PrepareForNextDelivery runs only on the first hover after OnStart; both OnStart and
    /// OnStop clear it.
    /// </summary>
    private bool m_SliderEnableDelivery = false;
    private bool m_Shot_DoOnce = false;
    private bool m_Direction_DoOnce = false;


    public override void Initialize()
    {
        base.Initialize();
        // This id is what IsPageActive checks in the hover handler.
        m_PageId = EUIPageId.BATTING_CONTROL_PAGE;
    }

    public override void Instantiations()
    {
        base.Instantiations();
        DebugUtils.Log("$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$ Instantiation called for batting control", 5, DebugCategory.USER4);
        // The ten markers are children of the fielding container, so their localPosition is in
        // minimap space.
        m_FielderSpriteList = null;
        m_FielderSpriteList = new List<GameObject>();

        for (int i = 0; i < 10; i++)
        {
            GameObject goFielder = NGUITools.AddChild(m_FieldingContainer.gameObject, m_FielderHudSprite.gameObject);
            if (goFielder != null)
            {
                m_FielderSpriteList.Add(goFielder);
            }
        }

        m_BallSprite = null;
        m_BallSprite = NGUITools.AddChild(m_FieldingContainer.gameObject, m_BallSpritePrefab.gameObject);
    }

    /// <summary>
    /// The fielder list, the ball transform and m_CameraDirection must all be set before the two
    /// Set...SpritePosition calls, which read them.
    /// </summary>
    protected override void OnStart()
    {
        base.OnStart();
        m_SliderEnableDelivery = false;
        m_bDoOnceRightHUD = false;
        m_bShowRightHUD = false;

        m_DirectionTween.ResetToBeginning();
        m_ShotTween.ResetToBeginning();
        m_ShotTween.duration = 1f;

        // The panel this shows is hidden again further down, so after OnStart only the angle arrow
        // stays visible until EnableShotButtons runs.
        EnableAngleSelectionArrowAndShotButtons();

        m_BattingControlClickedOnce = false;
        selectedShot = 0;
        m_SliderEnableDelivery = false;
        m_swipeAngle = 0f;
        // The joystick container stays hidden until the first hover's PrepareForNextDelivery shows
        // it.
        SetControlsVisibility(false);
        m_StopUpdate = false;
        m_DirectionTween.PlayForward();

        fieldingWidgetDimentions = new Vector2(0, 0);

        if (CGameSettings.CurrentResolution == CGameSettings.EResolution.Res_16_9)
        {
            m_MiniMapRadius = 170f;
        }
        else
        {
            m_MiniMapRadius = 115f;
        }

        fieldingWidgetDimentions.x = m_FieldingContainer.GetComponent<UIWidget>().width;
        fieldingWidgetDimentions.y = m_FieldingContainer.GetComponent<UIWidget>().height;

        if (m_FielderTransformList == null)
        {
            m_FielderTransformList = new List<Transform>();
        }

        m_FielderTransformList = CGameModuleHandler.Instance.getFieldersTransform();
        m_BallTransform = CObjectBehaviourSingleton<CBallModuleHandler>.Instance.Ball.m_transform;

        if (CCameraSetting.m_SwitchInGameCamera == true)
        {
            m_CameraDirection = 1;
        }
        else
        {
            m_CameraDirection = -1;
        }

        SetBallSpritePosition();
        SetFielderSpritePosition();

        // Starting arrow rotation is 90 degrees with the camera switch off and -90 with it on,
        // matching the sign flip of m_CameraDirection.
        if (CCameraSetting.m_SwitchInGameCamera == false)
        {
            shotDirection.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 90f));
        }
        else
        {
            shotDirection.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, -90f));
        }

        #region RightHUD
        m_bShowRightHUD = false;
        NGUITools.SetActive(m_RightSidePanel.gameObject, m_bShowRightHUD);
        #endregion

        // When any of these three batting tutorial steps is complete, the next tutorial hint is
        // shown as the page opens.
        if (CGameFSM.Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Batting, CFTUEManager.eFTUEState.BattingBatsmanEntry, CFTUEManager.eFTUEStateStatus.Complete))
        {
            GameFSM.FTUEManager.EventRaiseForShow();
        }
        else if (CGameFSM.Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Batting, CFTUEManager.eFTUEState.BattingSecondRun, CFTUEManager.eFTUEStateStatus.Complete))
        {
            GameFSM.FTUEManager.EventRaiseForShow();
        }
        else if (CGameFSM.Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Batting, CFTUEManager.eFTUEState.BattingCancelRun, CFTUEManager.eFTUEStateStatus.Complete))
        {
            GameFSM.FTUEManager.EventRaiseForShow();
        }

        // The numeric angle label is shown only when on-screen player data is enabled in the debug
        // settings.
        if (CDebugSettings.Instance.ShowPlayerDataOnScreen)
        {
            NGUITools.SetActive(m_AngleLabel.gameObject, true);
        }
        else
        {
            NGUITools.SetActive(m_AngleLabel.gameObject, false);
        }

        if (CDebugSettings.Instance.RunningForPCBuild)
        {

        }
        else
        {
            // Outside PC builds the analog-stick and A-button hint icons are hidden.
            NGUITools.SetActive(m_LAnalogIcon, false);
            NGUITools.SetActive(m_AButtonIcon, false);
        }

        // Multi-touch is enabled while the page is open and switched off again in OnStop.
        if (GameFSM.UICamera != null)
            GameFSM.UICamera.allowMultiTouch = true;
    }

    /// <summary>
    /// Maps each fielder's world x and z to marker local x and y. Example: with minimap radius 115,
    /// a fielder at x equal to half the ground radius gets local x 57.5, or -57.5 when
    /// m_CameraDirection is -1.
    /// </summary>
    public void SetFielderSpritePosition()
    {
        for (int fielderHudIndex = 0; fielderHudIndex < m_FielderTransformList.Count; fielderHudIndex++)
        {
            // Fielders beyond the ten markers are skipped.
            if (fielderHudIndex < m_FielderSpriteList.Count && fielderHudIndex < m_FielderTransformList.Count)
            {
                m_FielderSpriteList[fielderHudIndex].transform.localPosition = new Vector3(m_FielderTransformList[fielderHudIndex].position.x * (m_MiniMapRadius / m_GroundRadius) * m_CameraDirection, (m_FielderTransformList[fielderHudIndex].position.z) * (m_MiniMapRadius / m_GroundRadius) * m_CameraDirection, 0);
            }
        }
    }

    private void SetBallSpritePosition()
    {
        // Uses the same world-to-minimap mapping as the fielder markers, so the ball and fielders
        // stay in one frame.
        m_BallSprite.transform.localPosition = new Vector3(m_BallTransform.position.x * (m_MiniMapRadius / m_GroundRadius) * m_CameraDirection, (m_BallTransform.position.z) * (m_MiniMapRadius / m_GroundRadius) * m_CameraDirection, 0);
    }

    private void SetControlsVisibility(bool a_Visibility)
    {
        if (m_Container != null)
            m_Container.gameObject.SetActive(a_Visibility);
    }

    /// <summary>
    /// Runs every frame: the direction update first, then the ball and fielder markers are moved.
    /// </summary>
    protected override void OnGameUpdate(float a_fDeltaTime)
    {
        base.OnGameUpdate(a_fDeltaTime);
        UpdateBatting();
        SetBallSpritePosition();
        SetFielderSpritePosition();
    }

    // Doing directional passes
    private void UpdateBatting()
    {
        if (!m_StopUpdate) SetDirectionalVector();
    }

    /// <summary>
    /// Converts the drag position to an angle in degrees in the range 0 to 360. For example, (-1,
    /// -1) gives -135, which becomes 225. It then stores the angle in CGameSettings.m_ShotAngle and
    /// rebuilds the swipe vector.
    /// </summary>
    private void SetDirectionalVector()
    {
        if (!m_BattingControlClickedOnce)
            m_BattingControlClickedOnce = true;

        Vector3 _vTouchPosition = m_DragObject.transform.localPosition;
        float _fAngle;

        _fAngle = (Mathf.Atan2(_vTouchPosition.y, _vTouchPosition.x) * Mathf.Rad2Deg);
        if (_fAngle < 0)
            _fAngle = 360 + _fAngle;

        CGameSettings.m_ShotAngle = _fAngle;

        // The score HUD page may be absent; when it is found, it reads the angle just written to
        // CGameSettings.
        CInGameScoreHudPage _Page = CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(CUIPage.EUIPageId.INGAME_SCORE_HUD_PAGE) as CInGameScoreHudPage;
        if (_Page != null)
        {
            _Page.SetBatsmanAngle();
        }

        m_AngleLabel.text = _fAngle.ToString();

        // With the switch off, both axes are negated. For example, a drag at (3, 4) becomes (-3,
        // 0, -4), and after Normalize it is (-0.6, 0, -0.8).
        if (!CCameraSetting.m_SwitchInGameCamera)
        {
            m_vDirectionalSwipe = new Vector3(-_vTouchPosition.x, 0, -_vTouchPosition.y);
        }
        else
        {
            m_vDirectionalSwipe = new Vector3(_vTouchPosition.x, 0, _vTouchPosition.y);
        }

        // With the drag object at the origin, Unity's Normalize leaves a zero vector.
        m_vDirectionalSwipe.Normalize();
    }

    /// <summary>
    /// Reloads batting attributes, shows the joystick container, then signals GameFSM that the
    /// batsman is ready.
    /// </summary>
    private void PrepareForNextDelivery()
    {
        GameFSM.LoadBattingAttributesIfTweaked();
        SetControlsVisibility(true);
        GameFSM.OnBatsmanReadyEvent();
    }

    #region HandlerLogic
    #region HoverForShotDirection
    /// <summary>
    /// Freezes the per-frame direction update so the last direction is kept, and clears the hover
    /// state.
    /// </summary>
    public void OnResetJoystics(UnityEngine.Object obj)
    {
        m_StopUpdate = true;
        startPos = Vector3.zero;
        edPos = Vector3.zero;
        m_swipeAngle = 0;
    }

    public void OnPressJoystics(UnityEngine.Object obj)
    {

    }
    /// <summary>
    /// Ignored unless this page is active. The first call after OnStart prepares the delivery, and
    /// each call turns the arrow to the joystick direction.
    /// </summary>
    public void OnHowerJoystics(UnityEngine.Object obj)
    {
        if (!CObjectBehaviourSingleton<CUIManager>.Instance.IsPageActive(CUIPage.EUIPageId.BATTING_CONTROL_PAGE))
            return;

        if (!m_SliderEnableDelivery)
        {
            m_SliderEnableDelivery = true;
            PrepareForNextDelivery();
        }
            m_StopUpdate = false;
            // The argument must be a GameObject; any other object makes this cast throw.
            GameObject obj1 = (GameObject)obj;

            startPos = new Vector3(0, 0, 0);
            edPos = new Vector3(obj1.transform.localPosition.x, 
                obj1.transform.localPosition.y,
                0);

            Vector3 dragVector = edPos - startPos;
            dragVector.Normalize();

            // The arrow uses this signed angle directly, while the label and tutorial checks use
            // the 0 to 359 integer form below.
            m_swipeAngle = (Mathf.Atan2(dragVector.y, dragVector.x) * Mathf.Rad2Deg);

            // Truncates toward zero before wrapping. For example, -30.7 becomes (int)329.3, which
            // is 329, and 95.9 becomes 95.
            int temp_swipeAngle = (int)(m_swipeAngle);
            if (m_swipeAngle < 0)
                temp_swipeAngle = (int)(360 + m_swipeAngle);

            m_AngleLabel.text = temp_swipeAngle.ToString();
            shotDirection.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, m_swipeAngle));

            // In the direction tutorial step, an angle outside the bounds removes and reshows the
            // hint. In the bounce step it only removes it. In the listed states the shot panel
            // stays closed, and in every other state it opens.
            if (CGameFSM.Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Batting, CFTUEManager.eFTUEState.BattingDirection, CFTUEManager.eFTUEStateStatus.Executing))
            {      
                // With the default bounds, 101 or 79 is off target, while 80 and 100 are not.
                if (temp_swipeAngle > m_MaxAngle || temp_swipeAngle < m_MinAngle)
                {             
                    GameFSM.FTUEManager.EventRaiseForRemoval();
                    GameFSM.FTUEManager.EventRaiseForShow();
                }
            }
            else if (CGameFSM.Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Batting, CFTUEManager.eFTUEState.BattingBallBouncePosition, CFTUEManager.eFTUEStateStatus.Executing))
            {
                if (temp_swipeAngle > m_MaxAngle || temp_swipeAngle < m_MinAngle)
                {
                    GameFSM.FTUEManager.EventRaiseForRemoval();
                }
            }
            else if (CGameFSM.Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Batting, CFTUEManager.eFTUEState.BattingBowlerStartRunning, CFTUEManager.eFTUEStateStatus.Executing) ||
                CGameFSM.Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Batting, CFTUEManager.eFTUEState.BattingBowlerStartRunning, CFTUEManager.eFTUEStateStatus.Complete) ||
                CGameFSM.Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Batting, CFTUEManager.eFTUEState.BattingBallBouncePosition, CFTUEManager.eFTUEStateStatus.Complete) ||
                CGameFSM.Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Batting, CFTUEManager.eFTUEState.BattingLoft, CFTUEManager.eFTUEStateStatus.Complete) ||
                CGameFSM.Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Batting, CFTUEManager.eFTUEState.BattingCancelRun, CFTUEManager.eFTUEStateStatus.Complete)
                )
            {

            }
            else
            {
                EnableShotButtons();
            }
    }
    #endregion

    #region OnShotSelection
    public void OnChargeShotSelection()
    {
        // Charge and defensive only record the choice; no shot is sent from here.
        selectedShot = 1;
    }

    public void OnDiffensiveShotSelection()
    {
        selectedShot = 2;
    }

    public void OnLoftShotSelection()
    {
        selectedShot = 3;

        // Nothing happens until the ball has left the bowler's hand.
        if (CObjectBehaviourSingleton<CBallModuleHandler>.Instance.CheckIfBallInBowlersHand() == false)
        {
            // During the ground-shot tutorial step a loft is refused.
            if (CGameFSM.Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Batting, CFTUEManager.eFTUEState.BattingGround, CFTUEManager.eFTUEStateStatus.Executing))
            { 
                return;
            }
            else if (CGameFSM.Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Batting, CFTUEManager.eFTUEState.BattingLoft, CFTUEManager.eFTUEStateStatus.Executing) ||
                     CGameFSM.Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Batting, CFTUEManager.eFTUEState.BattingGeneralShot, CFTUEManager.eFTUEStateStatus.Executing) )
            { 
                // In the loft or general-shot steps the tutorial hint is removed before the shot
                // is played.
                GameFSM.FTUEManager.EventRaiseForRemoval(); 
            } 

            GameFSM.SetGroundShot(false);
            // Uses the direction last computed by SetDirectionalVector, or the frozen one if the
            // joystick was reset.
            GameFSM.OnShotTappedForBatting(m_vDirectionalSwipe);
        }
    }

    public void OnGroundShotSelection()
    {
        selectedShot = 4;

        if (CObjectBehaviourSingleton<CBallModuleHandler>.Instance.CheckIfBallInBowlersHand() == false)
        {
            // Mirror of the loft handler: during the loft tutorial step a ground shot is refused.
            if (CGameFSM.Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Batting, CFTUEManager.eFTUEState.BattingLoft, CFTUEManager.eFTUEStateStatus.Executing))
            {
                return;
            }
            else if (CGameFSM.Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Batting, CFTUEManager.eFTUEState.BattingGround, CFTUEManager.eFTUEStateStatus.Executing) || 
                     CGameFSM.Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Batting, CFTUEManager.eFTUEState.BattingGeneralShot, CFTUEManager.eFTUEStateStatus.Executing) )
            {
                GameFSM.FTUEManager.EventRaiseForRemoval();
            }

            GameFSM.SetGroundShot(true);
            GameFSM.OnShotTappedForBatting(m_vDirectionalSwipe);
        }
    }

    #endregion OnShotSelection

    #endregion HandlerLogic

    protected override void OnStop()
    {
        // Clears the once-per-start guards so the next OnStart can prepare a delivery and open the
        // panel again.
        m_SliderEnableDelivery = false;
        m_bDoOnceRightHUD = false;
        m_DirectionTween.ResetToBeginning();
        m_DirectionTween.duration = 1f;
        m_ShotTween.ResetToBeginning();
        m_ShotTween.duration = 1f;

        if (GameFSM.UICamera != null)
            GameFSM.UICamera.allowMultiTouch = false;

        // base.OnStop runs after this page's own cleanup.
        base.OnStop();
    }

    #region RightHUDButtonLogic
    public void EnableShotButtons()
    {
        // Plays the panel's fade-in only on the first call after OnStart.
        if (!m_bDoOnceRightHUD)
        {
            m_bDoOnceRightHUD = true;
            m_bShowRightHUD = true;
            NGUITools.SetActive(m_RightSidePanel.gameObject, m_bShowRightHUD);
            m_ShotTween.PlayForward();
        }
    }

    /// <summary>
    /// Arrow and shots will be disabled till Batsman press the same batsman to face the bowl.
    /// </summary>
    public void DisableAngleSelectionArrowAndShotButtons()
    {
        // This does not clear m_bDoOnceRightHUD, so EnableShotButtons will not reopen the panel
        // before the next OnStart.
        NGUITools.SetActive(m_AngleSelectionArrow, false);
        m_bShowRightHUD = false;
        NGUITools.SetActive(m_RightSidePanel.gameObject, m_bShowRightHUD);
    }

    /// <summary>
    /// Arrow and Button for shot will be enabled when batsman will be on crease.
    /// </summary>
    private void EnableAngleSelectionArrowAndShotButtons()
    {
        // Shows the panel without its tween and without setting m_bDoOnceRightHUD.
        NGUITools.SetActive(m_AngleSelectionArrow, true);
        m_bShowRightHUD = true;
        NGUITools.SetActive(m_RightSidePanel.gameObject, m_bShowRightHUD);
    }
    #endregion

    #region LocalVariableAssignedFromInspector
    [SerializeField]
    public GameObject m_RightSidePanel = null;
    [SerializeField]
    public GameObject m_LAnalogIcon = null;
    [SerializeField]
    public GameObject m_AButtonIcon = null;
    public TweenAlpha m_DirectionTween;
    public TweenAlpha m_ShotTween;
    public UIJoyStick m_joy;
    #endregion

    #region HiringAndFiring
    private T GetComponentInChildren<T>(string a_strGOName) where T : UnityEngine.Component
    {
        // Searches inactive children too, and returns the first component whose GameObject name
        // matches exactly, or null when none does.
        T component =
                    gameObject.GetComponentsInChildren<T>(true).FirstOrDefault(item => item.gameObject.name == a_strGOName);

        DebugUtils.Assert(component != null || component != null, string.Format("Could not find the component {0} with name {1} in the hierarchy", typeof(T), a_strGOName));

        return component;
    }
    #endregion
}
