/*
 * One player's five round scores in an online match.
 */
namespace zenradex
{
    public class CCScoreArray
    {
        public int Score1;
        public int Score2;
        public int Score3;
        public int Score4;
        public int Score5;

        public void InitScoreArray()
        {
            Score1 = 0;
            Score2 = 0;
            Score3 = 0;
            Score4 = 0;
            Score5 = 0;
        }
    }
}
