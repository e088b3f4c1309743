/*
 * Static helpers that wrap angles by whole turns, remap a value between ranges, interpolate
 * floats, vectors and quaternions, and pick random floats.
 */
using UnityEngine;


public class MathUtil
{
    public static float ClampAngle(float angle, float angleMin, float angleMax)
    {
		// Shifts by whole turns rather than clamping: 370 with range -180..180 becomes 10. The
		// result lands inside the range only if the range spans at least 360.
		while (angle > angleMax)
		{
			angle -= 360;
		}
        while (angle < angleMin)
		{
			angle += 360;
		}
        return angle;
    }
	
	public static float ClampScale(float ratio, float starta, float enda, float startb, float endb)
	{
		// The input range may run either way; ClampScale(5, 0, 10, 100, 200) gives 150, and equal
		// starta and enda divide 0 by 0.
		if (starta < enda)
		{
			ratio = Mathf.Clamp(ratio, starta, enda);
		}
		else
		{
			ratio = Mathf.Clamp(ratio, enda, starta);
		}
		ratio = (ratio - starta) / (enda - starta);
		return startb + ratio * (endb - startb);
	}
	
	/// <summary>
	/// Ratio is not clamped, so values outside 0..1 extrapolate past a or b.
	/// </summary>
	public static float LerpX(float a, float b, float ratio)
	{
		return a  + (b-a) * ratio;
	}
	
	/// <summary>
	/// Blends each component without normalizing, so the result is generally not a unit quaternion.
	/// </summary>
	public static Quaternion LerpX(Quaternion aa, Quaternion bb, float ratio)
	{
		Quaternion qq = new Quaternion();
		qq.x = aa.x + (bb.x-aa.x) * ratio;
		qq.y = aa.y + (bb.y-aa.y) * ratio;
		qq.z = aa.z + (bb.z-aa.z) * ratio;
		qq.w = aa.w + (bb.w-aa.w) * ratio;
		return qq;
	}
	
	public static Vector3 LerpX(Vector3 aa, Vector3 bb, float ratio)
	{
		Vector3 vv = new Vector3();
		vv.x = aa.x + (bb.x-aa.x) * ratio;
		vv.y = aa.y + (bb.y-aa.y) * ratio;
		vv.z = aa.z + (bb.z-aa.z) * ratio;
		return vv;
	}
	
	public static float RandomRange(float min, float max)
	{
		return min + Random.value * (max - min);
	}
}
