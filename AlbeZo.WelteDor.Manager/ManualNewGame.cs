/*
 * Lets the user register one game by hand, either from an executable whose version resource fills
 * the read-only file boxes or from a directory, and stores it with a rating picked from a fixed
 * list. The Browse handler sets the path and, in file mode, calls ShowFileInfo. The Save handler
 * checks that a rating is chosen, asks for confirmation, refuses a path that GamesDAO already
 * returns a game for, then builds a Game and saves it. The two radio handlers keep the manual-only
 * check box usable only in file mode, and that check box together with the radio buttons decides
 * which of the three save branches runs.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;

using AlbeZo.WelteDor.Library.Objects;
using AlbeZo.WelteDor.Library.Enumerations;
using AlbeZo.WelteDor.Engine.Tools;
using AlbeZo.WelteDor.Engine.Managers;
using AlbeZo.WelteDor.Data;

using AlbeZo.WelteDor.Engine.Factories;

namespace AlbeZo.WelteDor.Manager
{
    public partial class ManualNewGame : Form
    {
        /// <summary>
        /// Only builds the designer controls; the banner image is added later, in the Load handler.
        /// </summary>
        public ManualNewGame()
        {
            InitializeComponent();
        }

        private void ManualNewGame_Load(object sender, EventArgs e)
        {
            // Draws the header banner at the picture box's current size (446 by 50, since it is
            // docked across the top of a 446-wide client area), with the games icon resource
            // scaled to 48 by 48 and the form's title and subtitle text.
            this.m_bannerImage.Image = AlbeZo.WelteDor.Engine.Factories.BannerFactory.CreateBanner(this.m_bannerImage.Width, this.m_bannerImage.Height, BannerFactory.BannerStyle.RightSide, new Bitmap(global::AlbeZo.WelteDor.Manager.Properties.Resources.B256x256_Games, new Size(48, 48)), "New Game", "Manually Add A Game into WelteDor");
        }

        /// <summary>
        /// Fills the four disabled file-data boxes from the executable's version resource. These
        /// boxes are the only source of Company, ProductName, InternalName and FileName when a Game
        /// is built on save, so a path typed by hand without browsing leaves them empty.
        /// </summary>
        private void ShowFileInfo(string sFilePath)
        {
            // GetVersionInfo throws FileNotFoundException for a missing file; here it is reached
            // only with a path just returned by the open dialog.
            FileVersionInfo _File = FileVersionInfo.GetVersionInfo(sFilePath);
            this.txtCompany.Text = _File.CompanyName;
            // The file name is taken from the path through StringTools, not from the version
            // resource.
            this.txtFileName.Text = StringTools.GetFileName(sFilePath);
            this.txtProductName.Text = _File.ProductName;
            this.txtInternalName.Text = _File.InternalName;
        }

        /// <summary>
        /// The radio buttons choose the dialog. File mode asks for an .exe and refreshes the file
        /// data. Directory mode only sets the path.
        /// </summary>
        private void btnPathSearch_Click(object sender, EventArgs e)
        {
            if (this.rdoSelectByGameFile.Checked)
            {
                // A fresh dialog replaces the designer's instance on each click, so the settings
                // below are applied anew every time.
                this.openFileDialog1 = new OpenFileDialog();

                this.openFileDialog1.InitialDirectory = "c:\\";
                this.openFileDialog1.Filter = "Executable Files (*.exe)|*.exe";
                this.openFileDialog1.Title = "Select Game Executable";
                // RestoreDirectory puts the process's current directory back after the dialog
                // closes, so browsing does not shift relative paths used elsewhere.
                this.openFileDialog1.RestoreDirectory = true;

                if (this.openFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    // The path is written first and then read back from the text box, so the file
                    // boxes describe the path shown. On Cancel neither the path nor the file data
                    // change.
                    this.txtGamePath.Text = this.openFileDialog1.FileName;
                    ShowFileInfo(this.txtGamePath.Text);
                }
            }
            else
            {
                // Only the path is set here; the file boxes keep whatever an earlier file browse
                // put there, and the directory save branch does not read them.
                this.folderBrowserDialog1 = new FolderBrowserDialog();

                if (this.folderBrowserDialog1.ShowDialog() == DialogResult.OK)
                {
                    this.txtGamePath.Text = this.folderBrowserDialog1.SelectedPath;
                }
            }
        }

        /// <summary>
        /// Picks one of three branches: file with a manual rating only, file with an automatic
        /// lookup that uses the chosen rating as a fallback, or directory. Each branch confirms
        /// with the user and refuses a path that GamesDAO already returns a game for. The form
        /// closes only after the user answers Yes; No leaves it open for edits.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            // The combo box is a drop-down list with no default, so SelectedItem stays null until
            // the user picks one of the six ratings.
            if (this.cboRating.SelectedItem == null)
            {
                MessageBox.Show("You must select a rating.", "Add Game", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                Game game;
                GamesDAO gDAO;

                #region Select by Game File
                if (this.rdoSelectByGameFile.Checked)
                {
                    if (this.chkManualOnly.Checked)
                    {
                        // The prompt names the game by its internal name, which is empty if no
                        // executable was browsed.
                        if (MessageBox.Show("Are you sure you want to assign the rating " + this.cboRating.SelectedItem + " to the game " + this.txtInternalName.Text + ".", "Add New Game", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            // The wait cursor is set back to default before each message box and
                            // before each early return.
                            Cursor.Current = Cursors.WaitCursor;

                            gDAO = new GamesDAO();
                            // A non-null result means the path is already stored. The method
                            // returns with the form still open, so the user can choose another
                            // path.
                            game = gDAO.GetGame(this.txtGamePath.Text);

                            if (game != null)
                            {
                                Cursor.Current = Cursors.Default;

                                MessageBox.Show("The game you are trying to add, (" + this.txtGamePath.Text + ") already exists.", "Add New Game", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }

                            // Manual-only entries are marked as real games and not yet checked.
                            // They are named after the internal name from the version resource and
                            // stamped with the local time.
                            game = new Game();
                            game.NotAGame = false;
                            game.WasChecked = false;
                            game.Company = this.txtCompany.Text;
                            game.ProductName = this.txtProductName.Text;
                            game.InternalName = this.txtInternalName.Text;
                            game.FileName = this.txtFileName.Text;
                            game.Path = this.txtGamePath.Text;
                            game.DirectoryName = AlbeZo.WelteDor.Engine.Tools.StringTools.GetDirectoryName(this.txtGamePath.Text, true);
                            game.Name = this.txtInternalName.Text;
                            game.DateAdded = DateTime.Now;

                            // The six strings must match the designer's Items exactly. For
                            // example, "Everyone 10+ (E10+)" stores Rating "10+" with RatingType
                            // Everyone10Plus cast to int. If no string matched, Rating and
                            // RatingType would keep whatever a new Game holds.
                            if (this.cboRating.SelectedItem.ToString() == "Early Childhood (EC)")
                            {
                                game.Rating = "EC";
                                game.RatingType = (int)RatingType.EarlyChildhood;
                            }
                            else if (this.cboRating.SelectedItem.ToString() == "Everyone (E)")
                            {
                                game.Rating = "E";
                                game.RatingType = (int)RatingType.Everyone;
                            }
                            else if (this.cboRating.SelectedItem.ToString() == "Everyone 10+ (E10+)")
                            {
                                game.Rating = "10+";
                                game.RatingType = (int)RatingType.Everyone10Plus;
                            }
                            else if (this.cboRating.SelectedItem.ToString() == "Teen (T)")
                            {
                                game.Rating = "T";
                                game.RatingType = (int)RatingType.Teen;
                            }
                            else if (this.cboRating.SelectedItem.ToString() == "Mature (M)")
                            {
                                game.Rating = "M";
                                game.RatingType = (int)RatingType.Mature;
                            }
                            else if (this.cboRating.SelectedItem.ToString() == "Adults Only (AO)")
                            {
                                game.Rating = "AO";
                                game.RatingType = (int)RatingType.AdultsOnly;
                            }

                            // Save is reached only when the lookup above returned null.
                            gDAO.Save(game);

                            Cursor.Current = Cursors.Default;

                            MessageBox.Show("Game " + game.InternalName + " successfully added.", "Create Game", MessageBoxButtons.OK, MessageBoxIcon.Information);

                            // The form is dismissed only after a successful save.
                            this.Close();
                        }
                    }
                    else
                    {
                        // Automatic mode asks GameManager for a game first and uses the chosen
                        // rating only when that lookup returns null.
                        if (MessageBox.Show("Are you sure you want to add this game automatically but with a fallback rating of " + this.cboRating.SelectedItem + "?", "Add New Game", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            Cursor.Current = Cursors.WaitCursor;

                            gDAO = new GamesDAO();
                            game = gDAO.GetGame(this.txtGamePath.Text);

                            if (game != null)
                            {
                                Cursor.Current = Cursors.Default;

                                MessageBox.Show("The game you are trying to add, (" + this.txtGamePath.Text + ") already exists.", "Add New Game", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }

                            // When GameManager returns a game, this handler does not save it and
                            // shows no success message; the form closes after the cursor is reset.
                            // The first argument is passed as null.
                            game = AlbeZo.WelteDor.Engine.Managers.GameManager.Instance.GetGame(null, this.txtGamePath.Text, this.txtInternalName.Text, this.txtProductName.Text, this.txtCompany.Text, this.txtFileName.Text);
                            if (game == null)
                            {
                                // The fallback entry sets the same fields as the manual branch
                                // except Name, which here is the file name rather than the
                                // internal name.
                                game = new Game();
                                game.NotAGame = false;
                                game.WasChecked = false;
                                game.Company = this.txtCompany.Text;
                                game.ProductName = this.txtProductName.Text;
                                game.InternalName = this.txtInternalName.Text;
                                game.FileName = this.txtFileName.Text;
                                game.Path = this.txtGamePath.Text;
                                game.DirectoryName = AlbeZo.WelteDor.Engine.Tools.StringTools.GetDirectoryName(this.txtGamePath.Text, true);
                                game.Name = this.txtFileName.Text;
                                game.DateAdded = DateTime.Now;

                                // This is the same six-way mapping as in the manual branch; for
                                // example, "Teen (T)" gives Rating "T" and RatingType Teen.
                                if (this.cboRating.SelectedItem.ToString() == "Early Childhood (EC)")
                                {
                                    game.Rating = "EC";
                                    game.RatingType = (int)RatingType.EarlyChildhood;
                                }
                                else if (this.cboRating.SelectedItem.ToString() == "Everyone (E)")
                                {
                                    game.Rating = "E";
                                    game.RatingType = (int)RatingType.Everyone;
                                }
                                else if (this.cboRating.SelectedItem.ToString() == "Everyone 10+ (E10+)")
                                {
                                    game.Rating = "10+";
                                    game.RatingType = (int)RatingType.Everyone10Plus;
                                }
                                else if (this.cboRating.SelectedItem.ToString() == "Teen (T)")
                                {
                                    game.Rating = "T";
                                    game.RatingType = (int)RatingType.Teen;
                                }
                                else if (this.cboRating.SelectedItem.ToString() == "Mature (M)")
                                {
                                    game.Rating = "M";
                                    game.RatingType = (int)RatingType.Mature;
                                }
                                else if (this.cboRating.SelectedItem.ToString() == "Adults Only (AO)")
                                {
                                    game.Rating = "AO";
                                    game.RatingType = (int)RatingType.AdultsOnly;
                                }

                                gDAO.Save(game);
                                Cursor.Current = Cursors.Default;
                            }

                            // Both outcomes of the GameManager lookup reach this line, so the
                            // cursor is reset even when nothing was saved here.
                            Cursor.Current = Cursors.Default;

                            this.Close();
                        }
                    }
                }
                #endregion

                #region Select by Game Directory
                else
                {
                    // In directory mode the manual-only option is never in play, because the radio
                    // handlers clear and disable it.
                    if (MessageBox.Show("Are you sure you want to assign the rating " + this.cboRating.SelectedItem + " to the game located in \n" + this.txtGamePath.Text + ".", "Add New Game", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        Cursor.Current = Cursors.WaitCursor;

                        gDAO = new GamesDAO();
                        game = gDAO.GetGame(this.txtGamePath.Text);

                        if (game != null)
                        {
                            Cursor.Current = Cursors.Default;

                            MessageBox.Show("The game directory you are trying to add, (" + this.txtGamePath.Text + ") already exists.", "Add New Game", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }

                        // Directory entries are flagged NotAGame and carry no version data. Both
                        // Path and Name are the directory path, and DirectoryName is derived from
                        // it through StringTools.
                        game = new Game();
                        game.NotAGame = true;
                        game.WasChecked = false;
                        game.Company = null;
                        game.ProductName = null;
                        game.InternalName = null;
                        game.FileName = null;
                        game.Path = this.txtGamePath.Text;
                        game.DirectoryName = AlbeZo.WelteDor.Engine.Tools.StringTools.GetDirectoryName(this.txtGamePath.Text, true);
                        game.Name = this.txtGamePath.Text;
                        game.DateAdded = DateTime.Now;

                        // This is the same mapping as in the file branches; for example, "Adults
                        // Only (AO)" gives Rating "AO".
                        if (this.cboRating.SelectedItem.ToString() == "Early Childhood (EC)")
                        {
                            game.Rating = "EC";
                            game.RatingType = (int)RatingType.EarlyChildhood;
                        }
                        else if (this.cboRating.SelectedItem.ToString() == "Everyone (E)")
                        {
                            game.Rating = "E";
                            game.RatingType = (int)RatingType.Everyone;
                        }
                        else if (this.cboRating.SelectedItem.ToString() == "Everyone 10+ (E10+)")
                        {
                            game.Rating = "10+";
                            game.RatingType = (int)RatingType.Everyone10Plus;
                        }
                        else if (this.cboRating.SelectedItem.ToString() == "Teen (T)")
                        {
                            game.Rating = "T";
                            game.RatingType = (int)RatingType.Teen;
                        }
                        else if (this.cboRating.SelectedItem.ToString() == "Mature (M)")
                        {
                            game.Rating = "M";
                            game.RatingType = (int)RatingType.Mature;
                        }
                        else if (this.cboRating.SelectedItem.ToString() == "Adults Only (AO)")
                        {
                            game.Rating = "AO";
                            game.RatingType = (int)RatingType.AdultsOnly;
                        }

                        gDAO.Save(game);
                        Cursor.Current = Cursors.Default;

                        // Unlike the file branch, the success text names no game, because this
                        // entry's internal name is null.
                        MessageBox.Show("Game successfully added.", "Create Game", MessageBoxButtons.OK, MessageBoxIcon.Information);

                        this.Close();
                    }
                }
                #endregion
            }
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            // Opens the help file named in the application settings at the topic id stored there
            // for this form.
            Help.ShowHelp(this, global::AlbeZo.WelteDor.Manager.Properties.Settings.Default.HelpFileName, HelpNavigator.TopicId, global::AlbeZo.WelteDor.Manager.Properties.Settings.Default.HelpTopics_ManuallyAddGameForm);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closes without saving; nothing entered is kept.
            this.Close();
        }

        /// <summary>
        /// Switching radio buttons raises CheckedChanged on both buttons, once for the one being
        /// unchecked and once for the newly checked one. This handler and the directory handler
        /// therefore each leave the check box in the same state.
        /// </summary>
        private void rdoSelectByGameFile_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rdoSelectByGameFile.Checked)
            {
                this.chkManualOnly.Enabled = true;
            }
            else
            {
                // Clearing the check before disabling it means that returning to file mode starts
                // in the automatic branch, not in a manual choice made earlier.
                this.chkManualOnly.Checked = false;
                this.chkManualOnly.Enabled = false;
            }
        }

        /// <summary>
        /// Mirrors the file handler, keyed on the directory button, so the check box ends up the
        /// same whichever of the two events runs last.
        /// </summary>
        private void rdoSelectByGameDirectory_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rdoSelectByGameDirectory.Checked)
            {
                this.chkManualOnly.Checked = false;
                this.chkManualOnly.Enabled = false;
            }
            else
            {
                this.chkManualOnly.Enabled = true;
            }
        }
    }
}
