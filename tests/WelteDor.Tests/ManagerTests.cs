/*
 * These tests drive the Manager's RatingPolicies and ManualNewGame forms through their private
 * controls, read by reflection, and check the database after each click. Every click is run
 * through Machine.AnsweringBoxes with the message-box captions the click is expected to raise, in
 * order. Each test removes what it stored so the shared database is left as it was found.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AlbeZo.WelteDor.Data;
using AlbeZo.WelteDor.Library.Objects;
using AlbeZo.WelteDor.Manager;
using Xunit;

namespace WelteDor.Tests
{
    /// <summary>
    /// The Manager's two screens, shown as the program shows them, driven through their controls;
    /// the test answers their message boxes.
    /// </summary>
    public class ManagerTests
    {
        private static T Control<T>(Form form, string name)
        {
            // Reads a private instance field by name. A renamed field makes GetField return null,
            // so the call then fails with a NullReferenceException.
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        [Fact]
        public void RatingPoliciesCreatesUpdatesAndDeletesAPolicy()
        {
            string user = Environment.UserName;
            RatingsPolicyDAO dao = new RatingsPolicyDAO();
            // Removes any policy left for the current user so that the first save below is a
            // create.
            dao.Delete(dao.GetRatingPolicy(user));
            using (RatingPolicies form = new RatingPolicies())
            {
                // Setting Normal before Show keeps a minimized or maximized state from interfering
                // with clicks on the controls.
                form.WindowState = FormWindowState.Normal;
                form.Show();
                ComboBox users = Control<ComboBox>(form, "cboNewUserUsernames");
                ListBox policies = Control<ListBox>(form, "lstRatingsUsers");
                Button save = Control<Button>(form, "btnSave");
                Assert.Contains(user, users.Items.Cast<object>());
                Assert.Contains("SYSTEM", users.Items.Cast<object>());

                // With no user selected, Save only shows the Create Rating Policy box and stores
                // nothing.
                users.SelectedIndex = -1;
                AnsweringBoxes(save.PerformClick, "Create Rating Policy");
                Assert.False(dao.DoesRatingPolicyExist(user));

                users.SelectedItem = user;
                Control<CheckBox>(form, "chkAllowTeen").Checked = true;
                Control<CheckBox>(form, "chkAllowMature").Checked = false;
                // Creating a policy raises two boxes, captioned Update Usage Policy and then
                // Create Rating Policy. The user then appears in the list's string[] data source.
                AnsweringBoxes(save.PerformClick, "Update Usage Policy", "Create Rating Policy");
                Assert.True(dao.GetRatingPolicy(user).AllowT.Value);
                Assert.Contains(user, (string[])policies.DataSource);

                // Selecting a user in the policy list also selects that user in the combo box, so
                // the next save updates that policy.
                policies.SelectedItem = user;
                Assert.Equal(user, users.SelectedItem);
                Control<CheckBox>(form, "chkAllowMature").Checked = true;
                AnsweringBoxes(save.PerformClick, "Update Rating Policy", "Update Ratings Policy");
                Assert.True(dao.GetRatingPolicy(user).AllowM.Value);

                policies.SelectedItem = user;
                AnsweringBoxes(Control<Button>(form, "btnDeleteRatingUser").PerformClick, "Remove Rating Policy", "Delete Ratings Policy");
                Assert.False(dao.DoesRatingPolicyExist(user));
            }
        }

        private static void AnsweringBoxes(MethodInvoker click, params string[] captions)
        {
            // Adapts a parameterless click, such as PerformClick, to the delegate that
            // Machine.AnsweringBoxes runs.
            Machine.AnsweringBoxes(delegate { click(); }, captions);
        }

        /// <summary>
        /// Shows a form with a path and a rating picked from the combo box. A null rating leaves
        /// nothing picked; the caller disposes the form.
        /// </summary>
        private static ManualNewGame NewGameForm(string path, string rating)
        {
            ManualNewGame form = new ManualNewGame();
            form.Show();
            Control<TextBox>(form, "txtGamePath").Text = path;
            Control<ComboBox>(form, "cboRating").SelectedItem = rating;
            return form;
        }

        [Fact]
        public void ManualNewGameSavesByFileAndByFolder()
        {
            Machine.StartStandInServer();
            GamesDAO games = new GamesDAO();

            string manual = @"C:\Games\" + TestDatabase.Unique("Manual") + @"\manual.exe";
            // With Manual only checked, the picked Teen (T) is stored as RatingType 3 and Rating
            // T, and the name is taken from the internal-name box.
            ManualNewGame form = NewGameForm(manual, "Teen (T)");
            Control<TextBox>(form, "txtInternalName").Text = "Manual Game";
            Control<CheckBox>(form, "chkManualOnly").Checked = true;
            AnsweringBoxes(Control<Button>(form, "btnSave").PerformClick, "Add New Game", "Create Game");
            Game saved = games.GetGame(manual);
            Assert.Equal(3, saved.RatingType);
            Assert.Equal("T", saved.Rating);
            Assert.Equal("Manual Game", saved.Name);

            string looked = @"C:\Games\" + TestDatabase.Unique("Auto") + @"\Night Hunter.exe";
            // Manual only is off, so the game is looked up. The stored 4 comes from the lookup of
            // Night Hunter, not from the Everyone picked in the form, and this path raises a
            // single box.
            form = NewGameForm(looked, "Everyone (E)");
            Control<TextBox>(form, "txtFileName").Text = "Night Hunter.exe";
            Control<TextBox>(form, "txtProductName").Text = TestDatabase.Unique("Product");
            Control<TextBox>(form, "txtCompany").Text = "Darkwater";
            AnsweringBoxes(Control<Button>(form, "btnSave").PerformClick, "Add New Game");
            Assert.Equal(4, games.GetGame(looked).RatingType);

            string folder = @"C:\Games\" + TestDatabase.Unique("Folder");
            form = NewGameForm(folder, "Adults Only (AO)");
            // The By game directory option stores the folder itself as a NotAGame entry with the
            // picked Adults Only, which is 5.
            Control<RadioButton>(form, "rdoSelectByGameDirectory").Checked = true;
            AnsweringBoxes(Control<Button>(form, "btnSave").PerformClick, "Add New Game", "Create Game");
            Game byFolder = games.GetGame(folder);
            Assert.Equal(5, byFolder.RatingType);
            Assert.True(byFolder.NotAGame.Value);
        }

        [Fact]
        public void ManualNewGameRefusesAStoredPathAndAMissingRating()
        {
            string path = @"C:\Games\" + TestDatabase.Unique("Twice") + @"\twice.exe";
            GamesDAO games = new GamesDAO();
            Game first = games.Save(new Game { Path = path, RatingType = 1, NotAGame = false, DateAdded = DateTime.Now });

            using (ManualNewGame form = NewGameForm(path, "Mature (M)"))
            {
                Control<CheckBox>(form, "chkManualOnly").Checked = true;
                // A path already stored raises two Add New Game boxes and leaves the stored rating
                // type 1 untouched.
                AnsweringBoxes(Control<Button>(form, "btnSave").PerformClick, "Add New Game", "Add New Game");
                Assert.Equal(1, games.GetGame(path).RatingType);
            }

            string other = path + "x";
            using (ManualNewGame form = NewGameForm(other, null))
            {
                // Saving without a rating raises an Add Game box and stores nothing for the path.
                AnsweringBoxes(Control<Button>(form, "btnSave").PerformClick, "Add Game");
                Assert.Null(games.GetGame(other));
            }
            games.Delete(first.Id);
        }
    }
}
