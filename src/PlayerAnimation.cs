/*
 * Plays the player's animations on the character models; TIME_LAGONG is how long raising the
 * gun takes, in seconds.
 */
using UnityEngine;

public class PlayerAnimation : MonoBehaviour
{
    public static float TIME_LAGONG = 0.5f;
    public const string animation_prepare = "prepare";
    public const string animation_lagong = "lagong";
    public const string animation_shoot = "shoot";

    public void PlayAnimation(string animationName)
    {
        foreach (Animation characterAnimation in GetComponentsInChildren<Animation>())
        {
            characterAnimation.CrossFade(animationName);
        }
    }
}
