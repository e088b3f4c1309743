/*
 * The rolling opponent icon of the matching screen: rolls through the head icons until a
 * result is set, then slows down over a few more icons and stops on it (state 4). Without a
 * result it rolls for the given time at most, then stands still (state 0).
 */
using UnityEngine;

public class Wheel : MonoBehaviour
{
    const int STATE_IDLE = 0;
    const int STATE_ROLLING = 1;
    const int STATE_SLOWING = 2;
    public const int STATE_STOPPED = 4;

    const float STEP_TIME = 0.1f;       // seconds per icon at speed 1
    const float SLOW_DOWN = 1.3f;       // each icon while slowing lasts this much longer
    const float SLOWEST_STEP = 0.3f;    // it stops on the result once an icon lasts this long

    UISprite sprite;
    int state = STATE_IDLE;
    int iconIndex;
    int resultIndex = -1;
    float duration;
    float elapsed;
    float stepTime;
    float stepElapsed;

    /* Rolls for duration seconds at most from startIndex, speed icons per STEP_TIME. */
    public void StartRolling(float duration, int startIndex, int speed)
    {
        sprite = GetComponent<UISprite>();
        this.duration = duration;
        elapsed = 0f;
        stepElapsed = 0f;
        stepTime = STEP_TIME / Mathf.Max(1, speed);
        resultIndex = -1;
        iconIndex = startIndex % Var.MAX_ICON_COUNT;
        ShowIcon();
        state = STATE_ROLLING;
    }

    public void SetResult(int iconIndex)
    {
        resultIndex = iconIndex;
        if (state == STATE_ROLLING)
        {
            state = STATE_SLOWING;
        }
    }

    public int GetState()
    {
        return state;
    }

    void Update()
    {
        if (state != STATE_ROLLING && state != STATE_SLOWING)
        {
            return;
        }
        elapsed += Time.deltaTime;
        if (state == STATE_ROLLING && elapsed >= duration)
        {
            state = STATE_IDLE;
            return;
        }
        stepElapsed += Time.deltaTime;
        if (stepElapsed < stepTime)
        {
            return;
        }
        stepElapsed = 0f;
        iconIndex = (iconIndex + 1) % Var.MAX_ICON_COUNT;
        ShowIcon();
        if (state == STATE_SLOWING)
        {
            if (stepTime >= SLOWEST_STEP && iconIndex == resultIndex)
            {
                state = STATE_STOPPED;
            }
            else
            {
                stepTime = Mathf.Min(SLOWEST_STEP, stepTime * SLOW_DOWN);
            }
        }
    }

    void ShowIcon()
    {
        sprite.spriteName = "head" + iconIndex;
    }
}
