/*
 * Opens a URL with the shell's default handler through Process.Start.
 */
using System;
using System.Diagnostics;

namespace AlbeZo.WelteDor.Engine.Tools
{
    /// <summary>
    /// Contains helper methods for links.
    /// </summary>
    public static class Links
    {
        /// <summary>
        /// Launches a specified URL using the default displaying internet application. (Usually a browser)
        /// </summary>
        /// <param name="url">The URL to navigate to.</param>
        public static void LaunchUrl(string url)
        {
            // Null or empty input throws ArgumentNullException. Every failure from Process.Start
            // is swallowed, so the caller cannot tell whether anything opened.
            if (url == null || url.Length <= 0)
                throw new ArgumentNullException("url");

            try
            {
                Process.Start(url);
            }
            catch (System.Security.SecurityException)
            {
            }
            catch (Exception)
            {
            }
        }
    }
}
