/*
 * Runs a console harness that builds a Controller, prepares the ratings and usage watchers, then
 * starts the ratings, usage and banned watchers in that order with a one-minute pause between
 * starts, blocking the main thread for about two minutes.
 */
using System.Threading;
using AlbeZo.WelteDor.Engine.Watchers;

namespace ServiceTestHarness
{
    public class Program
    {
        static void Main(string[] args)
        {
            Controller controller = new Controller();
            // PreFlight is not required first: Start builds any watcher that is still null.
            controller.PreFlight();
            controller.Start();
        }
    }

    public class Controller
    { 
        // Ratings
        private RatingsWatcher ratingsWatcher;

        // Usage
        private UsageWatcher usageWatcher;

        // Banned
        private BannedWatcher bannedWatcher;

        public void PreFlight()
        {
            // Ratings
            ratingsWatcher = new RatingsWatcher();

            // Usage
            usageWatcher = new UsageWatcher();
        }

        public void Start()
        {
            // Ratings
            if (ratingsWatcher != null)
                ratingsWatcher.Start();
            else
            {
                ratingsWatcher = new RatingsWatcher();
                ratingsWatcher.Start();
            }

            // 60000 ms is a one-minute sleep on the caller's thread before the usage watcher
            // starts.
            System.Threading.Thread.Sleep(60000);

            // Usage
            if (usageWatcher != null)
                usageWatcher.Start();
            else
            {
                usageWatcher = new UsageWatcher();
                usageWatcher.Start();
            }

            System.Threading.Thread.Sleep(60000);

            // Banned
            if (bannedWatcher != null)
                bannedWatcher.Start();
            else
            {
                // PreFlight never sets this field, so the first Start always builds it here.
                bannedWatcher = new BannedWatcher();
                bannedWatcher.Start();
            }
        }

        public void Stop()
        {
        }
    }
}
