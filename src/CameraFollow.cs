/*
 * LateUpdate copies follower's world position and rotation onto this object after the frame's
 * Update calls have moved it.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    public Transform follower;
    void LateUpdate()
    {
        transform.position = follower.transform.position;
        transform.rotation = follower.transform.rotation;

    }
}
