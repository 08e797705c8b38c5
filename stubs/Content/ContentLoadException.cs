// Stands in for XNA 3.1: Microsoft.Xna.Framework.Content.ContentLoadException.

using System;

namespace Microsoft.Xna.Framework.Content
{
    /// <summary>
    /// Thrown when an asset is missing or cannot be read.
    /// </summary>
    public class ContentLoadException : Exception
    {
        public ContentLoadException(string message)
            : base(message)
        {
        }

        public ContentLoadException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
