/*
 * Spins its object about its axis at speed degrees per second while enabled.
 */
using UnityEngine;

public class Rotator : MonoBehaviour
{
    public float speed;

    private void Update()
    {
        transform.localRotation = transform.localRotation * Quaternion.AngleAxis(speed * Time.deltaTime, Vector3.forward);
    }
}
