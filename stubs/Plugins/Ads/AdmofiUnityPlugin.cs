// Stand-in for the Admofi Android plugin's Java side: no ad is ever filled, so each request or show is answered on the next frame with onAdmNoAd sent to the AdmofiAndroidManager object.
using System.Collections.Generic;
using UnityEngine;

public class AdmofiUnityPlugin : MonoBehaviour
{
	const string JavaClass = "com.admofi.sdk.lib.and.unity.AdmofiUnityPlugin";

	readonly Queue<string> m_NoFills = new Queue<string>();

	void Awake()
	{
		AndroidJavaObject.JavaClasses[JavaClass] = Call;
	}

	object Call(string a_method, object[] a_args)
	{
		if (a_method == "requestInterstitalAd" || a_method == "requestIncentiviseAd" || a_method == "showInterstitalAd")
		{
			m_NoFills.Enqueue((string)a_args[0]);
		}
		return null;
	}

	void Update()
	{
		for (int count = m_NoFills.Count; count > 0; count--)
		{
			string id = m_NoFills.Dequeue();
			GameObject manager = GameObject.Find("AdmofiAndroidManager");
			if (manager != null)
			{
				manager.SendMessage("onAdmNoAd", id, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
