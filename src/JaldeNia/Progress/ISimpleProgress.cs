/*
 * A progress counter that moves Value toward Total and raises ProgressChanged, with percent
 * helpers and ways to advance or reset the count.
 */
using System;

namespace JaldeNia.Progress
{
    internal interface ISimpleProgress
    {
        event EventHandler<ProgressEventArgs> ProgressChanged;
        int Value { get; }
        int Total { get; set; }
        int NotificationSize { get; set; }
        void SetNotificationSizePercent(double percent);
        int GetTotalPercentInt(int value);
        double GetTotalPercentDouble(int value);
        void Increment();
        void IncrementUpTo(int newValue);
        void IncrementToEnd();
        void IncrementBy(int incrementSize);
        void ResetValue();
    }
}
