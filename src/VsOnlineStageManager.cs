/*
 * The online-versus panel of the level screen: stage choice, matching, and the back step;
 * passes a match result on to the matching screen.
 */
// Behaviour comes with issue [versus]
using UnityEngine;

public class VsOnlineStageManager : MonoBehaviour, OnButtonClickListener
{
    public void Show(int index)
    {
    }

    public void OnButtonClick(int buttonId)
    {
    }

    public void OnMatchResultRecieved()
    {
    }
}
