using UnityEngine;

public class CUITester : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
	{
		// Runs a page's lifecycle by hand in order: setup, instantiation, show, start, then the
		// ready notification.
		CUIPage pageToTest = GetComponent<CUIPage>();
		if(pageToTest != null)
		{
			pageToTest.Initialize();
			pageToTest.Instantiations();
			pageToTest.ShowPage();
			pageToTest.DoStart();
			pageToTest.DownloadingComplete();
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
