using System;
using System.Runtime.ExceptionServices;

namespace UniRx
{
    /// <summary>
    /// Represents a Disposable that can be checked for disposition.
    /// </summary>
    public sealed class BooleanDisposable : IDisposable, ICancelable
    {
        /// <summary>
        /// Once true it never returns to false, so repeat Dispose calls do nothing.
        /// </summary>
        bool isDisposed;
        public bool IsDisposed { get { return isDisposed; } }

        public BooleanDisposable()
        {

        }

        /// <summary>
        /// Internal so other parts of the library can create one that already reports disposed.
        /// </summary>
        internal BooleanDisposable(bool isDisposed)
        {
            this.isDisposed = isDisposed;
        }

        /// <summary>
        /// Sets the status to disposed.
        /// </summary>
        public void Dispose()
        {
            if (!isDisposed)
            {
                isDisposed = true;
            }
        }
    }
}
