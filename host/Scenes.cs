/*
 * The scene descriptions, by build index: 0 Loading, 1 Menu, 2 Levels, 3 Game (one file each).
 * A description lists the scene's root objects and the game's own components on them, and sets
 * the inspector values the code needs; the engine fills the rest as Unity fills a scene.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
    static readonly HashSet<Type> Ngui = new HashSet<Type>
    {
        typeof(UIWidget), typeof(UILabel), typeof(UISprite), typeof(UITexture), typeof(UIButtonColor), typeof(UIButton),
        typeof(TweenAlpha), typeof(TweenPosition), typeof(TweenScale), typeof(UIScrollView), typeof(UIDragScrollView),
        typeof(UIPlayAnimation), typeof(UISlider), typeof(UICamera)
    };

    public static void Build(int index)
    {
        switch (index)
        {
            case 0: Loading(); break;
            case 1: Menu(); break;
            case 2: Levels(); break;
            case 3: Game(); break;
        }
    }

    /* The component types a scene object makes when the code asks for them. */
    public static bool IsEngineOrNgui(Type type)
    {
        return type.Assembly == typeof(GameObject).Assembly || Ngui.Contains(type);
    }

    /* The object at a path under parent, made when missing. */
    static GameObject Child(GameObject parent, string path)
    {
        return parent.transform.Find(path).gameObject;
    }

    static void Loading()
    {
        new GameObject("LoadingScene").AddComponent<LoadingScene>();
    }
}
