using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Web;
using Xunit;

namespace WelteDor.Tests
{
    /// <summary>
    /// Outside processes the tests need: the ESRB/advisor stand-in server (started once, and the
    /// ESRB host reached through it as the proxy), fake games and an SMTP server on localhost.
    /// </summary>
    public static class Machine
    {
        private static Process s_server;

        public static string Folder { get { return AppDomain.CurrentDomain.BaseDirectory; } }

        /// <summary>
        /// Under Mono, System.Web's first use (HttpUtility, in ESRBManager) swaps the configuration
        /// system for the web one, which in xunit's test domain no longer finds the tests' config
        /// file (a program's own domain keeps it). Trigger that swap here and put the first back.
        /// </summary>
        private static void KeepConfiguration()
        {
            FieldInfo field = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static);
            object configuration = field.GetValue(null);
            HttpUtility.UrlEncode("keep it");
            field.SetValue(null, configuration);
        }

        public static void StartStandInServer()
        {
            Environment.SetEnvironmentVariable("http_proxy", "http://localhost:8088");
            if (s_server != null)
                return;
            KeepConfiguration();
            s_server = Start("mono", "AdvisorServer.exe");
            AppDomain.CurrentDomain.DomainUnload += delegate { Stop(s_server); };
            AppDomain.CurrentDomain.ProcessExit += delegate { Stop(s_server); };
            Thread.Sleep(1000);
        }

        public static Process Start(string file, string arguments)
        {
            ProcessStartInfo start = new ProcessStartInfo(file, arguments);
            start.WorkingDirectory = Folder;
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            return Process.Start(start);
        }

        public static void Stop(Process process)
        {
            try
            {
                if (!process.HasExited)
                    process.Kill();
                process.WaitForExit();
            }
            catch (InvalidOperationException)
            {
            }
        }

        public static string FakeGamePath(string windowsPath)
        {
            return Path.Combine(Path.Combine(Folder, "fakegame"), windowsPath);
        }

        /// <summary>
        /// Waits for the process to end, pressing Return now and then for the warning boxes.
        /// </summary>
        public static bool WaitForExitDismissingWarnings(Process process, int milliseconds)
        {
            for (int waited = 0; waited < milliseconds; waited += 400)
            {
                if (process.WaitForExit(300))
                    return true;
                Wait(Start("xdotool", "key Return"));
            }
            return process.HasExited;
        }

        /// <summary>
        /// Runs the action on this (the forms') thread while another thread answers, in order,
        /// the message boxes with the given captions by pressing Return in each (the default
        /// button: Yes or OK) until that box has closed.
        /// </summary>
        public static void AnsweringBoxes(ThreadStart action, params string[] captions)
        {
            Thread answerer = new Thread(delegate ()
            {
                foreach (string caption in captions)
                {
                    string box = null;
                    for (int waited = 0; box == null && waited < 20000; waited += 200)
                    {
                        string[] found = VisibleWindows(caption);
                        if (found.Length > 0)
                            box = found[0];
                        else
                            Thread.Sleep(200);
                    }
                    while (box != null && Array.IndexOf(VisibleWindows(caption), box) >= 0)
                    {
                        Wait(Start("xdotool", "key --window " + box + " Return"));
                        Thread.Sleep(200);
                    }
                }
            });
            answerer.Start();
            action();
            Assert.True(answerer.Join(30000), "Not every box was shown: " + string.Join(", ", captions));
        }

        private static string[] VisibleWindows(string caption)
        {
            Process search = Start("xdotool", "search --onlyvisible --name \"^" + caption + "$\"");
            string output = search.StandardOutput.ReadToEnd();
            search.WaitForExit();
            return output.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// Runs the action (a watcher's Stop) while pressing Return for any warning box still open.
        /// </summary>
        public static void DismissingWarnings(ThreadStart action)
        {
            Thread thread = new Thread(action);
            thread.Start();
            while (!thread.Join(300))
                Wait(Start("xdotool", "key Return"));
        }

        /// <summary>
        /// A native process that looks like a DirectX game: a copy of sleep whose file name is
        /// the Windows path, started with empty libd3d9.so and libdsound.so preloaded.
        /// </summary>
        public static Process StartFakeGame(string windowsPath)
        {
            string libraries = Path.Combine(Folder, "fakegame");
            Directory.CreateDirectory(libraries);
            string empty = Path.Combine(libraries, "empty.c");
            File.WriteAllText(empty, "int welte_dor_fake_game;\n");
            foreach (string library in new[] { "libd3d9.so", "libdsound.so" })
                if (!File.Exists(Path.Combine(libraries, library)))
                    Wait(Start("gcc", "-shared -fPIC -o \"" + Path.Combine(libraries, library) + "\" \"" + empty + "\""));

            string program = FakeGamePath(windowsPath);
            File.Copy("/bin/sleep", program, true);
            // Mono turns backslashes in a program's name into slashes, so a shell execs it.
            ProcessStartInfo start = new ProcessStartInfo("/bin/sh", "-c \"exec \\\"$0\\\" 600\" \"" + program + "\"");
            start.UseShellExecute = false;
            start.EnvironmentVariables["LD_PRELOAD"] = Path.Combine(libraries, "libd3d9.so") + " " + Path.Combine(libraries, "libdsound.so");
            Process game = Process.Start(start);
            Thread.Sleep(300);
            return game;
        }

        private static void Wait(Process process)
        {
            process.WaitForExit();
        }

        /// <summary>
        /// Python's smtpd debugging server on 127.0.0.1:25; what it prints holds each message.
        /// </summary>
        public static Process StartMailServer(StringBuilder received)
        {
            Process server = Start("python3", "-u -W ignore -m smtpd -n -c DebuggingServer 127.0.0.1:25");
            server.OutputDataReceived += delegate(object sender, DataReceivedEventArgs e) { lock (received) received.AppendLine(e.Data); };
            server.BeginOutputReadLine();
            Thread.Sleep(1000);
            return server;
        }

        public static bool WaitFor(StringBuilder text, string expected)
        {
            for (int i = 0; i < 100; i++)
            {
                lock (text)
                    if (text.ToString().Contains(expected))
                        return true;
                Thread.Sleep(100);
            }
            return false;
        }
    }
}
