/*
 * Completes a DRM UID update. Success stores "Success" under the PlayerPrefs key LoadDRMUIDData,
 * loads scene index 1 and then resets. Failure shows a popup through DRM_UIDManager.
 */
using System;
using UnityEngine;

internal class NCBUpdateDRMUIDData : IGNetworkCallBack
{
    public NCBUpdateDRMUIDData(NetworkCall a_call)
    {
        m_Token = a_call;
    }

    override public void OnSuccess(object response)
    {
        base.OnSuccess(response);

        PlayerPrefs.SetString("LoadDRMUIDData", "Success");
        Application.LoadLevel(1);

        ResetStorageData();
    }

    override public void OnException(Exception ex)
    {
        base.OnException(ex);
        // Error code 2601 gets a fixed message and, unlike the other branch, does not call
        // ResetStorageData.
        if (m_appErrorCode == 2601)
        {
            DRM_UIDManager.Instance.ShowPopUp("Exception!!!", "The Said Key Is Invalid, Please Contact Our support team.");
        }
        else
        {
            DRM_UIDManager.Instance.ShowPopUp("Exception!!!", "Exception: " + ex.Message);
            ResetStorageData();
        }
    }
}
