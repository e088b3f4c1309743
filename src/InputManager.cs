/*
 * Passes the keys and touches of each frame to the game scene's input delegates: the back key
 * (Escape) to HandleKeyUpEvent, then the pointer to HandleTouchEvent, which reads it itself.
 * Inactive delegates are skipped.
 */
using System.Collections.Generic;
using UnityEngine;

public class InputManager : MonoBehaviour
{
    private readonly List<InputDelegate> gameSceneDelegates = new List<InputDelegate>();

    public void AddGameSceneInputDelegate(InputDelegate inputDelegate)
    {
        if (!gameSceneDelegates.Contains(inputDelegate))
        {
            gameSceneDelegates.Add(inputDelegate);
        }
    }

    private void Update()
    {
        bool back = Input.GetKeyUp(KeyCode.Escape);
        foreach (InputDelegate inputDelegate in gameSceneDelegates.ToArray())
        {
            if (!inputDelegate.IsActive())
            {
                continue;
            }
            if (back)
            {
                inputDelegate.HandleKeyUpEvent(KeyCode.Escape);
            }
            inputDelegate.HandleTouchEvent();
        }
    }
}
