/*
 * Test logs, scales this object to unit size over 0.2 seconds, and has Finsih log once that tween
 * finishes.
 */
using UnityEngine;

public class ButtonTest : MonoBehaviour
{
    public ButtonTest()
    {
    }

    public void Test()
    {
        Debug.Log("Test");

        TweenScale anim = TweenScale.Begin(gameObject, 0.2f, new Vector3(1.0f, 1.0f, 1.0f));
        EventDelegate.Add(anim.onFinished, Finsih, true);
    }

    private void Finsih()
    {
        Debug.Log("Finsh");
    }
}
