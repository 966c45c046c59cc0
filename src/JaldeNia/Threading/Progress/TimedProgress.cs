using System;
using System.Collections.Generic;
using System.Threading;

namespace JaldeNia.Threading.Progress
{
	/// <summary>
	/// Buffers reports and delivers them in batches on each timer tick, in report order. Dispose
	/// stops the timer, whose callback otherwise keeps the object alive.
	/// </summary>
	class TimedProgress<T> : IProgress<T>, IDisposable where T : class, IProgressInfo
	{
		private readonly SynchronizationContext m_synchronizationContext;
		private readonly Action<T> m_handler;
		private readonly SendOrPostCallback m_invokeHandlers;
		private            Timer                 _timer;
		private            Queue<T>              _progressInfoQueue;

		internal event ProgressChangedEventHandler<T> ProgressChanged;

		public TimedProgress(TimeSpan pollingInterval)
		{
			// Captured on the constructing thread; build on the UI thread so handlers run there.
			m_synchronizationContext = SynchronizationContext.Current ??
			                           ProgressStatics.DefaultContext;
			m_invokeHandlers         = new SendOrPostCallback(InvokeHandlers);
			_progressInfoQueue       = new Queue<T>();
			// First tick after one interval, then every interval; ticks run on the thread pool.
			_timer                   = new Timer(TimerCallback, null, pollingInterval, pollingInterval);
		}

		~TimedProgress()
		{
			Dispose();
		}

		public void Dispose()
		{
			if(_timer != null) { _timer.Dispose(); }
		}

		public TimedProgress(TimeSpan pollingInterval, Action<T> handler) : this(pollingInterval)
		{
			if(handler == null) { throw new ArgumentNullException("handler"); }
			m_handler = handler;
		}

		void IProgress<T>.Report(T value) { OnReport(value); }

		protected virtual void OnReport(T value)
		{
			lock(_progressInfoQueue)
			{
				_progressInfoQueue.Enqueue(value);
			}
		}

		private void TimerCallback(object state) { ProcessUpdate(); }


		private void ProcessUpdate()
		{
			if(_progressInfoQueue.Count == 0) { return; }

			var handler       = m_handler;
			var changedEvents = ProgressChanged;
			// With no handler and no subscriber the queue is left as is, so items wait until one
			// is attached.
			if(handler != null || changedEvents != null)
			{
				lock(_progressInfoQueue)
				{
					var items = new List<T>(_progressInfoQueue);
					_progressInfoQueue.Clear();

					// One post carries the whole batch, so its handlers run one after another in
					// report order even on the thread pool. Post only queues the call, so the lock
					// is held while posting and released before handlers run.
					m_synchronizationContext.Post(m_invokeHandlers,
					                              items);
				}
			}
		}

		private void InvokeHandlers(Object state)
		{
			var handler  = m_handler;
			var changedEvents = ProgressChanged;

			foreach(T value in (List<T>)state)
			{
				if(handler != null) { handler(value); }
				if(changedEvents != null) { changedEvents(this, value); }
			}
		}
	}
}
