using System;

namespace JaldeNia.Progress
{
    /// <summary>
    /// Contains information about an individual step in a MultiStepProgress object.
    /// 
    /// The Key is an optional value you may provide which would make it easy to access a specific step index by calling:
    /// 
    /// MultiStepProgress.GetStepIndex(MyStepKey)
    /// </summary>
    internal class ProgressStep
    {
        #region Member Variables
        /// <summary>
        /// Stays 0 until it is set; MultiStepProgress reads 0 as "use the shared size".
        /// </summary>
        private int _notificationSize;
        /// <summary>
        /// May stay null; the Key getter hides that by returning string.Empty.
        /// </summary>
        private string _key;
        /// <summary>
        /// Stays 0 until set; AddStep reads that as "take what is left over".
        /// </summary>
        private double _percentOfTotal;
        /// <summary>
        /// 0 means the step size is not known.
        /// </summary>
        private int _total; 
        #endregion

        #region Construction

        /// <summary>
        /// A new step has no key, no percent and no Total.
        /// </summary>
        public ProgressStep()
        {
            // No embedded progress by default
            EmbeddedProgress = null;
        }
        #endregion

        #region Properties

        /// <summary>
        /// If unset, will simply return string.Empty.  If the user sets (for whatever reason) to null, returns string.Empty.
        /// </summary>
        public string Key
        {
            // if it is null, return string.Empty
            get { return _key == null ? string.Empty : _key; }
            // Null is allowed here and read back as string.Empty.
            set { _key = value; }
        }

        /// <summary>
        /// Sets the percentage of the total progress taken by this step.  
        /// </summary>
        public double PercentOfTotal
        {
            // Can return 0 only before any set, because the setter throws on 0.
            get { return _percentOfTotal; }
            // The range is (0, 100]; both ends are checked on every write.
            set
            {
                // Throws rather than clamps, so AddStep's leftover of 0 or less throws here.
                if (value <= 0 || value > 100) throw new ArgumentOutOfRangeException("value");
                // Stored only after it passes the range check.
                _percentOfTotal = value;
            }
        }

        /// <summary>
        /// The total number of items completed for this step.
        /// </summary>
        public int Total
        {
            // 0 means unknown, and the progress code then treats any positive value as the whole
            // step.
            get { return _total; }
            // Throws rather than clamps; SetStepTotal clamps before calling this.
            set
            {
                // Zero is allowed and means the total is not known.
                if (value < 0) throw new ArgumentOutOfRangeException("value");
                // Stored only after the check passes.
                _total = value;
            }
        }

        /// <summary>
        /// Sets the notification size for this step.
        /// 
        /// ProgressChanged event won't be fired time the progress increments 1, 
        /// but will firew when the current value - _previousFiredValue >= notification size.  
        /// 
        /// A value of 1 fires the PorgressChanged event every time the progress is incremented by 1.
        /// Less than 1 is automatically set to 1.
        /// </summary>
        public int NotificationSize
        {
            // Can return 0 only before any set, because the setter raises values below 1 to 1.
            get { return _notificationSize; }
            // Values below 1 are raised to 1 rather than rejected.
            set
            {
                // anything less than 1 becomes 1
                if (value < 1) value = 1;

                // Always 1 or more once set.
                _notificationSize = value;
            }
        }

        /// <summary>
        /// You can embed a Progress object instead of simply increasing the parent Progress object.
        /// 
        /// Define your progress as a regular Progress object with a Total of 100 and set it to this property.
        /// In the background, a Listener will be assigned to the Progress object which will monitor progress changes.
        /// When the embedded progress is changed, it will recalculate what the new message should be and then increment
        /// the parent progress by that percent / percent increment.
        /// </summary>
        public MultiStepProgress EmbeddedProgress { get; set; } 
        #endregion
    }
}
