/*
 * Enumerates the kinds of visual response a button can show when activated.
 */
using UnityEngine;



public enum ButtonActivedType
{
	None = 0,
	ChangeScale,
	ChangeColor,
	ChangeTexture,
	Animated,
	Extend,
};
