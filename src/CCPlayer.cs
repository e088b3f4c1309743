/*
 * A player of an online match, self or opponent: level, wins and best win streak; the self
 * player keeps the experience total.
 */
// Behaviour comes with issue [versus]
namespace zenradex
{
    public class CCPlayer
    {
        public int level;
        public int wins;
        public int max_win_streak;

        public int Level
        {
            get { return level; }
        }

        public static CCPlayer GetSelf()
        {
            return null;
        }

        public static CCPlayer GetOpponent()
        {
            return null;
        }

        public void SaveExp(int exp)
        {
        }
    }
}
