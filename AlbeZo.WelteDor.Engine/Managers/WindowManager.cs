using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;

namespace AlbeZo.WelteDor.Engine.Managers
{
    /// <summary>
    /// Window management functions
    /// </summary>
    public static class WindowManager
    {
        /// <summary>
        /// Kept in insertion order, which CloseAllWindows relies on. Keys are unique because
        /// AddWindow checks for the name before adding.
        /// </summary>
        private static List<KeyValuePair<string, Form>> m_Windows = new List<KeyValuePair<string, Form>>();
        private static List<CommonDialog> m_Dialogs = new List<CommonDialog>();

        private static Form m_MdiParent;

        #region Properties

        /// <summary>
        /// Has the total number of windows
        /// </summary>
        public static int WindowCount
        {
            // Forms and common dialogs counted together.
            get { return m_Windows.Count + m_Dialogs.Count; }
        }

        /// <summary>
        /// Gets/sets the MDI parent window.  Not required but will purpose new windows as children
        /// of the MDI parent.
        /// </summary>
        public static Form MdiParent
        {
            get { return m_MdiParent; }
            set { m_MdiParent = value; }
        }

        #endregion

        #region Add/Remove Methods

        /// <summary>
        /// Adds a form to the window manager using the form text as the window name
        /// </summary>
        /// <param name="form">Form to add</param>
        public static void AddWindow(Form form)
        {
            // The caption is the key, so two forms with the same Text count as one window. Names
            // are compared with ==, which is ordinal and case-sensitive.
            AddWindow(form.Text, form, true);
        }
        /// <summary>
        /// Adds a form to the window manager using the form text as the window name
        /// </summary>
        /// <param name="form">Form to add</param>
        /// <param name="hookToParent">Determines if the form should be a child of an MDI form</param>
        public static void AddWindow(Form form, bool hookToParent)
        {
            AddWindow(form.Text, form, hookToParent);
        }
        /// <summary>
        /// Adds a form to the window manager
        /// </summary>
        /// <param name="name">Name of the window</param>
        /// <param name="form">Form to add</param>
        /// <param name="hookToParent">Determines if the form should be a child of an MDI form</param>
        public static void AddWindow(string name, Form form, bool hookToParent)
        {
            if (name == null) throw new ArgumentNullException("name");
            if (form == null) throw new ArgumentNullException("form");

            KeyValuePair<string, Form> kvp = new KeyValuePair<string, Form>(name, form);

            // An existing name keeps its stored form: the form passed in is stored only if the
            // stored one was disposed. Otherwise the stored window is raised and the new form is
            // left unshown and unmanaged.
            if (DoesFormExist(name))
                BringToFront(name, form, hookToParent);
            else
            {
                if (hookToParent)
                {
                    // With no MDI parent set, hookToParent has no effect and the form opens as a
                    // top-level window.
                    if (m_MdiParent != null)
                        form.MdiParent = m_MdiParent;
                }

                m_Windows.Add(kvp);
                form.Show();
            }
        }

        /// <summary>
        /// Adds a common dialog to the manager
        /// </summary>
        /// <param name="dlg">Common dialog to add</param>
        public static void AddDialog(CommonDialog dlg)
        {
            Debug.Assert(dlg != null);
            if (dlg == null) throw new ArgumentNullException("dlg");

            m_Dialogs.Add(dlg);
        }

        /// <summary>
        /// Removes a form that was managed by the manager
        /// </summary>
        /// <param name="form">Form to remove</param>
        public static void RemoveWindow(Form form)
        {
            if (form == null) throw new ArgumentNullException("form");

            // Only the first matching entry is removed.
            for (int i = 0; i < m_Windows.Count; i++)
            {
                if (m_Windows[i].Value == form)
                {
                    m_Windows.RemoveAt(i);
                    break;
                }
            }
        }
        /// <summary>
        /// Removes a form from the manager
        /// </summary>
        /// <param name="name">Name of the window</param>
        public static void RemoveWindow(string name)
        {
            if (name == null) throw new ArgumentNullException("name");

            for (int i = 0; i < m_Windows.Count; i++)
            {
                if (m_Windows[i].Key == name)
                {
                    m_Windows.RemoveAt(i);
                    break;
                }
            }
        }

        /// <summary>
        /// Removes a maanged common dialog from the manager
        /// </summary>
        /// <param name="dlg">Common dialog to remove</param>
        public static void RemoveDialog(CommonDialog dlg)
        {
            Debug.Assert(dlg != null);
            if (dlg == null) throw new ArgumentNullException("dlg");
            // Checked only in debug builds. In release, removing an unknown dialog does nothing.
            Debug.Assert(m_Dialogs.IndexOf(dlg) >= 0);

            m_Dialogs.Remove(dlg);
        }

        #endregion

        /// <summary>
        /// Closes all windows in the windows management list
        /// </summary>
        public static void CloseAllWindows()
        {
            // A copy is walked because Close and DoEvents can run handlers that change m_Windows
            // while the loop is running.
            KeyValuePair<string, Form>[] windows = m_Windows.ToArray();
            Array.Reverse(windows);

            //-> close all windows in reserve order that they were opened
            foreach(KeyValuePair<string, Form> kvp in windows)
            {
                // Set before Close so that a form shown modally reports Cancel to whoever opened
                // it.
                kvp.Value.DialogResult = DialogResult.Cancel;

                kvp.Value.Close();
                // Lets each close finish before the next form is closed, which keeps the
                // reverse-of-opening order.
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Brings a window to the forefront by the form presented
        /// </summary>
        /// <param name="form">Form to bring to the front</param>
        /// <param name="hookToParent">Determines if the form should be a child of an MDI form</param>
        public static void BringToFront(Form form, bool hookToParent)
        {
            BringToFront(form.Text, form, hookToParent);
        }
        /// <summary>
        /// Brings a window to the forefront by the key passed
        /// </summary>
        /// <param name="name">Name of the form</param>
        /// <param name="form">Form to bring to the front</param>
        /// <param name="hookToParent">Determines if the form should be a child of an MDI form</param>
        public static void BringToFront(string name, Form form, bool hookToParent)
        {
            if (name == null) throw new ArgumentNullException("name");
            if (form == null) throw new ArgumentNullException("form");

            int foundIndex = -1;

            //-> look for the form
            for (int i = 0; i < m_Windows.Count; i++)
            {
                if (m_Windows[i].Key == name)
                {
                    foundIndex = i;
                    break;
                }
            }

            //-> if the form is not managed or is disposed, then add the form as its new
            if (foundIndex < 0 || m_Windows[foundIndex].Value.IsDisposed)
            {
                // The old entry must be removed first, so that AddWindow finds no match and takes
                // the path that hooks the parent, stores the new form and shows it, instead of
                // coming back here.
                RemoveWindow(name);
                AddWindow(name, form, hookToParent);
            }
            else
                m_Windows[foundIndex].Value.BringToFront();
        }

        /// <summary>
        /// Determines if a form exists or not
        /// </summary>
        /// <param name="name">Name of the window</param>
        /// <returns>True if the form exists</returns>
        public static bool DoesFormExist(string name)
        {
            if (name == null) throw new ArgumentNullException("name");

            for (int i = 0; i < m_Windows.Count; i++)
            {
                if (m_Windows[i].Key == name)
                {
                    return true;
                }
            }

            return false;
        }

    }
}
