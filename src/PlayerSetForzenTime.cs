/*
 * Holds the fixed x and z at which the distance signs are placed.
 */
// Behaviour comes with issue [shooting]
using UnityEngine;

public class PlayerSetForzenTime : MonoBehaviour
{
    public static PlayerSetForzenTime _instance;

    public float forzenX;
    public float forzenZ;
}
