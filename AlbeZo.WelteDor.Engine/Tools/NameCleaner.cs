using System;
using System.Collections;
using System.Collections.Generic;

namespace AlbeZo.WelteDor.Engine.Tools
{
    public static class NameCleaner
    {
        public static string Clean(string name)
        {
            // Each search starts at index 1, so a sign in the first position is kept, though a
            // later sign still cuts; "Game® Deluxe" becomes "Game".
            string cleanedName = name;

            // Check if the name has copyright information
            if (cleanedName.Contains("®") && cleanedName.IndexOf('®', 1) >= 0)
                cleanedName = cleanedName.Remove(cleanedName.IndexOf('®', 1));

            if (cleanedName.Contains("©") && cleanedName.IndexOf('©', 1) >= 0)
                cleanedName = cleanedName.Remove(cleanedName.IndexOf('©', 1));

            if (cleanedName.Contains("™") && cleanedName.IndexOf('™', 1) >= 0)
                cleanedName = cleanedName.Remove(cleanedName.IndexOf('™', 1));

            return cleanedName;
        }

        public static string[] GetNameParts(string name)
        {
            ArrayList parts = new ArrayList();

            string[] nameParts = name.Split(' ');

            int i = 0;
            if (nameParts != null && nameParts.Length > 0)
            {
                for (; i < nameParts.Length; i++)
                {
                    // Joining needs a word after "and": "Tom and Jerry Racing" gives "Tom and
                    // Jerry" then "Racing", as i += 2 plus the loop's increment skips past Jerry;
                    // a trailing "Rock and" stays as two words.
                    if (i + 2 < nameParts.Length)
                    {
                        if (nameParts[i + 1].ToLower().Trim() == "and")
                        {
                            parts.Add(nameParts[i].Trim() + " " + nameParts[i + 1].Trim() + " " + nameParts[i + 2].Trim());

                            i += 2;
                        }
                        else
                        {
                            // Game contains no "and"
                            parts.Add(nameParts[i]);
                        }
                    }
                    else
                    {
                        // Game contains no "and"
                        parts.Add(nameParts[i]);
                    }
                }

                return (string[])parts.ToArray(typeof(string));
            }
            else
                return null;
        }
    }
}
