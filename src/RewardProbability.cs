using System;

/// <summary>
/// Pairs a reward quantity with its probability; both are stored exactly as given, with no range
/// check.
/// </summary>
[Serializable]
public class RewardProbability
{
    #region data members

    /// <summary>
    /// The m_quantity.
    /// </summary>
    [UnityEngine.SerializeField]
    private int m_Quantity;

    /// <summary>
    /// The m_probability.
    /// </summary>
    [UnityEngine.SerializeField]
    private float m_Probability;
    #endregion

    #region properties

    /// <summary>
    /// Gets or sets the probability.
    /// </summary>
    /// <value>
    /// The probability.
    /// </value>
    public float Probability
    {
        get { return m_Probability; }
        set { m_Probability = value; }
    }

    /// <summary>
    /// Gets or sets the quantity.
    /// </summary>
    /// <value>
    /// The quantity.
    /// </value>
    public int Quantity
    {
        get { return m_Quantity; }
        set { m_Quantity = value; }
    }
    #endregion

    #region ctor
    /// <summary>
    /// Initializes a new instance of the <see cref="RewardProbability"/> class.
    /// </summary>
    public RewardProbability()
    {
        m_Quantity = 0;
        m_Probability = 0;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="RewardProbability"/> class.
    /// </summary>
    /// <param name="aQunatity">A qunatity.</param>
    /// <param name="aProb">A prob.</param>
    public RewardProbability(int aQunatity, float aProb)
    {
        m_Quantity = aQunatity;
        m_Probability = aProb;
    }
    #endregion

    #region override_methods
    /// <summary>
    /// Used when reward blocks are logged through ToText.
    /// </summary>
    public override string ToString()
    {
        return string.Format("[RewardProbability: Probability={0}, Quantity={1}]",Probability, Quantity);
    }
    #endregion
}
