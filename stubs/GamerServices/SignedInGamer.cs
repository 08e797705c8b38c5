// Stands in for XNA 3.1: Microsoft.Xna.Framework.GamerServices.SignedInGamer.

using System;

namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>
    /// A gamer signed in on one pad. Profile requests finish at once.
    /// </summary>
    public sealed class SignedInGamer : Gamer
    {
        internal SignedInGamer(string gamertag, PlayerIndex playerIndex)
            : base(gamertag)
        {
            PlayerIndex = playerIndex;
            Presence = new GamerPresence();
            Privileges = new GamerPrivileges();
        }

        public PlayerIndex PlayerIndex { get; private set; }

        public GamerPresence Presence { get; private set; }

        public GamerPrivileges Privileges { get; private set; }

        /// <summary>
        /// Calls the callback before returning.
        /// </summary>
        public IAsyncResult BeginGetProfile(AsyncCallback callback, object asyncState)
        {
            return CompletedAsyncResult.Complete(callback, asyncState);
        }

        public GamerProfile EndGetProfile(IAsyncResult result)
        {
            if (result == null)
            {
                throw new ArgumentNullException(nameof(result));
            }
            return new GamerProfile();
        }
    }
}
