/*
 * Sits on a balloon: bursts it when a bullet reaches it, with its sound, takes it off the
 * player's balloon count and scores it, ten points scaled by the level's coin scale (ten times
 * on the day's first play). Each balloon of a pattern is given the player and the sounds by
 * BalloonPatternManager.
 */
using UnityEngine;

public class DestroyByContract : MonoBehaviour
{
    const int BALLOON_SCORE = 10;

    private PlayerAiming playerAiming;
    private SoundManager soundManager;

    public void Init(PlayerAiming playerAiming, SoundManager soundManager)
    {
        this.playerAiming = playerAiming;
        this.soundManager = soundManager;
    }

    /* The bullet reached this balloon: the balloon (this object's parent) bursts. */
    public void OnBulletReached()
    {
        if (soundManager != null)
        {
            soundManager.PlaySound(SoundIds.SOUND_BALLOON);
        }
        Destroy(transform.parent.gameObject);
        playerAiming.SetBalloonCount(playerAiming.GetBalloonCount() - 1);
        GameController game = GameController.Instance();
        game.AddScore(BALLOON_SCORE * game.GetRewardCoinScale());
    }
}
