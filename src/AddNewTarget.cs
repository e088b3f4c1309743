/*
 * Builds or resets the targets of a round.
 */
// Behaviour comes with issue [shooting]
using UnityEngine;

public class AddNewTarget : MonoBehaviour
{
    public static AddNewTarget Instance
    {
        get { return null; }
    }

    public void InitRoundTargets()
    {
    }
}
