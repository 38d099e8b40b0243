// Stand-in for the Infinite List NGUI add-on's pooled list item: it is visible while active in its panel.
using UnityEngine;

public class InfiniteItemBehavior : MonoBehaviour
{
	public MonoBehaviour listPopulator;
	public UIPanel panel;
	public int itemNumber;
	public int itemDataIndex;
	bool m_bActivated;

	public void Activate() { m_bActivated = true; }

	public bool verifyVisibility() { return m_bActivated && panel != null && gameObject.activeInHierarchy; }
}
