/*
 * The exit dialog of the menu; Hide closes it.
 */
// Behaviour comes with issue [menu]
using UnityEngine;

public class DialogExitController : MonoBehaviour
{
    public void Hide()
    {
    }
}
