/*
 * Runs a background loop that finds running game processes and terminates those banned either for
 * the whole system or for the process owner. Start sets the shared active flag and starts the
 * worker thread, building a new thread if Stop had cleared it; Stop clears the flag and aborts the
 * thread. On each pass the worker gets game processes from ProcessHelper and matches each to a
 * known Game through GameManager. It checks BannedDAO first with a null user and then with the
 * owner, and on a match it logs, warns and kills the process, emailing the administrator only in
 * the per-user case. It then sleeps for the configured interval.
 */
using System;
using System.Threading;
using AlbeZo.WelteDor.Data;
using AlbeZo.WelteDor.Engine.Systems;
using AlbeZo.WelteDor.Library.Collections;
using AlbeZo.WelteDor.Library.Enumerations;
using AlbeZo.WelteDor.Library.Objects;
using AlbeZo.WelteDor.Engine.Managers;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

namespace AlbeZo.WelteDor.Engine.Watchers
{
    public class BannedWatcher
    {
       /// <summary>
       /// Static, so the thread and the flag are shared by every BannedWatcher instance, and
       /// constructing another watcher replaces the stored thread.
       /// </summary>
       static Thread watcher = null;
       /// <summary>
       /// Read once per pass at the top of the loop, so clearing it alone ends the loop only after
       /// the current pass and its sleep.
       /// </summary>
       static bool watcherActive = false;

       /// <summary>
       /// Creates the thread without starting it; Start must be called before any watching happens.
       /// </summary>
       public BannedWatcher()
       {
           watcher =
               new Thread
                   (new ThreadStart
                       (Worker));
       }

       public void Start()
       {
           watcherActive = true;
           AlbeZo.WelteDor.Engine.Systems.Logging.Write("The banned games watcher system has been started.", "Banned", LogPriority.Low, LogType.BannedStartStop);
           // The thread is null only after Stop, and then a fresh one is built because an aborted
           // thread cannot be started again.
           if (watcher != null)
               watcher.Start();
           else
           {
               watcher = new Thread
                   (new ThreadStart
                       (Worker));
               watcher.Start();
           }
       }

       public void Stop()
       {
           // The flag is cleared before the abort so the loop condition is also false.
           watcherActive = false;
           AlbeZo.WelteDor.Engine.Systems.Logging.Write("The banned games watcher system has been stopped.", "Banned", LogPriority.Low, LogType.BannedStartStop);
           if (watcher != null)
           {
               watcher.Abort();
               watcher = null;
           }
       }

       private void Worker()
       {
           try
           {
               // Settings are read once per thread run, so a changed sleep interval takes effect
               // only after the thread is restarted.
               SettingsDAO settingsDAO = new SettingsDAO();
               Setting settings = settingsDAO.Get();

               while (watcherActive)
               {
                   BannedDAO bannedDAO = new BannedDAO();
                   GameManager gameManager = GameManager.Instance;

                   GameProcessCollection gameProcesses = ProcessHelper.Instance.GetAllGameProcesses();
                   // A null or empty collection skips straight to the sleep.
                   if(gameProcesses != null && gameProcesses.Count > 0)
                       foreach (GameProcess gameProcess in gameProcesses)
                       {
                           try
                           {
                               // MainModule is read for every process. An exception here or anywhere
                               // else for this process is handled by the catch below, and the other
                               // processes and later passes are still watched.
                               Game game = gameManager.GetGame
                                   (gameProcess
                                   , gameProcess.FullPath
                                   , gameProcess.InternalName
                                   , gameProcess.ProductName
                                   , gameProcess.Company
                                   , gameProcess.Process.MainModule.FileName);

                               // A process with no matching Game is only logged and keeps running.
                               if (game != null)
                               {
                                   // game is known and detected
                                   if (bannedDAO.IsGameBanned(game.Id, null).Value)
                                   {
                                       AlbeZo.WelteDor.Engine.Systems.Logging.Write
                                           ("Killed a Banned Game (" + game.Name + ") using the SYSTEM policy, Id = " + game.Id
                                            , "Banned"
                                            , LogPriority.Medium
                                            , LogType.BannedViolation
                                            , ProcessHelper.Instance.GetOwnerForProcess(gameProcess.Id));

                                       Messaging.ShowBannedWarning();
                                       ProcessHelper.Instance.KillProcess(gameProcess.Id);
                                   }
                                   else if (bannedDAO.IsGameBanned(game.Id, ProcessHelper.Instance.GetOwnerForProcess(gameProcess.Id)).Value)
                                   {
                                       AlbeZo.WelteDor.Engine.Systems.Logging.Write
                                           ("Killed a Banned Game (" + game.Name + ") using the users policy, Id = " + game.Id
                                            , "Banned"
                                            , LogPriority.Medium
                                            , LogType.BannedViolation
                                            , ProcessHelper.Instance.GetOwnerForProcess(gameProcess.Id));

                                       // Only the per-user branch notifies the administrator. The
                                       // name in the email comes from GameProcess.UserName, while
                                       // the log entry uses the owner lookup.
                                       EmailManager.Instance.SendBannedViolationMessage
                                            (gameProcess.UserName
                                             , DateTime.Now
                                             , game.Name);

                                       Messaging.ShowBannedWarning();
                                       ProcessHelper.Instance.KillProcess(gameProcess.Id);
                                   }
                               }
                               else
                               {
                                   // unknown game
                                   AlbeZo.WelteDor.Engine.Systems.Logging.Write("Game Unknown: " + gameProcess.Process.MainModule.FileName
                                       , "Banned"
                                       , LogPriority.Medium
                                       , LogType.Banned
                                       , ProcessHelper.Instance.GetOwnerForProcess(gameProcess.Id));
                               }
                           }
                           catch (Exception exception)
                           {
                               // HandleException returns true when the configured "Engine Policy"
                               // asks for a rethrow, and the exception then leaves the loop for
                               // the outer catch; otherwise the next process is checked.
                               if (ExceptionPolicy.HandleException(exception, "Engine Policy"))
                               {
                                   throw;
                               }
                           }
                       }


                   // The interval is in milliseconds and is accepted only from 1 to 3600000 (one
                   // hour); missing, zero, negative or larger values fall back to 180000 (three
                   // minutes). For example, 60000 sleeps one minute, and 7200000 falls back to
                   // three minutes.
                   if (settings.BannedSleepTimer.HasValue &&
                       (settings.BannedSleepTimer.Value > 0 && settings.BannedSleepTimer.Value <= 3600000))
                       Thread.Sleep(settings.BannedSleepTimer.Value);
                   else
                       Thread.Sleep(180000);

               }
           }
           catch (Exception exception)
           {
               // Whether the exception is rethrown or not, the worker method ends here and the
               // loop does not resume by itself.
               if (ExceptionPolicy.HandleException(exception, "Engine Policy"))
               {
                   throw;
               }
               return;
           }
       }
    }
}
