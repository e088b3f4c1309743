/*
 * Stand-in for NGUI's buttons: UIButtonColor (the button state) and UIButton (the sprite shown in
 * the normal state). Nothing is drawn; the state is kept for the game to read.
 */
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
    public enum State
    {
        Normal,
        Disabled,
    }

    State mState = State.Normal;
    bool mIsEnabled = true;

    public State state
    {
        get { return mState; }
        set { mState = value; }
    }

    /* Whether the button takes taps; setting it also sets the state to Normal or Disabled. */
    public bool isEnabled
    {
        get { return mIsEnabled; }
        set
        {
            mIsEnabled = value;
            mState = value ? State.Normal : State.Disabled;
        }
    }
}

public class UIButton : UIButtonColor
{
    string mNormalSprite;

    /* The sprite of the normal state: shown at once by the UISprite on the same object. */
    public string normalSprite
    {
        get { return mNormalSprite; }
        set
        {
            mNormalSprite = value;
            UISprite sprite = GetComponent<UISprite>();
            if (sprite != null)
            {
                sprite.spriteName = value;
            }
        }
    }
}
