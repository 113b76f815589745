using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Text;
using AlbeZo.WelteDor.Data;
using AlbeZo.WelteDor.Engine;
using AlbeZo.WelteDor.Engine.Managers;
using AlbeZo.WelteDor.Engine.Tools;
using AlbeZo.WelteDor.Library.Enumerations;
using AlbeZo.WelteDor.Library.Objects;
using Xunit;

namespace WelteDor.Tests
{
    public class GameRatingTests
    {
        /// <summary>
        /// Address of the advisor service as the services table holds it; GetGameWithoutAdvisor
        /// removes and later restores exactly this entry.
        /// </summary>
        private const string Advisor = "http://localhost:8088/WelteDorAdvisor.asmx";

        public GameRatingTests()
        {
            Machine.StartStandInServer();
            SettingsDAO settings = new SettingsDAO();
            Setting setting = settings.Get();
            // With trimming off, lookups keep ratings that come from non-exact matches, which the
            // Dragon Quest case and the fallback cases below depend on.
            setting.TrimNonExactRatingResults = false;
            settings.Save(setting);
        }

        /// <summary>
        /// Puts the game under a folder unique to this call. For example, Run(@"Mine\mine.exe")
        /// gives C:\&lt;unique&gt;\Mine\mine.exe, so a path stored by an earlier run never answers
        /// a new test.
        /// </summary>
        private static string Run(string windowsPath)
        {
            return @"C:\" + TestDatabase.Unique("Run") + @"\" + windowsPath;
        }

        private static Game GetGame(string path, string title, string company, string productName)
        {
            // GameManager.GetGame takes the product name before the company, the reverse of this
            // helper's parameters. The file name is taken from the last backslash segment of the
            // path.
            return GameManager.Instance.GetGame(null, path, title, productName, company, StringTools.GetFileName(path));
        }

        /// <summary>
        /// Runs the lookup with the advisor's URL pointing at a closed port.
        /// </summary>
        private static Game GetGameWithoutAdvisor(string path, string title, string company, string productName)
        {
            // The lookup reads its advisor address from the services table, so the real entry is
            // swapped for one on port 1, where the connection fails and the lookup falls back to
            // the ESRB search.
            ServicesDAO services = new ServicesDAO();
            services.Delete(Advisor);
            services.Insert("http://localhost:1/WelteDorAdvisor.asmx");
            try
            {
                return GetGame(path, title, company, productName);
            }
            finally
            {
                // Runs even when the lookup throws, so later tests find the real advisor entry
                // again.
                services.Delete("http://localhost:1/WelteDorAdvisor.asmx");
                services.Insert(Advisor);
            }
        }

        [Fact]
        public void StoredGamesAreFoundByPathThenByProductAndCompany()
        {
            string path = Run(@"Mine\mine.exe");
            // The product name is unique, so only this row can match on product and company; Save
            // returns the row with its new Id.
            Game stored = new GamesDAO().Save(new Game("Mine", "Mine", TestDatabase.Unique("Mine"), "Acme", path,
                new GameRatingDetail { Publisher = "Acme" }, RatingType.AdultsOnly, "Mine", "mine.exe"));
            Assert.Equal(stored.Id, GetGame(path, "Mine", "Acme", stored.ProductName).Id);
            // A different path with the same product and company still resolves to the stored row
            // and carries its AdultsOnly rating.
            Game byProduct = GetGame(Run(@"Other\other.exe"), "Other", "Acme", stored.ProductName);
            Assert.Equal(stored.Id, byProduct.Id);
            Assert.Equal((int)RatingType.AdultsOnly, byProduct.RatingType);
        }

        [Fact]
        public void NewGameIsRatedByTheAdvisorAndSaved()
        {
            string path = Run(@"Night Hunter\hunter.exe");
            // The company is unique, yet the expected publisher is the advisor's fuller name,
            // showing the publisher comes from the advisor's answer rather than from the argument.
            Game game = GetGame(path, "Night Hunter", TestDatabase.Unique("Darkwater"), "Night Hunter");
            Assert.Equal((int)RatingType.Mature, game.RatingType);
            Assert.Equal("Darkwater Interactive", game.Publisher);
            Assert.True(game.Id.HasValue);
            // The rated game was saved, so a direct store lookup by the same path returns the same
            // Id.
            Assert.Equal(game.Id, new GamesDAO().GetGame(path).Id);
        }

        [Fact]
        public void WithoutTheAdvisorTheEsrbSearchRatesTheGame()
        {
            // The cases go from most to least given: title and company, title alone, then no
            // title, where only the folder or the file name can carry the search. In the fourth
            // case the folder is xyz, so the name must come from Velvet Casino.exe. A title that
            // matches nothing ends as Unknown.
            Assert.Equal((int)RatingType.Teen, GetGameWithoutAdvisor(Run(@"Siege\siege.exe"), "Castle Siege", "Ironclad", null).RatingType);
            Assert.Equal((int)RatingType.Everyone10Plus, GetGameWithoutAdvisor(Run(@"Turbo\turbo.exe"), "Robot Rally Turbo", null, null).RatingType);
            Assert.Equal((int)RatingType.EarlyChildhood, GetGameWithoutAdvisor(Run(@"Bubble Garden\bg.exe"), null, null, null).RatingType);
            Assert.Equal((int)RatingType.AdultsOnly, GetGameWithoutAdvisor(Run(@"xyz\Velvet Casino.exe"), null, null, null).RatingType);
            Assert.Equal((int)RatingType.Unknown, GetGameWithoutAdvisor(Run(@"Nowhere\nothing.exe"), "Nothing Known", null, null).RatingType);
        }

        [Fact]
        public void AnExactEsrbResultIsKeptAndFoundAgainLocally()
        {
            // The unique file name keeps the first search from being answered by the local ratings
            // table.
            string file = TestDatabase.Unique("siege") + ".exe";
            ESRBManager esrb = new ESRBManager();
            // The first search goes out to the ESRB site and is exact. Its result is then stored
            // under the title, file and name, as the next assertion reads back.
            GameRatingDetail first = esrb.GetESRBGameDetail("Castle Siege", "Ironclad", file, "Siege", "Castle Siege");
            Assert.True(first.Exact.Value);
            Assert.Equal("T", new RatingsDAO().GetRating("Castle Siege", file, "Castle Siege").EsrbRating);
            // The same request is now answered from the local table. It is reported as not exact
            // but keeps the Teen rating.
            GameRatingDetail again = esrb.GetESRBGameDetail("Castle Siege", "Ironclad", file, "Siege", "Castle Siege");
            Assert.False(again.Exact.Value);
            Assert.Equal(RatingType.Teen, again.GetRatingType());

            // An inexact ESRB match still yields a rating, because trimming of non-exact results
            // is off.
            GameRatingDetail same = esrb.GetESRBGameDetail("Dragon Quest", null, TestDatabase.Unique("dq") + ".exe", "Dragon", null);
            Assert.False(same.Exact.Value);
            Assert.Equal(RatingType.Teen, same.GetRatingType());
        }

        [Fact]
        public void EsrbSearchTakesTheTitleWithoutAFileAndAFileNameWithoutItsExtension()
        {
            ESRBManager esrb = new ESRBManager();
            // A title with no file name is enough for the search.
            Assert.Equal(RatingType.Teen, esrb.GetESRBGameDetail("Castle Siege", null, null, null, null).GetRatingType());
            // The name searched for is the file name without its extension, so Velvet Casino.ex
            // still finds Velvet Casino.
            Assert.Equal(RatingType.AdultsOnly, esrb.GetESRBGameDetail(null, null, "Velvet Casino.ex", null, null).GetRatingType());
        }

        [Fact]
        public void RatingsAnswerForAProcessFromTheStoreOrTheAdvisor()
        {
            // The game is not stored, so the first answer has to come from the advisor.
            Process game = Machine.StartFakeGame(@"C:\Games\Night Hunter\Hunter Rated.exe");
            try
            {
                GameProcess process = ProcessHelper.Instance.GetProcessById(game.Id);
                Assert.Equal(RatingType.Mature, new Ratings().GetGameRating(process));

                // Saving a row under the process's full path makes the store answer first; its
                // Everyone replaces the advisor's Mature.
                new GamesDAO().Save(new Game("x", "x", "x", "x", process.FullPath, new GameRatingDetail { Publisher = "x" }, RatingType.Everyone, "x", "x"));
                Assert.Equal(RatingType.Everyone, new Ratings().GetGameRating(process));
            }
            finally
            {
                GamesDAO games = new GamesDAO();
                // Cleanup finds the row by the module's file name so that a later run again sees
                // the game as unstored.
                Game stored = games.GetGame(game.MainModule.FileName);
                if (stored != null)
                    games.Delete(stored.Id);
                Machine.Stop(game);
            }
        }
    }

    public class ProcessHelperTests
    {
        [Fact]
        public void FakeDirectXGameIsFoundWithItsOwnerAndKilled()
        {
            Process game = Machine.StartFakeGame(@"C:\Games\Space Miner\SpaceMiner.exe");
            try
            {
                // The fake game has to appear among the DirectX processes, with its path and its
                // owner filled in.
                GameProcess found = ProcessHelper.Instance.GetDirectXProcesses().Find(p => p.Id == game.Id);
                Assert.NotNull(found);
                // Only the end is compared because the reported full path may carry more in front
                // of the Windows path.
                Assert.EndsWith(@"C:\Games\Space Miner\SpaceMiner.exe", found.FullPath);
                Assert.Equal(Environment.UserName, found.UserName);
                Assert.Equal(Environment.UserName, ProcessHelper.Instance.GetOwnerForProcess(game.Id));

                // With every exception name removed the game is still listed; the names are put
                // back in the finally block, even when the assertion fails.
                ExceptionsDAO exceptions = new ExceptionsDAO();
                ArrayList names = exceptions.GetExceptionNames();
                foreach (string name in names)
                    exceptions.Delete(name);
                try
                {
                    Assert.NotNull(ProcessHelper.Instance.GetDirectXProcesses().Find(p => p.Id == game.Id));
                }
                finally
                {
                    foreach (string name in names)
                        exceptions.Insert(name);
                }

                // Adding the process's own name as an exception hides it from the DirectX list.
                // The ?. allows that call to return null.
                exceptions.Insert(found.Name);
                try
                {
                    Assert.Null(ProcessHelper.Instance.GetDirectXProcesses()?.Find(p => p.Id == game.Id));
                }
                finally
                {
                    exceptions.Delete(found.Name);
                }

                ProcessHelper.Instance.KillProcess(game.Id);
                // KillProcess is expected to end the fake game within five seconds.
                Assert.True(game.WaitForExit(5000));
            }
            finally
            {
                Machine.Stop(game);
            }
        }

        [Fact]
        public void ProcessesSharingANameAreListedOnce()
        {
            // Two processes with the same name are started. The result is keyed by name, so the
            // second one cannot add a second key.
            Process first = Process.Start("sleep", "30");
            Process second = Process.Start("sleep", "30");
            try
            {
                Assert.True(ProcessHelper.Instance.GetCurrentProcessesNames().ContainsKey("sleep"));
            }
            finally
            {
                Machine.Stop(first);
                Machine.Stop(second);
            }
        }

        [Fact]
        public void UsersAreTheLoginAccountsAndSystem()
        {
            // The list holds the login accounts plus SYSTEM, but not the daemon service account.
            string[] users = Users.GetUsersList();
            Assert.Contains(Environment.UserName, users);
            Assert.Contains("SYSTEM", users);
            Assert.DoesNotContain("daemon", users);
        }
    }

    public class MailTests
    {
        [Fact]
        public void ViolationMessagesAndAttachmentsReachTheSmtpServer()
        {
            // Collects everything the local mail server receives, so WaitFor can check for a given
            // header or file name.
            StringBuilder received = new StringBuilder();
            Process server = Machine.StartMailServer(received);
            try
            {
                // Both violation messages are sent through EmailManager, and each is recognised by
                // its subject line.
                EmailManager.Instance.SendUsageViolationMessage("kid", DateTime.Now, 95);
                Assert.True(Machine.WaitFor(received, "Subject: WelteDor: Usage Policy Violation"));
                EmailManager.Instance.SendBannedViolationMessage("kid", DateTime.Now, "Velvet Casino");
                Assert.True(Machine.WaitFor(received, "Subject: WelteDor: Banned Game Policy Violation"));

                string attachment = Path.Combine(Machine.Folder, "report.txt");
                File.WriteAllText(attachment, "played too long");
                // A message sent directly through SMTPClient reaches the server when the Setting
                // names only the SMTP host. The attachment's file name then appears in the
                // received text.
                SMTPClient.Send(new Message { From = "administrator@localhost", To = "administrator@localhost", Subject = "Usage report", Body = "See the file.", AttachmentPath = attachment },
                    new Setting { SmtpServer = "localhost" });
                Assert.True(Machine.WaitFor(received, "Subject: Usage report"));
                Assert.True(Machine.WaitFor(received, "report.txt"));
            }
            finally
            {
                Machine.Stop(server);
            }
        }
    }

    public class LookupRuleTests
    {
        [Fact]
        public void PathsAreSplitOnBackslashesAndCleaned()
        {
            // Paths are split on backslashes. GetDirectoryName with true skips a trailing bin
            // folder and gives Games; with false it gives bin.
            Assert.Equal("SpaceMiner.exe", StringTools.GetFileName(@"C:\Games\Space Miner\SpaceMiner.exe"));
            Assert.Equal(@"C:\Games\Space Miner", StringTools.GetDirectoryPath(@"C:\Games\Space Miner\SpaceMiner.exe"));
            Assert.Equal("Games", StringTools.GetDirectoryName(@"C:\Games\bin\x.exe", true));
            Assert.Equal("bin", StringTools.GetDirectoryName(@"C:\Games\bin\x.exe", false));
            // PathCleaner drops a bin segment wherever it is a whole segment, so binaries is kept
            // and only the trailing bin is removed.
            Assert.Equal(@"C:\Games\Fooball", PathCleaner.Clean(@"C:\Games\bin\Fooball"));
            Assert.Equal(@"C:\Games\binaries", PathCleaner.Clean(@"C:\Games\binaries\bin"));
            // An empty path is rejected with ArgumentNullException rather than returning an empty
            // name.
            Assert.Throws<ArgumentNullException>(() => StringTools.GetFileName(""));

            DirectoryNameExclusionsDAO exclusions = new DirectoryNameExclusionsDAO();
            // An excluded directory name is removed only when a whole segment matches, so Program
            // Files (x86) survives. The Id returned by Insert is used to delete the entry
            // afterwards.
            int? id = exclusions.Insert("Program Files");
            try
            {
                Assert.Equal(@"C:\Space Miner", PathCleaner.Clean(@"C:\Program Files\Space Miner"));
                Assert.Equal(@"C:\Program Files (x86)\Space Miner", PathCleaner.Clean(@"C:\Program Files (x86)\Space Miner"));
            }
            finally
            {
                exclusions.Delete(id);
            }
        }

        [Fact]
        public void NamesLoseMarksAndSplitKeepingAndTogether()
        {
            // The registered mark and the word after it are dropped, leaving Game.
            Assert.Equal("Game", NameCleaner.Clean("Game® Gold"));
            // and is joined with its neighbours, giving Tom and Jerry plus Go. A trailing and with
            // nothing after it stays a separate part.
            Assert.Equal(new[] { "Tom and Jerry", "Go" }, NameCleaner.GetNameParts("Tom and Jerry Go"));
            Assert.Equal(new[] { "Rock", "and" }, NameCleaner.GetNameParts("Rock and"));
        }

        [Fact]
        public void EsrbResultRowsAreParsed()
        {
            ESRBManager esrb = new ESRBManager();
            // Rows are recognised by their search-result class; a header row is not.
            Assert.True(esrb.IsRatingTableRow("<tr class=\"evenSearchResultRow\">"));
            Assert.False(esrb.IsRatingTableRow("<tr class=\"header\">"));
            // The cells come in the order name, publisher, rating, descriptors and platforms. The
            // leading spaces must not reach the name.
            string row = "  <td>Night Hunter</td>\n<td>Darkwater</td>\n<td class=\"rating\">M</td>\n<td>Blood</td>\n<td>Windows PC</td>\n";
            GameRatingDetail detail = esrb.ProcessRatingTableRow(new StreamReader(new MemoryStream(Encoding.UTF8.GetBytes(row))));
            Assert.Equal("Night Hunter", detail.Name);
            Assert.Equal("Darkwater", detail.Publisher);
            Assert.Equal(RatingType.Mature, detail.GetRatingType());
            Assert.Equal("Windows PC", detail.Platforms);
        }
    }

    public class WindowManagerTests
    {
        [Fact]
        public void WindowsAreFoundByTheirOwnNameAndAnUnmanagedOneIsAdded()
        {
            // The first two forms share a caption, so the lookups below can only succeed by the
            // name they were added under.
            using (System.Windows.Forms.Form first = new System.Windows.Forms.Form { Text = "Caption" })
            using (System.Windows.Forms.Form second = new System.Windows.Forms.Form { Text = "Caption" })
            using (System.Windows.Forms.Form third = new System.Windows.Forms.Form { Text = "Third" })
            {
                WindowManager.AddWindow("Name One", first, false);
                // The first form is disposed while still registered. Adding a second form under
                // the same name must then show that second form instead.
                first.Dispose();
                WindowManager.AddWindow("Name One", second, false);
                Assert.True(second.Visible);
                // A lookup by caption fails, because forms are registered under the name they were
                // added with.
                Assert.False(WindowManager.DoesFormExist("Caption"));

                // A name the manager does not hold is added and its form shown instead of being
                // ignored.
                WindowManager.BringToFront("Not Managed", third, false);
                Assert.True(third.Visible);
                // Both forms are removed so that the static manager holds nothing for later tests.
                WindowManager.RemoveWindow(second);
                WindowManager.RemoveWindow(third);
            }
        }
    }
}
