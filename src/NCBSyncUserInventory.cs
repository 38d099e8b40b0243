/*
 * Completes an inventory sync call: both success and failure run only the base handler followed by
 * ResetStorageData, reading no payload.
 */
using System;

internal class NCBSyncUserInventory : IGNetworkCallBack
{
    public NCBSyncUserInventory(NetworkCall a_call)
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
