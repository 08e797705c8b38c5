// Stands in for XNA 3.1: Microsoft.Xna.Framework.GamerServices.SignedInGamerCollection.

using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>
    /// The gamers signed in, also looked up by pad (null when nobody is on it).
    /// </summary>
    public sealed class SignedInGamerCollection : ReadOnlyCollection<SignedInGamer>
    {
        internal SignedInGamerCollection(params SignedInGamer[] gamers)
            : base(new List<SignedInGamer>(gamers))
        {
        }

        public SignedInGamer this[PlayerIndex index]
        {
            get
            {
                foreach (SignedInGamer gamer in this)
                {
                    if (gamer.PlayerIndex == index)
                    {
                        return gamer;
                    }
                }
                return null;
            }
        }
    }
}
