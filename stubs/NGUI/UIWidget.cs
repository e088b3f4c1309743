/*
 * Stand-in for NGUI's widgets: UIWidget and the three the game draws with (UILabel, UISprite,
 * UITexture). Nothing is drawn; each widget keeps the state the game gives it.
 */
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    Color mColor = Color.white;
    Material mMaterial;
    int mWidth = 100;
    int mHeight = 100;

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    /* The alpha of the widget's color, as in NGUI. */
    public float alpha
    {
        get { return mColor.a; }
        set { mColor.a = value; }
    }

    public int width
    {
        get { return mWidth; }
        set { mWidth = value; }
    }

    public int height
    {
        get { return mHeight; }
        set { mHeight = value; }
    }

    public Material material
    {
        get
        {
            if (mMaterial == null)
            {
                mMaterial = new Material();
            }
            return mMaterial;
        }
    }

    /* Snaps the widget to whole pixels. */
    public void MakePixelPerfect()
    {
        Vector3 p = transform.localPosition;
        transform.localPosition = new Vector3((float)System.Math.Round(p.x), (float)System.Math.Round(p.y), p.z);
    }
}

public class UILabel : UIWidget
{
    string mText = "";

    /* Kept as given, color markup such as "[00ff00]" included. */
    public string text
    {
        get { return mText; }
        set { mText = value; }
    }
}

public class UISprite : UIWidget
{
    public enum Flip
    {
        Nothing,
        Horizontally,
    }

    string mSpriteName = "";
    float mFillAmount = 1f;
    Flip mFlip = Flip.Nothing;

    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value; }
    }

    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = Mathf.Clamp01(value); }
    }

    public Flip flip
    {
        get { return mFlip; }
        set { mFlip = value; }
    }
}

public class UITexture : UIWidget
{
    Texture mTexture;

    public Texture mainTexture
    {
        get { return mTexture; }
        set { mTexture = value; }
    }
}
