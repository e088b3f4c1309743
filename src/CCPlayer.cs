/*
 * A player of an online match, self or opponent: level, wins and best win streak; the self
 * player keeps the experience total, saved under "expTotal_" as a decimal string, and its
 * name and icon; the opponent is the computer's, with the bow it plays.
 */
using UnityEngine;

namespace zenradex
{
    public class CCPlayer
    {
        public int level;
        public int wins;
        public int max_win_streak;
        public string name;
        public int icon_index;
        public int exp;
        public int bow_index;

        static CCPlayer self;
        static CCPlayer opponent;

        public int Level
        {
            get { return level; }
        }

        /* The player on this device, loaded from the saved progress once. */
        public static CCPlayer GetSelf()
        {
            if (self == null)
            {
                self = new CCPlayer();
                int total;
                if (!int.TryParse(PlayerPrefs.GetString("expTotal_"), out total))
                {
                    total = 0;
                    PlayerPrefs.SetString("expTotal_", total.ToString());
                }
                self.exp = total;
                self.level = ItemManager.GetLevelFromExp(total);
                self.name = PlayerPrefs.GetString("PlayerName", "Player");
                self.icon_index = PlayerPrefs.GetInt("PlayerIcon", 0);
                self.wins = PlayerPrefs.GetInt("pvpWinTimes", 0);
                self.max_win_streak = PlayerPrefs.GetInt("MaxWinStreak", 0);
            }
            return self;
        }

        /* The opponent of the current match; none until a match sets one. */
        public static CCPlayer GetOpponent()
        {
            return opponent;
        }

        public static void SetOpponent(CCPlayer player)
        {
            opponent = player;
        }

        /* Adds experience and saves the new total at once. */
        public void SaveExp(int exp)
        {
            this.exp += exp;
            level = ItemManager.GetLevelFromExp(this.exp);
            PlayerPrefs.SetString("expTotal_", this.exp.ToString());
        }
    }
}
