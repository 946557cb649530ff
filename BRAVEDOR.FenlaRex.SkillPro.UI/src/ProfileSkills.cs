/*
 * Shows each skill of the main window's CurrentProfile as a checked item, with the initial check
 * taken from IsAssociated. On Next, the checks are written back to the profile and the wizard
 * moves on. List item i pairs with profile.Skills[i], because Load adds items in that order and
 * Next reads them back by index. The form subscribes to the tips menu item on load and
 * unsubscribes on close.
 */
using System;
using System.Windows.Forms;
using BRAVEDOR.FenlaRex.SkillPro.Common.Data;
using BRAVEDOR.FenlaRex.SkillPro.UI.Common;

namespace BRAVEDOR.FenlaRex.SkillPro.UI
{
    /// <summary>
    /// The skills the new profile covers, one check each.
    /// </summary>
    public class ProfileSkills : FormBase
    {
        private SplitContainer splitContainer1;
        private Label lblWelcom;
        private Label lblInstructions;
        private CheckedListBox clbSkills;
        private UserControls.Help ucHelp;

        public ProfileSkills()
        {
            this.InitializeComponent();
        }

        private void ProfileSkills_Load(object sender, EventArgs e)
        {
            ((SkillProMain)this.MdiParent).skillProTipsToolStripMenuItem.Click += this.skillProTipsToolStripMenuItem_Click;
            this.splitContainer1.Panel2Collapsed = !((SkillProMain)this.MdiParent).ShowTips;
            this.ucHelp.LoadHelp(this.Name);
            // Adding in Skills order is what lets Next_Click match checks to skills by index.
            foreach (ProfileSkill skill in ((SkillProMain)this.MdiParent).CurrentProfile.Skills)
            {
                this.clbSkills.Items.Add(skill.SkillDescription, skill.IsAssociated);
            }
        }

        private void ProfileSkills_FormClosed(object sender, FormClosedEventArgs e)
        {
            ((SkillProMain)this.MdiParent).skillProTipsToolStripMenuItem.Click -= this.skillProTipsToolStripMenuItem_Click;
        }

        private void skillProTipsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.splitContainer1.Panel2Collapsed = !((SkillProMain)this.MdiParent).ShowTips;
        }

        /// <summary>
        /// Keeps the skills checked as the profile's skills and goes on to the details.
        /// </summary>
        protected override void Next_Click(object sender, EventArgs e)
        {
            // With nothing checked the profile is left untouched and the form stays open.
            if (this.clbSkills.CheckedItems.Count == 0)
            {
                this.ValidationMessageAlert("At least one skill must be selected.");
                return;
            }
            Profile profile = ((SkillProMain)this.MdiParent).CurrentProfile;
            // If Skills changed between Load and Next, checks would land on the wrong skills.
            for (int i = 0; i < profile.Skills.Count; i++)
            {
                profile.Skills[i].IsAssociated = this.clbSkills.GetItemChecked(i);
            }
            // Set on every successful Next, even when no check changed.
            profile.ProfileSkillsIsDirty = true;
            ((SkillProMain)this.MdiParent).Navigate(AssemblyFramework.NavigationTypes.Next);
        }

        /// <summary>
        /// CheckOnClick lets a single click toggle a skill instead of first selecting it.
        /// </summary>
        private void InitializeComponent()
        {
            this.splitContainer1 = new SplitContainer();
            this.lblWelcom = new Label();
            this.lblInstructions = new Label();
            this.clbSkills = new CheckedListBox();
            this.ucHelp = new UserControls.Help();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.clbSkills);
            this.splitContainer1.Panel1.Controls.Add(this.lblInstructions);
            this.splitContainer1.Panel1.Controls.Add(this.lblWelcom);
            this.splitContainer1.Panel2.Controls.Add(this.ucHelp);
            this.splitContainer1.Size = new System.Drawing.Size(1016, 676);
            this.splitContainer1.SplitterDistance = 805;
            this.lblWelcom.AutoSize = true;
            this.lblWelcom.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.lblWelcom.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.lblWelcom.Location = new System.Drawing.Point(26, 30);
            this.lblWelcom.Name = "lblWelcom";
            this.lblWelcom.Text = "Profile Skills";
            this.lblInstructions.AutoSize = true;
            this.lblInstructions.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.lblInstructions.Location = new System.Drawing.Point(69, 63);
            this.lblInstructions.Name = "lblInstructions";
            this.lblInstructions.Text = "Please select the skills this profile covers.";
            this.clbSkills.CheckOnClick = true;
            this.clbSkills.Font = new System.Drawing.Font("Arial", 9F);
            this.clbSkills.Location = new System.Drawing.Point(72, 91);
            this.clbSkills.Name = "clbSkills";
            this.clbSkills.Size = new System.Drawing.Size(400, 300);
            this.ucHelp.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.ucHelp.BackColor = System.Drawing.SystemColors.HotTrack;
            this.ucHelp.Location = new System.Drawing.Point(5, 0);
            this.ucHelp.Name = "ucHelp";
            this.ucHelp.Size = new System.Drawing.Size(202, 676);
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(1016, 734);
            this.Controls.Add(this.splitContainer1);
            this.Name = "ProfileSkills";
            this.Text = "Profile Skills";
            this.Load += new EventHandler(this.ProfileSkills_Load);
            this.FormClosed += new FormClosedEventHandler(this.ProfileSkills_FormClosed);
            this.Controls.SetChildIndex(this.splitContainer1, 0);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
