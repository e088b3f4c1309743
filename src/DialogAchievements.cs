/*
 * The achievements dialog of the level screen: lists the tasks with their progress and hides
 * itself when closed.
 */
// Behaviour comes with issue [levels]
using UnityEngine;

public class DialogAchievements : MonoBehaviour
{
}
