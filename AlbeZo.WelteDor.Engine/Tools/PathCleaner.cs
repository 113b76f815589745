using System;
using System.Collections.Generic;
using AlbeZo.WelteDor.Data;

namespace AlbeZo.WelteDor.Engine.Tools
{
    public static class PathCleaner
    {
        /// <summary>
        /// Shared DAO created when the class is first used.
        /// </summary>
        private static DirectoryNameExclusionsDAO _DirectoryNameExclusionsDAO = new DirectoryNameExclusionsDAO();

        /// <summary>
        /// Removes folders shorter than four characters, then every listed exclusion name, each
        /// only as a whole folder; "C:\Games\bin\Fooball" becomes "C:\Games\Fooball".
        /// </summary>
        public static string Clean(string path)
        {
            if (path == null || path.Length <= 0)
                throw new ArgumentNullException("path");

            string cleanedPath = path;
            string[] pathParts = path.Split('\\');

            foreach (string folder in pathParts)
            {
                if (folder.Length < 4 && (cleanedPath + "\\").IndexOf("\\" + folder + "\\") >= 0)
                    cleanedPath = cleanedPath.Remove((cleanedPath + "\\").IndexOf("\\" + folder + "\\"), folder.Length + 1);
            }

            foreach (string exception in _DirectoryNameExclusionsDAO.GetExclusionNames())
            {
                string tmpException = "\\" + exception;

                // Loops until no occurrence of the exclusion as a whole folder remains.
                while ((cleanedPath + "\\").Contains(tmpException + "\\"))
                    cleanedPath = cleanedPath.Remove((cleanedPath + "\\").IndexOf(tmpException + "\\"), tmpException.Length);
            }

            return cleanedPath;
        }

        public static string StripFileName(string fullPath)
        {
            if (fullPath == null || fullPath.Length <= 0)
                throw new ArgumentNullException("fullPath");

            // Throws ArgumentOutOfRangeException when the path has no backslash, since LastIndexOf
            // returns -1.
            return fullPath.Substring(0, fullPath.LastIndexOf('\\'));
        }
    }
}
