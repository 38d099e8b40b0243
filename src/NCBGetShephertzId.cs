
/// <summary>
/// Ends the id lookup with ResetStorageData. Success skips base handling, while an exception goes
/// through the base handler first.
/// </summary>
class NCBGetShephertzId : IGNetworkCallBack
{
    public NCBGetShephertzId(NetworkCall a_call)
    {
        m_Token = a_call;
    }

    public override void OnSuccess(object response)
    {
        ResetStorageData();
    }

    public override void OnException(System.Exception ex)
    {
        base.OnException(ex);
        ResetStorageData();
    }
}
