/*
 * Assigns the serialized material to the line renderer on any frame where the renderer's material
 * reads as null.
 */
using UnityEngine;

public class BowlingLineRenderer : MonoBehaviour {


	#region Variables

	[SerializeField] private LineRenderer _lineRenderer;
	[SerializeField] private Material _lineRenderMaterial;

	#endregion


	void Update() {
		if(_lineRenderer.material == null) {
			// Now lets apply our material!
			_lineRenderer.material = _lineRenderMaterial;
		}
	}
}
