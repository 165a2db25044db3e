/*
 * Queues every callback posted to this SynchronizationContext and runs it on the calling thread
 * only inside RunUntil. Constructing an instance installs it as the current context; Dispose puts
 * back the one that was current before.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using Xunit;

namespace Tests.Designer
{
    /// <summary>The window's thread, to which the pages' background work reports, as to WPF's dispatcher: the current context from made until disposed.</summary>
    internal class WindowThread : SynchronizationContext, IDisposable
    {
        private readonly BlockingCollection<Action> posted = new BlockingCollection<Action>();
        /// <summary>
        /// Field initializers run before the constructor body, so this captures the context that
        /// was current before this one replaces it.
        /// </summary>
        private readonly SynchronizationContext previous = SynchronizationContext.Current;

        public WindowThread()
        {
            SynchronizationContext.SetSynchronizationContext(this);
        }

        public void Dispose()
        {
            SynchronizationContext.SetSynchronizationContext(this.previous);
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            // Post only enqueues. Nothing runs until RunUntil takes the callback.
            this.posted.Add(() => d(state));
        }

        public void RunUntil(Func<bool> done)
        {
            Action action;
            while (!done())
            {
                // Checks done before each wait, so callbacks posted after done turns true stay
                // queued. Each wait lasts at most 60 seconds, so a wizard that never reports fails
                // the test instead of hanging it.
                Assert.True(this.posted.TryTake(out action, 60000), "the wizard's background work did not end");
                action();
            }
        }
    }
}
