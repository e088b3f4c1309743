/*
 * An online arena: the coins staked to enter, the coins a win pays, and whether the
 * navigator may be used there.
 */
namespace zenradex
{
    public class CCMap
    {
        public int EntryFee;
        public int Reward;
        public bool BulleyeEnabled;
    }
}
