/*
 * A Windows Forms dialog for viewing, adding, updating and deleting per-user game rating policies.
 * Each policy is eight allow flags: seven for the ESRB ratings and one for the Unknown category.
 * On load the form draws its banner and fills two lists: the combo box with all usernames, and the
 * list box with the users that already have a policy. Picking a list entry copies that policy into
 * the combo box and checkboxes. Save updates or creates a policy depending on whether one exists
 * for the combo box's user, and Delete removes the list's selected policy. Every handler reads and
 * writes through the one ratingsDAO instance, and both lists are reloaded after each save or
 * delete.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using AlbeZo.WelteDor.Data;
using AlbeZo.WelteDor.Engine.Tools;
using AlbeZo.WelteDor.Engine.Factories;
using AlbeZo.WelteDor.Engine.Systems;
using AlbeZo.WelteDor.Library.Objects;
using AlbeZo.WelteDor.Library.Enumerations;

namespace AlbeZo.WelteDor.Manager
{
    /// <summary>
    /// Each policy here is addressed by a username string, taken from SelectedItem.ToString() of
    /// either the list box or the combo box.
    /// </summary>
    public class RatingPolicies : Form
    {
        /// <summary>
        /// Shared data access object for every lookup, existence check, save and delete on this
        /// form; it is created in the constructor, so it exists before the Load handler first uses
        /// it.
        /// </summary>
        private RatingsPolicyDAO ratingsDAO;
        private System.Windows.Forms.PictureBox m_bannerImage;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.PictureBox picAllowUnknownRatingHelp;
        private System.Windows.Forms.PictureBox picAllowRatingPendingRatingHelp;
        private System.Windows.Forms.PictureBox picAllowAdultsOnlyRatingHelp;
        private System.Windows.Forms.PictureBox picAllowMatureRatingHelp;
        private System.Windows.Forms.PictureBox picAllowTeenRatingHelp;
        private System.Windows.Forms.PictureBox picAllowEveryone10PRatingHelp;
        private System.Windows.Forms.PictureBox picEveryoneRatingHelp;
        private System.Windows.Forms.PictureBox picAllowECHelp;
        private System.Windows.Forms.CheckBox chkAllowUnknown;
        private System.Windows.Forms.CheckBox chkAllowRatingPending;
        private System.Windows.Forms.CheckBox chkAllowAdultsOnly;
        private System.Windows.Forms.CheckBox chkAllowMature;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox chkAllowTeen;
        private System.Windows.Forms.CheckBox chkAllowEC;
        private System.Windows.Forms.CheckBox chkAllow10P;
        private System.Windows.Forms.CheckBox chkAllowEveryone;
        private System.Windows.Forms.GroupBox groupBox1;
        /// <summary>
        /// Bound to the DAO's list of users that have a policy; its selection drives the editor on
        /// the right and is the target of Delete.
        /// </summary>
        private ListBox lstRatingsUsers;
        /// <summary>
        /// The combo box is a DropDownList, so a name can only be chosen from the list, and Save
        /// reads its SelectedItem rather than its Text.
        /// </summary>
        private ComboBox cboNewUserUsernames;
        private Button btnDeleteRatingUser;
        private System.Windows.Forms.Label m_lblSeparator;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnHelp;

        /// <summary>
        /// Constructor for this class.
        /// </summary>
        public RatingPolicies()
        {
            // Controls must exist before anything else touches them, so the designer setup runs
            // first.
            InitializeComponent();
            // Runs before the form is shown, so ratingsDAO is ready when RatingPolicies_Load calls
            // PopulateUsersLists.
            InitializeRequiredSystems();
        }

        /// <summary>
        /// Sets up local variables as needed.
        /// </summary>
        private void InitializeRequiredSystems()
        {
            // One instance for the form's lifetime; handlers never replace it.
            ratingsDAO = new RatingsPolicyDAO();
        }

        #region Events

        /// <summary>
        /// Event that occurs when the form loads.
        /// </summary>
        /// <param name="sender">Form that fired the event</param>
        /// <param name="e">Generic event arguments.</param>
        private void RatingPolicies_Load(object sender, EventArgs e)
        {
            // The banner is drawn to the picture box's size at load time; the picture box is
            // docked to the top, so its width follows the form. The resource icon is scaled to 48
            // by 48 pixels before it is placed on the banner.
            m_bannerImage.Image = BannerFactory.CreateBanner(
                m_bannerImage.Width,
                m_bannerImage.Height,
                BannerFactory.BannerStyle.CenterImageRightText,
                new Bitmap(Properties.Resources.B256X256_RatingPolicy, new System.Drawing.Size(48, 48)),
                "Ratings Policies",
                "ESRB Game Rating Policies"
            );
            
            // Loading the lists here rather than in the constructor means they are read each time
            // the form is loaded.
            PopulateUsersLists();
        }

        /// <summary>
        /// Populates the user lists.
        /// </summary>
        private void PopulateUsersLists()
        {
            // Clearing first keeps repeated calls after save or delete from appending duplicate
            // usernames.
            cboNewUserUsernames.Items.Clear();
            cboNewUserUsernames.Items.AddRange(Users.GetUsersList());

            // Rebinding replaces the whole list, so a user whose policy was just added or deleted
            // shows up or disappears without further code.
            lstRatingsUsers.DataSource = ratingsDAO.GetRatingsPolicyUsers();
        }

        /// <summary>
        /// Event that occurs when the selected index is changed.
        /// </summary>
        /// <param name="sender">Form that fired the event</param>
        /// <param name="e">Generic event arguments.</param>
        private void lstRatingsUsers_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // A null or blank selection takes the else branch; this happens, for example, when
            // save or delete sets SelectedIndex to -1.
            if (lstRatingsUsers.SelectedItem != null &&
                lstRatingsUsers.SelectedItem.ToString().Trim().Length > 0)
            {
                    Cursor.Current = Cursors.WaitCursor;
                    // The displayed text of the list item is used as the lookup key, so the list
                    // must show plain usernames.
                    RatingsPolicy ratingPolicy = ratingsDAO.GetRatingPolicy(lstRatingsUsers.SelectedItem.ToString());
              
                    // Setting Text on the drop-down list selects the matching username, which is
                    // what Save later reads through SelectedItem.
                    if (ratingPolicy.UserName != null)
                        cboNewUserUsernames.Text = ratingPolicy.UserName;
                    
                    // Each flag is nullable. A flag with no value leaves its checkbox as it
                    // already was rather than clearing it, so only flags that hold a value are
                    // copied onto the form.
                    if (ratingPolicy.AllowEC.HasValue)
                        chkAllowEC.Checked = ratingPolicy.AllowEC.Value;
                    
                    if (ratingPolicy.AllowE.HasValue)
                        chkAllowEveryone.Checked = ratingPolicy.AllowE.Value;
                    
                    if (ratingPolicy.Allow10P.HasValue)
                        chkAllow10P.Checked = ratingPolicy.Allow10P.Value;
                    
                    if (ratingPolicy.AllowT.HasValue)
                        chkAllowTeen.Checked = ratingPolicy.AllowT.Value;
                    
                    if (ratingPolicy.AllowM.HasValue)
                        chkAllowMature.Checked = ratingPolicy.AllowM.Value;

                    if (ratingPolicy.AllowAO.HasValue)
                        chkAllowAdultsOnly.Checked = ratingPolicy.AllowAO.Value;

                    if (ratingPolicy.AllowRP.HasValue)
                        chkAllowRatingPending.Checked = ratingPolicy.AllowRP.Value;

                    if (ratingPolicy.AllowUnknown.HasValue)
                        chkAllowUnknown.Checked = ratingPolicy.AllowUnknown.Value;
            }
            else
            {
                // No user selected: the editor is reset to no username and all eight ratings
                // unchecked.
                cboNewUserUsernames.Text = "";
                chkAllowEC.Checked = false;
                chkAllowEveryone.Checked = false;
                chkAllow10P.Checked = false;
                chkAllowTeen.Checked = false;
                chkAllowMature.Checked = false;
                chkAllowAdultsOnly.Checked = false;
                chkAllowRatingPending.Checked = false;
                chkAllowUnknown.Checked = false;
            }

            // Reached from both branches, so the cursor never stays as a wait cursor after a
            // selection change.
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Control that allows the user to delete a ratings policy.
        /// </summary>
        /// <param name="sender">Form that fired the event</param>
        /// <param name="e">Generic event arguments.</param>
        private void btnDeleteRatingUser_Click(object sender, EventArgs e)
        {
            // Delete works on the list box's selection, not on the combo box, so the user being
            // deleted is the one highlighted on the left.
            if (lstRatingsUsers.SelectedItem != null &&
                lstRatingsUsers.SelectedItem.ToString().Length > 0)
            {
                // Only a Yes answer continues; any other answer leaves everything unchanged and
                // shows nothing further.
                if (MessageBox.Show("Are your sure you want to remove the rating policy for this user " + lstRatingsUsers.SelectedItem + " from WelteDor database?",
                        "Remove Rating Policy", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // An existence check comes before the fetch, so a user without a policy gets
                    // the "no Rating Policy" message in the outer else.
                    if (ratingsDAO.DoesRatingPolicyExist(lstRatingsUsers.SelectedItem.ToString()))
                    {
                        RatingsPolicy ratingPolicy = ratingsDAO.GetRatingPolicy(lstRatingsUsers.SelectedItem.ToString());

                        // A fetch that returns null is reported through the "no WelteDor user"
                        // message instead of being deleted.
                        if (ratingPolicy != null)
                        {
                            try
                            {
                                // Only the delete call is guarded; a failure shows the exception
                                // text and returns at once, so nothing is logged, cleared or
                                // reloaded.
                                ratingsDAO.Delete(ratingPolicy);
                            }
                            catch (Exception ee)
                            {
                                MessageBox.Show("There there was an error trying to delete the rating policy, " + ee.Message, "Delete Ratings User Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }

                            // Logged before the selection is cleared on the next line, because
                            // SelectedItem is read here both for the message and for the user
                            // argument.
                            Logging.Write("A ratings policy for the user " + lstRatingsUsers.SelectedItem + " has been deleted.", "Usage", LogPriority.Low, LogType.RatingPolicyDel, lstRatingsUsers.SelectedItem.ToString());

                            // Clearing the selection raises SelectedIndexChanged when the index
                            // changes; the explicit resets below leave the editor empty either
                            // way.
                            lstRatingsUsers.SelectedIndex = -1;
                            cboNewUserUsernames.Text = "";
                            chkAllowEC.Checked = false;
                            chkAllowEveryone.Checked = false;
                            chkAllow10P.Checked = false;
                            chkAllowTeen.Checked = false;
                            chkAllowMature.Checked = false;
                            chkAllowAdultsOnly.Checked = false;
                            chkAllowRatingPending.Checked = false;
                            chkAllowUnknown.Checked = false;

                            // The reload removes the deleted user from the list box.
                            PopulateUsersLists();

                            MessageBox.Show("Delete Ratings Policy successful.",
                                "Delete Ratings Policy", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                            MessageBox.Show("There is no WelteDor user with a username of " + lstRatingsUsers.SelectedItem +", delete failed.",
                                "Delete Ratings User Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                        MessageBox.Show("There is no Rating Policy for the user " + lstRatingsUsers.SelectedItem + ", delete failed.",
                            "Delete Ratings User Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                MessageBox.Show("You must select a user to remove the rating policy for.",
                    "Delete Rating Policy", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Control that allows the user to save a rating policy.
        /// </summary>
        /// <param name="sender">Form that fired the event</param>
        /// <param name="e">Generic event arguments.</param>
        private void btnSave_Click(object sender, EventArgs e)
        {
            if (cboNewUserUsernames.SelectedItem != null &&
               cboNewUserUsernames.SelectedItem.ToString().Trim().Length > 0)  
            {
                // The existence check picks the path: a user already listed on the left goes to
                // the update branch, and any other user goes to the create branch.
                if (ratingsDAO.DoesRatingPolicyExist(cboNewUserUsernames.SelectedItem.ToString()))
                {
                    if (MessageBox.Show("Are your sure you want to update the rating policy for the user " + cboNewUserUsernames.SelectedItem + "?",
                         "Update Rating Policy", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {   
                        Cursor.Current = Cursors.WaitCursor;

                        //Get the existing rating policy.
                        RatingsPolicy ratingUser = ratingsDAO.GetRatingPolicy(cboNewUserUsernames.SelectedItem.ToString());

                        // The form's flags are copied onto the stored object, so its username and
                        // any other loaded values stay as they were, and only the eight flags
                        // change.
                        if (ratingUser != null)
                        {
                            // Checked is a plain bool, so every flag saved from this form has a
                            // value; none is saved as null.
                            ratingUser.AllowEC = chkAllowEC.Checked;
                            ratingUser.AllowE = chkAllowEveryone.Checked;
                            ratingUser.Allow10P = chkAllow10P.Checked;
                            ratingUser.AllowT = chkAllowTeen.Checked;
                            ratingUser.AllowM = chkAllowMature.Checked;
                            ratingUser.AllowAO = chkAllowAdultsOnly.Checked;
                            ratingUser.AllowRP = chkAllowRatingPending.Checked;
                            ratingUser.AllowUnknown = chkAllowUnknown.Checked;

                            ratingsDAO.Save(ratingUser);
                        }

                        // Logged while the combo box still holds the user, since the reset below
                        // blanks its text.
                        Logging.Write("A ratings policy for the user " + cboNewUserUsernames.SelectedItem + " has been updated.", "Usage", LogPriority.Low, LogType.RatingPolicyUp, cboNewUserUsernames.SelectedItem.ToString());

                        // After an update the whole editor is reset, so the next Save needs a
                        // fresh choice of user.
                        lstRatingsUsers.SelectedIndex = -1;
                        cboNewUserUsernames.Text = "";
                        chkAllowEC.Checked = false;
                        chkAllowEveryone.Checked = false;
                        chkAllow10P.Checked = false;
                        chkAllowTeen.Checked = false;
                        chkAllowMature.Checked = false;
                        chkAllowAdultsOnly.Checked = false;
                        chkAllowRatingPending.Checked = false;
                        chkAllowUnknown.Checked = false;

                        // Reloading also rebuilds the combo box items.
                        PopulateUsersLists();

                        // The cursor is restored before the modal message so the confirmation is
                        // not shown with a wait cursor.
                        Cursor.Current = Cursors.Default;

                        MessageBox.Show("The ratings policy has been updated.",
                            "Update Ratings Policy", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                else
                {
                    // Create path: no policy exists yet for the chosen user.
                    if (MessageBox.Show("Are your sure you want to add the rating policy for the user " + cboNewUserUsernames.SelectedItem + "?",
                        "Update Usage Policy", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                    {
                        Cursor.Current = Cursors.WaitCursor;

                        // A new object is built from the form alone; all eight flags are set from
                        // the checkboxes, so none is left null.
                        RatingsPolicy ratingUser = new RatingsPolicy();
                        ratingUser.UserName = cboNewUserUsernames.SelectedItem.ToString();
                        ratingUser.AllowEC = chkAllowEC.Checked;
                        ratingUser.AllowE = chkAllowEveryone.Checked;
                        ratingUser.Allow10P = chkAllow10P.Checked;
                        ratingUser.AllowT = chkAllowTeen.Checked;
                        ratingUser.AllowM = chkAllowMature.Checked;
                        ratingUser.AllowAO = chkAllowAdultsOnly.Checked;
                        ratingUser.AllowRP = chkAllowRatingPending.Checked;
                        ratingUser.AllowUnknown = chkAllowUnknown.Checked;

                        ratingsDAO.Save(ratingUser);

                        // The log type RatingPolicyAdd sets creations apart from updates
                        // (RatingPolicyUp) and deletions (RatingPolicyDel).
                        Logging.Write("A new ratings policy for the user " + cboNewUserUsernames.SelectedItem + " has been created.", "Usage", LogPriority.Low, LogType.RatingPolicyAdd, cboNewUserUsernames.SelectedItem.ToString());

                        // The reload makes the new user appear in the list of users with policies;
                        // unlike the update path, the checkboxes are not reset here.
                        PopulateUsersLists();

                        Cursor.Current = Cursors.Default;
                        MessageBox.Show("The rating policy has been created.",
                            "Create Rating Policy", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }   
            }
            else
            {
                Cursor.Current = Cursors.Default;
                // Reached when the combo box has no selection, or the selected name is blank after
                // trimming.
                MessageBox.Show("You must select a user to add the rating for.",
                    "Create Rating Policy", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // Final reset covers the paths that exit without restoring the cursor, such as
            // answering No to either confirmation.
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Pops up a messagebox telling the user what the EC rating means.
        /// </summary>
        /// <param name="sender">Form that fired the event</param>
        /// <param name="e">Generic event arguments.</param>
        private void picAllowECHelp_Click(object sender, EventArgs e)
        {
            // Each help picture's Click handler, wired in InitializeComponent, shows a fixed
            // description of one rating owned by this form.
            MessageBox.Show(this, "Titles rated EC (Early Childhood) have content that may be suitable for ages 3 and older. Contains no material that parents would find inappropriate.");
        }

        /// <summary>
        /// Pops up a messagebox telling the user what the E rating means.
        /// </summary>
        /// <param name="sender">Form that fired the event</param>
        /// <param name="e">Generic event arguments.</param>
        private void picEveryoneRatingHelp_Click(object sender, EventArgs e)
        {
            MessageBox.Show(this, "Titles rated E (Everyone) have content that may be suitable for ages 6 and older. Titles in this category may contain minimal cartoon, fantasy or mild violence and/or infrequent use of mild language.");
        }

        /// <summary>
        /// Pops up a messagebox telling the user what the E10+ rating means.
        /// </summary>
        /// <param name="sender">Form that fired the event</param>
        /// <param name="e">Generic event arguments.</param>
        private void picAllowEveryone10PRatingHelp_Click(object sender, EventArgs e)
        {
            MessageBox.Show(this, "Titles rated E10+ (Everyone 10 and older) have content that may be suitable for ages 10 and older. Titles in this category may contain more cartoon, fantasy or mild violence, mild language and/or minimal suggestive themes.");
        }

        /// <summary>
        /// Pops up a messagebox telling the user what the T rating means.
        /// </summary>
        /// <param name="sender">Form that fired the event</param>
        /// <param name="e">Generic event arguments.</param>
        private void picAllowTeenRatingHelp_Click(object sender, EventArgs e)
        {
            MessageBox.Show(this, "Titles rated T (Teen) have content that may be suitable for ages 13 and older. Titles in this category may contain violence, suggestive themes, crude humor, minimal blood, simulated gambling, and/or infrequent use of strong language.");
        }

        /// <summary>
        /// Pops up a messagebox telling the user what the M rating means.
        /// </summary>
        /// <param name="sender">Form that fired the event</param>
        /// <param name="e">Generic event arguments.</param>
        private void picAllowMatureRatingHelp_Click(object sender, EventArgs e)
        {
            MessageBox.Show(this, "Titles rated M (Mature) have content that may be suitable for persons ages 17 and older. Titles in this category may contain intense violence, blood and gore, sexual content and/or strong language.");
        }

        /// <summary>
        /// Pops up a messagebox telling the user what the AO rating means.
        /// </summary>
        /// <param name="sender">Form that fired the event</param>
        /// <param name="e">Generic event arguments.</param>
        private void picAllowAdultsOnlyRatingHelp_Click(object sender, EventArgs e)
        {
            MessageBox.Show(this, "Titles rated AO (Adults Only) have content that should only be played by persons 18 years and older. Titles in this category may include prolonged scenes of intense violence and/or graphic sexual content and nudity.");
        }

        /// <summary>
        /// Pops up a messagebox telling the user what the RP rating means.
        /// </summary>
        /// <param name="sender">Form that fired the event</param>
        /// <param name="e">Generic event arguments.</param>
        private void picAllowRatingPendingRatingHelp_Click(object sender, EventArgs e)
        {
            MessageBox.Show(this, "Titles listed as RP (Rating Pending) have been submitted to the ESRB and are awaiting final rating. (This symbol appears only in advertising prior to a game's release.)");
        }

        /// <summary>
        /// Pops up a messagebox telling the user what the Unknown meant in a WelteDor context.
        /// </summary>
        /// <param name="sender">Form that fired the event</param>
        /// <param name="e">Generic event arguments.</param>
        private void picAllowUnknownRatingHelp_Click(object sender, EventArgs e)
        {
            // Unknown is this application's own category, not an ESRB rating, which is why its
            // text differs from the other help messages.
            MessageBox.Show(this, "A title will get a WelteDor Only Rating of (Unknown) when WelteDor is unable to properly identify the game's rating through automated proceedures and needs to be set manually.");
        }

        /// <summary>
        /// Event that occurs when the close button is clicked.
        /// </summary>
        /// <param name="sender">Form that fired the event</param>
        /// <param name="e">Generic event arguments.</param>
        private void btnClose_Click(object sender, EventArgs e)
        {
            // btnClose also has DialogResult set to Cancel, so a modal caller receives Cancel when
            // this button closes the form.
            Close();
        }
      
        /// <summary>
        /// Event that occurs when the help button is clicked.
        /// </summary>
        /// <param name="sender">Form that fired the event</param>
        /// <param name="e">Generic event arguments.</param>
        private void btnHelp_Click(object sender, EventArgs e)
        {
            // The help file name and this form's topic id both come from application settings, so
            // moving the topic only needs a settings change.
            System.Windows.Forms.Help.ShowHelp(this, Properties.Settings.Default.HelpFileName, HelpNavigator.TopicId, Properties.Settings.Default.HelpTopics_RatingsPolicyForm);
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Managed components are released only on an explicit Dispose, not from a finalizer.
            if( disposing )
            {
                // InitializeComponent never assigns components, so it stays null and this check
                // prevents a null dereference.
                if(components != null)
                {
                    components.Dispose();
                }
            }
            // The base Form disposes the child controls added in InitializeComponent.
            base.Dispose( disposing );
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Container for designer components; it stays null, and Dispose checks for that.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(RatingPolicies));
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.cboNewUserUsernames = new System.Windows.Forms.ComboBox();
            this.picAllowUnknownRatingHelp = new System.Windows.Forms.PictureBox();
            this.picAllowRatingPendingRatingHelp = new System.Windows.Forms.PictureBox();
            this.picAllowAdultsOnlyRatingHelp = new System.Windows.Forms.PictureBox();
            this.picAllowMatureRatingHelp = new System.Windows.Forms.PictureBox();
            this.picAllowTeenRatingHelp = new System.Windows.Forms.PictureBox();
            this.picAllowEveryone10PRatingHelp = new System.Windows.Forms.PictureBox();
            this.picEveryoneRatingHelp = new System.Windows.Forms.PictureBox();
            this.picAllowECHelp = new System.Windows.Forms.PictureBox();
            this.chkAllowUnknown = new System.Windows.Forms.CheckBox();
            this.chkAllowRatingPending = new System.Windows.Forms.CheckBox();
            this.chkAllowAdultsOnly = new System.Windows.Forms.CheckBox();
            this.chkAllowMature = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.chkAllowTeen = new System.Windows.Forms.CheckBox();
            this.chkAllowEC = new System.Windows.Forms.CheckBox();
            this.chkAllow10P = new System.Windows.Forms.CheckBox();
            this.chkAllowEveryone = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnDeleteRatingUser = new System.Windows.Forms.Button();
            this.lstRatingsUsers = new System.Windows.Forms.ListBox();
            this.m_lblSeparator = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.m_bannerImage = new System.Windows.Forms.PictureBox();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picAllowUnknownRatingHelp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picAllowRatingPendingRatingHelp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picAllowAdultsOnlyRatingHelp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picAllowMatureRatingHelp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picAllowTeenRatingHelp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picAllowEveryone10PRatingHelp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picEveryoneRatingHelp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picAllowECHelp)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_bannerImage)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Location = new System.Drawing.Point(209, 220);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(410, 108);
            this.groupBox2.TabIndex = 30;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Help";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(14, 12);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(390, 92);
            this.label2.TabIndex = 0;
            this.label2.Text = resources.GetString("label2.Text");
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.cboNewUserUsernames);
            this.groupBox3.Controls.Add(this.picAllowUnknownRatingHelp);
            this.groupBox3.Controls.Add(this.picAllowRatingPendingRatingHelp);
            this.groupBox3.Controls.Add(this.picAllowAdultsOnlyRatingHelp);
            this.groupBox3.Controls.Add(this.picAllowMatureRatingHelp);
            this.groupBox3.Controls.Add(this.picAllowTeenRatingHelp);
            this.groupBox3.Controls.Add(this.picAllowEveryone10PRatingHelp);
            this.groupBox3.Controls.Add(this.picEveryoneRatingHelp);
            this.groupBox3.Controls.Add(this.picAllowECHelp);
            this.groupBox3.Controls.Add(this.chkAllowUnknown);
            this.groupBox3.Controls.Add(this.chkAllowRatingPending);
            this.groupBox3.Controls.Add(this.chkAllowAdultsOnly);
            this.groupBox3.Controls.Add(this.chkAllowMature);
            this.groupBox3.Controls.Add(this.label1);
            this.groupBox3.Controls.Add(this.chkAllowTeen);
            this.groupBox3.Controls.Add(this.chkAllowEC);
            this.groupBox3.Controls.Add(this.chkAllow10P);
            this.groupBox3.Controls.Add(this.chkAllowEveryone);
            this.groupBox3.Location = new System.Drawing.Point(209, 67);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(410, 147);
            this.groupBox3.TabIndex = 29;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Add/Update Rating Policies";
            // 
            // cboNewUserUsernames
            // 
            this.cboNewUserUsernames.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboNewUserUsernames.FormattingEnabled = true;
            this.cboNewUserUsernames.Location = new System.Drawing.Point(115, 23);
            this.cboNewUserUsernames.Name = "cboNewUserUsernames";
            this.cboNewUserUsernames.Size = new System.Drawing.Size(214, 21);
            this.cboNewUserUsernames.TabIndex = 20;
            // 
            // picAllowUnknownRatingHelp
            // 
            this.picAllowUnknownRatingHelp.Image = ((System.Drawing.Image)(resources.GetObject("picAllowUnknownRatingHelp.Image")));
            this.picAllowUnknownRatingHelp.Location = new System.Drawing.Point(382, 117);
            this.picAllowUnknownRatingHelp.Name = "picAllowUnknownRatingHelp";
            this.picAllowUnknownRatingHelp.Size = new System.Drawing.Size(22, 19);
            this.picAllowUnknownRatingHelp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picAllowUnknownRatingHelp.TabIndex = 19;
            this.picAllowUnknownRatingHelp.TabStop = false;
            this.picAllowUnknownRatingHelp.Click += new System.EventHandler(this.picAllowUnknownRatingHelp_Click);
            // 
            // picAllowRatingPendingRatingHelp
            // 
            this.picAllowRatingPendingRatingHelp.Image = ((System.Drawing.Image)(resources.GetObject("picAllowRatingPendingRatingHelp.Image")));
            this.picAllowRatingPendingRatingHelp.Location = new System.Drawing.Point(382, 94);
            this.picAllowRatingPendingRatingHelp.Name = "picAllowRatingPendingRatingHelp";
            this.picAllowRatingPendingRatingHelp.Size = new System.Drawing.Size(22, 19);
            this.picAllowRatingPendingRatingHelp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picAllowRatingPendingRatingHelp.TabIndex = 18;
            this.picAllowRatingPendingRatingHelp.TabStop = false;
            this.picAllowRatingPendingRatingHelp.Click += new System.EventHandler(this.picAllowRatingPendingRatingHelp_Click);
            // 
            // picAllowAdultsOnlyRatingHelp
            // 
            this.picAllowAdultsOnlyRatingHelp.Image = ((System.Drawing.Image)(resources.GetObject("picAllowAdultsOnlyRatingHelp.Image")));
            this.picAllowAdultsOnlyRatingHelp.Location = new System.Drawing.Point(382, 71);
            this.picAllowAdultsOnlyRatingHelp.Name = "picAllowAdultsOnlyRatingHelp";
            this.picAllowAdultsOnlyRatingHelp.Size = new System.Drawing.Size(22, 19);
            this.picAllowAdultsOnlyRatingHelp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picAllowAdultsOnlyRatingHelp.TabIndex = 17;
            this.picAllowAdultsOnlyRatingHelp.TabStop = false;
            this.picAllowAdultsOnlyRatingHelp.Click += new System.EventHandler(this.picAllowAdultsOnlyRatingHelp_Click);
            // 
            // picAllowMatureRatingHelp
            // 
            this.picAllowMatureRatingHelp.Image = ((System.Drawing.Image)(resources.GetObject("picAllowMatureRatingHelp.Image")));
            this.picAllowMatureRatingHelp.Location = new System.Drawing.Point(382, 48);
            this.picAllowMatureRatingHelp.Name = "picAllowMatureRatingHelp";
            this.picAllowMatureRatingHelp.Size = new System.Drawing.Size(22, 19);
            this.picAllowMatureRatingHelp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picAllowMatureRatingHelp.TabIndex = 16;
            this.picAllowMatureRatingHelp.TabStop = false;
            this.picAllowMatureRatingHelp.Click += new System.EventHandler(this.picAllowMatureRatingHelp_Click);
            // 
            // picAllowTeenRatingHelp
            // 
            this.picAllowTeenRatingHelp.Image = ((System.Drawing.Image)(resources.GetObject("picAllowTeenRatingHelp.Image")));
            this.picAllowTeenRatingHelp.Location = new System.Drawing.Point(176, 117);
            this.picAllowTeenRatingHelp.Name = "picAllowTeenRatingHelp";
            this.picAllowTeenRatingHelp.Size = new System.Drawing.Size(22, 19);
            this.picAllowTeenRatingHelp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picAllowTeenRatingHelp.TabIndex = 15;
            this.picAllowTeenRatingHelp.TabStop = false;
            this.picAllowTeenRatingHelp.Click += new System.EventHandler(this.picAllowTeenRatingHelp_Click);
            // 
            // picAllowEveryone10PRatingHelp
            // 
            this.picAllowEveryone10PRatingHelp.Image = ((System.Drawing.Image)(resources.GetObject("picAllowEveryone10PRatingHelp.Image")));
            this.picAllowEveryone10PRatingHelp.Location = new System.Drawing.Point(176, 94);
            this.picAllowEveryone10PRatingHelp.Name = "picAllowEveryone10PRatingHelp";
            this.picAllowEveryone10PRatingHelp.Size = new System.Drawing.Size(22, 19);
            this.picAllowEveryone10PRatingHelp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picAllowEveryone10PRatingHelp.TabIndex = 14;
            this.picAllowEveryone10PRatingHelp.TabStop = false;
            this.picAllowEveryone10PRatingHelp.Click += new System.EventHandler(this.picAllowEveryone10PRatingHelp_Click);
            // 
            // picEveryoneRatingHelp
            // 
            this.picEveryoneRatingHelp.Image = ((System.Drawing.Image)(resources.GetObject("picEveryoneRatingHelp.Image")));
            this.picEveryoneRatingHelp.Location = new System.Drawing.Point(176, 71);
            this.picEveryoneRatingHelp.Name = "picEveryoneRatingHelp";
            this.picEveryoneRatingHelp.Size = new System.Drawing.Size(22, 19);
            this.picEveryoneRatingHelp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picEveryoneRatingHelp.TabIndex = 13;
            this.picEveryoneRatingHelp.TabStop = false;
            this.picEveryoneRatingHelp.Click += new System.EventHandler(this.picEveryoneRatingHelp_Click);
            // 
            // picAllowECHelp
            // 
            this.picAllowECHelp.Image = ((System.Drawing.Image)(resources.GetObject("picAllowECHelp.Image")));
            this.picAllowECHelp.Location = new System.Drawing.Point(176, 48);
            this.picAllowECHelp.Name = "picAllowECHelp";
            this.picAllowECHelp.Size = new System.Drawing.Size(22, 19);
            this.picAllowECHelp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picAllowECHelp.TabIndex = 12;
            this.picAllowECHelp.TabStop = false;
            this.picAllowECHelp.Click += new System.EventHandler(this.picAllowECHelp_Click);
            // 
            // chkAllowUnknown
            // 
            this.chkAllowUnknown.AutoSize = true;
            this.chkAllowUnknown.Location = new System.Drawing.Point(219, 117);
            this.chkAllowUnknown.Name = "chkAllowUnknown";
            this.chkAllowUnknown.Size = new System.Drawing.Size(100, 17);
            this.chkAllowUnknown.TabIndex = 7;
            this.chkAllowUnknown.Text = "Allow Unknown";
            this.chkAllowUnknown.UseVisualStyleBackColor = true;
            // 
            // chkAllowRatingPending
            // 
            this.chkAllowRatingPending.AutoSize = true;
            this.chkAllowRatingPending.Location = new System.Drawing.Point(219, 96);
            this.chkAllowRatingPending.Name = "chkAllowRatingPending";
            this.chkAllowRatingPending.Size = new System.Drawing.Size(151, 17);
            this.chkAllowRatingPending.TabIndex = 6;
            this.chkAllowRatingPending.Text = "Allow Rating Pending (RP)";
            this.chkAllowRatingPending.UseVisualStyleBackColor = true;
            // 
            // chkAllowAdultsOnly
            // 
            this.chkAllowAdultsOnly.AutoSize = true;
            this.chkAllowAdultsOnly.Location = new System.Drawing.Point(219, 73);
            this.chkAllowAdultsOnly.Name = "chkAllowAdultsOnly";
            this.chkAllowAdultsOnly.Size = new System.Drawing.Size(131, 17);
            this.chkAllowAdultsOnly.TabIndex = 5;
            this.chkAllowAdultsOnly.Text = "Allow Adults Only (AO)";
            this.chkAllowAdultsOnly.UseVisualStyleBackColor = true;
            // 
            // chkAllowMature
            // 
            this.chkAllowMature.AutoSize = true;
            this.chkAllowMature.Location = new System.Drawing.Point(219, 50);
            this.chkAllowMature.Name = "chkAllowMature";
            this.chkAllowMature.Size = new System.Drawing.Size(105, 17);
            this.chkAllowMature.TabIndex = 4;
            this.chkAllowMature.Text = "Allow Mature (M)";
            this.chkAllowMature.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(51, 26);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(58, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Username:";
            // 
            // chkAllowTeen
            // 
            this.chkAllowTeen.AutoSize = true;
            this.chkAllowTeen.Location = new System.Drawing.Point(10, 119);
            this.chkAllowTeen.Name = "chkAllowTeen";
            this.chkAllowTeen.Size = new System.Drawing.Size(95, 17);
            this.chkAllowTeen.TabIndex = 3;
            this.chkAllowTeen.Text = "Allow Teen (T)";
            this.chkAllowTeen.UseVisualStyleBackColor = true;
            // 
            // chkAllowEC
            // 
            this.chkAllowEC.AutoSize = true;
            this.chkAllowEC.Location = new System.Drawing.Point(10, 50);
            this.chkAllowEC.Name = "chkAllowEC";
            this.chkAllowEC.Size = new System.Drawing.Size(150, 17);
            this.chkAllowEC.TabIndex = 0;
            this.chkAllowEC.Text = "Allow Early Childhood (EC)";
            this.chkAllowEC.UseVisualStyleBackColor = true;
            // 
            // chkAllow10P
            // 
            this.chkAllow10P.AutoSize = true;
            this.chkAllow10P.Location = new System.Drawing.Point(10, 96);
            this.chkAllow10P.Name = "chkAllow10P";
            this.chkAllow10P.Size = new System.Drawing.Size(164, 17);
            this.chkAllow10P.TabIndex = 2;
            this.chkAllow10P.Text = "Allow Everyone 10 Plus (10+)";
            this.chkAllow10P.UseVisualStyleBackColor = true;
            // 
            // chkAllowEveryone
            // 
            this.chkAllowEveryone.AutoSize = true;
            this.chkAllowEveryone.Location = new System.Drawing.Point(10, 73);
            this.chkAllowEveryone.Name = "chkAllowEveryone";
            this.chkAllowEveryone.Size = new System.Drawing.Size(115, 17);
            this.chkAllowEveryone.TabIndex = 1;
            this.chkAllowEveryone.Text = "Allow Everyone (E)";
            this.chkAllowEveryone.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnDeleteRatingUser);
            this.groupBox1.Controls.Add(this.lstRatingsUsers);
            this.groupBox1.Location = new System.Drawing.Point(12, 67);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(191, 261);
            this.groupBox1.TabIndex = 28;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Active Rating Policies";
            // 
            // btnDeleteRatingUser
            // 
            this.btnDeleteRatingUser.Location = new System.Drawing.Point(34, 227);
            this.btnDeleteRatingUser.Name = "btnDeleteRatingUser";
            this.btnDeleteRatingUser.Size = new System.Drawing.Size(129, 23);
            this.btnDeleteRatingUser.TabIndex = 34;
            this.btnDeleteRatingUser.Text = "Delete Selected User";
            this.btnDeleteRatingUser.UseVisualStyleBackColor = true;
            this.btnDeleteRatingUser.Click += new System.EventHandler(this.btnDeleteRatingUser_Click);
            // 
            // lstRatingsUsers
            // 
            this.lstRatingsUsers.FormattingEnabled = true;
            this.lstRatingsUsers.Location = new System.Drawing.Point(6, 19);
            this.lstRatingsUsers.Name = "lstRatingsUsers";
            this.lstRatingsUsers.Size = new System.Drawing.Size(179, 199);
            this.lstRatingsUsers.TabIndex = 0;
            this.lstRatingsUsers.SelectedIndexChanged += new System.EventHandler(this.lstRatingsUsers_SelectedIndexChanged);
            // 
            // m_lblSeparator
            // 
            this.m_lblSeparator.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_lblSeparator.Location = new System.Drawing.Point(2, 331);
            this.m_lblSeparator.Name = "m_lblSeparator";
            this.m_lblSeparator.Size = new System.Drawing.Size(630, 2);
            this.m_lblSeparator.TabIndex = 31;
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(544, 342);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 32;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(463, 342);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 33;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new System.Drawing.Point(12, 342);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(75, 23);
            this.btnHelp.TabIndex = 34;
            this.btnHelp.Text = "Help";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // m_bannerImage
            // 
            this.m_bannerImage.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_bannerImage.Location = new System.Drawing.Point(0, 0);
            this.m_bannerImage.Name = "m_bannerImage";
            this.m_bannerImage.Size = new System.Drawing.Size(631, 61);
            this.m_bannerImage.TabIndex = 27;
            this.m_bannerImage.TabStop = false;
            // 
            // RatingPolicies
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(631, 377);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.m_lblSeparator);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.m_bannerImage);
            this.Name = "RatingPolicies";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Rating Policies";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.RatingPolicies_Load);
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picAllowUnknownRatingHelp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picAllowRatingPendingRatingHelp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picAllowAdultsOnlyRatingHelp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picAllowMatureRatingHelp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picAllowTeenRatingHelp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picAllowEveryone10PRatingHelp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picEveryoneRatingHelp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picAllowECHelp)).EndInit();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_bannerImage)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
