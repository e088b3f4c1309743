/*
 * Both w overloads have empty bodies, so log calls made through this class do nothing.
 */
using UnityEngine;

public class LogUtils
{
	public const bool debug = false;

	public static void w(System.Exception e) {
	}
	
	public static void w(string s) {
	}
}
