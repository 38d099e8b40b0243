using System;
using System.Collections.Generic;

/// <summary>
/// Answer to the latest daily objectives document (MasterTableData, fid
/// "latestObjectives2-&lt;version&gt;", {"version":"n","objectives":"id,id,id"}). A version newer than
/// the user's sets the new objectives, not completed, and saves them; the main menu then shows the
/// current ones.
/// </summary>
internal class NCBLoadLatestObjectives : IGNetworkCallBack
{
    public NCBLoadLatestObjectives(NetworkCall a_call)
    {
        m_Token = a_call;
    }

    public override void OnSuccess(object response)
    {
        base.OnSuccess(response);
        JSON latest = new JSON(jsonDocList[0].GetJsonDoc().ToString());
        int version;
        if (latest.ContainsKey("version") && latest.ContainsKey("objectives") && int.TryParse((string)latest["version"], out version)
            && version > CUserProfileRC.Instance.UserObjectivesData.DaliyObjectiveVersion)
        {
            List<int> ids = new List<int>();
            foreach (string id in ((string)latest["objectives"]).Split(','))
            {
                int objectiveId;
                if (int.TryParse(id, out objectiveId))
                {
                    ids.Add(objectiveId);
                }
            }
            CUserProfileRC.Instance.UserObjectivesData.StartNewDailyObjectives(version, ids.ToArray());
            CUserProfileRC.Instance.SaveAllData(false);
        }
        ResetStorageData();
        CGameFSM.Instance.AfterDailyObjectiveRecived();
    }

    public override void OnException(Exception ex)
    {
        base.OnException(ex);
        Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.None;
        ResetStorageData();
        CGameFSM.Instance.AfterDailyObjectiveRecived();
    }
}
