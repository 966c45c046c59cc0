/*
 * Combines the progress of a fixed number of documents into one overall percentage from 0 to 100,
 * where each document owns an equal share. Progress within a document comes from one inner
 * MultiStepProgress, which is reset and given the shared step list each time a document starts.
 * The overall percentage is the share of earlier documents plus the inner fraction scaled by one
 * document's share. ProgressChanged is raised only when that integer rises. Callers add steps,
 * then call StartDocument with rising indices and FinishCurrentDocument after each; value calls
 * outside a started document are ignored.
 */
using System;
using System.Collections.Generic;

namespace JaldeNia.Progress
{
    class MultiDocumentProgress : ISimpleProgress
    {
        public event EventHandler<ProgressEventArgs> ProgressChanged;
        public event EventHandler<ProgressDocumentEventArgs> DocumentStarted;
        public event EventHandler<ProgressDocumentEventArgs> DocumentFinished;
        public event EventHandler<NewStepEventArgs> DocumentStepChanged;

        protected virtual void OnProgressChanged(ProgressEventArgs e)
        {
            var evt = ProgressChanged;
            if(evt != null) { evt(this, e); }
        }

        protected virtual void OnDocumentStepChanged(NewStepEventArgs e)
        {
            var evt = DocumentStepChanged;
            if(evt != null) { evt(this, e); }
        }

        protected virtual void OnDocumentStarted(int documentIndex)
        {
            var evt = DocumentStarted;
            if(evt != null) { evt(this, new ProgressDocumentEventArgs(documentIndex)); }
        }

        protected virtual void OnDocumentFinished(int documentIndex)
        {
            var evt = DocumentFinished;
            if(evt != null) { evt(this, new ProgressDocumentEventArgs(documentIndex)); }
        }

        private MultiDocumentProgress() { }

        private MultiStepProgress _documentProgress;

        private int       _documentCount;
        /// <summary>
        /// -1 means no document has started and _documentCount means the run is over; Value, Total
        /// and the Increment methods treat both as inactive.
        /// </summary>
        private int       _documentIndex = -1;
        /// <summary>
        /// Percent covered by the documents before the current one, e.g. 4 documents and index 2
        /// give 50.
        /// </summary>
        private double    _previousDocumentsPercent;
        /// <summary>
        /// Gates forwarding of inner progress events: false until StartDocument runs, and set false
        /// again when StartDocument is called past the end.
        /// </summary>
        private bool      _fireEvents;
        /// <summary>
        /// Copied into the inner progress at each StartDocument, so a step added mid-document
        /// applies from the next document on.
        /// </summary>
        private List<ProgressStep> _steps = new List<ProgressStep>();
        private int       _notificationSize = 1;
        /// <summary>
        /// Highest percentage already reported; FireProgress raises only above it, so reported
        /// progress never goes down until ResetValue.
        /// </summary>
        private int       _lastProgressValue;

        public MultiDocumentProgress(int documentCount)
        {
            if(documentCount <= 0) { throw new ArgumentOutOfRangeException("documentCount"); }
            _documentCount    = documentCount;
            _documentProgress = new MultiStepProgress();

            // Subscribed once for the life of this object; _fireEvents decides whether these
            // events are passed on.
            _documentProgress.ProgressChanged += DocumentProgressOnProgressChanged;
            _documentProgress.StepChanged     += DocumentProgressOnStepChanged;

            _documentIndex            = -1;
            _previousDocumentsPercent = 0;
            _lastProgressValue        = 0;
            _fireEvents               = false;
        }

        public int CurrentDocumentIndex { get { return _documentIndex; } }

        /// <summary>
        /// The number of documents
        /// </summary>
        public int DocumentCount { get { return _documentCount; } }

        public void StartDocument(int documentIndex)
        {
            // Negative or non-increasing indices are ignored, so a document cannot be restarted or
            // rewound without ResetValue.
            if(documentIndex < 0) { return; }
            if(documentIndex <= _documentIndex) { return; }

            // An index at or past the count completes the run: the offset becomes 100, and
            // FireProgress(0) reports 100 if it has not been reported yet.
            if(documentIndex >= _documentCount)
            {
                _documentIndex            = _documentCount;
                _previousDocumentsPercent = 100;
                FireProgress(0);
                _fireEvents = false;
                return;
            }

            if(documentIndex == 0)
            {
                _previousDocumentsPercent = 0;
            }
            else
            {
                // E.g. 3 documents and index 2 give 100 / 3 * 2, about 66.67.
                _previousDocumentsPercent = 100.0d / _documentCount * documentIndex;
            }
            // The same inner progress serves every document, so it is reset and then given the
            // current notification size and steps before FirstStep.
            _documentProgress.Reset();
            _documentProgress.NotificationSize = _notificationSize;

            if(_steps.Count > 0)
            {
                foreach(var step in _steps) { _documentProgress.AddStep(step); }
            }

            // Set before FirstStep so that progress raised by entering the first step is already
            // forwarded.
            _fireEvents = true;
            _documentIndex = documentIndex;
            OnDocumentStarted(_documentIndex);
            _documentProgress.FirstStep();
        }

        /// <summary>
        /// Go to the next step within the current document
        /// </summary>
        public void GoToNextDocumentStep()
        {
            _documentProgress.NextStep();
        }

        /// <summary>
        /// go to a specific step by index
        /// </summary>
        /// <param name="stepIndex">the step index</param>
        public void GoToDocumentStep(int stepIndex)
        {
            _documentProgress.MoveToStep(stepIndex);
        }

        public void FinishCurrentDocument()
        {
            // Reports the whole current document, e.g. index 1 of 4 reports 25 + 25 = 50.
            FireProgress(1.0d);
            UpdatePreviousDocumentsPercent();
            OnDocumentFinished(_documentIndex);
            // After the last document the index moves past the end, so GetTotalPercentInt returns
            // 100 and value calls are ignored.
            if(_documentIndex == _documentCount - 1)
            {
                _documentIndex = _documentCount;
            }
        }

        public void AddDocumentStep(ProgressStep newStep)
        {
            _steps.Add(newStep);
        }

        public int Value
        {
            get
            {
                if(_documentIndex < 0 || _documentIndex >= _documentCount) { return 0; }
                return _documentProgress.Value;
            }
        }
        public int Total
        {
            get
            {
                if(_documentIndex < 0 || _documentIndex >= _documentCount) { return 0; }
                return _documentProgress.Total;
            }
            set
            {
                // A negative total is rejected even when no document is active and the value would
                // be ignored.
                if(value < 0) { throw new ArgumentOutOfRangeException("value"); }
                if(_documentIndex < 0 || _documentIndex >= _documentCount) { return; }
                _documentProgress.Total = value;
            }
        }

        public void Increment()
        {
            if(_documentIndex < 0 || _documentIndex >= _documentCount) { return; }
            _documentProgress.Increment();
        }

        public void IncrementUpTo(int newValue)
        {
            if(_documentIndex < 0 || _documentIndex >= _documentCount) { return; }
            _documentProgress.IncrementUpTo(newValue);
        }

        public void IncrementToEnd()
        {
            if(_documentIndex < 0 || _documentIndex >= _documentCount) { return; }
            _documentProgress.IncrementToEnd();
        }

        public void IncrementBy(int incrementSize)
        {
            if(_documentIndex < 0 || _documentIndex >= _documentCount) { return; }
            _documentProgress.IncrementBy(incrementSize);
        }

        public int NotificationSize
        {
            get { return _notificationSize; }
            set
            {
                // Stored here as well as on the inner progress, because StartDocument applies it
                // again to each new document.
                if(value <= 0) { throw new ArgumentOutOfRangeException("value"); }
                _notificationSize                  = value;
                _documentProgress.NotificationSize = _notificationSize;
            }
        }

        public void SetNotificationSizePercent(double percent)
        {
            // Unlike NotificationSize, this is not stored here, so the next StartDocument replaces
            // it with the stored NotificationSize.
            _documentProgress.SetNotificationSizePercent(percent);
        }

        /// <summary>
        /// Returns 0 before the first document and 100 after the last; otherwise the offset plus
        /// the scaled inner fraction, truncated.
        /// </summary>
        public int GetTotalPercentInt(int value)
        {
            if(_documentIndex < 0) { return 0; }
            if(_documentIndex >= _documentCount) { return 100; }
            var current = _documentProgress.GetTotalPercentDouble(value);
            // E.g. 4 documents, index 2 and the inner progress half done: 50 + 25 * 0.5 = 62.5,
            // truncated to 62.
            return Convert.ToInt32(System.Math.Truncate(_previousDocumentsPercent + ((100.0d / _documentCount) * current)));
        }

        public double GetTotalPercentDouble(int value)
        {
            // Built from the truncated integer, so the result has whole-percent resolution, e.g.
            // 62 gives 0.62.
            return GetTotalPercentInt(value) / 100.0d;
        }

        /// <summary>
        /// Steps, _fireEvents and the inner progress are left as they are; only the index and the
        /// percentages start over, so StartDocument(0) is accepted again.
        /// </summary>
        public void ResetValue()
        {
            _documentIndex            = -1;
            _previousDocumentsPercent = 0;
            _lastProgressValue        = 0;
        }

        private void UpdatePreviousDocumentsPercent()
        {
            if(_documentIndex <= 0)
            {
                _previousDocumentsPercent = 0;
                return;
            }
            if(_documentIndex >= _documentCount)
            {
                _previousDocumentsPercent = 100;
                return;
            }
            _previousDocumentsPercent = (100.0d / _documentCount) * _documentIndex;
        }

        private void FireProgress(double percentInCurrentDocument)
        {
            // E.g. 4 documents, offset 25 and fraction 0.5: 25 + 12.5 = 37.5, truncated to 37.
            var newProgress = Convert.ToInt32(System.Math.Truncate(_previousDocumentsPercent + (100.0d / _documentCount * percentInCurrentDocument)));

            if(newProgress > _lastProgressValue)
            {
                _lastProgressValue = newProgress;
                OnProgressChanged(new ProgressEventArgs(newProgress));
            }
        }

        private void DocumentProgressOnStepChanged(object sender, NewStepEventArgs newStepEventArgs)
        {
            OnDocumentStepChanged(newStepEventArgs);
        }

        private void DocumentProgressOnProgressChanged(object sender, ProgressEventArgs progressEventArgs)
        {
            // Inner progress before the first document or after the run ended is dropped.
            if(!_fireEvents) { return; }
            // Any exception from computing the percentage or from ProgressChanged subscribers is
            // swallowed here and does not reach the inner progress's caller.
            try
            {
                var progress = sender as MultiStepProgress;
                if(progress == null) { return; }
                var currentDocumentPercent = progress.GetTotalPercentDouble(progressEventArgs.Value);
                FireProgress(currentDocumentPercent);
            }
            catch(Exception)
            { /* Don't care */}
        }
    }

    /// <summary>
    /// Carries the index of the document that has just started or finished.
    /// </summary>
    internal class ProgressDocumentEventArgs : EventArgs
    {
        public int DocumentIndex { get; private set; }

        public ProgressDocumentEventArgs(int documentIndex)
        {
            DocumentIndex = documentIndex;
        }
    }
}
