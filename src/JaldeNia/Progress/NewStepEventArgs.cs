using System;

namespace JaldeNia.Progress
{
    /// <summary>
    /// A simple class we can use to hold aribitrary information about a step event.
    /// </summary>
    internal class NewStepEventArgs : EventArgs
    {
        /// <summary>
        /// The index moved to, as passed to MoveToStep.
        /// </summary>
        public int StepIndex { get; private set; }

        /// <summary>
        /// The index is fixed when the event is created; handlers read it but cannot change it.
        /// </summary>
        public NewStepEventArgs(int stepIndex)
        {
            // The private setter keeps the value fixed after construction.
            StepIndex = stepIndex;
        }
    }
}
