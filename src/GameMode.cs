/*
 * Game modes; SinglePlayer is an alias that shares Single's value, zero.
 */
using UnityEngine;
using System;

public enum GameMode
{
	Single,
	Vs,
	Reward,
	VsOnline,
	Gift,
	SinglePlayer = Single
};
