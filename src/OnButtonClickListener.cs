/*
 * Callback interface invoked with the integer id of a clicked button.
 */
using UnityEngine;

public interface OnButtonClickListener
{
	void OnButtonClick(int buttonId);
}
