
/// <summary>
/// Ends the Facebook-id lookup with ResetStorageData. Success skips the base handler, while an
/// exception runs it first.
/// </summary>
class NCBGetFacebookIds : IGNetworkCallBack
{
    public NCBGetFacebookIds(NetworkCall a_call)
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
