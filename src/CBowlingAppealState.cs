/*
 * On entry, plays the bowler's appeal animation and one of three appeal sounds picked at random.
 */
using UnityEngine;

public class CBowlingAppealState : CBowlingState
{
    public override void Initialize()
    {
        StateEvent = EStateEvents.BowlingAppealState;
        base.Initialize();
    }

    public override void OnEnter()
    {
        base.OnEnter();
        CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.Bowler.PlayAnimationInAnimator(GameFSM.AnimationHashIDs.BL_Appeal);
        // Range(0,10) returns an integer 0 to 9. Values 0–3 (4 in 10) pick sound 01, 4–6 (3 in 10)
        // pick 02, and 7–9 (3 in 10) pick 03.
        int random = UnityEngine.Random.Range(0,10);
        if(random <= 3)
        {
            CGameFSM.Instance.PlayIngameEventSounds(SoundType.sfx_cricket_inGame_howzat_01);
        }
        else if(random <= 6)
        {
            CGameFSM.Instance.PlayIngameEventSounds(SoundType.sfx_cricket_inGame_howzat_02);
        }
        else
        {
            CGameFSM.Instance.PlayIngameEventSounds(SoundType.sfx_cricket_inGame_howzat_03);
        }
    }

    public override void OnExit()
    {
        base.OnExit();
    }
}//class CBowlingAppealState ends here
