using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WelteDor.Tests
{
    /// <summary>
    /// The tests' database file (App.config names it); Fresh deletes it so the next DAO call makes
    /// it again from the schema script.
    /// </summary>
    public static class TestDatabase
    {
        public static readonly string File = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WelteDorTests.db");

        public static void Fresh()
        {
            foreach (string suffix in new[] { "", "-wal", "-shm" })
                System.IO.File.Delete(File + suffix);
        }

        public static string Unique(string name)
        {
            return name + Guid.NewGuid().ToString("N").Substring(0, 8);
        }
    }
}
