/*
 * Callback contract with a response API-code check and a request/response handler.
 */
using UnityEngine;

public interface SocketCallBack
{
	bool accept(int response_apicode);
	void socketCallBack(RequestMessage request, ResponseMessage response);
}
