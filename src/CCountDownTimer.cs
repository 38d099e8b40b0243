/*
 * Counts m_MaxTime seconds down by frame time and, at zero, sends m_callbackFunctionName to
 * m_CallbackGo, which defaults to this object. If m_AutoReset is set, the timer refills and keeps
 * firing every m_MaxTime seconds.
 */
using UnityEngine;

public class CCountDownTimer : MonoBehaviour {
    [SerializeField]
    private float m_MaxTime;
    [SerializeField]
    private float m_CurrentTime;
    [SerializeField]
    private GameObject m_CallbackGo;
    [SerializeField]
    private string m_callbackFunctionName;
    [SerializeField]
    private SendMessageOptions m_Option;
    [SerializeField]
    private bool m_AutoReset;
    [SerializeField]
    private bool m_AutoStart;

    private bool m_IsStarted;

    void StopTimer()
    {
        // Refills instead of carrying the overshoot over, so 0.02 left with a 0.05 frame restarts
        // at the full m_MaxTime.
        m_CurrentTime = m_MaxTime;
        if (!m_AutoReset)
            m_IsStarted = false;
    }

    void SendMessageGO()
    {
        if (m_CallbackGo)
        {
            m_CallbackGo.SendMessage(m_callbackFunctionName, m_Option);
        }
    }

    void StartTimer()
    {
        m_IsStarted = true;
        m_CurrentTime = m_MaxTime;
    }

    void StartTimer(float a_time)
    {
        m_MaxTime = a_time;
        StartTimer();
    }

    // Update is called once per frame
    void Update () {
        if (m_IsStarted)
        {
            m_CurrentTime -= Time.deltaTime;
            if (m_CurrentTime <= 0.0f )
            {
                StopTimer();
                SendMessageGO();
            }
        }
    }

    void Start()
    {
        if (!m_CallbackGo) m_CallbackGo = gameObject;
        if (m_AutoStart)
            StartTimer();
    }
}
