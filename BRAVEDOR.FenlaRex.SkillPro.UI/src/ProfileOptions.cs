/*
 * Offers a choice between creating a new profile and managing existing ones, with a help panel on
 * the right that follows the parent window's tips setting. On load the form subscribes to the
 * parent's tips menu item, loads help text keyed by its own name and runs a new-version check, and
 * on close it unsubscribes again. Next hands control back to the parent, which either creates a
 * profile or navigates to profile management. Every handler casts MdiParent to SkillProMain, so
 * the form must be opened as a child of that window.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using BRAVEDOR.FenlaRex.SkillPro.UI;
using BRAVEDOR.FenlaRex.SkillPro.UI.Common;
using static BRAVEDOR.FenlaRex.SkillPro.UI.Common.AssemblyFramework;
using BRAVEDOR.FenlaRex.SkillPro.Process;

namespace BRAVEDOR.FenlaRex.SkillPro.UI
{
    public partial class ProfileOptions : FormBase
    {
        public ProfileOptions()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Re-reads ShowTips from the parent each time its tips menu item is clicked, so the help
        /// panel collapses whenever tips are turned off.
        /// </summary>
        private void skillProTipsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (MdiParent != null)
            {
                this.splitContainer1.Panel2Collapsed = !((SkillProMain) this.MdiParent).ShowTips; 
            }
        }

        /// <summary>
        /// Removes the handler added in Load, so the parent's menu item stops calling into this
        /// closed form.
        /// </summary>
        private void ProfileOptions_FormClosed(object sender, FormClosedEventArgs e)
        {
            ((SkillProMain)this.MdiParent).skillProTipsToolStripMenuItem.Click -= new System.EventHandler(this.skillProTipsToolStripMenuItem_Click);
        }

        private void ProfileOptions_Load(object sender, EventArgs e)
        {
            ((SkillProMain)this.MdiParent).skillProTipsToolStripMenuItem.Click += new System.EventHandler(this.skillProTipsToolStripMenuItem_Click);
            // Panel2 holds the help control, so collapsing it hides help when tips are off.
            this.splitContainer1.Panel2Collapsed = !((SkillProMain)this.MdiParent).ShowTips;
            this.ucHelp.LoadHelp(this.Name);

            try
            {
                // The running assembly's version is passed with the current user; a non-empty
                // returned string is shown as an alert, and any failure in the check is caught so
                // loading still finishes.
                var currVer = Assembly.GetExecutingAssembly().GetName().Version;
                var alertMsg = Utilities.CheckForNewVersion(((SkillProMain)MdiParent).CurrentUser, currVer);
                if (alertMsg.Length > 0)
                {
                    MessageBox.Show(alertMsg, "SkillPro Alert", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
            }

            // Focus starts on the create option, which the designer marks as checked.
            this.ActiveControl = this.optCreateNew;
        }

        protected override void Next_Click(object sender, EventArgs e)
        {
            // Create is the default, so Next creates a profile unless the user picked the manage
            // option.
            if (this.optCreateNew.Checked)
            {
                ((SkillProMain)this.MdiParent).CreateProfile();
            }
            else
            {
                ((SkillProMain)this.MdiParent).Navigate(Forms.ProfileManagement);
            }
        }

        private void splitContainer1_Panel1_Paint(object sender, PaintEventArgs e)
        {

        }
    }
}
