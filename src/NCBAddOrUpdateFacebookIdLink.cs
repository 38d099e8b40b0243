
/// <summary>
/// Finishes the Facebook-id link call by running the base success or exception handling, then
/// ResetStorageData, whichever the outcome.
/// </summary>
internal class NCBAddOrUpdateFacebookIdLink : IGNetworkCallBack
{
    public NCBAddOrUpdateFacebookIdLink(NetworkCall a_call)
    {
        m_Token = a_call;
    }

    public override void OnSuccess(object response)
    {
        base.OnSuccess(response);
        ResetStorageData();
    }

    public override void OnException(System.Exception ex)
    {
        base.OnException(ex);
        ResetStorageData();
    }
}
