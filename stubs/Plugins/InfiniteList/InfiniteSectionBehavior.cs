// Stand-in for the Infinite List NGUI add-on's section header: it is visible while active.
using UnityEngine;

public class InfiniteSectionBehavior : MonoBehaviour
{
	public int itemDataIndex;

	public bool verifyVisibility() { return gameObject.activeInHierarchy; }
}
