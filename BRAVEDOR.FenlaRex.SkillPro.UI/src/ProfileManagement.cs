/*
 * Lists the current analyst's profiles and lets them open, disable, restore or permanently delete
 * one. PopulateProfiles loads either the active or the deleted list, depending on the checkbox.
 * Delete and Restore both reload the list after their change. Open fetches the profile by id into
 * the main window's CurrentProfile, then navigates to the details form. The form subscribes to the
 * main window's tips menu item on load and unsubscribes on close, so the help panel follows
 * ShowTips while the form is open.
 */
using System;
using System.Windows.Forms;
using BRAVEDOR.Common.UI.CustomListControl;
using BRAVEDOR.FenlaRex.SkillPro.Common.Data;
using BRAVEDOR.FenlaRex.SkillPro.UI.Common;
using ProfileProcess = BRAVEDOR.FenlaRex.SkillPro.Process.Profile;

namespace BRAVEDOR.FenlaRex.SkillPro.UI
{
    /// <summary>
    /// The analyst's profiles: open, delete; with "Show deleted profiles", restore or delete for
    /// good.
    /// </summary>
    public class ProfileManagement : FormBase
    {
        private SplitContainer splitContainer1;
        private Label lblWelcom;
        private ObjectListView lvProfiles;
        private OLVColumn colProfileNumber;
        private OLVColumn colJobTitle;
        private OLVColumn colOrganization;
        private OLVColumn colStatus;
        private OLVColumn colCreationDate;
        private Button btnOpen;
        private Button btnDelete;
        private Button btnRestore;
        private CheckBox chkShowDeleted;
        private UserControls.Help ucHelp;

        public ProfileManagement()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Assumes the form is shown as an MDI child of SkillProMain; this cast, and the same cast
        /// in the other handlers, fails otherwise.
        /// </summary>
        private void ProfileManagement_Load(object sender, EventArgs e)
        {
            ((SkillProMain)this.MdiParent).skillProTipsToolStripMenuItem.Click += this.skillProTipsToolStripMenuItem_Click;
            this.splitContainer1.Panel2Collapsed = !((SkillProMain)this.MdiParent).ShowTips;
            this.ucHelp.LoadHelp(this.Name);
            this.PopulateProfiles();
        }

        /// <summary>
        /// The menu item outlives this form, so without this removal a closed form would stay
        /// referenced and its handler would keep running.
        /// </summary>
        private void ProfileManagement_FormClosed(object sender, FormClosedEventArgs e)
        {
            ((SkillProMain)this.MdiParent).skillProTipsToolStripMenuItem.Click -= this.skillProTipsToolStripMenuItem_Click;
        }

        /// <summary>
        /// Reads ShowTips instead of toggling the panel, so the panel always matches the main
        /// window's setting.
        /// </summary>
        private void skillProTipsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.splitContainer1.Panel2Collapsed = !((SkillProMain)this.MdiParent).ShowTips;
        }

        private void PopulateProfiles()
        {
            Analyst analyst = ((SkillProMain)this.MdiParent).CurrentUser;
            bool deleted = this.chkShowDeleted.Checked;
            // The checkbox picks the source: true gives the deleted profiles, false the active
            // ones.
            this.lvProfiles.SetObjects(deleted ? new ProfileProcess().RetrieveDeletedProfiles(analyst) : new ProfileProcess().RetrieveProfiles(analyst));
            // Deleted profiles can't be opened; Next_Click also checks this flag.
            this.btnOpen.Enabled = !deleted;
            this.btnRestore.Visible = deleted;
        }

        /// <summary>
        /// Shows an alert and returns null when no row is selected, so every caller must check for
        /// null.
        /// </summary>
        private Profile SelectedProfile()
        {
            Profile profile = this.lvProfiles.SelectedObject as Profile;
            if (profile == null)
            {
                this.ValidationMessageAlert("A profile must be selected.");
            }
            return profile;
        }

        private void btnOpen_Click(object sender, EventArgs e)
        {
            Profile profile = this.SelectedProfile();
            // The profile is fetched again by id, so CurrentProfile holds what RetrieveProfile
            // returns rather than the list's row object.
            if (profile != null)
            {
                ((SkillProMain)this.MdiParent).CurrentProfile = new ProfileProcess().RetrieveProfile(profile.ProfileId);
                ((SkillProMain)this.MdiParent).Navigate(AssemblyFramework.Forms.ProfileDetails);
            }
        }

        /// <summary>
        /// The form's Next button acts as Open, but only while the active list is shown.
        /// </summary>
        protected override void Next_Click(object sender, EventArgs e)
        {
            if (this.btnOpen.Enabled)
                this.btnOpen_Click(sender, e);
        }

        /// <summary>
        /// A profile in the list is disabled; a deleted one is removed for good.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            Profile profile = this.SelectedProfile();
            if (profile != null && MessageBox.Show("Are you sure you want to delete the selected profile?", "Delete Profile", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // The checkbox state at click time decides which call runs, not the profile's own
                // status.
                if (this.chkShowDeleted.Checked)
                    new ProfileProcess().Delete(profile.ProfileId);
                else
                    new ProfileProcess().Disable(profile.ProfileId);
                this.PopulateProfiles();
            }
        }

        /// <summary>
        /// Unlike Delete, this asks for no confirmation before the change.
        /// </summary>
        private void btnRestore_Click(object sender, EventArgs e)
        {
            Profile profile = this.SelectedProfile();
            if (profile != null)
            {
                new ProfileProcess().Restore(profile.ProfileId);
                this.PopulateProfiles();
            }
        }

        /// <summary>
        /// Columns bind to Profile properties through AspectName. Toggling chkShowDeleted reloads
        /// the list. Double-clicking a row is wired to the same handler as Open.
        /// </summary>
        private void InitializeComponent()
        {
            this.splitContainer1 = new SplitContainer();
            this.lblWelcom = new Label();
            this.lvProfiles = new ObjectListView();
            this.colProfileNumber = new OLVColumn() { AspectName = "ProfileNumber", Text = "Number", Width = 120 };
            this.colJobTitle = new OLVColumn() { AspectName = "JobTitle", Text = "Job Title", Width = 170 };
            this.colOrganization = new OLVColumn() { AspectName = "OrganizationName", Text = "Organization", Width = 170 };
            this.colStatus = new OLVColumn() { AspectName = "StatusDesc", Text = "Status", Width = 100 };
            this.colCreationDate = new OLVColumn() { AspectName = "CreationDate", AspectToStringFormat = "{0:MM/dd/yyyy}", Text = "Created", Width = 90 };
            this.btnOpen = new Button();
            this.btnDelete = new Button();
            this.btnRestore = new Button();
            this.chkShowDeleted = new CheckBox();
            this.ucHelp = new UserControls.Help();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.AddRange(new Control[] { this.lvProfiles, this.btnOpen, this.btnDelete, this.btnRestore, this.chkShowDeleted, this.lblWelcom });
            this.splitContainer1.Panel2.Controls.Add(this.ucHelp);
            this.splitContainer1.Size = new System.Drawing.Size(1016, 676);
            this.splitContainer1.SplitterDistance = 805;
            this.lblWelcom.AutoSize = true;
            this.lblWelcom.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.lblWelcom.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.lblWelcom.Location = new System.Drawing.Point(26, 30);
            this.lblWelcom.Name = "lblWelcom";
            this.lblWelcom.Text = "Manage My Profiles";
            this.lvProfiles.AllColumns.AddRange(new[] { this.colProfileNumber, this.colJobTitle, this.colOrganization, this.colStatus, this.colCreationDate });
            this.lvProfiles.Columns.AddRange(new ColumnHeader[] { this.colProfileNumber, this.colJobTitle, this.colOrganization, this.colStatus, this.colCreationDate });
            this.lvProfiles.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lvProfiles.Font = new System.Drawing.Font("Arial", 9F);
            this.lvProfiles.HideSelection = false;
            this.lvProfiles.Location = new System.Drawing.Point(72, 91);
            this.lvProfiles.MultiSelect = false;
            this.lvProfiles.Name = "lvProfiles";
            this.lvProfiles.Size = new System.Drawing.Size(610, 521);
            this.lvProfiles.DoubleClick += new EventHandler(this.btnOpen_Click);
            this.btnOpen.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnOpen.Location = new System.Drawing.Point(704, 92);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(75, 26);
            this.btnOpen.Text = "Open";
            this.btnOpen.Click += new EventHandler(this.btnOpen_Click);
            this.btnDelete.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnDelete.Location = new System.Drawing.Point(704, 124);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(75, 26);
            this.btnDelete.Text = "Delete";
            this.btnDelete.Click += new EventHandler(this.btnDelete_Click);
            this.btnRestore.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnRestore.Location = new System.Drawing.Point(704, 156);
            this.btnRestore.Name = "btnRestore";
            this.btnRestore.Size = new System.Drawing.Size(75, 26);
            this.btnRestore.Text = "Restore";
            this.btnRestore.Click += new EventHandler(this.btnRestore_Click);
            this.chkShowDeleted.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.chkShowDeleted.AutoSize = true;
            this.chkShowDeleted.Location = new System.Drawing.Point(72, 630);
            this.chkShowDeleted.Name = "chkShowDeleted";
            this.chkShowDeleted.Text = "Show deleted profiles";
            this.chkShowDeleted.CheckedChanged += (sender, e) => this.PopulateProfiles();
            this.ucHelp.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.ucHelp.BackColor = System.Drawing.SystemColors.HotTrack;
            this.ucHelp.Location = new System.Drawing.Point(5, 0);
            this.ucHelp.Name = "ucHelp";
            this.ucHelp.Size = new System.Drawing.Size(202, 676);
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(1016, 734);
            this.Controls.Add(this.splitContainer1);
            this.Name = "ProfileManagement";
            this.Text = "Manage My Profiles";
            this.Load += new EventHandler(this.ProfileManagement_Load);
            this.FormClosed += new FormClosedEventHandler(this.ProfileManagement_FormClosed);
            this.Controls.SetChildIndex(this.splitContainer1, 0);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
