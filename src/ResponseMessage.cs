/*
 * A response from the match server, handed to a SocketCallBack with its request.
 */
using UnityEngine;

public class ResponseMessage
{
}
