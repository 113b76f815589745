using System;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using AlbeZo.WelteDor.Library.Enumerations;
using AlbeZo.WelteDor.Data;
using AlbeZo.WelteDor.Library.Collections;
using AlbeZo.WelteDor.Library.Objects;
using AlbeZo.WelteDor.Engine.Managers;
using AlbeZo.WelteDor.Engine.Systems;
using System.Threading;

namespace AlbeZo.WelteDor.Engine.Watchers {
	/// <summary>
	/// Provides all logic for our ratings monitors. Determines if a running game
	/// has a rating that is disallowed under the users ratings policy.
	/// </summary>
	public class RatingsWatcher {
		/// <summary>
		/// Static, so every RatingsWatcher instance shares one thread and one flag.
		/// </summary>
		private static Thread watcher;
		private static bool ratingsWatcherActive = false;

		/// <summary>
		/// On constructor, intialize our helper objects, and a new worker thread.
		/// </summary>		
		public RatingsWatcher() {
			RatingsWatcher.watcher = new Thread(new ThreadStart(this.Worker));
		}

		/// <summary>
		/// Starts the worker thread that processes games.
		/// </summary>
		public void Start() {
			Logging.Write("The ratings watcher system has been started.", "Ratings", LogPriority.Medium, LogType.RatingStartStop);
			RatingsWatcher.ratingsWatcherActive = true;

			if(RatingsWatcher.watcher != null) {
				RatingsWatcher.watcher.Start();
			}
			else {
				// An aborted thread cannot be restarted, so after Stop a new one is created here.
				RatingsWatcher.watcher = new Thread(new ThreadStart(this.Worker));
				RatingsWatcher.watcher.Start();
			}
		}

		/// <summary>
		/// Closes our worker thread that processes games.
		/// </summary>
		public void Stop() {
			Logging.Write("The ratings watcher system has been stopped.", "Ratings", LogPriority.Medium, LogType.RatingStartStop);
			RatingsWatcher.ratingsWatcherActive = false;

			if(RatingsWatcher.watcher != null) {
				// Abort stops the worker at once, even during its sleep between passes.
				RatingsWatcher.watcher.Abort();
				RatingsWatcher.watcher = null;
			}
		}

		/// <summary>
		/// Watches your running games and compares their ratings to the users ratings guidelines, based [sic] on their current role, 
		/// terminates game if restrictions are not met.
		/// </summary>
		private void Worker() {
			try {
				SettingsDAO settingsDAO = new SettingsDAO();
				// Settings are read once per thread, so a changed sleep timer applies only after a
				// restart.
				Setting setting = settingsDAO.Get();

				while(RatingsWatcher.ratingsWatcherActive) {
					RatingsPolicyDAO policyDAO = new RatingsPolicyDAO();
					GameManager gameManager = GameManager.Instance;
					GameProcessCollection gameProcesses = ProcessHelper.Instance.GetAllGameProcesses();
					// The system policy is read once per pass; user policies are read for each
					// process.
					RatingsPolicy policyForSystem = policyDAO.GetRatingPolicyForSystem();

					if(gameProcesses != null && gameProcesses.Count > 0) {
						//loop through games and find any users that have a running game
						foreach(GameProcess gameProcess in gameProcesses) {
							// An exception for one process is handled here, so the other processes and
							// later passes are still watched.
							try {
								RatingsPolicy policyForUser = policyDAO.GetRatingPolicy(ProcessHelper.Instance.GetOwnerForProcess(gameProcess.Id));
								Game game = gameManager.GetGame(gameProcess, gameProcess.FullPath, gameProcess.InternalName, gameProcess.ProductName, gameProcess.Company, gameProcess.Process.MainModule.FileName);
								RatingsPolicy policy;

								if(policyForUser == null)
									policy = policyForSystem;
								else
									policy = policyForUser;

								// A game without a rating counts as Unknown.
								RatingType detectedRatingType = game.RatingType.HasValue ? (RatingType)game.RatingType.Value : RatingType.Unknown;

								if(policy != null) {
									// An Unknown rating closes the game whatever the policy allows.
									if(detectedRatingType == RatingType.Unknown) {
										// Each branch closes the process before the warning is shown.
										ProcessHelper.Instance.KillProcess(gameProcess.Id);
										Messaging.ShowRatingsWarning();
										Logging.Write("Stopping a game (" + game.Id + ") with an Unknown rating.", "Ratings", LogPriority.Medium, LogType.RatingViolation, policy.UserName);
									}
									else if(detectedRatingType == RatingType.AdultsOnly && !policy.AllowAO.Value) {
										ProcessHelper.Instance.KillProcess(gameProcess.Id);
										Messaging.ShowRatingsWarning();
										Logging.Write("Stopping a game (" + game.Id + ") with an Adults Only rating.", "Ratings", LogPriority.Medium, LogType.RatingViolation, policy.UserName);
									}
									else if(detectedRatingType == RatingType.Mature && !policy.AllowM.Value) {
										ProcessHelper.Instance.KillProcess(gameProcess.Id);
										Messaging.ShowRatingsWarning();
										Logging.Write("Stopping a game (" + game.Id + ") with an Mature rating.", "Ratings", LogPriority.Medium, LogType.RatingViolation, policy.UserName);
									}
									else if(detectedRatingType == RatingType.Teen && !policy.AllowT.Value) {
										ProcessHelper.Instance.KillProcess(gameProcess.Id);
										Messaging.ShowRatingsWarning();
										Logging.Write("Stopping a game (" + game.Id + ") with an Teen rating.", "Ratings", LogPriority.Medium, LogType.RatingViolation, policy.UserName);
									}
									else if(detectedRatingType == RatingType.Everyone10Plus && !policy.Allow10P.Value) {
										ProcessHelper.Instance.KillProcess(gameProcess.Id);
										Messaging.ShowRatingsWarning();
										Logging.Write("Stopping a game (" + game.Id + ") with an 10+ rating.", "Ratings", LogPriority.Medium, LogType.RatingViolation, policy.UserName);
									}
									else if(detectedRatingType == RatingType.Everyone && !policy.AllowE.Value) {
										ProcessHelper.Instance.KillProcess(gameProcess.Id);
										Messaging.ShowRatingsWarning();
										Logging.Write("Stopping a game (" + game.Id + ") with an Everyone rating.", "Ratings", LogPriority.Medium, LogType.RatingViolation, policy.UserName);
									}
									else if(detectedRatingType == RatingType.EarlyChildhood && !policy.AllowEC.Value) {
										ProcessHelper.Instance.KillProcess(gameProcess.Id);
										Messaging.ShowRatingsWarning();
										Logging.Write("Stopping a game (" + game.Id + ") with an Early Childhood rating.", "Ratings", LogPriority.Medium, LogType.RatingViolation, policy.UserName);
									}
									else if(detectedRatingType == RatingType.RatingPending && !policy.AllowRP.Value) {
										ProcessHelper.Instance.KillProcess(gameProcess.Id);
										Messaging.ShowRatingsWarning();
										Logging.Write("Stopping a game (" + game.Id + ") with an Rating Pending rating.", "Ratings", LogPriority.Medium, LogType.RatingViolation, policy.UserName);
									}
								}
							}
							catch(Exception ex) {
								if(ExceptionPolicy.HandleException(ex, "Engine Policy")) {
									throw;
								}
							}
						}
					}

					// Valid timers run from 1 ms to one hour; anything else falls back to three
					// minutes.
					if(setting.RatingsSleepTimer != null && setting.RatingsSleepTimer > 0 && setting.RatingsSleepTimer <= 3600000)
						Thread.Sleep(setting.RatingsSleepTimer.Value);
					else
						Thread.Sleep(180000);
				}//end of while
			}
			catch(Exception ex) {
				// Any exception ends the thread; it is rethrown only when the "Engine Policy"
				// handler asks for it.
				if(ExceptionPolicy.HandleException(ex, "Engine Policy")) {
					throw;
				}
			}
		}
	}
}
