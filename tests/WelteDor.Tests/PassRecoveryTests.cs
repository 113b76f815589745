/*
 * These tests run the built PassRecovery.exe under mono as a child process. They feed its answers
 * on standard input and check its output, its exit code and the stored settings. The constructor
 * copies the tests' configuration beside the program so both use the same database, then resets
 * the recovery questions, the answers, the email and an old password before every test. Run writes
 * the whole input at once and returns the exit code with all the output.
 */
using System;
using System.Diagnostics;
using System.IO;
using AlbeZo.WelteDor.Common;
using AlbeZo.WelteDor.Data;
using AlbeZo.WelteDor.Library.Objects;
using Xunit;

namespace WelteDor.Tests
{
    /// <summary>
    /// Runs the built PassRecovery.exe (copied beside the tests, with the tests' configuration so
    /// it shares their database) with its answers on standard input.
    /// </summary>
    public class PassRecoveryTests
    {
        private readonly SettingsDAO m_settings = new SettingsDAO();

        public PassRecoveryTests()
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            // Overwrites any earlier copy so that the program always reads the current test
            // configuration.
            File.Copy(Path.Combine(folder, "WelteDor.Tests.dll.config"), Path.Combine(folder, "PassRecovery.exe.config"), true);
            Setting setting = m_settings.Get();
            setting.Lpq1Id = 1;
            setting.Lpq1Ans = "Rex";
            setting.Lpq2Id = 2;
            setting.Lpq2Ans = "Paris";
            setting.SetAdminPassword("old");
            setting.AdminEmail = "administrator@localhost";
            m_settings.Save(setting);
        }

        private static int Run(string input, out string output)
        {
            ProcessStartInfo start = new ProcessStartInfo("mono", "PassRecovery.exe");
            start.WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory;
            start.UseShellExecute = false;
            start.RedirectStandardInput = true;
            start.RedirectStandardOutput = true;
            using (Process process = Process.Start(start))
            {
                process.StandardInput.Write(input);
                // Closing input marks its end, so a program asking for more lines reads end of
                // input instead of waiting.
                process.StandardInput.Close();
                // Output is read to the end before waiting for exit, so a full output pipe cannot
                // block the child while the test waits.
                output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return process.ExitCode;
            }
        }

        [Fact]
        public void RightAnswersAndMatchingPasswordsSaveTheNewPasswordHash()
        {
            string output;
            // The lines are answer one, answer two, the new password, the confirmation and a final
            // empty line. Spaces around the answers and the confirmation are trimmed before
            // comparing, and the stored answers and email stay as they were.
            Assert.Equal(0, Run(" Rex \nParis\nnew-secret\nnew-secret \n\n", out output));
            Assert.Contains("What was the name of your first pet?", output);
            Assert.Contains("Your Password has been reset", output);
            Setting stored = m_settings.Get();
            Assert.True(Hash.VerifyHash("new-secret", "SHA256", stored.AdminPassword));
            Assert.Equal("Rex", stored.Lpq1Ans);
            Assert.Equal("administrator@localhost", stored.AdminEmail);
        }

        /// <summary>
        /// Answers are case-sensitive, so rex fails question 1. A wrong answer ends the run with
        /// exit code 1 and the old password still verifying.
        /// </summary>
        [Theory]
        [InlineData("rex\n", "Answer for Question 1 is incorrect.")]
        [InlineData("Rex\nLondon\n", "Answer for Question 2 is incorrect.")]
        public void AWrongAnswerEndsWithExitCodeOneAndSavesNothing(string input, string message)
        {
            string output;
            Assert.Equal(1, Run(input, out output));
            Assert.Contains(message, output);
            Assert.True(Hash.VerifyHash("old", "SHA256", m_settings.Get().AdminPassword));
        }

        [Fact]
        public void DifferentPasswordsAreRefused()
        {
            string output;
            // Mismatched passwords still end with exit code 0, but nothing is saved.
            Assert.Equal(0, Run("Rex\nParis\none\ntwo\n", out output));
            Assert.Contains("Your Passwords do not match!", output);
            Assert.True(Hash.VerifyHash("old", "SHA256", m_settings.Get().AdminPassword));
        }
    }
}
