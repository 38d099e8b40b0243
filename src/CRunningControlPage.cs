/*
 * Runs the running-between-wickets HUD: striker and non-striker markers on a vertical strip, a run
 * arrow with instruction text, and a swipe area behind a collider. OnStart picks a
 * resolution-dependent arrow offset, strip bound and world-to-HUD scale, places the markers from
 * the batsmen's bat-tip positions, and orients the HUD and arrow by camera direction and by
 * whether the player is batting. A press is stored in SwipeClickDown and a release is compared
 * with it in SwipeClickUp, which calls GameFSM's up or down running handler once a shot has been
 * tapped. While running is enabled, or whenever the player is not batting, each fixed update
 * re-places and clamps the markers.
 */
#region

using System.Collections;
using System.Collections.Generic;
using UnityEngine;

#endregion

public class CRunningControlPage : CUIPage
{
    public GameObject m_RunningPlayerFigure = null;
    /// <summary>
    /// Enabled in OnStart, disabled during the tutorial delay, and re-enabled by FTUEStepShow.
    /// </summary>
    public BoxCollider m_collider;
    public UI2DSprite m_RunArrow;
    public GameObject m_RunInstruction;
    /// <summary>
    /// Half-height of the marker strip: 160, or 355 at 16:9; marker y is clamped to plus or minus
    /// this value.
    /// </summary>
    private float m_YBound = 160f;
    /// <summary>
    /// Press and release pointer positions; a press y of zero is treated as no press recorded.
    /// </summary>
    private Vector3 m_firstClickPoint;
    private Vector3 m_secondClickPoint;
    /// <summary>
    /// Set when a release triggers the up handler; it starts the fixed-update marker tracking while
    /// the player is batting.
    /// </summary>
    private bool m_RunningEnabled = false;
    public UI2DSprite m_Striker;
    public UI2DSprite m_NonStriker;
    public UIWidget m_RunningControlHUD;
    /// <summary>
    /// Uniform world-to-HUD scale, set in OnStart before the markers are first placed.
    /// </summary>
    private Vector3 m_Scale;
    private Vector3 m_FrontCameraRotation = new Vector3(0f, 0f, 0f);
    /// <summary>
    /// Turns the HUD 180 degrees for the behind-camera view.
    /// </summary>
    private Vector3 m_BehindCameraRotation = new Vector3(0f, 0f, -180f);

    public CRunningControlPage()
    {
    }

    public override void Initialize()
    {
        base.Initialize();
        m_PageId = EUIPageId.RUNNING_CONTROL_PAGE;
    }

    protected override void OnStart()
    {
        // Because this is always true, the else-if below is simply the camera-switch-on case.
        bool m_reversedCamera = true;
        float m_ArrowX = 84f;
        float m_ArrowY = 95f;
        m_YBound = 160f;
        float m_Scalefactor = 17.98f;

        if(CGameSettings.CurrentResolution == CGameSettings.EResolution.Res_16_9)
        {
            m_ArrowX = 215f;
            m_ArrowY = 200f;
            m_YBound = 355f;
            m_Scalefactor = 38.357f;
        }

        // The resolution overrides above only set locals and m_YBound, so their order relative to
        // base.OnStart does not affect the base call.
        base.OnStart();
        m_RunningEnabled = false;
        m_firstClickPoint = Vector3.zero;
        m_secondClickPoint = Vector3.zero;
        m_Scale = new Vector3(m_Scalefactor, m_Scalefactor, m_Scalefactor);
        SetCurrentBatsmanPosition();
        EnableCollider();

        // After the ground or general-shot tutorial step completes, swiping is blocked and the
        // next hint appears after one second, when the coroutine re-enables the collider.
        if (GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Batting, CFTUEManager.eFTUEState.BattingGround, CFTUEManager.eFTUEStateStatus.Complete) || GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Batting, CFTUEManager.eFTUEState.BattingGeneralShot, CFTUEManager.eFTUEStateStatus.Complete))
        {
            StartCoroutine(FTUEStepShow(1));
            DisableCollider();
        }

        // Defaults to the front rotation; only the switch-off player-batting branch overrides it.
        m_RunningControlHUD.transform.localRotation = Quaternion.Euler(m_FrontCameraRotation);

        if (CCameraSetting.m_SwitchInGameCamera == false)
        {
            if (CGameSettings.IsPlayerBatting)
            {
                // With the switch off and the player batting, the arrow sits at (+x, +y) and the
                // whole HUD is turned 180 degrees.
                m_RunArrow.gameObject.transform.localPosition = new Vector3(m_ArrowX, m_ArrowY, 0);
                SetActive(m_RunArrow.gameObject, true);
                SetActive(m_RunInstruction.gameObject, true);
                m_RunningControlHUD.transform.localRotation = Quaternion.Euler(m_BehindCameraRotation);
                m_RunArrow.gameObject.transform.localRotation = Quaternion.Euler(m_BehindCameraRotation);
            }
            else
            {
                SetActive(m_RunArrow.gameObject, false);
                SetActive(m_RunInstruction.gameObject, false);
            }
        }
        else if (CCameraSetting.m_SwitchInGameCamera == m_reversedCamera)
        {
            if (!CGameSettings.IsPlayerBatting)
            {
                SetActive(m_RunArrow.gameObject, false);
                SetActive(m_RunInstruction.gameObject, false);
                m_RunningControlHUD.transform.localRotation = Quaternion.Euler(m_FrontCameraRotation);
            }
            else
            {
                // With the switch on, the arrow is mirrored to (-x, -y) and turned 180 degrees
                // while the HUD stays unrotated.
                m_RunArrow.gameObject.transform.localPosition = new Vector3(m_ArrowX * -1, m_ArrowY * -1, 0);
                m_RunArrow.gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0f,0f,180f));
                SetActive(m_RunArrow.gameObject, true);
                SetActive(m_RunInstruction.gameObject, true);
            }
        }
    }

    private void SetActive(GameObject a_GO, bool a_Active)
    {
        NGUITools.SetActive(a_GO, a_Active);
    }

    /// <summary>
    /// WaitForSeconds uses scaled time, so a paused game delays the hint.
    /// </summary>
    private IEnumerator FTUEStepShow(float aTime)
    {
        yield return new WaitForSeconds(aTime);
        GameFSM.FTUEManager.EventRaiseForShow();
        EnableCollider();
    }

    /// <summary>
    /// Only the bat tips' world z becomes the markers' HUD y; each marker keeps its current x.
    /// Example: a z of 5 with scale 17.98 gives y 89.9.
    /// </summary>
    private void SetCurrentBatsmanPosition()
    {
        Vector3 l_strikerBatPos = GameFSM.GetStriker().m_BatBoneTip.transform.position;
        Vector3 l_nonStrikerBatPos = GameFSM.GetNonStriker().m_BatBoneTip.transform.position;
        l_strikerBatPos = new Vector3(l_strikerBatPos.x, l_strikerBatPos.z, 0);
        l_nonStrikerBatPos = new Vector3(l_nonStrikerBatPos.x, l_nonStrikerBatPos.z, 0);
        l_strikerBatPos.Scale(m_Scale);
        l_nonStrikerBatPos.Scale(m_Scale);

        l_strikerBatPos = new Vector3(m_Striker.transform.localPosition.x, l_strikerBatPos.y, 0);
        l_nonStrikerBatPos = new Vector3(m_NonStriker.transform.localPosition.x, l_nonStrikerBatPos.y, 0);

        m_Striker.transform.localPosition = l_strikerBatPos;
        m_NonStriker.transform.localPosition = l_nonStrikerBatPos;
    }

    protected override void OnStop()
    {
        // Clearing the flag stops marker tracking for a player-batting side until the next up
        // swipe.
        m_RunningEnabled = false;
        m_firstClickPoint = Vector3.zero;
        m_secondClickPoint = Vector3.zero;
        base.OnStop();
    }

    /// <summary>
    /// Re-places the arrow for another run. The end flag only chooses a rotation of 0 or 180
    /// degrees, and the position depends only on the camera switch and resolution.
    /// </summary>
    public void ConsecutiveRun(bool a_NonStrikerEnd)
    {
        bool m_reversedCamera = true;
        float m_ArrowX = 84f;
        float m_ArrowY = 95f;

        if (CGameSettings.CurrentResolution == CGameSettings.EResolution.Res_16_9)
        {
            m_ArrowX = 215f;
            m_ArrowY = 200f;
        }
        if (CCameraSetting.m_SwitchInGameCamera == false)
        {
            if (CGameSettings.IsPlayerBatting)
            {
                if (a_NonStrikerEnd)
                {
                    m_RunArrow.gameObject.transform.localPosition = new Vector3(m_ArrowX, m_ArrowY, 0);
                    m_RunArrow.gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
                }
                else
                {
                    m_RunArrow.gameObject.transform.localPosition = new Vector3(m_ArrowX, m_ArrowY, 0);
                    m_RunArrow.gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 180f));
                }
                SetActive(m_RunArrow.gameObject, true);
                SetActive(m_RunInstruction.gameObject, true);
            }
            else
            {
                SetActive(m_RunArrow.gameObject, false);
                SetActive(m_RunInstruction.gameObject, false);
            }
        }
        else if (CCameraSetting.m_SwitchInGameCamera == m_reversedCamera)
        {
            if (!CGameSettings.IsPlayerBatting)
            {
                SetActive(m_RunArrow.gameObject, false);
                SetActive(m_RunInstruction.gameObject, false);
            }
            else
            {
                if (a_NonStrikerEnd)
                {
                    m_RunArrow.gameObject.transform.localPosition = new Vector3(m_ArrowX * -1, m_ArrowY * -1, 0);
                    m_RunArrow.gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
                }
                else
                {
                    m_RunArrow.gameObject.transform.localPosition = new Vector3(m_ArrowX * -1, m_ArrowY * -1, 0);
                    m_RunArrow.gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 180f));
                }
                SetActive(m_RunArrow.gameObject, true); 
                SetActive(m_RunInstruction.gameObject, true);
            }
        }
    }

    public void SwipeClickUp()
    {
        // When the player is not batting, swipes are ignored.
        if (!CGameSettings.IsPlayerBatting)
            return;

        ControlAllTheClicks();
    }

    private void ControlAllTheClicks()
    {
        // The release point is stored even when no shot has been tapped yet.
        m_secondClickPoint = Input.mousePosition;
        if (!CGameModuleHandler.Instance.BatsmanModuleHandler.m_ShotTapped)
            return;
        // A y of zero means no press since OnStart or OnStop, so the release is ignored.
        if (m_firstClickPoint.y != 0)
        {
            // Input.mousePosition y grows upward. Example: a press at y 200 and a release at 350
            // calls the up handler when the switch is off and the down handler when it is on. An
            // equal y takes the lower branch.
            if (m_secondClickPoint.y > m_firstClickPoint.y)
            {
                if (CCameraSetting.m_SwitchInGameCamera)
                {
                    GameFSM.DownRunningControlClicked();
                }
                else
                {
                    m_RunningEnabled = true;
                    GameFSM.UpRunningControlClicked();
                }
            }
            else
            {
                if (CCameraSetting.m_SwitchInGameCamera)
                {
                    m_RunningEnabled = true;
                    GameFSM.UpRunningControlClicked();
                }
                else
                {
                    GameFSM.DownRunningControlClicked();
                }
            }
        }
    }

    /// <summary>
    /// Records where the swipe began; ControlAllTheClicks compares the release against this.
    /// </summary>
    public void SwipeClickDown()
    {
        if (!CGameSettings.IsPlayerBatting)
            return;

        m_firstClickPoint = Input.mousePosition;
    }

    protected override void OnFixGameUpdate(float a_fDeltaTime)
    {
        base.OnFixGameUpdate(a_fDeltaTime);

        // For a side the player is not batting, the markers are tracked every fixed update.
        if (m_RunningEnabled || !CGameSettings.IsPlayerBatting)
        {
            UpdateRunningBetweenWicketsHUD();
        }
    }

    /// <summary>
    /// Re-places both markers, then clamps each y to plus or minus m_YBound. Example: with bound
    /// 160, 190 becomes 160 and -200 becomes -160.
    /// </summary>
    private void UpdateRunningBetweenWicketsHUD()
    {
        SetCurrentBatsmanPosition();

        float l_y1 = m_Striker.transform.localPosition.y;
        float l_y2 = m_NonStriker.transform.localPosition.y;
        float l_x1 = m_Striker.transform.localPosition.x;
        float l_x2 = m_NonStriker.transform.localPosition.x;

        if (l_y1 > m_YBound)
        {
            m_Striker.transform.localPosition = new Vector3(l_x1, m_YBound, 0);
        }
        else if (l_y1 < -m_YBound)
        {
            m_Striker.transform.localPosition = new Vector3(l_x1, -m_YBound, 0);
        }

        if (l_y2 > m_YBound)
        {
            m_NonStriker.transform.localPosition = new Vector3(l_x2, m_YBound, 0);
        }
        else if (l_y2 < -m_YBound)
        {
            m_NonStriker.transform.localPosition = new Vector3(l_x2, -m_YBound, 0);
        }
    }

    public void EnableCollider()
    {
        // OnStart and the tutorial coroutine turn this collider on and off around the tutorial
        // hint.
        m_collider.enabled = true;
    }

    public void DisableCollider()
    {
        m_collider.enabled = false;
    }
}
