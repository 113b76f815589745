/*
 * Shows modal message boxes titled "WelteDor" for information, warnings, fatal errors and
 * questions, and counts the boxes currently on screen. Every method increments the counter before
 * the blocking MessageBox.Show call and decrements it afterwards, so CurrentMessageCount is
 * nonzero only while a box is open. Mixed argument lists are flattened into one text by
 * ObjectsToMessage.
 */
using System;
using System.Text;
using System.Windows.Forms;

namespace AlbeZo.WelteDor.Engine.Systems
{
    public static class Messaging
    {
        #region MessageBoxIcon Constants

        private const MessageBoxIcon m_mbiInfo = MessageBoxIcon.Information;
        private const MessageBoxIcon m_mbiWarning = MessageBoxIcon.Warning;
        private const MessageBoxIcon m_mbiFatal = MessageBoxIcon.Error;
        private const MessageBoxIcon m_mbiQuestion = MessageBoxIcon.Question;

        #endregion

        /// <summary>
        /// Number of boxes open right now; it can exceed one when boxes are shown from more than
        /// one thread.
        /// </summary>
        private static int m_CurrentMessageCount = 0;

        #region Properties

        public static string NewLine
        {
            get
            {
                return Environment.NewLine;
            }
        }

        public static string NewParagraph
        {
            get
            {
                return Environment.NewLine + Environment.NewLine;
            }
        }

        /// <summary>
        /// Gets the current number of displayed message boxes
        /// </summary>
        public static int CurrentMessageCount
        {
            get
            {
                return m_CurrentMessageCount;
            }
        }

        #endregion

        #region Private Methods

        private static string ObjectsToMessage(object[] vLines)
        {
            return ObjectsToMessage(vLines, false);
        }

        /// <summary>
        /// Skips null items and items that produce an empty string, and separates the remaining
        /// ones with a blank line. An exception contributes its Message, or the full text from
        /// StringTools.FormatException when bFullExceptions is true; other objects use ToString.
        /// For example, ("A", null, "", an exception whose Message is "B") gives "A", a blank line,
        /// then "B". A null array gives an empty string.
        /// </summary>
        private static string ObjectsToMessage(object[] vLines, bool bFullExceptions)
        {
            if (vLines == null)
                return string.Empty;

            StringBuilder sb = new StringBuilder();

            bool lineWritten = false;

            foreach(object o in vLines)
            {
                if (o == null)
                    continue;

                string line = null;

                Exception ex = o as Exception;
                string str = o as string;

                if (ex != null)
                {
                    if (bFullExceptions)
                        line = Tools.StringTools.FormatException(ex);
                    else if (ex.Message != null && ex.Message.Length > 0)
                        line = ex.Message;
                }
                else if (str != null)
                    line = str;
                else
                    line = o.ToString();

                if (line != null && line.Length > 0)
                {
                    // The separator goes before every line except the first, so the text never
                    // starts or ends with a blank line.
                    if (lineWritten)
                        sb.Append(NewParagraph);
                    else
                        lineWritten = true;

                    sb.Append(line);
                }
            }

            return sb.ToString();
        }

        #endregion

        #region Info Methods

        /// <summary>
        /// Both values are shown as minutes, and the method returns only after the user closes the
        /// box.
        /// </summary>
        public static void ShowUsageWarning(int time, int limit)
        {
            m_CurrentMessageCount++;

            MessageBox.Show("The total playing time for today, " + time + " minutes, has exceeded the limit, " + limit + " minutes.", "WelteDor", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);

            m_CurrentMessageCount--;
        }

        public static void ShowRatingsWarning()
        {
            m_CurrentMessageCount++;

            MessageBox.Show("This game has violated the ratings policy and has been terminated.", "WelteDor", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);

            m_CurrentMessageCount--;
        }

        public static void ShowBannedWarning()
        {
            m_CurrentMessageCount++;

            MessageBox.Show("This game has violated the banned games policy and has been terminated.", "WelteDor", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);

            m_CurrentMessageCount--;
        }

        public static void ShowInfo(params object[] lines)
        {
            string message = ObjectsToMessage(lines);

            m_CurrentMessageCount++;

            MessageBox.Show(message, "WelteDor", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);

            m_CurrentMessageCount--;
        }

        #endregion

        #region Warning Methods

        public static void ShowWarning(params object[] lines)
        {
            string message = ObjectsToMessage(lines);

            m_CurrentMessageCount++;

            MessageBox.Show(message, "WelteDor", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);

            m_CurrentMessageCount--;
        }

        /// <summary>
        /// Displays an error message in any case.
        /// This method is used to display bugs.
        /// </summary>
        /// <param name="lines"></param>		
        public static void ShowFatal(params object[] lines)
        {
            // The box shows only exception messages, while the full exception text goes to the
            // clipboard. Clipboard failures are ignored, so the box still appears.
            string message = "A fatal error has occured!" + NewParagraph + ObjectsToMessage(lines);
            
            try
            {
                Clipboard.Clear();
                Clipboard.SetText(ObjectsToMessage(lines, true));
            }
            catch
            {
            }

            m_CurrentMessageCount++;

            MessageBox.Show(message, "WelteDor - A fatal error has occured!", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);

            m_CurrentMessageCount--;
        }

        #endregion

        #region Question Methods

        /// <summary>
        /// A null text shows an empty box, and a null title falls back to "WelteDor". The caller's
        /// button set is used, and the pressed button is returned.
        /// </summary>
        public static DialogResult Ask(string text, string title, MessageBoxButtons buttons)
        {
            string t = text != null ? text : String.Empty;
            string ti = title != null ? title : "WelteDor";

            m_CurrentMessageCount++;

            DialogResult result = MessageBox.Show(t, ti, buttons, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

            m_CurrentMessageCount--;

            return result;
        }

        /// <summary>
        /// Returns true only when the user presses Yes.
        /// </summary>
        public static bool AskYesNo(string text, string title)
        {
            string t = text != null ? text : String.Empty;
            string ti = title != null ? title : "WelteDor";

            m_CurrentMessageCount++;

            DialogResult result = MessageBox.Show(t, ti, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

            m_CurrentMessageCount--;

            return (result == DialogResult.Yes);
        }

        /// <summary>
        /// Uses the default "WelteDor" title.
        /// </summary>
        public static bool AskYesNo(string text)
        {
            return AskYesNo(text, null);
        }

        #endregion
        }
}
