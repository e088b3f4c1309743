/*
 * Stand-in for NGUI's UISlider, a progress bar: it keeps its value in [0, 1].
 */
using UnityEngine;

public class UISlider : MonoBehaviour
{
    float mValue;

    public float value
    {
        get { return mValue; }
        set { mValue = Mathf.Clamp01(value); }
    }
}
