/*
 * Shows the equipped gun model, one of bows, on a character.
 */
// Behaviour comes with issue [shooting]
using UnityEngine;

public class PlayerChangeEquiptment : MonoBehaviour
{
    public GameObject[] bows;

    public void ChangeBow(int bowIndex)
    {
    }
}
