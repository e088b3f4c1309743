/*
 * A banner that hides itself after a while (real time), then runs the one callback it was
 * given; a new callback replaces the old one and restarts the wait.
 */
using UnityEngine;

public class SelfDismiss : MonoBehaviour
{
    public float duration = 1.5f;

    private EventDelegate onFinished;
    private float shownAt;

    public void SetOnFinished(EventDelegate onFinished)
    {
        this.onFinished = onFinished;
        shownAt = Time.realtimeSinceStartup;
    }

    private void OnEnable()
    {
        shownAt = Time.realtimeSinceStartup;
    }

    private void Update()
    {
        if (Time.realtimeSinceStartup - shownAt < duration)
        {
            return;
        }
        gameObject.SetActive(false);
        EventDelegate callback = onFinished;
        onFinished = null;
        if (callback != null)
        {
            callback.Execute();
        }
    }
}
