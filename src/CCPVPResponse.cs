/*
 * The opponent's shot in an online match: its type, bullet and aim point, both score rows,
 * the next round and, when there is one, that round's state.
 */
namespace zenradex
{
    public class CCPVPResponse
    {
        public int Type;
        public int ArrowIndex;
        public float AimPx;
        public float AimPy;
        public float AimPz;
        public CCScoreArray ScoreA;
        public CCScoreArray ScoreB;
        public int NextRound;
        public bool HasRoundState;
        public CCGameData RoundState;
    }
}
