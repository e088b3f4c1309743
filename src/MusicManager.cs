/*
 * Plays the background music of every scene: one object kept across scenes holds a track for
 * the menu and level screens (0) and one for the game (1); it plays the current scene's track
 * and mutes or unmutes the music. Made on first use when no scene holds one.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour
{
    public AudioSource[] musics;

    static MusicManager _instance;

    public static MusicManager GetInstance()
    {
        if (_instance == null)
        {
            _instance = Object.FindObjectOfType(typeof(MusicManager)) as MusicManager;
        }
        if (_instance == null)
        {
            new GameObject("MusicManager").AddComponent<MusicManager>();
        }
        return _instance;
    }

    void Awake()
    {
        if (_instance != null && _instance != this)
        {
            Destroy(gameObject);
            return;
        }
        _instance = this;
        DontDestroyOnLoad(gameObject);
        if (musics == null || musics.Length < 2)
        {
            musics = new AudioSource[2];
        }
        for (int i = 0; i < musics.Length; i++)
        {
            if (musics[i] == null)
            {
                GameObject track = new GameObject("music" + i);
                track.transform.parent = transform;
                musics[i] = track.AddComponent<AudioSource>();
            }
        }
        ChangeMusic();
    }

    /* Plays the current scene's track, muted when the music is off. */
    public void ChangeMusic()
    {
        SetMusicOn(GameVar.GetMusicOn());
    }

    public void SetMusicOn(bool musicOn)
    {
        int track = Application.loadedLevel == 3 ? 1 : 0;
        for (int i = 0; i < musics.Length; i++)
        {
            musics[i].mute = !musicOn;
            if (i != track && musics[i].isPlaying)
            {
                musics[i].Stop();
            }
        }
        if (!musics[track].isPlaying)
        {
            musics[track].Play();
        }
    }
}
