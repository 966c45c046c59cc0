using System;

namespace JaldeNia.Progress
{
    /// <summary>
    /// A simple class we can use to hold aribitrary information about a progress event.
    /// </summary>
    internal class ProgressEventArgs : EventArgs
    {
        /// <summary>
        /// Raw progress value, not a percent.
        /// </summary>
        public int Value { get; private set; }
        /// <summary>
        /// The value is fixed when the event is created; handlers cannot change it.
        /// </summary>
        public ProgressEventArgs(int value)
        {
            // The private setter keeps it read-only after construction.
            Value = value;
        }
    }
}
