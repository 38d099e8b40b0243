/*
 * Moves the bowler in a flat straight line toward the non-striker's stumps at m_RunningSpeed. The
 * run time is computed once on entry and counted down in fixed updates. When it runs out, the
 * state switches to BowlingWaitForThrowState.
 */
using UnityEngine;

public class CBowlingRunningState : CBowlingState
{
    public float m_RunningSpeed = 5.0f;
    Vector3 m_vecDirection;
    float m_RunningTime = 0.0f;
    float m_RemainingTime = 0.0f;
    Vector3 m_StumpsPosition = new Vector3(0.0f, 0.0f, 10.0f);
    CBowler Bowler;
    public override void Initialize()
    {
        StateEvent = EStateEvents.BowlingRunningState;
        base.Initialize();
    }
    public override void OnEnter()
    {
        base.OnEnter();
        Bowler = CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.Bowler;
        m_StumpsPosition = CObjectBehaviourSingleton<CStumpsModuleHandler>.Instance.NonStrikerStumps.transform.position;
        // A temporary object copies the footstep position and is destroyed once the direction has
        // been taken from it.
        GameObject tempObj = new GameObject();
        tempObj.transform.position = Bowler.m_FootStepTransform.position;
        tempObj.transform.rotation = Bowler.transform.rotation;
      
        Bowler.SetAnimatorTrigger(GameFSM.AnimationHashIDs.BL_bRun);
        m_vecDirection = m_StumpsPosition - tempObj.transform.position;
        Destroy(tempObj);
        m_vecDirection.y = 0f;
        // Flat distance plus one unit, divided by speed: 9 units away at speed 5 gives (9 + 1) / 5
        // = 2 seconds of running.
        float l_distance = m_vecDirection.magnitude + 1f;
        m_vecDirection.Normalize();
        m_RunningTime = l_distance / m_RunningSpeed;
        m_RemainingTime = m_RunningTime;
    }
    public override void OnExit()
    {
        base.OnExit();
    }
    public override void FixGameUpdate(float a_fDeltaTime)
    {
        base.FixGameUpdate(a_fDeltaTime);
        if (m_RemainingTime > 0)
        {
            // Time is checked before each move, so the final step may carry the bowler slightly
            // past the computed time.
            Bowler.transform.position = Bowler.transform.position + m_vecDirection * m_RunningSpeed * a_fDeltaTime;
            m_RemainingTime -= a_fDeltaTime;
        }
        else
        {
            CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.ChangeStateTo(CBowlingState.EStateEvents.BowlingWaitForThrowState);
            
        }
    }
}//class CBowlingRunningState ends here
