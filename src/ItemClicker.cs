/*
 * Sits on an item of a scrolling list and passes a tap on it, with the list's id and its own,
 * to its listener. A disabled clicker (a locked item) ignores the tap, as NGUI sends OnClick to
 * disabled components too.
 */
using UnityEngine;

public class ItemClicker : MonoBehaviour
{
    public OnItemClickerListener itemClickListener;
    public int scrollViewId;
    public int id;

    void OnClick()
    {
        if (enabled && itemClickListener != null)
        {
            itemClickListener.OnItemClick(scrollViewId, id);
        }
    }
}
