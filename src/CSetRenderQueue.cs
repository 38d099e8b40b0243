/*
 * Gives this object's renderer a private copy of its shared material with renderQueue set to the
 * inspector value, 3000 by default, so other objects using the shared material keep their own
 * queue. OnDestroy destroys that copy.
 */
using UnityEngine;

public class CSetRenderQueue : MonoBehaviour
{
	Material mMat;
	public int renderQueue =3000;
	
	private void Start ()
	{
		Renderer rendererComponent = GetComponent<Renderer>();

		if (rendererComponent == null)
		{
			Renderer _child = gameObject.GetComponent<Renderer>();

			if (_child != null)
			{
				rendererComponent = _child.GetComponent<Renderer>();
			}
		}

		if (rendererComponent == null)
		{
			ParticleSystem _child = gameObject.GetComponent<ParticleSystem>();

			if (_child != null)
			{
				rendererComponent = _child.GetComponent<Renderer>();
			}
		}

		if (rendererComponent != null)
		{
			// Copying the shared material leaves the original asset's queue unchanged.
			mMat = new Material(rendererComponent.sharedMaterial);
			
			mMat.renderQueue = renderQueue;
			
			rendererComponent.material = mMat;
		}
	}

	void OnDestroy ()
	{
		if (mMat != null)
		{
			Destroy (mMat);
		}
	}
	
}
