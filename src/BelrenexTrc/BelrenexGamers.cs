using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;

namespace RalneDor.BelrenexTrc
{
    /// <summary>
    /// Follows the signed-in gamers, one BelrenexGamer for each, told when its gamer signs out.
    /// </summary>
    public class BelrenexGamers
    {
        private Dictionary<PlayerIndex, BelrenexGamer> gamers = new Dictionary<PlayerIndex, BelrenexGamer>();

        public void Update()
        {
            foreach (SignedInGamer gamer in Gamer.SignedInGamers)
            {
                if (!gamers.ContainsKey(gamer.PlayerIndex))
                    gamers[gamer.PlayerIndex] = new BelrenexGamer(gamer);
            }

            foreach (PlayerIndex idx in new List<PlayerIndex>(gamers.Keys))
            {
                BelrenexGamer belrenexGamer = gamers[idx];
                if (Gamer.SignedInGamers[idx] != belrenexGamer.Gamer)
                {
                    belrenexGamer.SignedOut(belrenexGamer.Gamer);
                    gamers.Remove(idx);
                }
                else
                {
                    belrenexGamer.Update();
                }
            }
        }

        /// <summary>
        /// Answers null when nobody is signed in on that pad.
        /// </summary>
        public BelrenexGamer GetPlayer(PlayerIndex idx)
        {
            BelrenexGamer gamer;
            return gamers.TryGetValue(idx, out gamer) ? gamer : null;
        }
    }
}
