// Part of the stand-in for the phone (see Phone.cs): its UI thread.
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;

namespace Stubs.Phone
{
    /// <summary>
    /// Runs posted work one item at a time on its own thread, and, as the thread's
    /// SynchronizationContext, brings await continuations back to it.
    /// </summary>
    class UiThread : SynchronizationContext
    {
        readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        readonly Thread thread;
        volatile bool running;

        /// <summary>
        /// Raised on the UI thread after each item of work, and with what an item threw.
        /// </summary>
        public event Action AfterEach;
        public event Action<Exception> Failed;

        public UiThread()
        {
            thread = new Thread(Loop) { IsBackground = true, Name = "UI" };
            thread.Start();
        }

        public bool IsCurrent
        {
            get { return Thread.CurrentThread == thread; }
        }

        void Loop()
        {
            SetSynchronizationContext(this);
            foreach (var work in queue.GetConsumingEnumerable())
            {
                running = true;
                try
                {
                    work();
                    AfterEach?.Invoke();
                }
                catch (Exception e)
                {
                    Failed?.Invoke(e);
                }
                running = false;
            }
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            Enqueue(() => d(state));
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            Invoke(() => { d(state); return true; });
        }

        /// <summary>
        /// Work posted after Stop is dropped, as a closed app's timers are.
        /// </summary>
        public void Enqueue(Action work)
        {
            if (!queue.IsAddingCompleted)
                queue.Add(work);
        }

        /// <summary>
        /// Runs the work on the UI thread and waits for its result; what it throws is thrown here.
        /// </summary>
        public T Invoke<T>(Func<T> work)
        {
            if (IsCurrent)
                return work();
            var done = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
            Enqueue(() =>
            {
                try { done.SetResult(work()); }
                catch (Exception e) { done.SetException(e); }
            });
            return done.Task.GetAwaiter().GetResult();
        }

        /// <summary>
        /// Returns once no work has been queued or running for a few checks in a row.
        /// </summary>
        public void Settle()
        {
            for (int quiet = 0; quiet < 3;)
            {
                Thread.Sleep(10);
                quiet = queue.Count == 0 && !running ? quiet + 1 : 0;
            }
        }

        public void Stop()
        {
            queue.CompleteAdding();
        }
    }
}
