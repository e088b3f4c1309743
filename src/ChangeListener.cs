/*
 * Callback interface for receiving user name, icon index and experience updates.
 */
using UnityEngine;

public interface ChangeListener
{
	void     setUserName(string user_name);
	void     setIconIndex(int icon_index);
	void     addExp(int level, long exp_current, long exp_to_next, float progress);
}
