/// <summary>
/// A fielding state whose only setup is tagging itself as FielderReadyState.
/// </summary>
public class CFielderReadyState : CFieldingState
{
    public CFielderReadyState()
        : base()
    { }

    public override void Initialize()
    {
        base.Initialize();


        m_stateEvent = StateEvents.FielderReadyState;
    }
}
