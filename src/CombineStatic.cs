/*
 * On Awake, statically batches the meshes under this object with StaticBatchingUtility.Combine.
 */
using UnityEngine;

public class CombineStatic : MonoBehaviour
{
	private void Awake()
	{
		StaticBatchingUtility.Combine(base.gameObject);
	}
}
