/*
 * Holds the reticle of the current gun, which the scope camera looks at.
 */
// Behaviour comes with issue [shooting]
using UnityEngine;

public class AimInfoMgr : MonoBehaviour
{
    public GameObject miaozhunXin;

    public static AimInfoMgr Instance
    {
        get { return null; }
    }
}
