// Stands in for XNA 3.1: Microsoft.Xna.Framework.GraphicsDeviceManager.

using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework
{
    /// <summary>
    /// Holds the wanted back buffer size and creates the game's GraphicsDevice when Run starts.
    /// </summary>
    public class GraphicsDeviceManager
    {
        public GraphicsDeviceManager(Game game)
        {
            PreferredBackBufferWidth = 800;
            PreferredBackBufferHeight = 600;
            game.GraphicsDeviceManager = this;
        }

        public int PreferredBackBufferWidth { get; set; }

        public int PreferredBackBufferHeight { get; set; }

        public bool IsFullScreen { get; set; }

        internal GraphicsDevice GraphicsDevice { get; private set; }

        internal void CreateDevice()
        {
            PresentationParameters pp = new PresentationParameters();
            pp.BackBufferWidth = PreferredBackBufferWidth;
            pp.BackBufferHeight = PreferredBackBufferHeight;
            GraphicsDevice = new GraphicsDevice(pp);
        }
    }
}
