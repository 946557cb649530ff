/*
 * The main MDI window shows one screen at a time. Navigate(NavigationTypes) turns the current
 * screen and a direction into a target screen. Navigate(Forms) then closes every child, shows the
 * new screen maximized and shows the Tasks menu only on ProfileDetails. The window holds
 * CurrentUser and CurrentProfile. CreateProfile needs CurrentUser set. CreateSession needs
 * CurrentProfile set, and the session it adds becomes the profile's current session. The Edit menu
 * commands act on whichever text box has the focus inside the active screen.
 */
using System;
using System.Windows.Forms;
using BRAVEDOR.FenlaRex.SkillPro.Common.Data;
using BRAVEDOR.FenlaRex.SkillPro.UI.Common;

namespace BRAVEDOR.FenlaRex.SkillPro.UI
{
    /// <summary>
    /// The main window: shows one screen at a time, maximized, and holds the analyst logged in and
    /// the profile being worked on.
    /// </summary>
    public partial class SkillProMain : Form
    {
        /// <summary>
        /// Set at the end of each Navigate(Forms) call, so the next Next or Previous maps from the
        /// screen actually shown.
        /// </summary>
        private AssemblyFramework.Forms currentForm = AssemblyFramework.Forms.Login;
        /// <summary>
        /// Remembers which screen opened ProfileDetails, so Previous from there goes back to it. It
        /// starts as ProfileSkills.
        /// </summary>
        private AssemblyFramework.Forms detailsOpenedFrom = AssemblyFramework.Forms.ProfileSkills;

        public SkillProMain()
        {
            this.InitializeComponent();
        }

        public Analyst CurrentUser { get; set; }

        public Profile CurrentProfile { get; set; }

        /// <summary>
        /// The tips menu item starts checked and toggles on each click, so this reflects the user's
        /// last choice.
        /// </summary>
        public bool ShowTips
        {
            get { return this.skillProTipsToolStripMenuItem.Checked; }
        }

        public bool ShowEditMenu
        {
            get { return this.editToolStripMenuItem.Visible; }
            set { this.editToolStripMenuItem.Visible = value; }
        }

        public bool ShowNewTaskMenu
        {
            get { return this.newTaskToolStripMenuItem.Visible; }
            set { this.newTaskToolStripMenuItem.Visible = value; }
        }

        public bool ShowAddCustomTaskMenu
        {
            get { return this.addCustomTaskToolStripMenuItem.Visible; }
            set { this.addCustomTaskToolStripMenuItem.Visible = value; }
        }

        public bool ShowAddGroupTaskMenu
        {
            get { return this.addGroupTaskToolStripMenuItem.Visible; }
            set { this.addGroupTaskToolStripMenuItem.Visible = value; }
        }

        public bool ShowImportMenu
        {
            get { return this.importTasksToolStripMenuItem.Visible; }
            // Import and export are shown or hidden together; the getter reads only the import
            // item.
            set { this.importTasksToolStripMenuItem.Visible = value; this.exportTasksToolStripMenuItem.Visible = value; }
        }

        public bool ShowDeleteMenu
        {
            get { return this.deleteToolStripMenuItem.Visible; }
            set { this.deleteToolStripMenuItem.Visible = value; }
        }

        public bool ShowRenumberTaskMenu
        {
            get { return this.renumberTasksToolStripMenuItem.Visible; }
            set { this.renumberTasksToolStripMenuItem.Visible = value; }
        }

        public bool ShowAddSMETaskMenu
        {
            get { return this.addSMEToolStripMenuItem.Visible; }
            set { this.addSMEToolStripMenuItem.Visible = value; }
        }

        /// <summary>
        /// Moves along the flow: Login or Registration, ProfileOptions, ProfileSkills,
        /// ProfileDetails, ProfileManagement; Previous goes back the same way.
        /// </summary>
        internal void Navigate(AssemblyFramework.NavigationTypes navigationType)
        {
            // Login is the fallback for any screen the switch does not list.
            AssemblyFramework.Forms target = AssemblyFramework.Forms.Login;
            switch (this.currentForm)
            {
                case AssemblyFramework.Forms.Login:
                case AssemblyFramework.Forms.Registration:
                    // Previous from Login or Registration lands on Login.
                    target = navigationType == AssemblyFramework.NavigationTypes.Next ? AssemblyFramework.Forms.ProfileOptions : AssemblyFramework.Forms.Login;
                    break;
                case AssemblyFramework.Forms.ProfileOptions:
                    // ProfileOptions goes to Login whichever direction is asked.
                    target = AssemblyFramework.Forms.Login;
                    break;
                case AssemblyFramework.Forms.ProfileSkills:
                    target = navigationType == AssemblyFramework.NavigationTypes.Next ? AssemblyFramework.Forms.ProfileDetails : AssemblyFramework.Forms.ProfileOptions;
                    break;
                case AssemblyFramework.Forms.ProfileDetails:
                    // For example, details opened from ProfileManagement go back to
                    // ProfileManagement on Previous.
                    target = navigationType == AssemblyFramework.NavigationTypes.Next ? AssemblyFramework.Forms.ProfileManagement : this.detailsOpenedFrom;
                    break;
                case AssemblyFramework.Forms.ProfileManagement:
                    // ProfileManagement goes to ProfileOptions in either direction.
                    target = AssemblyFramework.Forms.ProfileOptions;
                    break;
            }
            this.Navigate(target);
        }

        /// <summary>
        /// Closes the screen shown and shows the one named, maximized.
        /// </summary>
        internal void Navigate(AssemblyFramework.Forms form)
        {
            // The origin is recorded only when arriving from another screen. Navigating to
            // ProfileDetails while already on it keeps the earlier origin. Any origin other than
            // ProfileManagement is recorded as ProfileSkills.
            if (form == AssemblyFramework.Forms.ProfileDetails && this.currentForm != AssemblyFramework.Forms.ProfileDetails)
            {
                this.detailsOpenedFrom = this.currentForm == AssemblyFramework.Forms.ProfileManagement ? AssemblyFramework.Forms.ProfileManagement : AssemblyFramework.Forms.ProfileSkills;
            }

            // The new screen is created before the old ones close; only a few forms have their own
            // case, and every other value gives Login.
            FormBase screen;
            switch (form)
            {
                case AssemblyFramework.Forms.Registration: screen = new Registration(); break;
                case AssemblyFramework.Forms.ProfileOptions: screen = new ProfileOptions(); break;
                case AssemblyFramework.Forms.ProfileSkills: screen = new ProfileSkills(); break;
                case AssemblyFramework.Forms.ProfileDetails: screen = new ProfileDetails(); break;
                case AssemblyFramework.Forms.ProfileManagement: screen = new ProfileManagement(); break;
                default: screen = new Login(); break;
            }

            // Closing every child keeps a single screen open under this window.
            foreach (Form child in this.MdiChildren)
            {
                child.Close();
            }

            bool details = form == AssemblyFramework.Forms.ProfileDetails;
            // The Edit menu is always visible after navigating, while the Tasks menu and all of
            // its items follow whether the target is ProfileDetails.
            this.ShowEditMenu = true;
            this.tasksToolStripMenuItem.Visible = details;
            this.ShowNewTaskMenu = this.ShowAddCustomTaskMenu = this.ShowAddGroupTaskMenu = this.ShowImportMenu = details;
            this.ShowDeleteMenu = this.ShowRenumberTaskMenu = this.ShowAddSMETaskMenu = details;

            this.currentForm = form;
            screen.MdiParent = this;
            screen.WindowState = FormWindowState.Maximized;
            screen.Show();
        }

        /// <summary>
        /// A new profile for the analyst logged in, with every skill type and none chosen yet; it
        /// is inserted on its first save.
        /// </summary>
        internal void CreateProfile()
        {
            // CurrentUser must be set, or reading AnalystId throws.
            Profile profile = new Profile()
            {
                AnalystId = this.CurrentUser.AnalystId,
                ProfileTypeId = BRAVEDOR.FenlaRex.SkillPro.Process.Profile.ProfileType.Job,
                ProfileSkillsIsDirty = true
            };
            foreach (KeyValueEntity skillType in BRAVEDOR.FenlaRex.SkillPro.Process.Utilities.RetrieveSkillTypes())
            {
                // Entries with an empty key are skipped; every other key must parse as an int for
                // Convert.ToInt32.
                if (skillType.Key.Length > 0)
                {
                    profile.Skills.Add(new ProfileSkill() { SkillTypeId = Convert.ToInt32(skillType.Key), SkillDescription = skillType.Value });
                }
            }
            this.CurrentProfile = profile;
            this.Navigate(AssemblyFramework.Forms.ProfileSkills);
        }

        /// <summary>
        /// Adds a session of the type to the current profile, with a session skill for each skill
        /// of the profile, and makes it the current session.
        /// </summary>
        internal void CreateSession(string sessionType)
        {
            // Only profile skills with IsAssociated get a session skill, each starting with zero
            // and empty values.
            Session session = new Session() { Type = sessionType, SessionInfoIsDirty = true, SessionSkillsIsDirty = true };
            foreach (ProfileSkill skill in this.CurrentProfile.Skills)
            {
                if (skill.IsAssociated)
                {
                    session.SessionSkills.Add(new SessionSkill(skill.SkillTypeId, skill.SkillDescription, 0, string.Empty, 0, string.Empty));
                }
            }
            this.CurrentProfile.Sessions.Add(session);
            // For example, adding a third session makes the index 2. SMEDetail saves into the
            // session at this index.
            this.CurrentProfile.CurrentSessionIndex = this.CurrentProfile.Sessions.Count - 1;
        }

        /// <summary>
        /// Cut, Copy, Paste or Undo on the text box that has the focus.
        /// </summary>
        private void EditMenu(AssemblyFramework.EditMenuOptions option)
        {
            // Follows ActiveControl down through nested containers to the innermost focused
            // control, such as a text box inside a user control. With no active child, control is
            // null and nothing happens.
            Control control = this.ActiveMdiChild;
            while (control is ContainerControl container && container.ActiveControl != null)
            {
                control = container.ActiveControl;
            }
            // Commands are ignored when the focus is not on a text box.
            if (control is TextBoxBase textBox)
            {
                switch (option)
                {
                    case AssemblyFramework.EditMenuOptions.Cut: textBox.Cut(); break;
                    case AssemblyFramework.EditMenuOptions.Copy: textBox.Copy(); break;
                    case AssemblyFramework.EditMenuOptions.Paste: textBox.Paste(); break;
                    case AssemblyFramework.EditMenuOptions.Undo: textBox.Undo(); break;
                }
            }
        }

        private void SkillProMain_Load(object sender, EventArgs e)
        {
            // The first screen shown is always Login.
            this.Navigate(AssemblyFramework.Forms.Login);
        }
    }
}
