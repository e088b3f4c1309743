/*
 * Sits on a character model and hides the parts the shop preview must not show.
 */
// Behaviour comes with issue [levels]
using UnityEngine;

public class PlayerPartHider : MonoBehaviour
{
    public void HideParts()
    {
    }
}
