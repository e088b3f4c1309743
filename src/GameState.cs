/*
 * Game states: None is zero, followed by Prepare through CameraMoveBack in declared order.
 */
using UnityEngine;

public enum GameState
{
	None = 0,
	
	Prepare,

	Idle,

	StartTouching,

	Touching,

	Flying,

	Dead,

	CameraMoveBack
};
