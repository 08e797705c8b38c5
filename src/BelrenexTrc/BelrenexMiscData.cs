using Microsoft.Xna.Framework;

namespace RalneDor.BelrenexTrc
{
    /// <summary>
    /// The player in control: the one whose pad passed the title screen.
    /// </summary>
    public class BelrenexMiscData
    {
        public static PlayerIndex MainPlayerIdx = PlayerIndex.One;
        public static bool MainPlayerIdxValid;
    }
}
