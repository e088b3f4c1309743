/*
 * The exit dialog of the menu; Hide closes it.
 */
using UnityEngine;

public class DialogExitController : MonoBehaviour
{
    public void Hide()
    {
        GameHelper.DismissDialog(gameObject);
    }
}
