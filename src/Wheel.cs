/*
 * The rolling opponent icon of the matching screen: rolls through the head icons until a
 * result is set, then stops on it.
 */
// Behaviour comes with issue [versus]
using UnityEngine;

public class Wheel : MonoBehaviour
{
    public void StartRolling(float duration, int startIndex, int speed)
    {
    }

    public void SetResult(int iconIndex)
    {
    }

    public int GetState()
    {
        return 0;
    }
}
