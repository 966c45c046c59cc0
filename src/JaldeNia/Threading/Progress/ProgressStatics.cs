/*
 * Holds one shared SynchronizationContext used when no current context exists.
 */
using System.Threading;

namespace JaldeNia.Threading.Progress
{
    static class ProgressStatics
    {
        internal static readonly SynchronizationContext DefaultContext = new SynchronizationContext();
    }
}
