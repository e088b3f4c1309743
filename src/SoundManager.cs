/*
 * Plays or stops sounds by id using two parallel arrays, where soundIds[i] names the source at
 * audioSources[i]. Every matching entry is handled, so a repeated id plays several sources, and
 * matches past the end of audioSources are skipped. Playing depends on GameVar.GetSoundOn;
 * stopping does not.
 */
using UnityEngine;


    public class SoundManager : MonoBehaviour
    {
        public SoundIds[] soundIds;
        public AudioSource[] audioSources;

        public void PlaySound(SoundIds SOUND_ID)
        {
            if (GameVar.GetSoundOn() && audioSources != null && soundIds != null)
            {
                for (int i = 0; i < soundIds.Length; i++)
                {
                    if (soundIds[i] == SOUND_ID && i < audioSources.Length)
                    {
                        audioSources[i].Play();
                    }
                }
            }
        }

        public void StopSound(SoundIds SOUND_ID)
        {
            if (audioSources != null && soundIds != null)
            {
                for (int i = 0; i < soundIds.Length; i++)
                {
                    if (soundIds[i] == SOUND_ID && i < audioSources.Length)
                    {
                        audioSources[i].Stop();
                    }
                }
            }
        }
    }
