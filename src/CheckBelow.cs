/*
 * After each frame's movement, raises the object to height 2 whenever it has dropped below that.
 */
using UnityEngine;

public class CheckBelow : MonoBehaviour
{
	private void LateUpdate()
	{
		if (this.transform.position.y < 2f)
		{
			this.transform.position = new Vector3(this.transform.position.x, 2f, this.transform.position.z);
		}
	}
}
