// Stands in for XNA 3.1: Microsoft.Xna.Framework.Graphics.SpriteBatch.

using System;

namespace Microsoft.Xna.Framework.Graphics
{
    /// <summary>
    /// Records every sprite and string drawn between Begin and End into the frame's record in
    /// Terminal. As in XNA, drawing outside Begin/End, nesting Begin or a null texture throws.
    /// </summary>
    public class SpriteBatch
    {
        private bool begun;

        public SpriteBatch(GraphicsDevice graphicsDevice)
        {
            if (graphicsDevice == null)
            {
                throw new ArgumentNullException(nameof(graphicsDevice));
            }
        }

        public void Begin()
        {
            if (begun)
            {
                throw new InvalidOperationException("Begin cannot be called again until End has been called.");
            }
            begun = true;
        }

        public void End()
        {
            if (!begun)
            {
                throw new InvalidOperationException("Begin must be called before End.");
            }
            // Each Draw was recorded when called, so End sends nothing; XNA's SpriteBatch does its
            // deferred drawing at End.
            begun = false;
        }

        public void Draw(Texture2D texture, Vector2 position, Color color)
        {
            Draw(texture, position, null, color, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
        }

        public void Draw(Texture2D texture, Rectangle destinationRectangle, Color color)
        {
            Draw(texture, destinationRectangle, null, color);
        }

        public void Draw(Texture2D texture, Vector2 position, Rectangle? sourceRectangle, Color color)
        {
            Draw(texture, position, sourceRectangle, color, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
        }

        public void Draw(Texture2D texture, Rectangle destinationRectangle, Rectangle? sourceRectangle, Color color)
        {
            Rectangle source = CheckAndGetSource(texture, sourceRectangle);
            Terminal.RecordSprite(texture, destinationRectangle, source, color);
        }

        /// <summary>
        /// Recorded at the unrotated top-left, position - origin * scale, with the source's size
        /// times scale.
        /// </summary>
        public void Draw(
            Texture2D texture,
            Vector2 position,
            Rectangle? sourceRectangle,
            Color color,
            float rotation,
            Vector2 origin,
            float scale,
            SpriteEffects effects,
            float layerDepth)
        {
            Rectangle source = CheckAndGetSource(texture, sourceRectangle);
            Vector2 topLeft = position - (origin * scale);
            // Rotation, effects and layerDepth are ignored here; XNA's SpriteBatch rotates about
            // origin, mirrors and can sort by depth.
            Rectangle dest = new Rectangle(
                Terminal.Round(topLeft.X),
                Terminal.Round(topLeft.Y),
                Terminal.Round(source.Width * scale),
                Terminal.Round(source.Height * scale));
            Terminal.RecordSprite(texture, dest, source, color);
        }

        public void DrawString(SpriteFont spriteFont, string text, Vector2 position, Color color)
        {
            if (spriteFont == null)
            {
                throw new ArgumentNullException(nameof(spriteFont));
            }
            if (text == null)
            {
                throw new ArgumentNullException(nameof(text));
            }
            CheckBegun();
            // A string drawn twice in one frame keeps only its last position and color in the
            // record, where XNA draws both.
            Terminal.RecordString(text, position, color);
        }

        private Rectangle CheckAndGetSource(Texture2D texture, Rectangle? sourceRectangle)
        {
            if (texture == null)
            {
                throw new ArgumentNullException(nameof(texture));
            }
            CheckBegun();
            return sourceRectangle ?? new Rectangle(0, 0, texture.Width, texture.Height);
        }

        private void CheckBegun()
        {
            if (!begun)
            {
                throw new InvalidOperationException("Begin must be called before Draw.");
            }
        }
    }
}
