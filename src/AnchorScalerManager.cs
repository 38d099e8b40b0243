/*
 * Anchors a UIRect to the camera that renders its layer when Anchorable is set, and rescales the
 * object by screen aspect against 16:9 when Scalable is set.
 */
using UnityEngine;

public class AnchorScalerManager : MonoBehaviour {

	public bool Anchorable;
	public bool Scalable;

	UIRect rect;
	Vector3 localScale;
	float Multiplier;

	// Use this for initialization
	void Start () {
		rect = GetComponent<UIRect>();
		localScale = transform.localScale;
		if (Anchorable)
		{
			rect.SetAnchor(NGUITools.FindCameraForLayer(gameObject.layer).transform);
		}
		SetAnchor();
		SetScale();
	}
	
	// Update is called once per frame
	void Update () {
		SetAnchor();
		SetScale();
	}

	void SetAnchor()
	{
		if (Anchorable && !rect.isAnchored)
		{
			rect.SetAnchor(NGUITools.FindCameraForLayer(gameObject.layer).transform);
		}
	}

	void SetScale()
	{
		if (Scalable)
		{
			// Cleared so the scaling applies once, until Scalable is set true again.
			Scalable = false;
			if (Multiplier == 0){
				// A 2:1 screen gives 2 / 1.778 = 1.125.
				Multiplier = ((float)Screen.width / (float)Screen.height) / (16f / 9f);
			}
			transform.localScale = new Vector3(localScale.x * Multiplier, localScale.y * Multiplier, localScale.z * Multiplier);
		}
	}
}
