/*
 * Sits on the target and holds the fixed x and z at which the distance signs are placed: when
 * the target is set at a new distance they are taken from it and the signs are placed again.
 */
using UnityEngine;

public class PlayerSetForzenTime : MonoBehaviour
{
    public static PlayerSetForzenTime _instance;

    public float forzenX;
    public float forzenZ;

    private void Awake()
    {
        _instance = this;
    }

    private void LateUpdate()
    {
        Vector3 position = transform.position;
        if (position.z != forzenZ)
        {
            forzenX = position.x;
            forzenZ = position.z;
            if (signMgr._instance != null)
            {
                signMgr._instance.setSigns();
            }
        }
    }
}
