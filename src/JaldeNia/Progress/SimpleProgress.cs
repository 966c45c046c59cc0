using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace JaldeNia.Progress
{
    /// <summary>
    /// Object that tracks the progress of an operation towards a total and fires the
    /// ProgressChanged event whenever the progress has moved by the notification size.
    /// </summary>
    internal class SimpleProgress : ISimpleProgress
    {        
        /// <summary>
        /// Always between 0 and the total once incremented, since the increment methods clamp at
        /// the total.
        /// </summary>
        protected int _value;                   // the current value of work done so far.
        /// <summary>
        /// Events fire once _value has moved NotificationSize or more past this.
        /// </summary>
        protected int _previousFiredValue;      // Keep track of what the last value that we had fired an event for this object.
        /// <summary>
        /// Starts at 1 from the constructor, so every increment fires unless it is raised.
        /// </summary>
        protected int _notificationSize;        // The amount that _value must be different than _previousFiredValue before firing an event.
        /// <summary>
        /// 0 means unknown size; the percent getters then return 0.
        /// </summary>
        private int _total;                     // The total of the total progress (e.g. 100 percent completion)

        /// <summary>
        /// Off by default, so no Application.DoEvents calls happen unless asked for.
        /// </summary>
        protected bool _performUiUpdates;       // Can set to true to allow the progress to perform its own Application.DoEvents(), but only within the limit of the _uiUpdateInterval
        /// <summary>
        /// Starts at 0, so the first allowed call to UpdateUi always refreshes.
        /// </summary>
        private long _lastUiUpdateTime;
        /// <summary>
        /// Stopwatch timestamp ticks, not TimeSpan ticks; how long this is in seconds depends on
        /// Stopwatch.Frequency.
        /// </summary>
        protected long _uiUpdateInterval = 10000000; // Interval in Stopwatch timestamp ticks

        #region Events
        /// <summary>
        /// This event is called whenever there has been a significant change to the progress. 
        /// </summary>
        public event EventHandler<ProgressEventArgs> ProgressChanged;
        #endregion

        #region UI Properties
       /// <summary>
        /// Set this to true if you wish the object to call Application.DoEvents on your behalf during an Increment or incrementTo call.
        /// 
        /// Using these updates is considered much faster than making all your own Application.DoEvents calls because it will only update
        /// the screen at the UiUpdateInterval.  Since we use the StopWatch.GetTimeStamp() call to determine when it is time to perform the DoEvents,
        /// we can greatly increase the speed of the process versus having all the work done on the main thread.
        ///  
        /// The UI will update at the interval specified or will get final updated when the progress completes.
        /// 
        /// If you need some of your own updates of your own controls, you should still do that at whatever speed you wish.
        /// </summary>
        public bool PerformUiUpdates { get { return _performUiUpdates; }
            // This takes effect on the next increment call.
            set { _performUiUpdates = value; }
        }

        /// <summary>
        /// Interval in ticks to wait before calling Application.DoEvents for you if PerformUIUpdates = true.  
        /// 
        /// Stopwatch will calculate how many ticks per second you have (.NET's TimeSpan object presents this value to you if you wish to see it).  
        /// </summary>
        public long UiUpdateInterval
        {
            // Compared against Stopwatch timestamp differences, so the value must be in that unit.
            get { return _uiUpdateInterval; }
            // Zero or less makes every increment call Application.DoEvents.
            set { _uiUpdateInterval = value; }
        }

        /// <summary>
        /// Only meaningful on the UI thread, since Application.DoEvents pumps that thread's message
        /// queue.
        /// </summary>
        protected void UpdateUi()
        {
            // Returns at once when updates are off, so nothing is read from Stopwatch.
            if (!_performUiUpdates) return;

            // Stopwatch timestamps only ever increase, unlike clock time, so the interval check
            // cannot run backwards.
            long stopWatch = Stopwatch.GetTimestamp();
            // Throttles DoEvents, which pumps messages and can run user input handlers in the
            // middle of work.
            if ((stopWatch - _lastUiUpdateTime) < _uiUpdateInterval) return;

            // Update the last time we did the ui update and tell the UI to update itself and be done.
            _lastUiUpdateTime = stopWatch;
            // Can run other event handlers, including ones that call back into this object.
            Application.DoEvents();
        }
        #endregion

        /// <summary>
        /// Fires the progress changed event.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnProgressChanged(ProgressEventArgs e)
        {
            // Copying the delegate first means a handler removed on another thread between the
            // check and the call cannot cause a null call.
            EventHandler<ProgressEventArgs> handler = ProgressChanged;

            // Handlers run on the caller's thread and in the middle of the increment call.
            if (handler != null) handler(this, e);
        }

        #region Properties
        /// <summary>
        /// Returns the current progress step.
        /// </summary>
        public virtual int Value
        {
            // Reports the raw count, not a percentage.
            get { return _value; }
            // Private, so it can only be changed through the increment methods and ResetValue.
            private set { _value = value; }
        }

        /// <summary>
        /// Gets / sets the total progress for this SimpleProgress.
        /// 
        /// When Total = 0 and Value = 0, the app should assume "Unknown" progress and simply show
        /// some type of indication that is still processing.
        /// </summary>
        public virtual int Total
        {
            // MultiStepProgress overrides this, so _total is only read by this class's own
            // methods.
            get { return _total; }
            // Lowering the total does not clamp a value that is already higher.
            set
            {
                // Throws rather than clamps on negative values.
                if(value < 0) throw new ArgumentOutOfRangeException("value");
                // Stored as is; no ProgressChanged event is raised.
                _total = value;
            }
        }

        /// <summary>
        /// Gets/sets the notification size for the current step to a percentage of the step.
        /// ProgressChanged event won't be fired each time the progress increments 1,
        /// but will fire when the current value - _previousFiredValue >= NotificationSize
        /// A value of 1 fires the PorgressChanged event every time the progress is incremented by 1.
        /// Negative values are reset to 1.
        /// </summary>
        public virtual int NotificationSize
        {
            // Always 1 or more, since the constructor and setter both ensure it.
            get { return _notificationSize; }
            // Zero is also raised to 1, not only negative values.
            set
            {
                // Raised to 1 rather than rejected.
                if (value < 1) value = 1;

                // Always 1 or more from here on.
                _notificationSize = value;
            }
        }

        /// <summary>
        /// Sets the notification size as a percentage of Total.
        /// ProgressChanged event won't be fired each time the progress increments 1,
        /// but will fire when the current value - _previousFiredValue >= NotificationSize
        /// A value of 1 fires the PorgressChanged event every time the progress is incremented by 1.
        /// </summary>
        public virtual void SetNotificationSizePercent(double percent)
        {
            // With no total there is nothing to take a percentage of, so the size stays as it was.
            if(_total <= 0) return;
            // Worked example: a total of 400 at 2.5 percent is 10; Convert.ToInt32 rounds halves
            // to even.
            int size = Convert.ToInt32((_total / 100.0) * percent);
            // Clamped to 1..total so a notice can always fire before the end.
            if(size < 1) size = 1;
            else if(size > _total) size = _total;
            // Goes through the property setter, which also keeps it at 1 or more.
            NotificationSize = size;
        }

        /// <summary>
        /// Calculate the percentage complete for a given value based on the Total passed into the constructor.
        /// Returns a value between 0 and 100
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public virtual int GetTotalPercentInt(int value)
        {
            // Negative values throw, though values above the total are allowed.
            if (value < 0) throw new ArgumentOutOfRangeException("value");

            // An unknown total reads as 0 percent, not 100.
            if (_total <= 0) return 0;
            // Values at or above the total report exactly 100.
            if(_total <= value) return 100;

            // Rounds, unlike MultiStepProgress, which truncates: 199 of 200 gives 99.5, which
            // rounds to 100.
            return Convert.ToInt32(value * 100.0 / _total);
        }

        /// <summary>
        /// Calculate the percentage complete for a given value based on the Total.  Returns a number between 0 and 1.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public virtual double GetTotalPercentDouble(int value)
        {
            // Same checks as the int version.
            if (value < 0) throw new ArgumentOutOfRangeException("value");

            // An unknown total reads as 0.
            if (_total <= 0) return 0;
            // Clamped to 1 at or above the total.
            if (_total <= value) return 1;

            // Cast to double so the result is a fraction and not an integer division.
            return (double)value / (double)_total;
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public SimpleProgress()
        {
            // A size of 1 makes every increment fire by default.
            _notificationSize = 1;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public SimpleProgress(int total)
            : this()
        {
            // Checked before storing; the default constructor has already set the notification
            // size.
            if (total < 0) throw new ArgumentOutOfRangeException("total");

            // 0 is allowed here and means unknown size.
            _total = total;
        }
        #endregion

        #region Increment Methods

        /// <summary>
        /// Increments the progress by 1.  If the new value is the total or _value + notificationSize, then the ProgressChanged event is fired.
        /// May also call update the UI if the setting(UI Updates) is set to true
        /// </summary>
        public virtual void Increment()
        {
            // With an unknown total of 0 this never counts, so nothing fires.
            if (_value >= _total) return;

            // Always at most the total, thanks to the check above.
            _value++;

            // The UI refresh comes before the event check.
            UpdateUi();

            // Check if we're at the total value yet or the NotificationSize value to determine if we should fire the event.
            if (_value == _total || (_value - _previousFiredValue) >= _notificationSize)
            {
                // Reaching the total always fires, whatever the size.
                OnProgressChanged(new ProgressEventArgs(_value));

                // Recorded after the event is raised.
                _previousFiredValue = _value;
            }
        }

        /// <summary>
        /// Increments the progress up to the value passed in.  If the new value is the total or _value + notificationSize, 
        /// then the ProgressChanged event is fired.  May also call update the UI if the setting(UI Updates) is set to true
        /// </summary>
        public virtual void IncrementUpTo(int newValue)
        {
            // Never moves backwards.
            if(newValue <= _value) return;
            // Called before the clamp, so it runs even when the value is clamped.
            UpdateUi();

            // Values at or above the total are clamped to the total in the else branch.
            if(newValue < _total)
            {
                // still in range, update the value
                _value = newValue;

                // Check if we're at the total value yet or the NotificationSize value to determine if we should fire the event.
                if (_value != _total && (_value - _previousFiredValue) < _notificationSize) return;
            }
            else
            {
                // we're out of range.  Set the value to the total value.
                _value = _total;

                // we are at the max value.  if we've already been there, return without firing an event.
                if (_previousFiredValue >= _value) return;
            }

            // Reached only when enough change has built up or the total has just been reached.
            OnProgressChanged(new ProgressEventArgs(_value));

            // Recorded after firing, so if a handler throws, the next call tries to fire again.
            _previousFiredValue = _value;
        }

        /// <summary>
        /// Increments the progress by the total amount left.  If the new value is the total or the notificationSize, then the ProgressChanged event is fired.
        /// </summary>
        public virtual void IncrementToEnd()
        {
            // With a total of 0 this does nothing, because newValue is not above a value of 0.
            IncrementUpTo(_total);
        }

        /// <summary>
        /// Increments the progress by a specified amount.
        /// </summary>
        /// <param name="incrementSize"></param>
        public virtual void IncrementBy(int incrementSize)
        {
            // No overflow check: a very large increment can wrap negative, and the call then does
            // nothing.
            IncrementUpTo(_value + incrementSize);
        }

        /// <summary>
        /// Resets the progress to 0, leaving all other values the same.
        /// </summary>
        public virtual void ResetValue()
        {
            // Total and notification size are kept.
            _value = 0;
            // Cleared so the first notice after the reset counts from zero.
            _previousFiredValue = 0;
        }

        #endregion
    }
}
