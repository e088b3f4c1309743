/*
 * The server's answer to the player's own shot in an online match: both score rows, the next
 * round and, when there is one, that round's state.
 */
namespace zenradex
{
    public class CCShootResponse
    {
        public CCScoreArray ScoreA;
        public CCScoreArray ScoreB;
        public int NextRound;
        public bool HasRoundState;
        public CCGameData RoundState;
    }
}
