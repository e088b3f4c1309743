/*
 * The stage list of the level screen: builds the stages with their lock state, and scrolls
 * to the last stage when asked.
 */
// Behaviour comes with issue [levels]
using UnityEngine;

public class LevelBigManager : MonoBehaviour
{
    public bool scroll_to_end;

    public void ReInit()
    {
    }
}
