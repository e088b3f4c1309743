/*
 * Shows the equipped gun model, one of bows, on a character; the others are hidden.
 */
using UnityEngine;

public class PlayerChangeEquiptment : MonoBehaviour
{
    public GameObject[] bows;

    public void ChangeBow(int bowIndex)
    {
        for (int i = 0; i < bows.Length; i++)
        {
            bows[i].SetActive(i == Mathf.Clamp(bowIndex, 0, bows.Length - 1));
        }
    }
}
