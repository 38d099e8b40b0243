using UnityEngine;

/// <summary>
/// Base of the states of every FSM. The owning FSM calls OnEnter/OnExit on transitions and passes
/// its update calls on to its current state.
/// </summary>
public class CState : MonoBehaviour
{
    public CGameFSM GameFSM
    {
        get { return CGameFSM.Instance; }
    }

    public CGameModuleHandler GameModuleHandler
    {
        get { return CGameModuleHandler.Instance; }
    }

    public virtual void Init()
    {
    }

    public virtual void OnEnter()
    {
    }

    public virtual void OnExit()
    {
    }

    public virtual void GameUpdate(float a_fDeltaTime)
    {
    }

    public virtual void LateGameUpdate(float a_fDeltaTime)
    {
    }

    public virtual void FixGameUpdate(float a_fDeltaTime)
    {
    }
}
