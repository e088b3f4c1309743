/*
 * The game's own environment switcher: shows one of the five backdrops (a random one in the
 * menu and level screens, the Christmas one during the festival), tells which one is showing
 * and hands out its drifting clouds. The scene gives it the backdrops in scenes (index as in
 * Var.sceneNames); missing entries are skipped.
 */
using UnityEngine;

public class SceneManager : MonoBehaviour
{
    public static bool is_random_scene = false;

    public GameObject[] scenes;

    static SceneManager _instance;
    int sceneIndex = -1;

    public static SceneManager Instance()
    {
        if (_instance == null)
        {
            _instance = Object.FindObjectOfType(typeof(SceneManager)) as SceneManager;
        }
        if (_instance == null)
        {
            _instance = new GameObject("SceneManager").AddComponent<SceneManager>();
        }
        return _instance;
    }

    void Awake()
    {
        _instance = this;
    }

    void Start()
    {
        if (sceneIndex < 0)
        {
            FirstSceneSet();
        }
    }

    /* The backdrop a screen opens on: random after the loading screen asked for it, else the first. */
    public void FirstSceneSet()
    {
        int index = 0;
        if (GameHelper.GetFestivalType() == Festivals.Christmas)
        {
            index = Var.SCENE_CHRISTMAS_INDEX;
        }
        else if (is_random_scene)
        {
            index = Random.Range(0, Var.MAX_SCENE_COUNT - 1);
        }
        SetScene(index);
    }

    /* Shows backdrop sceneType (kept inside 0 to 4) and hides the others. */
    public void SetScene(int sceneType)
    {
        sceneIndex = Mathf.Clamp(sceneType, 0, Var.MAX_SCENE_COUNT - 1);
        if (scenes == null)
        {
            return;
        }
        for (int i = 0; i < scenes.Length; i++)
        {
            if (scenes[i] != null)
            {
                scenes[i].SetActiveRecursively(i == sceneIndex);
            }
        }
    }

    public int GetSceneIndex()
    {
        return sceneIndex;
    }

    /* The clouds of the showing backdrop, or null when it has none. */
    public EffectCloud GetEffectCloud()
    {
        if (scenes == null || sceneIndex < 0 || sceneIndex >= scenes.Length || scenes[sceneIndex] == null)
        {
            return null;
        }
        return scenes[sceneIndex].GetComponentInChildren<EffectCloud>();
    }
}
