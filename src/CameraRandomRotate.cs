/*
 * Sways the object around its start pose: x drifts up to 2 units either side and yaw up to 15
 * degrees. Each axis reverses on crossing its limit, and the step that crossed is undone first.
 * Steps are per frame, so the speed depends on frame rate.
 */
using UnityEngine;

public class CameraRandomRotate : MonoBehaviour
{
	public Vector3 initPosition;

	public Vector3 initAngles;

	public float speedX = 0f;

	public float speedAngle = 0f;

	private float offsetX;

	private float offsetAngle;

	private void OnEnable()
	{
		this.transform.position = this.initPosition;
		this.transform.localEulerAngles = this.initAngles;
	}

	private void Update()
	{
		this.offsetX += this.speedX;
		// Example: speedX 0.5 moves offsetX from 2.0 to 2.5, which is over the limit, so it
		// returns to 2.0 and speedX becomes -0.5.
		if (Mathf.Abs(this.offsetX) > 2f)
		{
			this.offsetX -= this.speedX;
			this.speedX *= -1f;
		}
		this.offsetAngle += this.speedAngle;
		if (Mathf.Abs(this.offsetAngle) > 15f)
		{
			this.offsetAngle -= this.speedAngle;
			this.speedAngle *= -1f;
		}
		this.transform.position = new Vector3(this.initPosition.x + this.offsetX, this.initPosition.y, this.initPosition.z);
		this.transform.localEulerAngles = new Vector3(this.initAngles.x, this.initAngles.y + this.offsetAngle, this.initAngles.z);
	}
}
