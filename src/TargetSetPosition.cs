/*
 * Places the level's target (or balloons) and tells how many balloons there are.
 */
// Behaviour comes with issue [shooting]
using UnityEngine;

public class TargetSetPosition : MonoBehaviour
{
    public int InitPositions()
    {
        return 0;
    }
}
