// Stands in for XNA 3.1: the IAsyncResult that gamer services hand back.

using System;
using System.Threading;

namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>
    /// An asynchronous request that had already finished when it was started.
    /// </summary>
    internal sealed class CompletedAsyncResult : IAsyncResult
    {
        private readonly ManualResetEvent done = new ManualResetEvent(true);

        public CompletedAsyncResult(object asyncState)
        {
            AsyncState = asyncState;
        }

        public object AsyncState { get; private set; }

        public WaitHandle AsyncWaitHandle
        {
            get { return done; }
        }

        public bool CompletedSynchronously
        {
            get { return true; }
        }

        public bool IsCompleted
        {
            get { return true; }
        }

        /// <summary>
        /// Makes a finished result and hands it to the callback at once.
        /// </summary>
        public static IAsyncResult Complete(AsyncCallback callback, object asyncState)
        {
            CompletedAsyncResult result = new CompletedAsyncResult(asyncState);
            if (callback != null)
            {
                callback(result);
            }
            return result;
        }
    }
}
