/*
 * Moves a value from one number to another over a duration. Time runs forwards or backwards
 * (a negative step) and stays within [0, duration]; the value is the linear mix at that time.
 */
using UnityEngine;

public class Interpolator
{
    public enum EaseType
    {
        Linear
    }

    private float from;
    private float to;
    private float duration;
    private float elapsed;

    public static Interpolator CREATE(EaseType easeType, float from, float to, float duration)
    {
        Interpolator interpolator = new Interpolator();
        interpolator.Init(from, to, duration);
        return interpolator;
    }

    public void Init(float from, float to, float duration)
    {
        this.from = from;
        this.to = to;
        this.duration = duration;
        this.elapsed = 0;
    }

    public void Update()
    {
        Update(Time.deltaTime);
    }

    public void Update(float dt)
    {
        elapsed = Mathf.Clamp(elapsed + dt, 0, duration);
    }

    public float Get()
    {
        return Mathf.Lerp(from, to, elapsed / duration);
    }

    public bool IsCompleted()
    {
        return elapsed >= duration;
    }
}
