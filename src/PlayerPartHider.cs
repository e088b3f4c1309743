/*
 * Sits on a character model and hides the parts the shop preview must not show (the parts
 * listed in the inspector, such as the rifle the character holds in the game).
 */
using UnityEngine;

public class PlayerPartHider : MonoBehaviour
{
    public GameObject[] parts;

    public void HideParts()
    {
        for (int i = 0; i < parts.Length; i++)
        {
            if (parts[i] != null)
            {
                parts[i].SetActive(false);
            }
        }
    }
}
