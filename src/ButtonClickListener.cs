/*
 * Passes NGUI clicks to a listener along with buttonId. This happens only when the UIButton on the
 * same object exists, is enabled and is not in the Disabled state.
 */
using UnityEngine;

public class ButtonClickListener : MonoBehaviour
{
    public OnButtonClickListener buttonClickListener;
    /// <summary>
    /// -1 means no id has been set in the inspector.
    /// </summary>
    public int buttonId = -1;
    public UIButton button;

    private void Awake()
    {
        this.button = base.GetComponent<UIButton>();
    }

    private void OnClick()
    {
        if (this.button != null && this.button.enabled && this.button.isEnabled && this.button.state != UIButtonColor.State.Disabled)
        {
            LogUtils.w("on click!" + this.buttonId);
            if (this.buttonClickListener != null)
            {
                this.buttonClickListener.OnButtonClick(this.buttonId);
            }
        }
    }
}
