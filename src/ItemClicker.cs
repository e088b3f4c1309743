/*
 * Sits on an item of a scrolling list and passes a tap on it, with the list's id and its own,
 * to its listener.
 */
// Behaviour comes with issue [levels]
using UnityEngine;

public class ItemClicker : MonoBehaviour
{
    public OnItemClickerListener itemClickListener;
    public int scrollViewId;
    public int id;
}
