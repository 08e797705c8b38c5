// Stands in for XNA 3.1: Microsoft.Xna.Framework.GameComponent.

namespace Microsoft.Xna.Framework
{
    /// <summary>
    /// A part of the game that Game.Update updates every frame while Enabled.
    /// </summary>
    public class GameComponent : IGameComponent
    {
        public GameComponent(Game game)
        {
            Game = game;
            Enabled = true;
        }

        public Game Game { get; private set; }

        public bool Enabled { get; set; }

        public virtual void Initialize()
        {
        }

        public virtual void Update(GameTime gameTime)
        {
        }
    }
}
