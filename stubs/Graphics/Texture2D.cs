// Stands in for XNA 3.1: Microsoft.Xna.Framework.Graphics.Texture2D.

namespace Microsoft.Xna.Framework.Graphics
{
    /// <summary>
    /// A picture known only by its name and size.
    /// </summary>
    public class Texture2D
    {
        internal Texture2D(string name, int width, int height)
        {
            Name = name;
            Width = width;
            Height = height;
        }

        /// <summary>
        /// The asset name it was loaded as, or "target WxH" for a render target's texture.
        /// </summary>
        public string Name { get; set; }

        public int Width { get; private set; }

        public int Height { get; private set; }
    }
}
