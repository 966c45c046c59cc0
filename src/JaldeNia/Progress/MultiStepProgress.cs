using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;

namespace JaldeNia.Progress
{
    /// <summary>
    /// Extends the SimpleProgress object to provide an easier way to progress through multiple steps to complete
    /// a task (e.g. Step 1 - 10% of Total, Step 2 - 50% of Total, Step 3 - 40% of Total).
    /// 
    /// Show the current progress towards the overall task as well as the progress towards each individual step.
    /// Setting the Total for a step is optional (for instance if you can't determine up front how big a step will take). 
    /// 
    /// Optionally provide a New ProgressStep object with a SimpleProgress object set to the EmbeddedProgress property.
    /// This allows you to write progress code as if it were just progress for that step and then merge the progress easily into
    /// the MultiStepProgress object.
    /// </summary>
    internal class MultiStepProgress : SimpleProgress
    {
        // Because you have to always have at least 1 item in the _steps collection, we'll use this to keep track if the some is a default step.
        // If it is a default step, we'll remove that when AddStep is called.
        private bool _defaultSteps;
        /// <summary>
        /// Always holds at least one step: both constructors and Reset make sure of it, so index
        /// checks against Count never face an empty list.
        /// </summary>
        private List<ProgressStep> _steps;                  // collection holding the steps
        private int _currentStep;                           // the current step index
        /// <summary>
        /// Sum of PercentOfTotal for steps before the current one, on the 0 to 100 scale;
        /// MoveToStep rebuilds it from scratch on every move.
        /// </summary>
        private double _previousStepsPercent;               // the amount that has been completed by previous steps (will have to add to this step to figure out total progress)

        /// <summary>
        /// This event is called whenever we move to a new step in the progress.
        /// </summary>
        public event EventHandler<NewStepEventArgs> StepChanged;

        /// <summary>
        /// Fires the StepChange event.  Be careful about making threaded calls from here, since we want to see the UI update immediately.
        /// If we're making a threaded call, we'll want to make it from here - or if we're worried about our own single call from here
        /// blocking execution...  Though you should keep this method call to a minimum amount of work - and let the listening event determine
        /// how to proceed.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnStepChanged(NewStepEventArgs e)
        {
            // Copying the delegate first means a handler removed on another thread between the
            // check and the call cannot cause a null call.
            EventHandler<NewStepEventArgs> handler = StepChanged;

            if (handler != null) handler(this, e);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public MultiStepProgress()
        {
            // start with 1 step of 100% completion, assume this is a default single step and mark that with a flag.
            _steps = new List<ProgressStep> { new ProgressStep() { PercentOfTotal = 100 } };
            // Marks the single 100 percent step as a placeholder so the first AddStep throws it
            // away instead of appending after it.
            _defaultSteps = true;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="steps"></param>
        public MultiStepProgress(IEnumerable<ProgressStep> steps)
        {
            if (steps == null) throw new ArgumentNullException("steps");

            // Copied into a new list, so later changes to the caller's collection do not change
            // the step list, though the step objects themselves are shared.
            List<ProgressStep> newSteps = new List<ProgressStep>(steps);

            if (newSteps.Count == 0) throw new ArgumentException("At least 1 step must be added.");

            // This path leaves _defaultSteps false, so AddStep appends to the given steps rather
            // than replacing them.
            _steps = newSteps;
        }

        #region Functional Methods

        /// <summary>
        /// Calculates the total percent complete passed in value equals for the entire progress (considers the number for this step and all previous steps).
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public override int GetTotalPercentInt(int value)
        {
            // if the we aren't in range for the _steps collection, simply return an error code
            if (_currentStep < 0 || _currentStep >= _steps.Count) return 0;
            
            // Worked example: steps of 10, 50 and 40 percent, on step 1 with Total 200 and value
            // 100, give 10 + 100 * 50 / 200 = 35.
            double result = _previousStepsPercent;
    
            // PercentOfTotal is a double, so this division is floating point even though value and
            // Total are ints.
            if (_steps[_currentStep].Total > 0) result += value * _steps[_currentStep].PercentOfTotal / _steps[_currentStep].Total;
            else if(value > 0) result += _steps[_currentStep].PercentOfTotal;

            // Truncation rather than rounding means 34.9 reports as 34, so the bar never shows a
            // step as done before it is.
            return Convert.ToInt32(System.Math.Truncate(result));
        }

        /// <summary>
        /// Calculates the total percent complete passed in value equals for the entire progress (considers the number for this step and all previous steps).  returns a value between 0 and 1
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public override double GetTotalPercentDouble(int value)
        {
            // if the we aren't in range for the _steps collection, simply return an error code
            if (_currentStep < 0 || _currentStep >= _steps.Count) return 0;

            // Same sum as the int version but scaled to 0..1, so 35 percent comes back as 0.35.
            double result = _previousStepsPercent / 100;

            // No upper clamp: a value above Total lets the result go past this step's share.
            if (_steps[_currentStep].Total > 0) result += value * _steps[_currentStep].PercentOfTotal / _steps[_currentStep].Total / 100;
            else if (value > 0) result += _steps[_currentStep].PercentOfTotal / 100;

            return result;
        }

        /// <summary>
        /// Calculates the this step value (send just the value that equates to the current step) into a percent complete value.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public int GetThisStepPercentInt(int value)
        {
            // if the we aren't in range for the _steps collection, simply return an error code
            if (_currentStep < 0 || _currentStep >= _steps.Count) return 0;

            // Scaled to 100 whatever the step's PercentOfTotal: with a 50 percent step, Total 200
            // and value 200, it returns 100.
            if (_steps[_currentStep].Total > 0) return Convert.ToInt32(System.Math.Truncate(value * 100.0 / _steps[_currentStep].Total));
            else return 100;
        }

        /// <summary>
        /// Calculates the this step value (send just the value that equates to the current step) into a percent complete value between (returns a value between 0 and 1).
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public double GetThisStepPercentDouble(int value)
        {
            // if the we aren't in range for the _steps collection, simply return an error code
            if (_currentStep < 0 || _currentStep >= _steps.Count) return 0;

            // The step's own fraction, so a 50 percent step at its Total returns 1.
            if (_steps[_currentStep].Total > 0) return (double)value / _steps[_currentStep].Total;
            else return 1;
        }

        /// <summary>
        /// Sets the notification size such that we will fire events 100 times as we move through the step.
        /// </summary>
        public void SetOptimumStepNotificationSize()
        {
            // This sets the base-class NotificationSize, which Increment only uses when the step's
            // own NotificationSize is zero or less.
            int total = GetCurrentStepTotal();

            if (total > 100)
            {
                // Capped at 100: a Total of 50000 gives 500 per notice, which is cut to 100, so
                // larger steps fire more than 100 times.
                if ((total / 100) > 100) NotificationSize = 100;
                else NotificationSize = total / 100;
            }
            else
            {
                // Totals of 100 or less fire on every single increment.
                NotificationSize = 1;
            }
        }

        #endregion

        #region Get / Set Methods

        /// <summary>
        /// Sets the total value for the current step.  Represents 100% completion of the current step
        /// </summary>
        /// <param name="total"></param>
        public void SetCurrentStepTotal(int total)
        {
            // An out-of-range current step, for example after moving past the last step, makes
            // this a silent no-op.
            SetStepTotal(_currentStep, total);
        }

        /// <summary>
        /// Gets the total value for the current step.
        /// </summary>
        /// <returns></returns>
        public int GetCurrentStepTotal()
        {
            return GetStepTotal(_currentStep);
        }

        /// <summary>
        /// Sets the total value for a specific step.
        /// </summary>
        /// <param name="stepIndex"></param>
        /// <param name="total"></param>
        public void SetStepTotal(int stepIndex, int total)
        {
            // Bad indexes are ignored quietly rather than throwing, matching GetStepTotal, which
            // returns 0.
            if (stepIndex < 0 || stepIndex >= _steps.Count) return;
            // Negative totals become 0 here, because ProgressStep.Total would throw on them.
            if (total < 0) total = 0;
            _steps[stepIndex].Total = total;
        }

        /// <summary>
        /// Sets the total for all steps to the passed in value.  Useful if you know the beginning entire total in advance.
        /// </summary>
        /// <param name="total"></param>
        public void SetTotalForAllSteps(int total)
        {
            // Unlike SetStepTotal there is no clamp, so a negative total reaches
            // ProgressStep.Total, which throws.
            if (_steps == null) return;

            foreach (ProgressStep step in _steps)
            {
                step.Total = total;
            }
        }

        /// <summary>
        /// Gets the total for the specified step.
        /// </summary>
        /// <param name="stepIndex"></param>
        /// <returns></returns>
        public int GetStepTotal(int stepIndex)
        {
            // Returns 0 for a bad index, which callers read the same as a step with no known size.
            if (stepIndex < 0 || stepIndex >= _steps.Count) return 0;
            return _steps[stepIndex].Total;
        }

        /// <summary>
        /// Returns the number of steps added to the progress.
        /// </summary>
        public int StepCount
        {
            // _steps is never null after construction, so this guard only matters for code that
            // swaps the list.
            get { return _steps != null ? _steps.Count : 0; }
        }

        /// <summary>
        /// Gets the total of the current step.  Sets the total of the current step to the passed in value.
        /// </summary>
        public override int Total
        {
            // Reads and writes go to the current step, so the base class _total is never used by
            // this class.
            get { return GetCurrentStepTotal(); }
            set { SetCurrentStepTotal(value); }
        }

        /// <summary>
        /// Sets the notification size for the current step to a percentage of the step.
        /// </summary>
        /// <param name="percent"></param>
        public override void SetNotificationSizePercent(double percent)
        {
            // Stores the size on the step itself, unlike the base version, which sets the shared
            // _notificationSize.
            if (_currentStep < 0 || _currentStep >= _steps.Count) return;
            // Worked example: a Total of 1000 at 2.5 percent gives a size of 25, kept within
            // 1..Total.
            int t = _steps[_currentStep].Total;
            // A step with no known Total gets no percent-based size and keeps falling back to the
            // shared size.
            if (t <= 0) return;
            // Convert.ToInt32 rounds halves to even, so 2.5 becomes 2, not 3.
            int size = Convert.ToInt32((t / 100.0) * percent);
            if (size < 1) size = 1;
            else if (size > t) size = t;
            // Written after the clamp, so the step's setter never has to raise a value below 1.
            _steps[_currentStep].NotificationSize = size;
        }

        /// <summary>
        /// Gets a step's index by the key that the step has.
        /// Will return -1 if the step doesn't have a key or the key is not found.
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public int GetStepIndex(string key)
        {
            // An unset Key reads back as string.Empty, so searching with "" matches the first step
            // that has no key.
            if (key == null) throw new ArgumentNullException("key");

            // Returns the first match only; duplicate keys make later steps unreachable by key.
            return _steps.FindIndex((step => step.Key == key));
        }

        /// <summary>
        /// Returns the index of the current step.  If we have finished all steps, returns the last index.
        /// </summary>
        public int CurrentStep
        {
            // Clamped to a valid index for display; the internal _currentStep may still equal
            // Count after finishing.
            get { return _currentStep < 0 ? 0 : _currentStep >= _steps.Count ? _steps.Count - 1 : _currentStep; }
        }

        #endregion

        #region Increment Methods

        /// <summary>
        /// Overrides the base increment logic to take into account the steps.  
        /// Increments the progress by 1.  
        /// If the new value is the total for the current step or the value - NotificationSize >= _value, then the ProgressChanged event is fired.
        /// </summary>
        public override void Increment()
        {
            // Make sure we haven't passed our final step or reached the total for the current step already.  
            if (_currentStep < 0 || _currentStep >= _steps.Count) return;
            // When Total is 0 nothing is counted, because the value already equals the total.
            if (_value >= _steps[_currentStep].Total) return;

            _value++;

            // Called before the event check, so the UI may refresh even on increments that fire no
            // event.
            UpdateUi();

            ///////////////////////////////////////////////
            // FIRE ProgressChanged EVENT?

            //Check if we're at the total value yet or the NotificationSize value to determine if we should fire the event.

            int step = _steps[_currentStep].NotificationSize;

            // The step's own size falls back to the shared size; the step setter never stores
            // values below 1, so this only applies to steps never given one.
            if (step <= 0) step = _notificationSize;

            // Reaching the step Total always fires, whatever the notification size, so listeners
            // always see the step's end.
            if (_value == _steps[_currentStep].Total || (_value - _previousFiredValue) >= step)
            {
                // The event carries the raw value within the step; listeners turn it into an
                // overall percent with GetTotalPercentInt.
                OnProgressChanged(new ProgressEventArgs(_value));

                // Updated only when an event fires, so small increments add up until they reach
                // the notification size.
                _previousFiredValue = _value;
            }
        }

        /// <summary>
        /// Overrides the base IncrementUpTo method.  Takes into account the steps.  
        /// Moves the progress up to the value given.  If the new value is the total for the current step or the newValue - NotificationSize >= _value, then the ProgressChanged event is fired.
        /// </summary>
        public override void IncrementUpTo(int newValue)
        {
            // Make sure we haven't passed our final step or reached the total for the current step already.
            if (_currentStep < 0 || _currentStep >= _steps.Count) return;
            // Never moves backwards; a lower or equal value does nothing and fires no event.
            if (newValue <= _value) return;

            // The UI refresh happens before the range checks, so it runs even when the value ends
            // up clamped.
            UpdateUi();

            // A local reference keeps the step in use fixed for the rest of the call.
            var currentStep = _steps[_currentStep];

            // Copied so that an unknown Total can be stood in for locally without writing it back
            // to the step.
            var currentTotal = currentStep.Total;

            // With no known Total, any positive value counts as the whole step, so the else branch
            // always runs.
            if (currentTotal == 0 && newValue > 0)
            {
                // The stored Total is left at 0 on purpose by this local override, keeping the
                // step treated as unsized.
                currentTotal = newValue;
            }
            
            // Values at or above the total fall into the clamp branch below.
            if(newValue < currentTotal)
            {
                //still in range, update the value
                _value = newValue;
                
                //Check if we're at the total value yet or the NotificationSize value to determine if we should fire the event.
                
                //determine the notification size for the current step.  If it is 0 or less, then we will use the overall notification size - if that is 0 or less, it will be 1.
                int step = currentStep.NotificationSize;

                // Same fallback as in Increment: a step with no size of its own uses the shared
                // size.
                if (step <= 0) step = _notificationSize;

                // The inequality to currentTotal is always true in this branch, since newValue is
                // below it; only the notification size decides here.
                if (_value != currentTotal && (_value - _previousFiredValue) < step) return;
            }
            else
            {
                //we're out of range.  Set the value to the current step total value.
                _value = currentTotal;

                //we are at the max value.  if we've already been there, return without firing an event.
                if (_previousFiredValue >= _value) return;
            }

            // Reached only when enough change has built up or the step has just been reached.
            OnProgressChanged(new ProgressEventArgs(_value));

            // Recorded after firing, so if a handler throws, the next call tries to fire again.
            _previousFiredValue = _value;
        }

        /// <summary>
        /// Passoverride the base IncrementToEnd logic to take into account the steps.  
        /// Increments the progress by the total amount left for this step ( if the step Total is not defined, then will move progress to the end of the entire task).
        /// </summary>
        public override void IncrementToEnd()
        {
            // Make sure we haven't passed our final step or reached the total for the current step already.
            if (_currentStep < 0 || _currentStep >= _steps.Count) return;

            // Read before the fallback so an unsized step is still pushed to its end.
            int total = _steps[_currentStep].Total;
            
            // A Total of 0 becomes 100, which IncrementUpTo then clamps to itself, so the step is
            // reported as finished.
            if (total == 0) total = 100;

            // Does nothing if the value is already at or past this target.
            IncrementUpTo(total);
        }

        /// <summary>
        /// Moves to a specific progress step.  
        /// </summary>
        /// <param name="newStepIndex"></param>
        public void MoveToStep(int newStepIndex)
        {
            // Dont' accept negative values!
            if (newStepIndex < 0) return;

            // Allow a step equal to the total index, but only to "finish" everything.  If the passed in value is greater than our total list, then ignore it.
            else if (newStepIndex >= _steps.Count)
            {
                // allow the user to move to the index total (essentially 1 higher than the total index) to finish everything up
                if (newStepIndex == _steps.Count) IncrementToEnd();

                // Any index past Count is ignored; exactly Count only finishes the current step
                // and does not change _currentStep.
                return;
            }

            // Call IncrementToEnd() to make sure that we have properly incremented all the way through.
            if (newStepIndex > 0 && newStepIndex > _currentStep)
            {
                // Fires a final completion event for the step being left so listeners never see it
                // end partway.
                if (_previousFiredValue < _steps[_currentStep].Total)
                {
                    // The event is fired even when the step Total is 0, reporting 0.
                    _value = _steps[_currentStep].Total;

                    // This event fires before _currentStep changes, so listeners still compute the
                    // percent against the old step.
                    OnProgressChanged(new ProgressEventArgs(_value));
                }
            }
            else if (newStepIndex == 0)
            {
                // Moving to step 0 always reports 0, including a restart from a later step.
                OnProgressChanged(new ProgressEventArgs(0));
            }

            // Set the new current step
            _currentStep = newStepIndex;
            
            // Reset the value
            _value = 0;
            // Cleared along with _value so the first notice of the new step counts from zero.
            _previousFiredValue = 0;

            // Loop through to re-establish what the previous step total has been.  This makes it possible to go back to a previous step
            // and not screw up all the justifications made.
            double previous = 0;

            // Worked example: moving to step 2 with steps of 10, 50 and 40 gives a base of 60.
            if (newStepIndex > 0)
            {
                for (int i = 0; i < newStepIndex; i++)
                {
                    previous += _steps[i].PercentOfTotal;
                }
            }      

            // Rebuilt from scratch every time, so moving back to an earlier step does not keep
            // stale percentages.
            _previousStepsPercent = previous;

            // Fired last, once the step index, value and base percent all reflect the new step.
            OnStepChanged(new NewStepEventArgs(newStepIndex));
        }

        /// <summary>
        /// Moves to the next step without having to specify an index.  Assuming you were looping through - you could do a "MyProgress.FirstStep()"
        /// and then loop with your code calling "NextStep()" each time through the loop.
        /// </summary>
        public void NextStep()
        {
            // From the last step this passes Count, which only finishes that step and leaves
            // _currentStep unchanged.
            MoveToStep(_currentStep + 1);
        }

        /// <summary>
        /// Simply calls MoveToStep(0);  Exists to add some clarity.
        /// </summary>
        public void FirstStep()
        {
            // From step 0 this fires a 0 progress event and StepChanged again even though the step
            // index stays the same.
            MoveToStep(0);
        }

        /// <summary>
        /// Simply increments through whatever steps are left which includes calls to IncrementToEnd() and MoveToStep() as necessary.
        /// </summary>
        public void FinishAllSteps()
        {
            // If we aren't at the last step, move to the last step.  This will set the value to 100%.
            if (_currentStep != _steps.Count - 1) MoveToStep(_steps.Count - 1);

            // We may have moved to the step and not incremented to the end, so call progress to complete (will do nothing if we are 100% finished already).
            IncrementToEnd();
        }

        /// <summary>
        /// Adds a new step to the progress.  The first added step replaces the default single step.
        /// </summary>
        public void AddStep(ProgressStep newStep)
        {
            // Thrown before any state changes, so a bad call leaves the default step in place.
            if (newStep == null) throw new ArgumentNullException("newStep");

            // If the _steps object just had a default setup, then initialize it.
            if (_defaultSteps)
            {
                // Dropped once, on the first AddStep; this is why a single added step no longer
                // shares room with the placeholder.
                _steps = new List<ProgressStep>();
                // Cleared so later adds append instead of wiping the list again.
                _defaultSteps = false;
            }

            // ProgressStep's setter never stores 0 or less, so this only runs for a step whose
            // PercentOfTotal was never set.
            if (newStep.PercentOfTotal <= 0)
            {
                // If the user didn't specify a PercentOfTotal for the step, the step
                // takes whatever percent is left over from the steps added so far.
                double percent = _steps.Sum((step => step.PercentOfTotal));
                // Worked example: after steps of 30 and 50, an unset step gets 20; if the steps
                // already sum to 100, this is 0 and the setter throws.
                newStep.PercentOfTotal = 100 - percent;
            }

            // Make sure that no single step is greater than 100 percent of the total steps;
            if (newStep.PercentOfTotal > 100) newStep.PercentOfTotal = 100;
            
            // If this new step has an embedded progress, create an event to mimic the progress to this progress
            // Need to find the step number of the step we are adding so it will be captured by the Closure.
            if (newStep.EmbeddedProgress != null)
            {
                // if we are embedding a progress, then this step will have a total of 100
                newStep.Total = 100;
                // Captured by the handler below so each embedded progress only pushes the parent
                // forward, never back.
                int lastProgressValue = 0;
                // Captured now: the step's index is the count before the Add below.
                int thisStepIndex = _steps.Count;
                // The handler is never removed, so the embedded progress keeps a reference to this
                // parent for as long as it lives.
                newStep.EmbeddedProgress.ProgressChanged += ((sender, args) =>
                    {
                        // Only do something if we are the current step
                        if (thisStepIndex != _currentStep) return;
                        // A failure inside here must not escape into the embedded progress's
                        // caller.
                        try
                        {
                            // Only a MultiStepProgress sender is handled; EmbeddedProgress is
                            // typed that way, so other senders are ignored.
                            MultiStepProgress p = sender as MultiStepProgress;
                            // Skipped quietly rather than treated as an error.
                            if (p == null) return;

                            // The embedded overall percent, 0 to 100, is used directly as a value
                            // because this step's Total was set to 100.
                            int percent = p.GetTotalPercentInt(args.Value);

                            // Drops repeats and backward moves, which IncrementUpTo would ignore
                            // anyway.
                            if (percent > lastProgressValue)
                            {
                                // Stored before the call so a handler that runs again during
                                // IncrementUpTo sees the new value.
                                lastProgressValue = percent;
                                // Drives this parent's current step from the embedded percent.
                                IncrementUpTo(percent);
                            }
                        }
                        catch (Exception)
                        {
                            // Not sure what might cause this exception - so we'll just ignore it
                            Debug.Assert(false, "Not sure what might cause this error situation.  Examine if it occurs.");
                        }
                    });
                // Note - we don't need to unhook the previous events because we only call those events of the last added step - so
                // the listener listed above will not ever be fired again after the progress moves to the next step.
            }
            // Added after the handler is set up; nothing here checks that the total of all steps
            // stays at 100.
            _steps.Add(newStep);
        }

        /// <summary>
        /// Resets the progress steps.
        /// </summary>
        public void Reset()
        {
            // Everything is cleared back to the state a new object has, including the shared
            // notification size.
            _value = 0;
            // Cleared together with _value so the first new notice starts from zero.
            _previousFiredValue = 0;
            // Zeroed because the step list it was summed from is being replaced.
            _previousStepsPercent = 0;
            // The current step goes back to the one placeholder step.
            _currentStep = 0;
            // Matches the default of 1 set in the base constructor.
            _notificationSize = 1;
            // Handlers already attached to old embedded progresses stay attached to this object
            // after the steps are dropped.
            _steps = new List<ProgressStep> { new ProgressStep() { PercentOfTotal = 100 } };
            // Flagged so the next AddStep replaces the placeholder.
            _defaultSteps = true;
        }

        /// <summary>
        /// Resets the progress for the steps without clearing the step structure.  Sets the current step 
        /// at the first step with 0 progress.
        /// </summary>
        public override void ResetValue()
        {
           // The steps, their totals and their percentages are kept; only the position is cleared.
           _value = 0;
           // Cleared so the first notice after the reset counts from zero.
           _previousFiredValue = 0;
           // Zero matches step 0, which has no steps before it.
           _previousStepsPercent = 0;
           // No StepChanged or ProgressChanged event is raised here.
           _currentStep = 0;
        }

        /// <summary>
        /// Only call this method in DEBUG mode.  
        /// 
        /// Just a method for debugging purposes to see the sum of all the steps declared in this object.
        /// </summary>
        [Conditional("DEBUG")]
        public void DebugSteps()
        {
            // The sum is left in a local for viewing in a debugger; with the Conditional
            // attribute, calls to this are dropped outside DEBUG builds.
            double result = 0;
            // Runs over every step, including the placeholder when no steps have been added.
            for(int i = 0; i < _steps.Count; i++)
            {
                // A total other than 100 means overall percentages will not end at 100.
                result += _steps[i].PercentOfTotal;
            }
        }

        #endregion
    }
}
