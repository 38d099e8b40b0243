using UnityEngine;

/// <summary>
/// this script is to handle the data r/w from the Offers_<version>.json file(have minimum data for network call to read the all other files)
/// </summary>
[System.Serializable]
public class UpdateInfoPopup
{
    #region PUBLIC
    public UpdateInfoPopup()
    {

        m_isenabled = false;
        m_header = string.Empty;
        m_description = string.Empty;
        m_version = string.Empty;
        m_imageURL = string.Empty;

    }
    /// <summary>
    /// Copies each field. All of them are strings or a bool, so the copy shares no mutable state
    /// with val.
    /// </summary>
    public UpdateInfoPopup(UpdateInfoPopup val)
    {
        m_isenabled = val.m_isenabled;
        m_header = val.m_header;
        m_description = val.m_description;
        m_version = val.m_version;
        m_imageURL = val.m_imageURL;
        

    }
    #endregion

    #region PUBLIC_FIELDS
    /// <summary>
    /// Public fields so JsonUtility and the Unity serializer read and write them; renaming one
    /// breaks existing JSON.
    /// </summary>
    public bool m_isenabled;
    public string m_header;
    public string m_description;
    public string m_version;
    public string m_imageURL;
    #endregion
}
