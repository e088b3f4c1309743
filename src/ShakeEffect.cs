/*
 * Shakes the camera on a shot or a hit.
 */
// Behaviour comes with issue [shooting]
using UnityEngine;

public class ShakeEffect : MonoBehaviour
{
}
