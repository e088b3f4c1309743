/*
 * A request sent to the match server, handed back with its response to a SocketCallBack.
 */
using UnityEngine;

public class RequestMessage
{
}
