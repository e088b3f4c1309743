/*
 * Holds the reticle of the current gun, which the scope camera looks at; PlayerAiming sets it
 * when the gun changes.
 */
using UnityEngine;

public class AimInfoMgr : MonoBehaviour
{
    public GameObject miaozhunXin;

    private static AimInfoMgr _instance;

    public static AimInfoMgr Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = (AimInfoMgr)FindObjectOfType(typeof(AimInfoMgr));
            }
            return _instance;
        }
    }

    private void Awake()
    {
        _instance = this;
    }
}
