/*
 * Input delegate categories, plus an interface that reports whether it is active and handles key
 * and touch events.
 */
using UnityEngine;


public enum InputDelegateType
{
	UI,
	GAMESCENE,
}

public interface InputDelegate
{
	bool HandleKeyUpEvent(KeyCode keyCode);
	bool HandleKeyDownEvent(KeyCode keyCode);
	bool HandleKeyEvent(KeyCode keyCode);
	bool IsActive();

	bool HandleTouchEvent();
}
