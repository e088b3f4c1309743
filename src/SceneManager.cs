/*
 * The game's own environment switcher: shows one of the five backdrops (a random one in the
 * menu and level screens), tells which one is showing and hands out its drifting clouds.
 */
// Behaviour comes with issue [shooting]
using UnityEngine;

public class SceneManager : MonoBehaviour
{
    public static bool is_random_scene = false;

    public static SceneManager Instance()
    {
        return null;
    }

    public void FirstSceneSet()
    {
    }

    public void SetScene(int sceneType)
    {
    }

    public int GetSceneIndex()
    {
        return 0;
    }

    public EffectCloud GetEffectCloud()
    {
        return null;
    }
}
