/*
 * Passes the keys and touches of each frame to the game scene's input delegates.
 */
// Behaviour comes with issue [shooting]
using UnityEngine;

public class InputManager : MonoBehaviour
{
    public void AddGameSceneInputDelegate(InputDelegate inputDelegate)
    {
    }
}
