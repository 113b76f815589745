/*
 * Each watcher is started for real with short sleep timers against fake games started by Machine.
 * The tests then check which games are killed, which survive, and what is logged or mailed.
 * Policies stored for SYSTEM apply to a user who has none of their own, and a user's own policy
 * takes precedence. Warning boxes raised by the watchers are dismissed while waiting for games to
 * exit and while stopping each watcher.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using AlbeZo.WelteDor.Data;
using AlbeZo.WelteDor.Engine.Managers;
using AlbeZo.WelteDor.Engine.Watchers;
using AlbeZo.WelteDor.Library.Collections;
using AlbeZo.WelteDor.Library.Enumerations;
using AlbeZo.WelteDor.Library.Objects;
using Xunit;

namespace WelteDor.Tests
{
    /// <summary>
    /// Each watcher through its own Start and Stop, with short sleep timers, fake games and the
    /// warning boxes dismissed with the Return key.
    /// </summary>
    public class WatcherTests
    {
        private readonly string m_owner = Environment.UserName;

        public WatcherTests()
        {
            // Under Mono, a watcher thread that opens the X display for its first warning box can
            // fail while this thread is starting xdotool processes; opening it here first avoids
            // that race.
            new Control().Dispose();
            Machine.StartStandInServer();
            SettingsDAO settings = new SettingsDAO();
            Setting setting = settings.Get();
            // Shortens every watcher's sleep timer so kills happen well within the waits below.
            setting.RatingsSleepTimer = 300;
            setting.UsageSleepTimer = 300;
            setting.BannedSleepTimer = 300;
            settings.Save(setting);
        }

        private static RatingsPolicy SavePolicy(string user, bool allowM)
        {
            RatingsPolicyDAO dao = new RatingsPolicyDAO();
            // Reuses any stored policy for the user, so saving updates it instead of adding a
            // second one.
            RatingsPolicy policy = dao.GetRatingPolicy(user) ?? new RatingsPolicy { UserName = user };
            policy.AllowEC = policy.AllowE = policy.Allow10P = policy.AllowT = true;
            policy.AllowM = allowM;
            // RP and Unknown are never allowed, which is why an unrated game gets killed below.
            policy.AllowAO = policy.AllowRP = policy.AllowUnknown = false;
            return dao.Save(policy);
        }

        private static Game StoredGame(string windowsPath)
        {
            // Maps the Windows path to the fake game's real path and runs it through GameManager,
            // so the game is stored and rated before any watcher sees it.
            string path = Machine.FakeGamePath(windowsPath);
            return GameManager.Instance.GetGame(null, path, null, null, null, path);
        }

        [Fact]
        public void RatingsWatcherKillsWhatThePolicyForbids()
        {
            RatingsPolicyDAO policies = new RatingsPolicyDAO();
            // With no policy of their own, the owner falls under the SYSTEM policy, which forbids
            // Mature.
            policies.Delete(policies.GetRatingPolicy(m_owner));
            SavePolicy("SYSTEM", false);
            RatingsWatcher watcher = new RatingsWatcher();
            watcher.Start();
            Process mature = Machine.StartFakeGame(@"C:\Games\Night Hunter\Night Hunter.exe");
            Process everyone = Machine.StartFakeGame(@"C:\Games\Space Miner\Space Miner.exe");
            Process unknown = null;
            try
            {
                Assert.True(Machine.WaitForExitDismissingWarnings(mature, 20000));
                // Gives the watcher further passes, so the Everyone game is seen to survive and
                // not merely to be checked late.
                Thread.Sleep(1500);
                Assert.False(everyone.HasExited);

                // The owner's own policy allowing Mature takes precedence over SYSTEM, so a new
                // Night Hunter keeps running.
                SavePolicy(m_owner, true);
                mature = Machine.StartFakeGame(@"C:\Games\Night Hunter\Night Hunter.exe");
                Assert.False(Machine.WaitForExitDismissingWarnings(mature, 2500));

                unknown = Machine.StartFakeGame(@"C:\Games\Mystery Box\mbox.exe");
                Assert.True(Machine.WaitForExitDismissingWarnings(unknown, 20000));
            }
            finally
            {
                // Stopping can raise a warning box, so it runs while warnings are dismissed.
                Machine.DismissingWarnings(watcher.Stop);
                policies.Delete(policies.GetRatingPolicy(m_owner));
                foreach (Process game in new[] { mature, everyone, unknown })
                    if (game != null)
                        Machine.Stop(game);
            }
        }

        [Fact]
        public void UsageWatcherLogsTheDayAndKillsPastTheAllowance()
        {
            UsageDAO policies = new UsageDAO();
            policies.Delete(m_owner);
            policies.Delete("SYSTEM");
            // SYSTEM gets one hour every day, and the owner, who has no policy, falls under it.
            UsagePolicy policy = policies.Save(new UsagePolicy { UserName = "SYSTEM", Monday = 1, Tuesday = 1, Wednesday = 1, Thursday = 1, Friday = 1, Saturday = 1, Sunday = 1,
                MondayType = TimeType.Hours, TuesdayType = TimeType.Hours, WednesdayType = TimeType.Hours, ThursdayType = TimeType.Hours,
                FridayType = TimeType.Hours, SaturdayType = TimeType.Hours, SundayType = TimeType.Hours });
            UsageLogsDAO logs = new UsageLogsDAO();
            logs.Clear();
            // An earlier 30-minute entry for this game today leaves 30 of the 60 minutes, so the
            // game must survive the next four seconds.
            logs.Save(new Log { LogType = LogType.Usage, ParentId = StoredGame(@"C:\Games\Castle Siege\siege.exe").Id, UserName = m_owner,
                Time = 30, TimeType = TimeType.Minutes, Timestamp = DateTime.Now });
            StringBuilder mail = new StringBuilder();
            Process server = Machine.StartMailServer(mail);
            UsageWatcher watcher = new UsageWatcher();
            watcher.Start();
            Process game = Machine.StartFakeGame(@"C:\Games\Castle Siege\siege.exe");
            try
            {
                Assert.False(Machine.WaitForExitDismissingWarnings(game, 4000));
                // The day still holds a single Usage entry of 30 minutes for the same game, rather
                // than a second one.
                LogsCollection day = logs.GetUsageLogsForDay(DateTime.Now, m_owner);
                Assert.Single(day);
                Assert.Equal(30, day[0].Time);
                Assert.Equal(StoredGame(@"C:\Games\Castle Siege\siege.exe").Id, day[0].ParentId);
                Assert.Equal(LogType.Usage, day[0].LogType);

                // Dropping the allowance to 0 makes the 30 minutes already played exceed it. The
                // game is killed, a violation mail is sent and still only one log entry remains.
                policy.Monday = policy.Tuesday = policy.Wednesday = policy.Thursday = policy.Friday = policy.Saturday = policy.Sunday = 0;
                policies.Save(policy);
                Assert.True(Machine.WaitForExitDismissingWarnings(game, 20000));
                Assert.True(Machine.WaitFor(mail, "Subject: WelteDor: Usage Policy Violation"));
                Assert.Single(logs.GetUsageLogsForDay(DateTime.Now, m_owner));
            }
            finally
            {
                Machine.DismissingWarnings(watcher.Stop);
                policies.Delete("SYSTEM");
                Machine.Stop(game);
                Machine.Stop(server);
            }
        }

        [Fact]
        public void BannedWatcherKillsBannedGamesAndMailsForTheOwnersBan()
        {
            BannedDAO bans = new BannedDAO();
            Game forEveryone = StoredGame(@"C:\Games\Velvet Casino\casino.exe");
            Game forOwner = StoredGame(@"C:\Games\Robot Rally Racing\rally.exe");
            Game free = StoredGame(@"C:\Games\Bubble Garden\garden.exe");
            // The SYSTEM ban covers every user, while the owner's ban covers only the owner's
            // game; the garden game has no ban.
            BannedPolicy systemBan = bans.Save(new BannedPolicy { Username = "SYSTEM", GameId = forEveryone.Id, DateBanned = DateTime.Now });
            BannedPolicy ownerBan = bans.Save(new BannedPolicy { Username = m_owner, GameId = forOwner.Id, DateBanned = DateTime.Now });
            StringBuilder mail = new StringBuilder();
            Process server = Machine.StartMailServer(mail);
            BannedWatcher watcher = new BannedWatcher();
            watcher.Start();
            Process casino = Machine.StartFakeGame(@"C:\Games\Velvet Casino\casino.exe");
            Process rally = Machine.StartFakeGame(@"C:\Games\Robot Rally Racing\rally.exe");
            Process garden = Machine.StartFakeGame(@"C:\Games\Bubble Garden\garden.exe");
            try
            {
                Assert.True(Machine.WaitForExitDismissingWarnings(casino, 20000));
                Assert.True(Machine.WaitForExitDismissingWarnings(rally, 20000));
                Assert.True(Machine.WaitFor(mail, "Subject: WelteDor: Banned Game Policy Violation"));
                Assert.True(Machine.WaitFor(mail, "Username: " + m_owner));
                Thread.Sleep(1000);
                // After a second to let any late mail arrive, splitting on the subject prefix must
                // leave exactly one banned-game message naming a user: the one for the owner's
                // ban.
                Assert.Single(mail.ToString().Split(new[] { "Subject: WelteDor: Banned" }, StringSplitOptions.None), part => part.Contains("Username:"));
                Assert.False(garden.HasExited);
            }
            finally
            {
                Machine.DismissingWarnings(watcher.Stop);
                bans.Delete(systemBan.Id);
                bans.Delete(ownerBan.Id);
                foreach (Process game in new[] { casino, rally, garden })
                    Machine.Stop(game);
                Machine.Stop(server);
            }
        }
    }
}
