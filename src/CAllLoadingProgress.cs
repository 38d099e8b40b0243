/*
 * Keeps a loading bar alive across scene loads; Instance is only set in Start, and SetProgress
 * writes the bar value directly.
 */
using UnityEngine;

public class CAllLoadingProgress : MonoBehaviour {

    public UIProgressBar bar;
    public static CAllLoadingProgress Instance;
	void Start () {
        DontDestroyOnLoad(gameObject);
        Instance = this;
        bar.value = 0.1f;
	}

    public void SetProgress(float value)
    {
        bar.value = value; 
    }
}
