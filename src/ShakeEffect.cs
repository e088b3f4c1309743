/*
 * Shakes its object about its place for a moment (the gun's kick on a shot), then puts it back.
 */
using UnityEngine;

public class ShakeEffect : MonoBehaviour
{
    public float amount = 0.02f;
    public float duration = 0.2f;

    private float timeLeft;
    private Vector3 origin;

    public void Shake()
    {
        if (timeLeft <= 0f)
        {
            origin = transform.localPosition;
        }
        timeLeft = duration;
    }

    private void Update()
    {
        if (timeLeft <= 0f)
        {
            return;
        }
        timeLeft -= Time.deltaTime;
        if (timeLeft > 0f)
        {
            transform.localPosition = origin + new Vector3(Random.Range(-amount, amount), Random.Range(-amount, amount), 0f);
        }
        else
        {
            transform.localPosition = origin;
        }
    }
}
