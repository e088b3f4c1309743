/*
 * Callback interface receiving the scroll view id and the id of the clicked item.
 */
using UnityEngine;


public interface OnItemClickerListener
{
	void OnItemClick(int scroll_view_id, int item_id);
}
