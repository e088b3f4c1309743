/*
 * A banner that hides itself after a while, then runs the one callback it was given.
 */
// Behaviour comes with issue [versus]
using UnityEngine;

public class SelfDismiss : MonoBehaviour
{
    public void SetOnFinished(EventDelegate onFinished)
    {
    }
}
