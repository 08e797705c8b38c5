// Stands in for XNA 3.1: Microsoft.Xna.Framework.Storage.StorageDevice.

namespace Microsoft.Xna.Framework.Storage
{
    /// <summary>
    /// The one storage device; always connected.
    /// </summary>
    public sealed class StorageDevice
    {
        internal StorageDevice()
        {
        }

        public bool IsConnected
        {
            get { return true; }
        }
    }
}
