using UnityEngine;

/// <summary>
/// Base of the game's behaviours. Unity's Update does not drive them: their owner (the game FSM, the
/// game manager, a module handler or the UI manager) calls DoStart, DoStop and the update calls,
/// which pass on to the On* methods that subclasses override.
/// </summary>
public class CObjectBehaviour : MonoBehaviour
{
    #region FSM_RELATED
    public void DoStart()
    {
        OnStart();
    }

    public void DoStop()
    {
        OnStop();
    }

    public virtual void GameUpdate(float a_fDeltaTime)
    {
        OnGameUpdate(a_fDeltaTime);
    }

    public virtual void LateGameUpdate(float a_fDeltaTime)
    {
        OnLateGameUpdate(a_fDeltaTime);
    }

    public virtual void FixGameUpdate(float a_fDeltaTime)
    {
        OnFixGameUpdate(a_fDeltaTime);
    }

    protected virtual void OnStart()
    {
    }

    protected virtual void OnStop()
    {
    }

    protected virtual void OnGameUpdate(float a_fDeltaTime)
    {
    }

    protected virtual void OnLateGameUpdate(float a_fDeltaTime)
    {
    }

    protected virtual void OnFixGameUpdate(float a_fDeltaTime)
    {
    }
    #endregion
}
