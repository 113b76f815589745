/*
 * Splits Windows paths on the last backslash into file name, directory path and last directory
 * name, and flattens an exception and its direct inner exception into text. GetDirectoryName
 * relies on PathCleaner to strip the file name and, when asked, to normalise the folder chain
 * before taking its last segment.
 */
using System;

namespace AlbeZo.WelteDor.Engine.Tools
{
    public static class StringTools
    {
        /// <summary>
        /// Gets the name of the file from the full path.
        /// </summary>
        /// <param name="fullPath">The full path.</param>
        /// <returns></returns>
        public static string GetFileName(string fullPath)
        {
            if (fullPath == null || fullPath.Length <= 0)
                throw new ArgumentNullException("fullPath");

            // With no backslash, LastIndexOf gives -1 and the whole string is returned;
            // "C:\Games\Foo.exe" yields "Foo.exe".
            return fullPath.Substring(fullPath.LastIndexOf('\\') + 1, fullPath.Length - (fullPath.LastIndexOf('\\') + 1));
        }

        /// <summary>
        /// Gets the directory path from the full path.
        /// </summary>
        /// <param name="fullPath">The full path.</param>
        /// <returns></returns>
        public static string GetDirectoryPath(string fullPath)
        {
            if (fullPath == null || fullPath.Length <= 0)
                throw new ArgumentNullException("fullPath");

            // The trailing backslash is dropped; a path with no backslash makes Substring receive
            // -1 and throw ArgumentOutOfRangeException.
            return fullPath.Substring(0, fullPath.LastIndexOf('\\'));
        }

        /// <summary>
        /// Gets the name of the directory name from the full path.
        /// </summary>
        /// <param name="fullPath">The full path.</param>
        /// <returns></returns>
        public static string GetDirectoryName(string fullPath, bool doNormalize)
        {
            string tmpPath;

            if (fullPath == null || fullPath.Length <= 0)
                throw new ArgumentNullException("fullPath");

            // Normalising changes which folder is returned: for C:\Games\Fooball\bin\run.exe,
            // Clean drops the three-letter "bin" (if no exclusion name matches the others) and the
            // result is Fooball, while without it the result is bin.
            if (doNormalize)
                tmpPath = PathCleaner.Clean(PathCleaner.StripFileName(fullPath));
            else
                tmpPath = PathCleaner.StripFileName(fullPath);

            return tmpPath.Substring(tmpPath.LastIndexOf('\\') + 1, tmpPath.Length - (tmpPath.LastIndexOf('\\') + 1));
        }

        /// <summary>
        /// Formats the System.Exception.
        /// </summary>
        /// <param name="exception">The exception.</param>
        /// <returns></returns>
        public static string FormatException(System.Exception exception)
        {
            // Message, Source, StackTrace and TargetSite each get their own line when present,
            // then a blank line and one 'key' -> 'value' line per Data entry.
            string tmpString = string.Empty;

            if (exception.Message != null)
                tmpString += exception.Message + Environment.NewLine;

            if (exception.Source != null)
                tmpString += exception.Source + Environment.NewLine;

            if (exception.StackTrace != null)
                tmpString += exception.StackTrace + Environment.NewLine;

            if (exception.TargetSite != null)
                tmpString += exception.TargetSite + Environment.NewLine;

            if (exception.Data != null)
            {
                tmpString += Environment.NewLine;

                foreach (System.Collections.DictionaryEntry o in exception.Data)
                    tmpString += "'" + o.Key + "' -> '" + o.Value + "'" + Environment.NewLine;
            }

            if (exception.InnerException != null)
            {
                // Only the direct inner exception is written, in the same layout; any deeper chain
                // is left out.
                tmpString += Environment.NewLine + "Inner:" + Environment.NewLine;

                if (exception.InnerException.Message != null)
                    tmpString += exception.InnerException.Message + Environment.NewLine;

                if (exception.InnerException.Source != null)
                    tmpString += exception.InnerException.Source + Environment.NewLine;

                if (exception.InnerException.StackTrace != null)
                    tmpString += exception.InnerException.StackTrace + Environment.NewLine;

                // This line has no newline of its own; the one added before the Data entries ends
                // it.
                if (exception.InnerException.TargetSite != null)
                    tmpString += exception.InnerException.TargetSite.ToString();

                if (exception.InnerException.Data != null)
                {
                    tmpString += Environment.NewLine;

                    foreach (System.Collections.DictionaryEntry o in exception.InnerException.Data)
                        tmpString += "'" + o.Key + "' -> '" + o.Value + "'" + Environment.NewLine;
                }
            }

            return tmpString;
        }
    }
}
