// Stands in for XNA 3.1: Microsoft.Xna.Framework.Graphics.SpriteFont.

namespace Microsoft.Xna.Framework.Graphics
{
    /// <summary>
    /// A fixed-width font: every character has the same width and every line is LineSpacing high.
    /// </summary>
    public class SpriteFont
    {
        private readonly int charWidth;

        internal SpriteFont(int charWidth, int lineSpacing)
        {
            this.charWidth = charWidth;
            LineSpacing = lineSpacing;
        }

        public int LineSpacing { get; set; }

        /// <summary>
        /// (longest line's character count * width, number of lines * height); lines split on
        /// '\n'.
        /// </summary>
        public Vector2 MeasureString(string text)
        {
            string[] lines = text.Split('\n');
            int longest = 0;
            foreach (string line in lines)
            {
                if (line.Length > longest)
                {
                    longest = line.Length;
                }
            }
            return new Vector2(longest * charWidth, lines.Length * LineSpacing);
        }
    }
}
