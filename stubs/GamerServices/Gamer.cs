// Stands in for XNA 3.1: Microsoft.Xna.Framework.GamerServices.Gamer.

namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>
    /// A gamer, and the list of gamers signed in on this machine: just "Player1" on pad One.
    /// </summary>
    public abstract class Gamer
    {
        private static SignedInGamerCollection signedInGamers = NewSignedInGamers();

        internal Gamer(string gamertag)
        {
            Gamertag = gamertag;
        }

        public static SignedInGamerCollection SignedInGamers
        {
            get { return signedInGamers; }
        }

        public string Gamertag { get; private set; }

        /// <summary>
        /// Signs the one gamer in afresh, with presence back at its start.
        /// </summary>
        internal static void Reset()
        {
            signedInGamers = NewSignedInGamers();
        }

        private static SignedInGamerCollection NewSignedInGamers()
        {
            return new SignedInGamerCollection(new SignedInGamer("Player1", PlayerIndex.One));
        }
    }
}
