/// <summary>
/// Base of the game's state machines. Each machine keeps its own typed states and transitions; this
/// base gives them the behaviour calls (GameUpdate, LateGameUpdate, FixGameUpdate, driven by the
/// machine's owner) and Init, which each machine overrides to bind its registered states.
/// </summary>
public class CFSM : CObjectBehaviour
{
    public virtual void Init()
    {
    }
}
