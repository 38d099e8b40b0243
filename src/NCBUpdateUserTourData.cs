/*
 * Decides whether a new tournament score is saved after searching for the user's existing entry.
 * Success compares against the first document's "score"; a not-found error means nothing is saved
 * yet. AddEventScoreDataAfterSearch does the write, and ResetStorageData runs last on both paths.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Answer to the search for the user's saved tournament score: the new score is written when
/// none is saved yet or when it beats the saved "score".
/// </summary>
internal class NCBUpdateUserTourData : IGNetworkCallBack
{
    private const int DOCUMENT_NOT_FOUND = 2601;
    private const string SCORE_KEY = "score";

    /// <summary>
    /// The new score record given at construction; it must hold "score" for any comparison to run.
    /// </summary>
    private Dictionary<string, object> m_dicScoreData;

    public NCBUpdateUserTourData(NetworkCall a_call, Dictionary<string, object> a_dicScoreData)
    {
        m_Token = a_call;
        m_dicScoreData = a_dicScoreData;
    }

    public override void OnSuccess(object response)
    {
        base.OnSuccess(response);
        // Writing is the default: with no document, no "score" in the new data, or a saved score
        // that is missing or not an integer string, the new data is written. Example: saved "120"
        // and new 150 gives 150 > 120, so it is written; new 120 is not, so a tie keeps the saved
        // score.
        bool shallWrite = true;
        if (jsonDocList != null && jsonDocList.Count > 0 && m_dicScoreData.ContainsKey(SCORE_KEY))
        {
            JSON savedData = new JSON(jsonDocList[0].GetJsonDoc().ToString());
            int savedScore;
            if (savedData.ContainsKey(SCORE_KEY) && int.TryParse((string)savedData[SCORE_KEY], out savedScore))
            {
                shallWrite = Convert.ToInt32(m_dicScoreData[SCORE_KEY]) > savedScore;
            }
        }
        if (shallWrite)
        {
            Singleton<StorageManager>.Instance.AddEventScoreDataAfterSearch(m_dicScoreData);
        }
        ResetStorageData();
    }

    public override void OnException(Exception ex)
    {
        base.OnException(ex);
        // Error 2601 means no score is saved yet, so the new data is written; any other error
        // drops it.
        if (m_appErrorCode == DOCUMENT_NOT_FOUND)
        {
            Singleton<StorageManager>.Instance.AddEventScoreDataAfterSearch(m_dicScoreData);
        }
        ResetStorageData();
    }
}
