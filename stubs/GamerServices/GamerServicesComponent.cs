// Stands in for XNA 3.1: Microsoft.Xna.Framework.GamerServices.GamerServicesComponent.

namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>
    /// Makes gamer services available to the game; here they always are, so it does nothing.
    /// </summary>
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game)
            : base(game)
        {
        }
    }
}
