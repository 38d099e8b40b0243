using System;
using System.Linq;
using UnityEngine;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.abTest;

/// <summary>
/// Global AB test manager - It handals the following:
/// => Manages all ABTest initialization and usage methods
/// NOTE - Refer to App42 AB testing setup documentation for further information
/// </summary>
public class ABTestManager : Singleton<ABTestManager>, ISingleton, App42CallBack
{
    #region Class Variables
    /// <summary>
    /// abTest service to be used for AB Testing
    /// </summary>
    ABTestService m_servABTest;
    
    /// <summary>
    /// Set to false whenever the service is (re)built or an exception is received.
    /// </summary>
    bool m_bIsInitialized;
    
	/// <summary>
    /// Contains the previous ABTest variant token for AB testing. The ABTest token is used in OnSuccess and OnException 
    /// </summary>
    ABTestTokenType m_ABTestToken;
    #endregion // Class Variables

    #region Initialization
    #region private
    /// <summary>
    /// Private Constructor
    /// </summary>
    private ABTestManager()
    {
    }
    #endregion

    #region Properties
    /// <summary>
    /// Gets a value indicating whether this instance is initialized.
    /// </summary>
    /// <value><c>true</c> if this instance is initialized; otherwise, <c>false</c>.</value>
    public bool IsInitialized
    {
        get
        {
            // This always returns false and never reads m_bIsInitialized.
            return false;
        }
    }
    #endregion
    #region Public Methods
    /// <summary>
    /// Call created callback.
    /// It used to craete AB Testing Service, That is required for AB Testing
    /// </summary>
    public void OnInstanceCreated()
    {
        ReInitialize();
    }
	
	/// <summary>
    /// Reinitializes ABTest Service.
    /// </summary>
    public void ReInitialize()
    {
        //check to see if user is online
        if (Singleton<NetworkManager>.Instance.IsOnline == false)
        {
            return;
        }

        DebugUtils.Log("ABTestManager Initialized", (int)CLogTypes.ABTEST, DebugCategory.ALL);
        // The flag is cleared before the service is rebuilt, so a new service always starts out as
        // not initialized.
        m_bIsInitialized = false;       
        m_servABTest = Singleton<NetworkManager>.Instance.ServiceAPI.BuildABTestService();
    }
	
	/// <summary>
    /// Gets the AB test data.
    /// Only logs the requested test name.
    /// </summary>
    /// <param name="a_strTestName">The name of the AB test in App42 cloud which you are testing.</param>
    public void GetABTestData (string a_strTestName)
    {
        // This only logs the name. It makes no service request and leaves m_ABTestToken unchanged.
        DebugUtils.Log("GetABTest Called ABTestName ->" + a_strTestName, (int)CLogTypes.ABTEST, DebugCategory.ALL);
    }
	
	/// <summary>
    /// ABTest - Gets the variant.
    /// Not used. This was built for personalized use in A/B testing.
    /// </summary>
    public void GetVariantData(string a_strVariantName)
    {
    }
	
	
	// NOTE --> Each return call is specific to ABTest, NOT a universal SDK return call *REF App42 documentation
    #region App42 CallBack Handlers
    /// <summary>
    /// Recieves App42 callback response from initiation of ABTest. 
    /// </summary>
    /// <param name="response">Response containing abtesting data.</param>
    public void OnSuccess(object response)
    {
        DebugUtils.Log("ABTestManager -> OnSuccess() called", (int)CLogTypes.ABTEST, DebugCategory.ALL);
        DebugUtils.Log("response: " + response, (int)CLogTypes.ABTEST, DebugCategory.ALL);
        // This is a direct cast, so a response of any other type throws InvalidCastException. A
        // null response leads to NullReferenceException on the next line.
        com.shephertz.app42.paas.sdk.csharp.abTest.ABTest abTest = (com.shephertz.app42.paas.sdk.csharp.abTest.ABTest)response;
        string testName = abTest.GetName();
        DebugUtils.Log("ABTest Name : " + testName, (int)CLogTypes.ABTEST, DebugCategory.ALL);
            // Only the first variant is read. An empty variant list throws here, before the token
            // switch runs.
            DebugUtils.Log("Variant Name : " + abTest.GetVariantList()[0].GetName(), (int)CLogTypes.ABTEST, DebugCategory.ALL);
            DebugUtils.Log("ProfileJSON  : " + abTest.GetVariantList()[0].GetProfileJSON(), (int)CLogTypes.ABTEST, DebugCategory.ALL);
        
            // The token decides what the response is used for. Under none or VariantData the
            // response is only logged.
            switch (m_ABTestToken)
            {
                case ABTestTokenType.ABTestData:                                           
                    ABTestData.Instance.LoadDataCallBack(abTest.GetName(), abTest.GetVariantList()[0].GetName(), new JSON(abTest.GetVariantList()[0].GetProfileJSON()));
                    // The impression is posted with a count of 1 for the variant that was just
                    // loaded.
                    Singleton<IXVANIAEventPost>.Instance.PostTestImpression(abTest.GetName(), abTest.GetVariantList()[0].GetName(), 1);
                    break;
                case ABTestTokenType.VariantData:                                        
                    break;
            }
    }

    /// <summary>
    /// Called on App42 Exception.
    /// NOTE - This method will still be called via return call when there is no need for ABTest services, make sure to watch out for this!
    /// You will still know if a competent exception has been made in debug window. 
    /// </summary>
    /// <param name="ex">Contains run-time error messages relating to ABTest services.</param>
    public void OnException(System.Exception ex)
    {
        // This is a direct cast, so an exception that is not an App42Exception throws here and no
        // flag reset happens.
        App42Exception exception = (App42Exception)ex;
        string errorDetail = exception.Message;
        int appErrorCode = exception.GetAppErrorCode();
        int httpErrorCode = exception.GetHttpErrorCode();
        DebugUtils.Log("OnException -> httpErrorCode: " + httpErrorCode + "\tappErrorMsg : " + errorDetail, (int)CLogTypes.ABTEST, DebugCategory.ALL);

        // App42 app error codes are mapped to log messages. 1400 and 5800 are handled the same
        // way. Any other code logs the SDK's own message.
        switch (appErrorCode)
        {
            case 1400:
                DebugUtils.Error("ABTestManagerException: NOT FOUND - Test either does not exist or it is not active.");
                break;
            case 5800:
                DebugUtils.Error("ABTestManagerException: NOT FOUND - Test either does not exist or it is not active.");
                break;
            case 1401:
                 DebugUtils.Error("ABTestManagerException: UNAUTHORIZED - Client is not authorized");
                break;
            case 1500:
                DebugUtils.Error("ABTestManagerException: INTERNAL SERVER ERROR - Internal Server Error. Please try again.");
                break;
            case 5801:
                DebugUtils.Error("ABTestManagerException: NOT FOUND - Variant Not defined in given test.");
                break;
            case 5802:
                DebugUtils.Error("ABTestManagerException: BAD REQUEST - Variant Division Does Not Equal to 100.");
                break;
            case 5803:
                DebugUtils.Error("ABTestManagerException: BAD REQUEST - The request parameters are invalid. Goal Achieved is not applicable for Data-driven type..");
                break;
            default:
                string errMessage = exception.GetMessage();
                DebugUtils.Error("ABTestManager Unhandled Exception: " + errMessage);
                break;
        }
        // Every exception, whatever its code, marks the manager as not initialized.
        m_bIsInitialized = false;
    }
    #endregion // App42 CallBack Handlers
    #endregion // Public Methods
    #endregion // Initiailzation

    #region Enums
    /// <summary>
    /// Used to determine which data is being set.
    /// </summary>
    private enum ABTestTokenType
    {
        /// <summary>
        /// This is the default value of an unassigned token field.
        /// </summary>
        none = 0,                                   // reset value
        ABTestData = 1,                             // used on OnSuccess and OnException
        VariantData = 2                            // used on OnSuccess and OnException
    }
    #endregion // Enums

    #region Class ABTest_Data 
    /// <summary>
    /// Class Holding information of ABTest data to be used for AB Testing in app42.
    /// </summary>
    public static class ABTest_Data
    {
        #region Members

        public static string MasterDataTableFileName
        {
            get
            {
                // A null or empty value falls back to "MasterTableData", so assigning an empty
                // string restores the default on the next read.
                if (string.IsNullOrEmpty(m_strMasterDataTableFileName))
                {
                    //NOTE
                    //Here we setup the local key for accessing our master data tables from our master data table property list
                    m_strMasterDataTableFileName = "MasterTableData";   
                }
                return m_strMasterDataTableFileName;
            }
            set
            {
                m_strMasterDataTableFileName = value;
            }
        }
        private static string m_strMasterDataTableFileName = string.Empty;
        #endregion // Class ABTest_Data
    }
    #endregion // Class Definitions
}
