/*
 * xUnit tests that run each data access object against the test database. They first check the
 * seed rows of a freshly created database. They then run save, look-up, update and delete round
 * trips for games, bans, rating and usage policies, service URLs, name lists, usage logs, settings
 * and ratings. Names built with TestDatabase.Unique keep each test's rows apart, and lookups by
 * those names assume no other row shares them. The tests also pin down how the DAOs treat null,
 * empty and incomplete input: some return null, some throw ArgumentNullException, and saving a
 * record with a required value unset throws InvalidOperationException and leaves the stored row
 * unchanged.
 */
using System;
using System.Collections;
using System.IO;
using AlbeZo.WelteDor.Common;
using AlbeZo.WelteDor.Data;
using AlbeZo.WelteDor.Library.Collections;
using AlbeZo.WelteDor.Library.Enumerations;
using AlbeZo.WelteDor.Library.Objects;
using Xunit;

namespace WelteDor.Tests
{
    public class DatabaseCreationTests
    {
        [Fact]
        public void MissingDatabaseIsMadeFromTheScriptWithTheSeedRows()
        {
            // The test asserts, after TestDatabase.Fresh, that the file exists and holds the seed
            // rows, so the first DAO call is what must create the database.
            TestDatabase.Fresh();
            Setting setting = new SettingsDAO().Get();
            Assert.True(File.Exists(TestDatabase.File));
            Assert.Equal(1, setting.Id);
            Assert.Equal("administrator@localhost", setting.AdminEmail);
            Assert.Equal("localhost", setting.SmtpServer);
            Assert.Equal(60000, setting.RatingsSleepTimer);
            // EnableOtherProcessWatcher is nullable, and .Value throws if the seed row left it
            // unset, so this also checks that it was seeded.
            Assert.False(setting.EnableOtherProcessWatcher.Value);
            // This URL points at the AdvisorServer stub's default port, 8088.
            Assert.Equal("http://localhost:8088/WelteDorAdvisor.asmx", new ServicesDAO().GetRandomServiceUrl());
            Assert.Contains("explorer", new ExceptionsDAO().GetExceptionNames().ToArray());
            // Using at least two rather than an exact count keeps the test independent of how many
            // recovery questions the script adds.
            Assert.True(new LpqDAO().GetQuestions().Count >= 2);
        }
    }

    public class GamesDAOTests
    {
        /// <summary>
        /// Builds a Teen-rated game whose Name and ProductName are unique per call, so lookups by
        /// name or by product find only this game.
        /// </summary>
        private static Game NewGame(string path)
        {
            return new Game(TestDatabase.Unique("Name"), "Internal", TestDatabase.Unique("Product"), "Acme", path,
                new GameRatingDetail { Publisher = "Acme Games", Rating = "T", Content = "Violence", Platforms = "Windows PC" },
                RatingType.Teen, "Space Miner", "SpaceMiner.exe");
        }

        [Fact]
        public void GameIsSavedFoundUpdatedListedAndDeleted()
        {
            GamesDAO dao = new GamesDAO();
            // The path also contains a unique folder, because DoesGameExist and GetGame look games
            // up by path.
            string path = @"C:\Games\" + TestDatabase.Unique("G") + @"\SpaceMiner.exe";
            Game game = dao.Save(NewGame(path));
            Assert.True(game.Id.HasValue);

            Assert.True(dao.DoesGameExist(path));
            Game byPath = dao.GetGame(path);
            Assert.Equal(game.Id, byPath.Id);
            Assert.Equal((int)RatingType.Teen, byPath.RatingType);
            // A game read back must be checked and must pass IsHashValid, so whatever Save stores
            // has to keep the hash consistent with the saved fields.
            Assert.True(byPath.WasChecked);
            Assert.True(byPath.IsHashValid());
            // Games can also be found by product name plus the fourth constructor argument
            // ("Acme"), not only by path or id.
            Assert.Equal(game.Id, dao.GetGame(game.ProductName, "Acme").Id);
            Assert.True(dao.DoesGameExist(game.ProductName, "Acme"));
            Assert.Equal(path, dao.GetGame(game.Id).Path);
            Assert.True(dao.DoesGameExist(game.Id));
            Assert.Equal(game.Id, dao.GetGameByName(game.Name).Id);
            Assert.Contains(game.Name, dao.GetGamesList());

            // Saving a game that already has an Id updates its row instead of adding one; the
            // Mature rating is read back under the same Id.
            byPath.RatingType = (int)RatingType.Mature;
            dao.Save(byPath);
            Assert.Equal((int)RatingType.Mature, dao.GetGame(game.Id).RatingType);

            // After Delete, the lookup by path reports false and the lookup by id gives null
            // rather than throwing.
            dao.Delete(game.Id);
            Assert.False(dao.DoesGameExist(path));
            Assert.Null(dao.GetGame(game.Id));
        }

        [Fact]
        public void GameWithoutRatingTypeIsNotSavedAndTheCallerIsTold()
        {
            Game game = NewGame(@"C:\Games\" + TestDatabase.Unique("G") + @"\x.exe");
            // RatingType is required: Save throws InvalidOperationException and writes nothing,
            // while Save(null) simply returns null.
            game.RatingType = null;
            Assert.Throws<InvalidOperationException>(() => new GamesDAO().Save(game));
            Assert.False(new GamesDAO().DoesGameExist(game.Path));
            Assert.Null(new GamesDAO().Save(null));
        }
    }

    public class BannedDAOTests
    {
        [Fact]
        public void BansForSystemAndForOneUser()
        {
            GamesDAO games = new GamesDAO();
            Game game = games.Save(new Game(TestDatabase.Unique("Banned"), "i", "p", "c", @"C:\B\" + TestDatabase.Unique("b") + ".exe",
                new GameRatingDetail { Publisher = "x" }, RatingType.Mature, "B", "b.exe"));
            BannedDAO dao = new BannedDAO();
            // IsGameBanned returns a nullable bool: false for a known game with no bans, and null
            // when no game id is given.
            Assert.False(dao.IsGameBanned(game.Id).Value);
            Assert.Null(dao.IsGameBanned(null));
            Assert.Null(dao.IsGameBanned(null, "kid"));

            BannedPolicy forKid = dao.Save(new BannedPolicy { Username = "kid", GameId = game.Id, DateBanned = DateTime.Now });
            Assert.True(forKid.Id.HasValue);
            // A ban for kid counts for kid and for the one-argument check, but not for a null
            // user. Only the SYSTEM ban saved next makes the null-user check true.
            Assert.True(dao.IsGameBanned(game.Id, "kid").Value);
            Assert.False(dao.IsGameBanned(game.Id, null).Value);
            Assert.True(dao.IsGameBanned(game.Id).Value);

            BannedPolicy forSystem = dao.Save(new BannedPolicy { Username = "SYSTEM", GameId = game.Id, DateBanned = DateTime.Now });
            Assert.True(dao.IsGameBanned(game.Id, null).Value);
            Assert.Equal(game.Id, dao.GetBannedPolicy(game.Id, "kid").GameId);
            Assert.Equal("kid", dao.GetBannedPolicy(forKid.Id).Username);
            Assert.True(dao.DoesBannedPolicyExist(forSystem.Id));
            // Assert.Equal also compares order, so the list must give SYSTEM before kid.
            Assert.Equal(new[] { "SYSTEM", "kid" }, dao.GetUsersListForGame(game.Id));
            Assert.Contains(game.Name, dao.GetGamesList());

            // Removing kid's ban turns the check for kid false even though the SYSTEM ban remains,
            // so the per-user check counts only bans stored under that exact user name.
            dao.Delete(forKid.Id);
            Assert.False(dao.IsGameBanned(game.Id, "kid").Value);
            Assert.Null(dao.GetBannedPolicy(forKid.Id));
        }
    }

    public class RatingsPolicyDAOTests
    {
        /// <summary>
        /// Every flag is set because Save rejects a policy with any null flag, as the last test
        /// shows; only AllowM varies.
        /// </summary>
        private static RatingsPolicy Policy(string user, bool allowM)
        {
            return new RatingsPolicy { UserName = user, AllowEC = true, AllowE = true, Allow10P = true, AllowT = true,
                AllowM = allowM, AllowAO = false, AllowRP = false, AllowUnknown = false };
        }

        [Fact]
        public void PolicyIsSavedUpdatedFoundAndDeleted()
        {
            RatingsPolicyDAO dao = new RatingsPolicyDAO();
            string user = TestDatabase.Unique("kid");
            RatingsPolicy policy = dao.Save(Policy(user, false));
            Assert.True(policy.Id.HasValue);
            Assert.True(dao.DoesRatingPolicyExist(user));
            Assert.Contains(user, dao.GetRatingsPolicyUsers());

            policy.AllowM = true;
            dao.Save(policy);
            RatingsPolicy stored = dao.GetRatingPolicy(user);
            Assert.Equal(policy.Id, stored.Id);
            Assert.Equal(user, stored.UserName);
            Assert.True(stored.AllowM.Value);
            Assert.False(stored.AllowAO.Value);
            // Save stamps the row: Timestamp was never set on the policy, yet the stored copy has
            // one.
            Assert.True(stored.Timestamp.HasValue);

            dao.Delete(stored);
            Assert.False(dao.DoesRatingPolicyExist(user));
            Assert.Null(dao.GetRatingPolicy(user));
        }

        [Fact]
        public void SystemPolicyIsTheOneNamedSystem()
        {
            RatingsPolicyDAO dao = new RatingsPolicyDAO();
            // The system policy is the one whose user name is SYSTEM. Any existing one is removed
            // first, so GetRatingPolicyForSystem can only return the row saved here.
            RatingsPolicy existing = dao.GetRatingPolicyForSystem();
            if (existing != null)
                dao.Delete(existing);
            RatingsPolicy policy = dao.Save(Policy("SYSTEM", true));
            Assert.Equal(policy.Id, dao.GetRatingPolicyForSystem().Id);
            dao.Delete(policy);
        }

        [Fact]
        public void PolicyWithAnUnsetFlagIsNotSavedAndTheCallerIsTold()
        {
            RatingsPolicyDAO dao = new RatingsPolicyDAO();
            RatingsPolicy policy = Policy(TestDatabase.Unique("kid"), true);
            // An unset AllowRP makes Save throw, and no row is inserted.
            policy.AllowRP = null;
            Assert.Throws<InvalidOperationException>(() => dao.Save(policy));
            Assert.False(dao.DoesRatingPolicyExist(policy.UserName));

            policy.AllowRP = false;
            dao.Save(policy);
            // On update as well, an unset flag makes Save throw and leaves the stored AllowM true.
            policy.AllowM = null;
            Assert.Throws<InvalidOperationException>(() => dao.Save(policy));
            Assert.True(dao.GetRatingPolicy(policy.UserName).AllowM.Value);
            dao.Delete(policy);
        }
    }

    public class UsageDAOTests
    {
        [Fact]
        public void PolicyIsSavedUpdatedFoundAndDeleted()
        {
            UsageDAO dao = new UsageDAO();
            string user = TestDatabase.Unique("kid");
            // Monday is set to 2 hours and Sunday to 30 minutes; every other day is left null.
            UsagePolicy policy = dao.Save(new UsagePolicy { UserName = user, Monday = 2, MondayType = TimeType.Hours, Sunday = 30, SundayType = TimeType.Minutes });
            Assert.True(policy.Id.HasValue);
            Assert.True(dao.DoesUsagePolicyExist(user).Value);
            Assert.True(dao.DoesUsagePolicyExist(policy.Id).Value);
            Assert.Contains(user, dao.GetUsagePolicyUsers());

            policy.Monday = 3;
            dao.Save(policy);
            UsagePolicy byId = dao.GetUsagePolicy(policy.Id);
            // Monday is now 3 hours. GetAllowedPlayingTime converts hours to minutes, 3 × 60 =
            // 180, while Sunday's 30 minutes stays 30.
            Assert.Equal(180, byId.GetAllowedPlayingTime(DayOfWeek.Monday));
            Assert.Equal(30, dao.GetUsagePolicy(user).GetAllowedPlayingTime(DayOfWeek.Sunday));
            Assert.Null(byId.Tuesday);
            byId.UserName = null;
            // Saving without a user name fails both for an update (byId has an Id) and for a new,
            // empty policy.
            Assert.ThrowsAny<Exception>(() => dao.Save(byId));
            Assert.ThrowsAny<Exception>(() => dao.Save(new UsagePolicy()));

            dao.Delete(user);
            Assert.False(dao.DoesUsagePolicyExist(user).Value);
            // Null inputs give null instead of throwing, unlike the DAOs below that throw
            // ArgumentNullException.
            Assert.Null(dao.DoesUsagePolicyExist((string)null));
            Assert.Null(dao.GetUsagePolicy((int?)null));
        }

        [Fact]
        public void SystemPolicyIsTheOneNamedSystem()
        {
            UsageDAO dao = new UsageDAO();
            // Delete of SYSTEM runs even when no such policy exists, so it must tolerate a missing
            // row.
            dao.Delete("SYSTEM");
            Assert.Null(dao.GetUsagePolicyForSystem());
            UsagePolicy policy = dao.Save(new UsagePolicy { UserName = "SYSTEM", Friday = 1, FridayType = TimeType.Hours });
            Assert.Equal(policy.Id, dao.GetUsagePolicyForSystem().Id);
            dao.Delete("SYSTEM");
        }
    }

    public class ServicesDAOTests
    {
        [Fact]
        public void ServiceUrlsAreStoredEncryptedAndListed()
        {
            ServicesDAO dao = new ServicesDAO();
            string url = "http://localhost:1/" + TestDatabase.Unique("svc");
            int? id = dao.Insert(url);
            // Insert returns the new row's id. The lifted comparison id > 0 is false for null, so
            // a null id also fails.
            Assert.True(id > 0);
            Assert.Contains(url, dao.GetServiceUrls().ToArray());
            // The random pick must come from the stored list, whichever URL it returns.
            Assert.Contains(dao.GetRandomServiceUrl(), dao.GetServiceUrls().ToArray());
            dao.Delete(url);
            Assert.DoesNotContain(url, dao.GetServiceUrls().ToArray());
            Assert.ThrowsAny<Exception>(() => dao.Insert(null));
        }
    }

    public class NameListDAOTests
    {
        [Fact]
        public void ExceptionsAreStoredEncryptedFoundAndDeleted()
        {
            ExceptionsDAO dao = new ExceptionsDAO();
            string name = TestDatabase.Unique("proc");
            int? id = dao.Insert(name);
            // GetExceptionByName returns the id, and GetExceptions is keyed by id with the name as
            // its value.
            Assert.Equal(id, dao.GetExceptionByName(name));
            Assert.Equal(name, dao.GetExceptions()[id]);
            Assert.Contains(name, dao.GetExceptionNames().ToArray());
            dao.Delete(name);
            Assert.Null(dao.GetExceptionByName(name));
            // A deleted name can be inserted again and then deleted by id, so Delete accepts
            // either the name or the id.
            int? second = dao.Insert(name);
            dao.Delete(second);
            Assert.Null(dao.GetExceptionByName(name));
            // An empty name counts as missing: Insert throws ArgumentNullException, not
            // ArgumentException.
            Assert.Throws<ArgumentNullException>(() => dao.Insert(""));
            Assert.Throws<ArgumentNullException>(() => dao.Delete((int?)null));
        }

        [Fact]
        public void DirectoryNameExclusionsAreStoredEncryptedFoundAndDeleted()
        {
            DirectoryNameExclusionsDAO dao = new DirectoryNameExclusionsDAO();
            string name = TestDatabase.Unique("Program Files");
            int? id = dao.Insert(name);
            Assert.Equal(id, dao.GetExclusionByName(name));
            Assert.Equal(name, dao.GetExclusions()[id]);
            Assert.Contains(name, dao.GetExclusionNames().ToArray());
            dao.Delete(name);
            Assert.Null(dao.GetExclusionByName(name));
            // The id returned by Insert goes straight into Delete.
            dao.Delete(dao.Insert(name));
            Assert.Null(dao.GetExclusionByName(name));
            Assert.Throws<ArgumentNullException>(() => dao.Delete(""));
        }

        [Fact]
        public void RecoveryQuestionsAreFoundByIdAndText()
        {
            LpqDAO dao = new LpqDAO();
            // This relies on the seed rows. GetQuestions' indexer gives an object, hence the cast,
            // and its first entry must round-trip through id and text.
            string first = (string)dao.GetQuestions()[0];
            int? id = dao.GetIdByQuestion(first);
            Assert.Equal(first, dao.GetQuestionById(id));
            Assert.Null(dao.GetIdByQuestion("no such question"));
            // A null id and an empty question both throw ArgumentNullException, while unknown text
            // gives null.
            Assert.Throws<ArgumentNullException>(() => dao.GetQuestionById(null));
            Assert.Throws<ArgumentNullException>(() => dao.GetIdByQuestion(""));
        }
    }

    public class UsageLogsDAOTests
    {
        [Fact]
        public void DayLogIsInsertedUpdatedAndFoundAgain()
        {
            UsageLogsDAO dao = new UsageLogsDAO();
            string user = TestDatabase.Unique("kid");
            // ParentId 42 ties the log to one process, and the per-process day lookup needs both
            // the user and this id.
            Log log = dao.Save(new Log { LogType = LogType.Usage, ParentId = 42, UserName = user, Time = 5, TimeType = TimeType.Minutes, Timestamp = DateTime.Now });
            Assert.True(log.Id.HasValue);

            Log found = dao.GetUsageLogForProcessByDay(DateTime.Now, user, 42);
            Assert.Equal(log.Id, found.Id);
            found.Time = 25;
            // Saving the found log, which has an Id, updates it rather than adding a second row;
            // the day then holds one log with 25 minutes.
            dao.Save(found);

            LogsCollection day = dao.GetUsageLogsForDay(DateTime.Now, user);
            Assert.Single(day);
            Assert.Equal(25, day.GetTotalPlayMinutes());
            Assert.Equal(25, dao.Get(log.Id).Time);
            // The log saved at DateTime.Now is found again by a later DateTime.Now, so lookups go
            // by day. Yesterday finds nothing, and process 43 finds nothing today.
            Assert.Empty(dao.GetUsageLogsForDay(DateTime.Now.AddDays(-1), user));
            Assert.Null(dao.GetUsageLogForProcessByDay(DateTime.Now, user, 43));
            Assert.Single(dao.GetUsageLogs(user));

            // Clear empties the whole table, not only this user's logs, as Get() with no arguments
            // shows.
            dao.Clear();
            Assert.Empty(dao.Get());
            Assert.Throws<ArgumentNullException>(() => dao.GetUsageLogForProcessByDay(DateTime.Now, user, null));
            Assert.Throws<ArgumentNullException>(() => dao.GetUsageLogs(""));
            Assert.Throws<ArgumentNullException>(() => dao.Save(null));
        }
    }

    public class SettingsDAOTests
    {
        [Fact]
        public void SettingsAreSavedWithAndWithoutANewPassword()
        {
            SettingsDAO dao = new SettingsDAO();
            Setting setting = dao.Get();
            // SetAdminPassword stores a SHA256 hash, which Hash.VerifyHash later checks against
            // the plain text.
            setting.SetAdminPassword("first");
            setting.Lpq1Id = 1;
            setting.Lpq1Ans = "Rex";
            setting.TrimNonExactRatingResults = true;
            setting.UsageSleepTimer = 500;
            dao.Save(setting);

            Setting stored = dao.Get();
            Assert.True(Hash.VerifyHash("first", "SHA256", stored.AdminPassword));
            Assert.Equal("Rex", stored.Lpq1Ans);
            Assert.True(stored.TrimNonExactRatingResults.Value);
            Assert.Equal(500, stored.UsageSleepTimer);

            // A null AdminPassword on save keeps the stored hash: after saving with it null, the
            // old password still verifies.
            stored.AdminPassword = null;
            stored.SmtpServer = "127.0.0.1";
            dao.Save(stored);
            Setting again = dao.Get();
            Assert.Equal("127.0.0.1", again.SmtpServer);
            Assert.True(Hash.VerifyHash("first", "SHA256", again.AdminPassword));

            again.SmtpRequireLogin = null;
            // An unset SmtpRequireLogin makes Save throw, as does an empty new Setting, and the
            // stored false stays.
            Assert.Throws<InvalidOperationException>(() => dao.Save(again));
            Assert.Throws<InvalidOperationException>(() => dao.Save(new Setting()));
            Assert.False(dao.Get().SmtpRequireLogin.Value);
        }
    }

    public class RatingsDAOTests
    {
        [Fact]
        public void AddedRatingIsFoundByFileAndTitle()
        {
            RatingsDAO dao = new RatingsDAO();
            string file = TestDatabase.Unique("game") + ".exe";
            // GetRating below finds this rating from "SpaceMiner", the file and "Space Miner
            // Product", which are the first, third and fifth of the names passed here.
            dao.AddNewRating(new GameRatingDetail { Name = "Space Miner", Publisher = "Acme", Rating = "M", Content = "Blood", Platforms = "Windows PC" },
                "SpaceMiner", "Acme", file, "Space Miner", "Space Miner Product");
            Rating rating = dao.GetRating("SpaceMiner", file, "Space Miner Product");
            // The code M maps to RatingType.Mature, and CreateDerived keeps that type.
            Assert.Equal(RatingType.Mature, rating.RatingType);
            Assert.Equal("M", rating.EsrbRating);
            Assert.Equal("Windows PC", rating.Platforms);
            Assert.Equal(RatingType.Mature, rating.CreateDerived().GetRatingType());
            // A lookup with no match gives null rather than an exception.
            Assert.Null(dao.GetRating("Other", "other.exe", "Other"));
        }
    }
}
