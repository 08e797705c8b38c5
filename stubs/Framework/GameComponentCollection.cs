// Stands in for XNA 3.1: Microsoft.Xna.Framework.GameComponentCollection.

using System.Collections.ObjectModel;

namespace Microsoft.Xna.Framework
{
    /// <summary>
    /// The components of a game, in the order they were added.
    /// </summary>
    public sealed class GameComponentCollection : Collection<IGameComponent>
    {
    }
}
