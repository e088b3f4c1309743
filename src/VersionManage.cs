/*
 * What this build of the game shows: the pistol switch, the gun and scope prefabs of the shop
 * and menu, and the names of the five backdrops. Instance is never null: it falls back to the
 * scene's VersionManage, or makes one with the built-in backdrop names.
 */
using UnityEngine;

public class VersionManage : MonoBehaviour
{
    public static VersionManage _instance;

    public bool isShouQiang;
    public GameObject[] miaoZhunJing;
    public GameObject[] showGun;
    public GameObject[] menuMiaoZhunJing;
    public GameObject[] shoMiaoZhunJing;
    public string[] SceneName = new string[] { "Stage 1", "Stage 2", "Stage 3", "Stage 4", "Christmas" };

    public static VersionManage Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = Object.FindObjectOfType(typeof(VersionManage)) as VersionManage;
            }
            if (_instance == null)
            {
                _instance = new GameObject("VersionManage").AddComponent<VersionManage>();
            }
            return _instance;
        }
    }

    void Awake()
    {
        _instance = this;
    }
}
