/*
 * Stand-in for NGUI's UIPlayAnimation, which plays an animation when its object is tapped. The game
 * only switches it on and off, so it holds nothing.
 */
using UnityEngine;

public class UIPlayAnimation : MonoBehaviour
{
}
