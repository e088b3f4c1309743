/*
 * The state of one round of an online match: its wind. A new round gets a random wind of
 * 0.5 to 2, to one decimal, blowing either way, as the hardest single-player levels have.
 */
using UnityEngine;

namespace zenradex
{
    public class CCGameData
    {
        public float WindSpeed;

        public static CCGameData GetRoundState()
        {
            CCGameData data = new CCGameData();
            data.WindSpeed = ((int)(Random.Range(0.5f, 2f) * 10)) * 1f / 10 * ((Random.value >= 0.5f) ? 1 : -1);
            return data;
        }
    }
}
