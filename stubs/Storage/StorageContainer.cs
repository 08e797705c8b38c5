// Stands in for XNA 3.1: Microsoft.Xna.Framework.Storage.StorageContainer.

using System;
using System.IO;

namespace Microsoft.Xna.Framework.Storage
{
    /// <summary>
    /// Where the game's own files are.
    /// </summary>
    public static class StorageContainer
    {
        /// <summary>
        /// The program's folder, without a trailing separator.
        /// </summary>
        public static string TitleLocation
        {
            get { return Path.TrimEndingDirectorySeparator(AppContext.BaseDirectory); }
        }
    }
}
