/*
 * Sits on a dialog and tells whether it is being dismissed (closing but not yet hidden).
 */
// Behaviour comes with issue [menu]
using UnityEngine;

public class DialogDismissListener : MonoBehaviour
{
    public bool IsDismissing()
    {
        return false;
    }
}
