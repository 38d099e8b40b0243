/*
 * Ground shadow that, while enabled, sits at y = 0 under an assigned ball transform and scales its
 * x and z by the ball's height. It starts hidden. EnableShadow shows it and places it at once, and
 * DisableShadow hides it and stops the per-update tracking.
 */
using UnityEngine;


public class CBallShadow : CObjectBehaviour
{
    #region Variables
    private Transform BallTransform = null;
    private MeshRenderer Renderer = null;
    private bool updatePosition = false;
    private Transform SelfTransform = null;

    #endregion

    #region Configurables
    public float MaxSize = 2f;
    public float MinSize = 1f;
    public float MaxHeightToTest = 1.64f;
    public float MinHeightToTest = 0.032f;
    #endregion

    #region  MonoBehaviours
    void Awake()
    {
        Renderer = GetComponent<MeshRenderer>();
        SelfTransform = transform;
    }

    protected override void OnStart()
    {
        base.OnStart();
        DisableShadow();
    }

    #endregion

    #region Class Methods
    internal void SetBallReference(Transform aTransform)
    {
        BallTransform = aTransform;
    }

    /// <summary>
    /// Tracking runs only between EnableShadow and DisableShadow, and only once SetBallReference
    /// has supplied a ball.
    /// </summary>
    protected override void OnLateGameUpdate(float a_fDeltaTime)
    {
        base.OnLateGameUpdate(a_fDeltaTime);
        if (updatePosition)
        {
            if (BallTransform == null)
            {
                return;
            }
            UpdateSizeOfShadow();
            UpdatePositionOfShadow();
        }
    }

    private void UpdateSizeOfShadow()
    {
        Vector3 lBall = BallTransform.position;
        // The height and both ranges go to CUtilities.NormaliseInRange, and its result becomes the
        // x and z scale; the y scale is left alone.
        float lValue = CUtilities.NormaliseInRange(lBall.y, MinHeightToTest, MaxHeightToTest, MinSize, MaxSize);
        Vector3 lLocalScale = SelfTransform.localScale;
        lLocalScale.x = lValue;
        lLocalScale.z = lValue;
        SelfTransform.localScale = lLocalScale;
    }

    private void UpdatePositionOfShadow()
    {
        Vector3 lBall = BallTransform.position;
        lBall.y = 0;
        SelfTransform.position = lBall;
    }

    internal void EnableShadow()
    {
        updatePosition = true;
        Renderer.enabled = true;
        if (BallTransform == null)
        {
            return;
        }
        // Places the shadow at once, so it does not show at its old spot until the next update.
        UpdateSizeOfShadow();
        UpdatePositionOfShadow();
    }

    internal void DisableShadow()
    {
        updatePosition = false;
        Renderer.enabled = false;
    }
    #endregion
}
