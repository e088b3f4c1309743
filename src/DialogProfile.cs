/*
 * The profile dialog of an online match: shows self (0) or the opponent (1).
 */
// Behaviour comes with issue [versus]
using UnityEngine;
using zenradex;

public class DialogProfile : MonoBehaviour
{
    public void Init(int who, CCPlayer player)
    {
    }
}
