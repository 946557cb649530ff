/*
 * Base for the screens shown inside SkillProMain. It builds a bottom bar whose Previous and Next
 * buttons ask the parent window to navigate. It keeps a list of required controls that a screen
 * registers with SetRequiredFields and checks with ValidateRequiredFields. It also reads the
 * parent's current profile to decide whether editing is allowed. The click handlers are virtual,
 * so a screen can override them to act before navigating, or instead of it.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using BRAVEDOR.FenlaRex.SkillPro.UI.Common;
using StatusCodes = BRAVEDOR.FenlaRex.SkillPro.Common.AssemblyFramework.StatusCodes;

namespace BRAVEDOR.FenlaRex.SkillPro.UI
{
    /// <summary>
    /// Base of every screen: the bar of Previous and Next buttons under the screen, required field
    /// checks and the edit rights on the current profile.
    /// </summary>
    public class FormBase : Form
    {
        private Panel pnlNavigation;
        private Button btnPrevious;
        private Button btnNext;
        /// <summary>
        /// Starts empty, so ValidateRequiredFields passes until a screen registers its fields.
        /// </summary>
        private List<Control> requiredFields = new List<Control>();

        public FormBase()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Whether the Previous button shows.
        /// </summary>
        public bool ShowPrevious
        {
            get { return this.btnPrevious.Visible; }
            set { this.btnPrevious.Visible = value; }
        }

        /// <summary>
        /// The current profile can be changed while it is neither summarized nor uploaded.
        /// </summary>
        protected bool CanEdit
        {
            get
            {
                // If the form is not a child of SkillProMain, the cast gives null and editing is
                // refused.
                BRAVEDOR.FenlaRex.SkillPro.Common.Data.Profile profile = (this.MdiParent as SkillProMain)?.CurrentProfile;
                return profile != null && profile.StatusCode != StatusCodes.Summarized && profile.StatusCode != StatusCodes.Uploaded;
            }
        }

        /// <summary>
        /// Assumes MdiParent is a SkillProMain; any other parent makes the cast throw.
        /// </summary>
        protected virtual void Previous_Click(object sender, EventArgs e)
        {
            ((SkillProMain)this.MdiParent).Navigate(AssemblyFramework.NavigationTypes.Previous);
        }

        protected virtual void Next_Click(object sender, EventArgs e)
        {
            ((SkillProMain)this.MdiParent).Navigate(AssemblyFramework.NavigationTypes.Next);
        }

        protected void ValidationMessageAlert(string message)
        {
            MessageBox.Show(message, "Validation", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        /// <summary>
        /// The fields that must not be left empty, shown in the required field background.
        /// </summary>
        protected void SetRequiredFields(List<Control> fields)
        {
            // Replaces any earlier list; controls left out of the new list keep the required
            // background.
            this.requiredFields = fields;
            foreach (Control field in fields)
            {
                field.BackColor = AssemblyFramework.RequiredFieldBackground;
            }
        }

        /// <summary>
        /// False, after a message naming the first empty required field, while one is empty.
        /// </summary>
        protected bool ValidateRequiredFields()
        {
            foreach (Control field in this.requiredFields)
            {
                // Text that is only whitespace counts as empty. Fields are checked in list order,
                // and only the first empty one is reported.
                if (field.Text.Trim().Length == 0)
                {
                    // AccessibleName is used when it is set. Otherwise the name loses its leading
                    // lowercase prefix and gets a space before each inner capital, so
                    // txtSessionName becomes "Session Name".
                    string name = field.AccessibleName ?? Regex.Replace(Regex.Replace(field.Name, "^[a-z]+", ""), "(\\B[A-Z])", " $1");
                    this.ValidationMessageAlert(name + " is a required field.");
                    field.Focus();
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// In the 1016-pixel design width the buttons sit 120 and 20 pixels from the right edge,
        /// and their top-right anchors keep those margins when the form resizes. The click lambdas
        /// go through the virtual handlers, so a screen's overrides run.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlNavigation = new Panel();
            this.btnPrevious = new Button();
            this.btnNext = new Button();
            this.pnlNavigation.SuspendLayout();
            this.SuspendLayout();
            this.pnlNavigation.Controls.Add(this.btnPrevious);
            this.pnlNavigation.Controls.Add(this.btnNext);
            this.pnlNavigation.Dock = DockStyle.Bottom;
            this.pnlNavigation.Size = new System.Drawing.Size(1016, 58);
            this.pnlNavigation.Name = "pnlNavigation";
            this.btnPrevious.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnPrevious.Location = new System.Drawing.Point(1016 - 210, 16);
            this.btnPrevious.Name = "btnPrevious";
            this.btnPrevious.Size = new System.Drawing.Size(90, 28);
            this.btnPrevious.Text = "< Previous";
            this.btnPrevious.Click += (sender, e) => this.Previous_Click(sender, e);
            this.btnNext.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnNext.Location = new System.Drawing.Point(1016 - 110, 16);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(90, 28);
            this.btnNext.Text = "Next >";
            this.btnNext.Click += (sender, e) => this.Next_Click(sender, e);
            this.ClientSize = new System.Drawing.Size(1016, 734);
            this.Controls.Add(this.pnlNavigation);
            this.pnlNavigation.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
