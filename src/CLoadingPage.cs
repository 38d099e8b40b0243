/*
 * Loading page that copies the asset bundle download fraction from
 * CAssetBundleDownloadedPopupPage.m_Percentage into its own bar and the scene loading handler's
 * bar every frame. The percentage text is rounded up to a multiple of five. Once the fraction
 * reaches 100%, the time since CGameSettings.startTimimg is shown instead of a hint. When the FTUE
 * is complete, a coroutine also swaps in a new hint every five seconds from a list chosen by the
 * "loadingRms" PlayerPrefs value.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class CLoadingPage : CUIPage
{
    #region Variables

    public UILabel m_LoadingText;

    public UILabel m_PercentageText;

    public UIProgressBar m_DownloadProgressBar;

    public UILabel NoteText;

    List<string> m_lstHint = new List<string>();

    /// <summary>
    /// Starts at -1 so the first random pick is never rejected as a repeat.
    /// </summary>
    int m_lastHintCounter = -1;

    #endregion
    #region Inherited Functions

    public override void Initialize()
    {
        base.Initialize();

        m_PageId = CUIPage.EUIPageId.GameLoading;
    }

    protected override void OnStart()
    {
        base.OnStart();

        LoadHintDataFromJSON();

        // Hints cycle only after the FTUE is complete; otherwise m_LoadingText changes only
        // through the load-time message in Update.
        if (GameFSM.FTUEManager.GetStatus() == CFTUEManager.eFTUEStatus.Complete)
        {
            StartCoroutine(UpdateHints());
        }
    }
    void Update()
    {
        // The bar and percentage text stay hidden until the fraction is above zero.
        if (CAssetBundleDownloadedPopupPage.m_Percentage > 0)
        {
            m_DownloadProgressBar.gameObject.SetActive(true);
            m_PercentageText.gameObject.SetActive(true);

            m_DownloadProgressBar.value = CAssetBundleDownloadedPopupPage.m_Percentage;
            // Also drives the scene loading handler's bar so both bars show the same fraction.
            MBSingleton<CSceneLoadingHandler>.Instance.progressBar.value = CAssetBundleDownloadedPopupPage.m_Percentage;


            //to show the progress in text.
            int progress = (int)(m_DownloadProgressBar.value * 100);
            NoteText.text = string.Empty;
            if (progress >= 100)
            {
                float startTime;
                // If startTimimg does not parse as a float, the loading text is left unchanged.
                if (float.TryParse(CGameSettings.startTimimg, out startTime))
                    m_LoadingText.text = "Time taken to load: " + (int)(Time.realtimeSinceStartup - startTime) + " seconds";
            }
            // Rounds up to the next multiple of five; for example, 0.42 gives 42, and 42 % 5 = 2,
            // so 42 + 3 = 45 and "45%" is shown, while 0.40 shows "40%".
            if (progress % 5 == 0)
                m_PercentageText.text = progress + "%";
            else
            {
                progress = progress + (5 - progress % 5);
                m_PercentageText.text = progress + "%";
            }
        }
    }

    private void LoadHintDataFromJSON()
    {
        int temp = PlayerPrefs.GetInt("loadingRms");
        if (temp == 1)
        {
            m_lstHint.Add("Filling the bat with NOS");
            m_lstHint.Add(" Practicing victory dance");
            m_lstHint.Add(" Adjusting ball flight");
            m_lstHint.Add(" Carving wood for wickets");
            m_lstHint.Add(" Calibrating blue skies");
            m_lstHint.Add(" Deciding what message to display next");

            m_lstHint.Add(" Deleting dot balls");
            m_lstHint.Add(" Mopping off the rain");
            m_lstHint.Add(" Synthesizing gravity");
            m_lstHint.Add(" Keep calm and let it load");
            m_lstHint.Add(" Shoving coal in the server");

            m_lstHint.Add(" Counting backwards from infinity");
            m_lstHint.Add(" Testing your patience");
            m_lstHint.Add(" Moving the satellite into position");
            m_lstHint.Add(" Preparing the time machine");
        }
        else
            if(temp == 2)
            {
                m_lstHint.Add(" Get rewards for winning matches in World Tour");
                m_lstHint.Add(" Use silver to buy and train cards");
                m_lstHint.Add(" Sync and save to avoid data loss");
                m_lstHint.Add(" Ground shots are easier to hit than lofted");
                m_lstHint.Add(" Switch camera angles in pause menu");
                m_lstHint.Add(" Buy slots to increase inventory size");
                m_lstHint.Add(" Merge 2 cards of the highest level in a tier to upgrade ");
                m_lstHint.Add(" Play quick matches when offline");
                m_lstHint.Add(" Problems? Contact: support@gamehelp.example");
                m_lstHint.Add(" Follow 'Pro Cricket 2015' on Facebook or Twitter");
                m_lstHint.Add(" Complete daily objectives to earn gold");
                m_lstHint.Add(" Complete achievements to earn gold");
            }
    }


    IEnumerator UpdateHints()
    {

        if (m_lstHint.Count > 0)
        {
            int tempHintCounter = 0;

            // Draws again until the index differs from the previous hint's index.
            do
            {
                tempHintCounter = UnityEngine.Random.Range(0, m_lstHint.Count);

            } while (tempHintCounter == m_lastHintCounter);


            m_lastHintCounter = tempHintCounter;
            m_LoadingText.text = m_lstHint[tempHintCounter];
        }
        else
        {
            DebugUtils.Log("No Hint Text Found.");

            m_LoadingText.text = string.Empty;
        }

        yield return new WaitForSeconds(5);

        // Each run starts the next run after the five-second wait, so hints keep changing while
        // this component's object stays active.
        StartCoroutine(UpdateHints());
    }

    #endregion
}
