/*
 * Listener for incoming messages tagged with an API code, and for lost connections.
 */
using UnityEngine;

public interface TcpCallBack
{
	void  onMessageReceived(int api, byte [] msg);

	void  onConnectionLost();
}
