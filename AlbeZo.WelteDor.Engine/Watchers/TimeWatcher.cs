/*
 * Runs a background thread that only sleeps in 15-minute steps while a flag is set; Start sets the
 * flag and starts the thread, Stop clears it and aborts the thread.
 */
using System.Threading;

namespace AlbeZo.WelteDor.Engine.Watchers
{
    /// <summary>
    /// Watches the time.
    /// </summary>
    public class TimeWatcher
    {
        /// <summary>
        /// Both fields are static, so all TimeWatcher instances share one flag and one thread, and
        /// a new instance replaces the thread an earlier one created.
        /// </summary>
        private static bool watcherActive = false;
        private static Thread watcher;

        public TimeWatcher()
        {
            watcher = new Thread(new ThreadStart(Worker));
        }

        /// <summary>
        /// Starts the watcher.
        /// </summary>
        public void Start()
        {
            watcherActive = true;

            if (watcher != null)
            {
                watcher.Start();
            }
            else
            {
                watcher = new Thread(new ThreadStart(Worker));
                watcher.Start();
            }
        }

        /// <summary>
        /// Stops the watcher.
        /// </summary>
        public void Stop()
        {
            watcherActive = false;

            if (watcher != null)
            {
                watcher.Abort();
                // Nulling lets the next Start build a fresh thread, since a started Thread cannot
                // be started again.
                watcher = null;                
            }
        }

        private void Worker()
        {
            while (watcherActive)
            {
                Thread.Sleep(900000); // 900000 == 15 minutes
            }
        }
    }
}
