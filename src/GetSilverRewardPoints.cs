using UnityEngine;



[System.Serializable]
public class GetSilverRewardPoints
{
    /// <summary>
    /// Both values are kept as raw strings, so callers must parse them and handle an empty string.
    /// </summary>
    public string m_Currency;
    public string m_TimeSpan;

    #region PUBLIC_FUNCTIONS
    /**
    * \brief Default constructor
    * 
    * purpose to Setdown the default values in the editor
     */
    public GetSilverRewardPoints()
    {

        m_Currency = string.Empty;
        
        m_TimeSpan = string.Empty;

    }
    /**
     * \brief Copy constructor
     * 
     * purpose to copy the values of another instance
      */
    public GetSilverRewardPoints(GetSilverRewardPoints val)
    {
        m_Currency = val.m_Currency;
        
        m_TimeSpan = val.m_TimeSpan;

    }


    #endregion
}
