/*
 * These tests run the Library and Common objects in memory, without the database. They cover the
 * tamper hashes on games and policies, salted password hashing, repeatable encryption, time rules
 * and rating codes. Each hash test stores ComputeHash in Hash and then changes one field at a
 * time: IsHashValid stays true only while every hashed field keeps its value. The rule tests pin
 * down the unit conversions and the matching rules that the watchers rely on.
 */
using System;
using System.ComponentModel;
using AlbeZo.WelteDor.Common;
using AlbeZo.WelteDor.Library.Collections;
using AlbeZo.WelteDor.Library.Enumerations;
using AlbeZo.WelteDor.Library.Objects;
using Xunit;

namespace WelteDor.Tests
{
    public class HashTests
    {
        [Fact]
        public void GameHashVerifiesUntilAHashedFieldChanges()
        {
            // Built from a process and a detail that has a publisher, the game counts as checked
            // and gets a hash.
            GameProcess p = new GameProcess { Name = "Space Miner", InternalName = "SpaceMiner", ProductName = "Space Miner", Company = "Acme" };
            GameRatingDetail d = new GameRatingDetail { Publisher = "Acme Games", Rating = "T" };
            Game game = new Game(p, d, RatingType.Teen, "Space Miner", "SpaceMiner.exe");
            Assert.True(game.WasChecked);
            game.Hash = game.ComputeHash();
            Assert.True(game.IsHashValid());
            // Path is not part of the hash, so moving the game keeps the hash valid. RatingType is
            // part of it, so changing the rating breaks the hash.
            game.Path = @"C:\Elsewhere\SpaceMiner.exe";
            Assert.True(game.IsHashValid());
            game.RatingType = (int)RatingType.AdultsOnly;
            Assert.False(game.IsHashValid());
        }

        [Fact]
        public void GameWithoutPublisherHasNoHashAndAnUnknownGameIsNotChecked()
        {
            // With a null detail there is no publisher, so ComputeHash gives null and IsHashValid
            // is false. An Unknown rating also leaves WasChecked false.
            Game game = new Game("n", "i", "p", "c", @"C:\g\n.exe", null, RatingType.Unknown, "g", "n.exe");
            Assert.False(game.WasChecked);
            Assert.Null(game.ComputeHash());
            Assert.False(game.IsHashValid());
        }

        [Fact]
        public void PolicyHashesVerifyUntilAHashedFieldChanges()
        {
            RatingsPolicy ratings = new RatingsPolicy { UserName = "kid", AllowE = true, AllowM = false };
            ratings.Hash = ratings.ComputeHash();
            Assert.True(ratings.IsHashValid());
            // AllowM is hashed, so allowing Mature afterwards is detected.
            ratings.AllowM = true;
            Assert.False(ratings.IsHashValid());

            UsagePolicy usage = new UsagePolicy { UserName = "kid", Monday = 2, MondayType = TimeType.Hours };
            usage.Hash = usage.ComputeHash();
            Assert.True(usage.IsHashValid());
            // The time unit is hashed as well as the amount: switching Hours to Minutes breaks the
            // hash, and so does changing the amount alone.
            usage.MondayType = TimeType.Minutes;
            Assert.False(usage.IsHashValid());
            usage.MondayType = TimeType.Hours;
            usage.Monday = 3;
            Assert.False(usage.IsHashValid());
            // A policy with no stored hash never verifies.
            Assert.False(new UsagePolicy().IsHashValid());
            // If the values were joined without anything between them, Monday 1 with Tuesday 2 and
            // Monday 12 with no Tuesday would both read 12. The hash must tell the two apart.
            usage = new UsagePolicy { UserName = "kid", Monday = 1, Tuesday = 2 };
            usage.Hash = usage.ComputeHash();
            usage.Monday = 12;
            usage.Tuesday = null;
            Assert.False(usage.IsHashValid());
        }

        [Fact]
        public void SaltedHashesDifferButEachVerifies()
        {
            // A null salt gives a fresh random salt on each call, so the two hashes differ. Each
            // one still verifies, and the comparison is case-sensitive.
            string first = Hash.ComputeHash("secret", "SHA256", null);
            string second = Hash.ComputeHash("secret", "SHA256", null);
            Assert.NotEqual(first, second);
            Assert.True(Hash.VerifyHash("secret", "SHA256", second));
            Assert.False(Hash.VerifyHash("Secret", "SHA256", first));

            Setting setting = new Setting();
            // SetAdminPassword stores a salted SHA256 hash, never the plain password.
            setting.SetAdminPassword("letmein");
            Assert.True(Hash.VerifyHash("letmein", "SHA256", setting.AdminPassword));
        }

        [Fact]
        public void EncryptionRoundTripsAndIsRepeatable()
        {
            // Encryption is repeatable, so equal input gives equal ciphertext, and it passes null
            // through in both directions.
            string cipher = Encryption.Encrypt("administrator@localhost");
            Assert.NotEqual("administrator@localhost", cipher);
            Assert.Equal(cipher, Encryption.Encrypt("administrator@localhost"));
            Assert.Equal("administrator@localhost", Encryption.Decrypt(cipher));
            Assert.Null(Encryption.Encrypt(null));
            Assert.Null(Encryption.Decrypt(null));
        }
    }

    public class RuleTests
    {
        [Fact]
        public void AllowedPlayingTimeConvertsHoursAndLeavesUnsetDaysNull()
        {
            // Hours are converted to minutes: 2 hours gives 120. A day without a unit counts as
            // minutes, so Wednesday gives 30, and an unset day gives null.
            UsagePolicy policy = new UsagePolicy { Monday = 2, MondayType = TimeType.Hours, Tuesday = 45, TuesdayType = TimeType.Minutes, Wednesday = 30 };
            Assert.Equal(120, policy.GetAllowedPlayingTime(DayOfWeek.Monday));
            Assert.Equal(45, policy.GetAllowedPlayingTime(DayOfWeek.Tuesday));
            Assert.Equal(30, policy.GetAllowedPlayingTime(DayOfWeek.Wednesday));
            Assert.Null(policy.GetAllowedPlayingTime(DayOfWeek.Sunday));
        }

        [Fact]
        public void TotalPlayMinutesAddsHoursAndMinutes()
        {
            // An empty collection totals 0. Adding 2 hours, 15 minutes and an entry with no time
            // gives 120 + 15 + 0 = 135.
            LogsCollection logs = new LogsCollection();
            Assert.Equal(0, logs.GetTotalPlayMinutes());
            logs.Add(new Log { Time = 2, TimeType = TimeType.Hours });
            logs.Add(new Log { Time = 15, TimeType = TimeType.Minutes });
            logs.Add(new Log { TimeType = TimeType.Minutes });
            Assert.Equal(135, logs.GetTotalPlayMinutes());
        }

        [Fact]
        public void ProcessIsInListBySamePathOrUnderALauncherFolder()
        {
            // An ordinary entry matches only the same path. An entry marked NotAGame also matches
            // any process under its folder; a folder entry not so marked matches nothing beneath
            // it.
            GameCollection games = new GameCollection();
            games.Add(new Game { Path = @"C:\Games\Space Miner\SpaceMiner.exe" });
            games.Add(new Game { Path = @"C:\Launchers\Steam", NotAGame = true });
            games.Add(new Game { Path = @"C:\Other", NotAGame = false });
            Assert.True(games.IsProcessInList(new GameProcess { FullPath = @"C:\Games\Space Miner\SpaceMiner.exe" }));
            Assert.True(games.IsProcessInList(new GameProcess { FullPath = @"C:\Launchers\Steam\game.exe" }));
            Assert.False(games.IsProcessInList(new GameProcess { FullPath = @"C:\Other\game.exe" }));
        }

        [Fact]
        public void AllSameRatingComparesEveryRating()
        {
            // An empty collection counts as all the same rating; a single different rating makes
            // it false.
            GameRatingDetailsCollection details = new GameRatingDetailsCollection();
            Assert.True(details.AllSameRating());
            details.Add(new GameRatingDetail { Rating = "T" });
            details.Add(new GameRatingDetail { Rating = "T" });
            Assert.True(details.AllSameRating());
            details.Add(new GameRatingDetail { Rating = "M" });
            Assert.False(details.AllSameRating());
        }

        /// <summary>
        /// Rating codes are trimmed and matched without regard to case, and each maps to a type and
        /// a number: EC is 0, E10+ is 2 and AO is 5. RP maps to Unknown with no number.
        /// </summary>
        [Theory]
        [InlineData("ec", RatingType.EarlyChildhood, 0)]
        [InlineData(" E10+ ", RatingType.Everyone10Plus, 2)]
        [InlineData("AO", RatingType.AdultsOnly, 5)]
        [InlineData("RP", RatingType.Unknown, null)]
        public void RatingCodesMapToTypes(string code, RatingType type, int? number)
        {
            GameRatingDetail detail = new GameRatingDetail { Rating = code };
            Assert.Equal(type, detail.GetRatingType());
            Assert.Equal(number, detail.GetRatingAsInt());
        }

        [Fact]
        public void LogTypeDescriptionComesFromTheResources()
        {
            // The text is read from the Description attribute on the enum field itself.
            DescriptionAttribute attribute = (DescriptionAttribute)Attribute.GetCustomAttribute(
                typeof(LogType).GetField("UsageViolation"), typeof(DescriptionAttribute));
            Assert.Equal("Usage policy violation", attribute.Description);
        }
    }
}
