/*
 * Touch delegate categories: NONE is zero and UI is one.
 */
using UnityEngine;
public enum TouchDelegateType
{
	NONE,
	UI,
}
