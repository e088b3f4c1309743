/*
 * Plain stand-in for Unity's standard-assets motion-blur image effect on the camera: blurAmount
 * is its strength (0 to 0.75). Drawing it is the renderer's job, so nothing more is kept here.
 */
using UnityEngine;

public class MotionBlur : MonoBehaviour
{
    public float blurAmount;
}
