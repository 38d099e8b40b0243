namespace LORROTEC
{
    /// <summary>
    /// Asserts that log a failure and let the caller go on.
    /// </summary>
    public static class CUtility
    {
        public static void Assert(bool a_bCondition, string a_strMessage)
        {
            if (!a_bCondition)
            {
                UnityEngine.Debug.LogError("Assert failed: " + a_strMessage);
            }
        }

        public static void NullAssert(object a_Object, string a_strMessage)
        {
            UnityEngine.Object unityObject = a_Object as UnityEngine.Object;
            Assert(!(a_Object == null || (unityObject is not null && unityObject == null)), a_strMessage);
        }
    }
}
