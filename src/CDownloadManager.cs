using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Fetches animation clips on request. A requested clip is loaded from Resources
/// (m_strClipFolder + name) in the background and put in GetClips, where the waiting
/// CAnimationGetter finds it by name and takes it out with RemoveClipFromList.
/// </summary>
public class CDownloadManager : MonoBehaviour
{
	private static CDownloadManager s_Instance;
	private static List<AnimationClip> s_lstOfClips = new List<AnimationClip>();

	public string m_strClipFolder = "Animations/";

	public static CDownloadManager Instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = new GameObject("CDownloadManager").AddComponent<CDownloadManager>();
				DontDestroyOnLoad(s_Instance.gameObject);
			}
			return s_Instance;
		}
	}

	public static List<AnimationClip> GetClips
	{
		get { return s_lstOfClips; }
	}

	void Awake()
	{
		if (s_Instance == null)
		{
			s_Instance = this;
		}
	}

	public void GetAnimationClip(string a_strName)
	{
		StartCoroutine(LoadClip(a_strName));
	}

	public void RemoveClipFromList(AnimationClip a_Clip)
	{
		s_lstOfClips.Remove(a_Clip);
	}

	private IEnumerator LoadClip(string a_strName)
	{
		ResourceRequest l_Request = Resources.LoadAsync(m_strClipFolder + a_strName, typeof(AnimationClip));
		yield return l_Request;
		AnimationClip l_Clip = l_Request.asset as AnimationClip;
		if (l_Clip == null)
		{
			DebugUtils.Log("Animation clip not found: " + a_strName, 0, DebugCategory.ANIMATION);
			yield break;
		}
		l_Clip.name = a_strName;
		s_lstOfClips.Add(l_Clip);
	}
}
