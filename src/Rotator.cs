/*
 * Spins its object about its axis at speed degrees per second while enabled.
 */
// Behaviour comes with issue [shooting]
using UnityEngine;

public class Rotator : MonoBehaviour
{
    public float speed;
}
