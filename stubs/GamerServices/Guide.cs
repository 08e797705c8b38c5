// Stands in for XNA 3.1: Microsoft.Xna.Framework.GamerServices.Guide.

using System;
using Microsoft.Xna.Framework.Storage;

namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>
    /// The system overlay. It never shows; the game stays in trial mode unless a test turns
    /// SimulateTrialMode off, and the storage selector picks the one device at once.
    /// </summary>
    public static class Guide
    {
        private static readonly StorageDevice device = new StorageDevice();

        /// <summary>
        /// Always false: the overlay never covers the game.
        /// </summary>
        public static bool IsVisible
        {
            get { return false; }
        }

        /// <summary>
        /// True while the game is unpaid: the value of SimulateTrialMode.
        /// </summary>
        public static bool IsTrialMode
        {
            get { return SimulateTrialMode; }
        }

        /// <summary>
        /// For tests: false makes the game act as bought. True at the start and after
        /// Terminal.Reset.
        /// </summary>
        public static bool SimulateTrialMode { get; set; } = true;

        /// <summary>
        /// Prints that buying is not possible here; trial mode stays as it is.
        /// </summary>
        public static void ShowMarketplace(PlayerIndex player)
        {
            Terminal.Print("marketplace " + player + ": purchase not available here, the game stays in trial mode");
        }

        /// <summary>
        /// Picks the one storage device at once and calls the callback before returning.
        /// </summary>
        public static IAsyncResult BeginShowStorageDeviceSelector(AsyncCallback callback, object state)
        {
            return CompletedAsyncResult.Complete(callback, state);
        }

        public static StorageDevice EndShowStorageDeviceSelector(IAsyncResult result)
        {
            if (result == null)
            {
                throw new ArgumentNullException(nameof(result));
            }
            return device;
        }
    }
}
