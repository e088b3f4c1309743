/*
 * Moves the object from startPos to endPos after timeDelay, then rests for 3 to 4 seconds and
 * repeats. Awake deactivates the whole object on small phones or old SDK levels.
 */
using System;
using UnityEngine;

public class ChristmasMan : MonoBehaviour
{
	private float time;

	private float timeDelta;

	public Vector3 startPos;

	public Vector3 endPos;

	public float timeDelay = 1f;

	public float speed = 1f;

	private void Awake()
	{
		if (GlobalDefine.IsSmallPhone() || Platform.GetSDKLevel() < Var.DISABLE_ANDROID_SDK_LEVEL)
		{
			base.gameObject.SetActiveRecursively(false);
			LogUtils.w("=====christmas man disabled");
		}
	}

	private void Start()
	{
		this.time = 0f;
		this.timeDelta = 3f + UnityEngine.Random.value;
	}

	private void Update()
	{
		this.time += Time.deltaTime;
		if (this.time >= this.timeDelay)
		{
			// The trip lasts 1 / speed seconds; speed 0.5 takes 2 seconds. Lerp clamps t past 1,
			// so the object holds at endPos.
			float t = (this.time - this.timeDelay) * this.speed;
			this.transform.position = Vector3.Lerp(this.startPos, this.endPos, t);
			if (t > 1f)
			{
				this.timeDelta -= Time.deltaTime;
				if (this.timeDelta < 0f)
				{
					this.timeDelta = 3f + UnityEngine.Random.value;
					// Setting time back to timeDelay makes the next trip start at startPos
					// immediately.
					this.time = this.timeDelay;
				}
			}
		}
	}
}
