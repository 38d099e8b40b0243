/*
 * Places and sizes a pitch marker. Percentage offsets are mapped onto the bowler pitch limits from
 * CGameModuleHandler. The resulting point, plus a random spread sized by the marker radius, is
 * sent back as the bounce position. The marker can also be rescaled, hidden or glided between two
 * points over totalTime by a coroutine.
 */
using UnityEngine;
using System.Collections;

public class CMarkerAdjustment : MonoBehaviour
{
    Vector3 m_topLeftLimit;
    Vector3 m_bottomRightLimit;

    Vector3 v3StartPos;
    Vector3 v3DownPos;
    float factor = 5;
    float fZMap;
    float radius;
    public float totalTime = 0.3f;
    public MeshRenderer m_MeshRenderer;

    void Start()
    {
        CGameModuleHandler.Instance.BowlerPictchData(out m_topLeftLimit, out m_bottomRightLimit);
    }



    public void SetSizeOfmarker(float a_accuracy)
    {
        // The accuracy becomes the radius used for the bounce spread; Y scale stays 0.1.
        radius = a_accuracy;
        transform.localScale = new Vector3(radius, 0.1f, radius);
    }

    public void SetAbsoluteScale(float a_size)
    {
        transform.localScale = new Vector3(a_size, a_size, a_size);
    }

    public void SetMarkerPositionByOffset(float a_xOffset, float a_zOffset)
    {
        CGameModuleHandler.Instance.BowlerPictchData(out m_topLeftLimit, out m_bottomRightLimit);
        float sizeX = m_bottomRightLimit.x - m_topLeftLimit.x;
        float sizeZ = m_topLeftLimit.z - m_bottomRightLimit.z;


        // Only X is halved: limits x −1 to 1 give sizeX 1, so an offset of 50 gives x = 0.5, while
        // z uses the full Z span.
        sizeX /= 2;

        float x = a_xOffset * sizeX / 100;
        float z = a_zOffset * sizeZ / 100;

        transform.position = new Vector3(x, transform.position.y, z);

        // Random point within half the radius, e.g. radius 0.4 gives a spread of up to 0.2.
        Vector2 l_RandomEffect = UnityEngine.Random.insideUnitCircle *  (radius / 2);

        
        CGameModuleHandler.Instance.SetBouncePosition(transform.position, l_RandomEffect);
    }

    public void SetMarkerPosition(Vector3 aPos, Vector3 aRandom)
    {
        transform.position = aPos + aRandom;
    }

	public void SetMarKerMeshRendererActive(bool a_bActive)
	{
		if(m_MeshRenderer != null)
		{
			m_MeshRenderer.enabled = a_bActive;
		}
	}
	/// <summary>
	/// TweenPosition : for marker : from original to approximate position
	/// </summary>
	/// <param name="a_originalPosition">Original position</param>
	/// <param name="a_approximatePosition">Approximate position</param>
	public IEnumerator TweenPositionOriginalToApproximatePosition(Vector3 a_originalPosition,Vector3 a_approximatePosition)
	{
		float currentTime=0;
		// The fraction runs over [0, 1) frame by frame; the assignment after the loop lands
		// exactly on the target, and a totalTime of 0 skips the loop.
		while(currentTime < totalTime)
		{
			//FractionalValue = currentTime/totalTime : in range of (0,1)
			float fractionTime = currentTime/totalTime;
			Vector3 position = Vector3.Lerp(a_originalPosition,a_approximatePosition,fractionTime);

			DebugUtils.Log("name "+gameObject.name+" transform.position = :"+ transform.position ,10,DebugCategory.ALL);

			transform.position= position;

			currentTime += Time.deltaTime;
			yield return 0;
		}

		transform.position = a_approximatePosition;
		DebugUtils.Log(">> at last ->name "+gameObject.name+" transform.position = :"+ transform.position ,10,DebugCategory.ALL);

	}

}//class CMarkerAdjustment ends here
