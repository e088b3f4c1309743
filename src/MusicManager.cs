/*
 * Plays the background music of every scene: switches the track for the current scene and
 * mutes or unmutes it.
 */
// Behaviour comes with issue [menu]
using UnityEngine;

public class MusicManager : MonoBehaviour
{
    public static MusicManager GetInstance()
    {
        return null;
    }

    public void ChangeMusic()
    {
    }

    public void SetMusicOn(bool musicOn)
    {
    }
}
