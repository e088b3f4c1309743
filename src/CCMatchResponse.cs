/*
 * The server's answer to a match request.
 */
namespace zenradex
{
    public class CCMatchResponse
    {
    }
}
