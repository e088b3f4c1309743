/*
 * Sits on a balloon: bursts it when a bullet touches it, with its sound, and tells the player.
 */
// Behaviour comes with issue [balloons]
using UnityEngine;

public class DestroyByContract : MonoBehaviour
{
    public void Init(PlayerAiming playerAiming, SoundManager soundManager)
    {
    }
}
