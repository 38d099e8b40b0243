using UnityEngine;

public class CTierName : MonoBehaviour
{
    public UILabel t_name;

    public UIButton m_ThisButton;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void TierSelected()
    {
    }

    /// <summary>
    /// The delegate is added to the button's onClick list; adding it twice makes it fire twice per
    /// click, and an unassigned m_ThisButton throws.
    /// </summary>
    public void AddEventDelegate(EventDelegate aEventDelegate)
    {
        m_ThisButton.onClick.Add(aEventDelegate);
    }
}
