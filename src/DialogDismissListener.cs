/*
 * Sits on a dialog and tells whether it is being dismissed (closing but not yet hidden). While
 * dismissing, the dialog shrinks for Var.DIALOG_DISMISS_DURATION in real time (the game may be
 * paused) and is then deactivated at its own size.
 */
using UnityEngine;

public class DialogDismissListener : MonoBehaviour
{
    bool dismissing;
    float dismissStart;
    Vector3 scale;

    public bool IsDismissing()
    {
        return dismissing;
    }

    /* Starts the close; a close already under way goes on. */
    public void Dismiss()
    {
        if (dismissing)
        {
            return;
        }
        dismissing = true;
        dismissStart = Time.realtimeSinceStartup;
        scale = transform.localScale;
    }

    void Update()
    {
        if (!dismissing)
        {
            return;
        }
        float t = (Time.realtimeSinceStartup - dismissStart) / Var.DIALOG_DISMISS_DURATION;
        if (t < 1f)
        {
            transform.localScale = Vector3.Lerp(scale, scale * 0.5f, t);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    void OnDisable()
    {
        if (dismissing)
        {
            dismissing = false;
            transform.localScale = scale;
        }
    }
}
