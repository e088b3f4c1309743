/*
 * Plays the player's animations; TIME_LAGONG is how long raising the gun takes, in seconds.
 */
// Behaviour comes with issue [shooting]
using UnityEngine;

public class PlayerAnimation : MonoBehaviour
{
    public static float TIME_LAGONG = 0.5f;
    public const string animation_prepare = "prepare";

    public void PlayAnimation(string animationName)
    {
    }
}
