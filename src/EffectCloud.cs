/*
 * Drifts the main texture sideways every frame by a fixed step scaled by speed.
 */
using UnityEngine;

public class EffectCloud : MonoBehaviour
{

	public float speed = 1.0f;

	void Update()
	{
		Vector2 uv = renderer.material.mainTextureOffset;
		Vector2 uv2 = new Vector2(uv.x - 0.00008f * speed, uv.y);
		renderer.material.SetTextureOffset("_MainTex", uv2);
	}
}
