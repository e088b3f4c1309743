/*
 * Holds the alpha of a set of hurt overlay sprites. The property reads the first sprite and writes
 * all of them, disabling each one at zero or below. Start clears the alpha, and startHurt flags an
 * increase and sets its cap.
 */
using UnityEngine;

public class HurtFadeController : MonoBehaviour 
{
	public UISprite[] hurtFadeSprites;
	public bool isHurting;
	public bool isIncreasing; // 增加半透渐黄
	public float increaseSpeed = 5.0f; 
	public float decreaseSpeed = 3.0f;
	public float maxAlpha = 1.5f;
	
	private float alpha{
		get
		{
			if(hurtFadeSprites != null && hurtFadeSprites.Length > 0)
			{
				return hurtFadeSprites[0].alpha;
			}
			return 0;
		}
		set
		{
			
			if(hurtFadeSprites != null && hurtFadeSprites.Length > 0)
			{
				foreach(UIWidget widget in hurtFadeSprites)
				{
					widget.alpha = value;
					if(value <= 0)
					{
						widget.enabled = false;
					}else
					{
						widget.enabled = true;
					}
				}
			}
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		isIncreasing = false;
		alpha = 0;
	}
	
	public void startHurt(int hp)
	{
		isIncreasing = true;
		increaseSpeed = 5f;
		// The cap grows as hp falls: hp 100 gives 1, hp 40 gives 1.9, and hp 0 gives 2.5.
		maxAlpha = 1+(100-hp)/100f*1.5f;
	}
	
	public float GetAlpha()
	{
		return alpha;
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
