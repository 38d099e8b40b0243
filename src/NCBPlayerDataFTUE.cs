/*
 * Completes a first-time player data call: success and failure each defer to the base handler and
 * then call ResetStorageData, doing nothing else.
 */
using System;

internal class NCBPlayerDataFTUE : IGNetworkCallBack
{
    public NCBPlayerDataFTUE(NetworkCall a_call)
	{
        m_Token = a_call;
	}

    override public void OnSuccess(Object response)
    {
        base.OnSuccess(response);

        ResetStorageData();
    }

    override public void OnException(Exception ex)
    {
        base.OnException(ex);
        ResetStorageData();
    }
}
