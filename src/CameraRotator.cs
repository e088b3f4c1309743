/*
 * Spins the object 0.5 degrees about its local y every frame.
 */
using UnityEngine;

public class CameraRotator : MonoBehaviour
{
	private void Update()
	{
		this.transform.localEulerAngles = new Vector3(this.transform.localEulerAngles.x, this.transform.localEulerAngles.y + 0.5f, this.transform.localEulerAngles.z);
	}
}
