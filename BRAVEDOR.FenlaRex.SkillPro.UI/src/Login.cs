/*
 * Presents the licensed analysts as a login screen inside an MDI parent, which is cast to
 * SkillProMain throughout and so must be set before the form loads. Login_Load fills the list and
 * preselects a row. It also wires the parent's tips menu item to show or hide the help panel, and
 * FormClosed unwires it. Double-clicking a row or pressing Next runs LoginAnalyst, which validates
 * the selection, asks for a password when one is stored and checks license expiry. It then hands
 * the analyst to the parent and navigates forward. Delete removes the selected analyst and reloads
 * the list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BRAVEDOR.FenlaRex.Common;
using BRAVEDOR.FenlaRex.SkillPro.Common;
using BRAVEDOR.FenlaRex.SkillPro.Common.Data;
using BRAVEDOR.FenlaRex.SkillPro.Process;
using BRAVEDOR.FenlaRex.SkillPro.Process.Security;
using BRAVEDOR.FenlaRex.SkillPro.UI.Common;
using Analyst = BRAVEDOR.FenlaRex.SkillPro.Common.Data.Analyst;
using AnalystProcess = BRAVEDOR.FenlaRex.SkillPro.Process.Analyst;
using AssemblyFramework = BRAVEDOR.FenlaRex.SkillPro.UI.Common.AssemblyFramework;

namespace BRAVEDOR.FenlaRex.SkillPro.UI
{
    public class Login : FormBase
    {

        #region "enumerations"

        /// <summary>
        /// Maps subitem indexes of a list row. Only UserId is read here, and it must match the
        /// position of columnUserId, the first column added in InitializeComponent.
        /// </summary>
        enum RegisteredAnalystsGridColumns
        {
            UserId = 0,
            FirstName = 1,
            MiddleInitial = 2,
            LastName = 3
        }

        #endregion


        #region "methods"

        /// <summary>
        /// The analyst id is read as text from the hidden first column of the selected row and
        /// converted to an int. A stored password of zero length skips the prompt. Otherwise the
        /// record is replaced by the result of AuthenticateAnalyst, and null there means the
        /// password did not match. Cancelling the prompt returns without any message.
        /// </summary>
        private void LoginAnalyst()
        {
            if (IsValid())
            {
                Analyst analyst =
                    new AnalystProcess().RetrieveLicensedUser(Convert.ToInt32(lvRegisteredAnalysts.SelectedItem.SubItems[(int)
                        RegisteredAnalystsGridColumns.UserId].Text));

                if (analyst.Password.Length > 0)
                {
                    InputBox box = new InputBox(@"Please enter your password:", @"Analyst Password", 100)
                    {
                        MaskInput = true
                    };
                    if (box.ShowDialog() == DialogResult.OK)
                    {
                        string inputPassword = box.Response;
                        analyst = AnalystSecurity.AuthenticateAnalyst(Convert.ToInt32(lvRegisteredAnalysts.SelectedItem.SubItems[(int)
                            RegisteredAnalystsGridColumns.UserId].Text), inputPassword);
                    }
                    else
                    {
                        return;
                    }
                    if (analyst is null)
                    {
                        MessageBox.Show("Invalid Password", "Authentication Failed", MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                        return;
                    }
                }
                // An analyst id of 100 bypasses the license check entirely. For anyone else, a
                // license counts as expired if the flag is already set or the expiration date is
                // before today. For example, a date of yesterday with Expired false sets the flag
                // and saves it once, so later logins are stopped by the flag alone.
                if (analyst.AnalystId != 100)
                {
                    if (analyst.Expired || analyst.LicenseExpirationDate < DateTime.Today)
                    {
                        if (!analyst.Expired)
                        {
                            analyst.Expired = true;
                            new AnalystProcess().SaveLicensedUser(analyst);
                        }
                        MessageBox.Show("Your license file has expired.\nPlease contact Contoso Support at (555) 010-0147.", 
                            "Expired License", MessageBoxButtons.OK,MessageBoxIcon.Information);
                        return;
                    }
                }
                ((SkillProMain)MdiParent).CurrentUser = analyst;
                ((SkillProMain)MdiParent).Navigate(AssemblyFramework.NavigationTypes.Next);
            }
        }

        /// <summary>
        /// True when at least one row is selected; both login and delete depend on this check.
        /// </summary>
        private bool IsSelectedRegisteredAnalystsValid()
        {
            if (lvRegisteredAnalysts.SelectedItems.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// When nothing is selected, shows the validation alert and marks the list with the error
        /// provider. Setting an empty string removes any earlier error icon once a row is chosen.
        /// </summary>
        private bool IsValid()
        {
            bool valid = true;
            if (!IsSelectedRegisteredAnalystsValid())
            {
                string message = "A registered analyst must be selected.";
                ValidationMessageAlert(message);
                errorProvider.SetError(lvRegisteredAnalysts, message);
                valid = false;
            }
            else
            {
                errorProvider.SetError(lvRegisteredAnalysts, "");
            }
            return valid;
        }

        /// <summary>
        /// Rebinding replaces every row, so after a delete the previous selection is gone and the
        /// list shows the stored records afresh.
        /// </summary>
        private void PopulateLicensedAnalysts()
        {
            Analysts analysts = new AnalystProcess().RetrieveLicensedUsers();
            lvRegisteredAnalysts.SetObjects(analysts);

        }

        #endregion


        #region "events"

        public Login()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Reads the parent's ShowTips after the menu click and collapses the help panel when it is
        /// false. Nothing happens when the form has no MDI parent.
        /// </summary>
        private void skillProTipsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (MdiParent != null)
            {
                this.splitContainer1.Panel2Collapsed = (!((SkillProMain)MdiParent).ShowTips);
            }
        }

        /// <summary>
        /// Detaches the handler added in Login_Load so the parent's menu item stops calling into
        /// this closed form.
        /// </summary>
        private void Login_FormClosed(object sender, FormClosedEventArgs e)
        {
            ((SkillProMain)MdiParent).skillProTipsToolStripMenuItem.Click -= skillProTipsToolStripMenuItem_Click;
        }

        /// <summary>
        /// The list is filled before the current user is searched for, because FindItemWithText
        /// looks only in loaded rows. Prefix search is off, so the id text must equal the item text
        /// exactly, and id 1 does not match 12.
        /// </summary>
        private void Login_Load(object sender, EventArgs e)
        {
            ((SkillProMain)MdiParent).skillProTipsToolStripMenuItem.Click += skillProTipsToolStripMenuItem_Click;
            ShowPrevious = false;
            PopulateLicensedAnalysts();
            ucHelp.LoadHelp(Name);

            splitContainer1.Panel2Collapsed = !((SkillProMain)MdiParent).ShowTips;

            if (((SkillProMain)MdiParent).CurrentUser != null)
            {
                Logger.LogEntry("Current User is " + ((SkillProMain) MdiParent).CurrentUser.FirstName + " " +
                                ((SkillProMain) MdiParent).CurrentUser.LastName, true);
                ListViewItem item =
                    lvRegisteredAnalysts.FindItemWithText(((SkillProMain)MdiParent).CurrentUser.AnalystId.ToString(),
                        false, 0, false);
                if (item != null)
                {
                    lvRegisteredAnalysts.SelectedItem = item;
                }
            }
            else
            {
                // With no current user, a list holding exactly one analyst is preselected so Next
                // works without a click.
                if (lvRegisteredAnalysts.Items.Count == 1)
                {
                    lvRegisteredAnalysts.SelectedIndex = 0;
                }
            }
            // Puts focus on the list so keyboard selection works at once.
            ActiveControl = lvRegisteredAnalysts;

        }

        private void llblNotOnList_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ((SkillProMain)MdiParent).Navigate(AssemblyFramework.Forms.Registration);
        }

        protected override void Next_Click(object sender, EventArgs e)
        {
            LoginAnalyst();
        }

        /// <summary>
        /// Deletion runs only after a Yes answer. The id comes from the hidden column as in
        /// LoginAnalyst, and the list is reloaded afterwards.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (IsSelectedRegisteredAnalystsValid())
            {
                DialogResult result = MessageBox.Show("Are you sure you want to delete the selected analyst from the system?\n"
                                                      + "All profile information for the analyst will be removed from the system as well."
                                                      , @"Delete Analyst", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    int analystId =
                        Convert.ToInt32(lvRegisteredAnalysts.SelectedItem.SubItems[(int)RegisteredAnalystsGridColumns.UserId].Text);

                    new AnalystProcess().DeleteLicensedUser(analystId);

                    PopulateLicensedAnalysts();
                }
            }
            else
            {
                MessageBox.Show("Please select a analyst to delete.", @"Delete Analyst", MessageBoxButtons.OK);
            }
        }

        private void lvRegisteredAnalysts_DoubleClick(object sender, EventArgs e)
        {
            LoginAnalyst();
        }

        #endregion


        #region 'needed for MDI to work correctly'

        #region ' Windows Form Designer generated code '

        /// <summary>
        /// Disposes the designer container, which owns errorProvider, before the base form cleans
        /// up its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (!(components is null))
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void  InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.lvRegisteredAnalysts = new BRAVEDOR.Common.UI.CustomListControl.ObjectListView();
            this.columnUserId = new BRAVEDOR.Common.UI.CustomListControl.OLVColumn();
            this.columnFirstName = new BRAVEDOR.Common.UI.CustomListControl.OLVColumn();
            this.columnLastName = new BRAVEDOR.Common.UI.CustomListControl.OLVColumn();
            this.columnExpirationDate = new BRAVEDOR.Common.UI.CustomListControl.OLVColumn();
            this.btnDelete = new System.Windows.Forms.Button();
            this.llblNotOnList = new System.Windows.Forms.LinkLabel();
            this.lblInstructions = new System.Windows.Forms.Label();
            this.lblWelcom = new System.Windows.Forms.Label();
            this.ucHelp = new BRAVEDOR.FenlaRex.SkillPro.UI.UserControls.Help();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lvRegisteredAnalysts)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.AutoScroll = true;
            this.splitContainer1.Panel1.Controls.Add(this.lvRegisteredAnalysts);
            this.splitContainer1.Panel1.Controls.Add(this.btnDelete);
            this.splitContainer1.Panel1.Controls.Add(this.llblNotOnList);
            this.splitContainer1.Panel1.Controls.Add(this.lblInstructions);
            this.splitContainer1.Panel1.Controls.Add(this.lblWelcom);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.AutoScroll = true;
            this.splitContainer1.Panel2.Controls.Add(this.ucHelp);
            this.splitContainer1.Size = new System.Drawing.Size(1016, 676);
            this.splitContainer1.SplitterDistance = 805;
            this.splitContainer1.TabIndex = 22;
            // 
            // lvRegisteredAnalysts
            // 
            this.lvRegisteredAnalysts.AllColumns.Add(this.columnUserId);
            this.lvRegisteredAnalysts.AllColumns.Add(this.columnFirstName);
            this.lvRegisteredAnalysts.AllColumns.Add(this.columnLastName);
            this.lvRegisteredAnalysts.AllColumns.Add(this.columnExpirationDate);
            this.lvRegisteredAnalysts.AllowDrop = true;
            this.lvRegisteredAnalysts.AlternateRowBackColor = System.Drawing.Color.White;
            this.lvRegisteredAnalysts.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.lvRegisteredAnalysts.CheckBoxes = true;
            this.lvRegisteredAnalysts.CheckedAspectName = "";
            this.lvRegisteredAnalysts.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnUserId,
            this.columnFirstName,
            this.columnLastName,
            this.columnExpirationDate});
            this.lvRegisteredAnalysts.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lvRegisteredAnalysts.FullRowSelect = true;
            this.lvRegisteredAnalysts.HideSelection = false;
            this.lvRegisteredAnalysts.IsSimpleDragSource = true;
            this.lvRegisteredAnalysts.IsSimpleDropSink = true;
            this.lvRegisteredAnalysts.Location = new System.Drawing.Point(72, 91);
            this.lvRegisteredAnalysts.Name = "lvRegisteredAnalysts";
            this.lvRegisteredAnalysts.ShowGroups = false;
            this.lvRegisteredAnalysts.ShowImagesOnSubItems = true;
            this.lvRegisteredAnalysts.ShowItemToolTips = true;
            this.lvRegisteredAnalysts.Size = new System.Drawing.Size(595, 521);
            this.lvRegisteredAnalysts.SortGroupItemsByPrimaryColumn = false;
            this.lvRegisteredAnalysts.TabIndex = 28;
            this.lvRegisteredAnalysts.TintSortColumn = true;
            this.lvRegisteredAnalysts.TriStateCheckBoxes = true;
            this.lvRegisteredAnalysts.UseAlternatingBackColors = true;
            this.lvRegisteredAnalysts.UseCompatibleStateImageBehavior = false;
            this.lvRegisteredAnalysts.UseHotItem = true;
            this.lvRegisteredAnalysts.View = System.Windows.Forms.View.Details;
            this.lvRegisteredAnalysts.DoubleClick += new System.EventHandler(this.lvRegisteredAnalysts_DoubleClick);
            // 
            // columnUserId
            // 
            this.columnUserId.AspectName = "AnalystId";
            this.columnUserId.IsVisible = false;
            this.columnUserId.MaximumWidth = 0;
            this.columnUserId.MinimumWidth = 0;
            this.columnUserId.Text = "AnalystId";
            this.columnUserId.ToolTipText = "This is a long tooltip text that should appear when the mouse is over this column" +
                " header but contains absolutely no useful information :)";
            this.columnUserId.UseInitialLetterForGroup = true;
            this.columnUserId.Width = 0;
            // 
            // columnFirstName
            // 
            this.columnFirstName.AspectName = "FirstName";
            this.columnFirstName.FillsFreeSpace = true;
            this.columnFirstName.MinimumWidth = 50;
            this.columnFirstName.Text = "First Name";
            this.columnFirstName.Width = 225;
            // 
            // columnLastName
            // 
            this.columnLastName.AspectName = "LastName";
            this.columnLastName.FillsFreeSpace = true;
            this.columnLastName.Text = "Last Name";
            this.columnLastName.Width = 225;
            // 
            // columnExpirationDate
            // 
            this.columnExpirationDate.AspectName = "LicenseExpirationDate";
            this.columnExpirationDate.AspectToStringFormat = "{0:MM/dd/yyyy}";
            this.columnExpirationDate.FillsFreeSpace = true;
            this.columnExpirationDate.Text = "Expiration Date";
            this.columnExpirationDate.Width = 130;
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDelete.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnDelete.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDelete.Location = new System.Drawing.Point(704, 92);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(75, 26);
            this.btnDelete.TabIndex = 27;
            this.btnDelete.Text = "Delete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // llblNotOnList
            // 
            this.llblNotOnList.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.llblNotOnList.AutoSize = true;
            this.llblNotOnList.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.llblNotOnList.LinkColor = System.Drawing.SystemColors.HotTrack;
            this.llblNotOnList.Location = new System.Drawing.Point(70, 638);
            this.llblNotOnList.Name = "llblNotOnList";
            this.llblNotOnList.Size = new System.Drawing.Size(145, 15);
            this.llblNotOnList.TabIndex = 26;
            this.llblNotOnList.TabStop = true;
            this.llblNotOnList.Text = "My name is not on the list";
            this.llblNotOnList.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llblNotOnList_LinkClicked);
            // 
            // lblInstructions
            // 
            this.lblInstructions.AutoSize = true;
            this.lblInstructions.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInstructions.Location = new System.Drawing.Point(69, 63);
            this.lblInstructions.Name = "lblInstructions";
            this.lblInstructions.Size = new System.Drawing.Size(203, 15);
            this.lblInstructions.TabIndex = 25;
            this.lblInstructions.Text = "Please select a registered analyst.";
            // 
            // lblWelcom
            // 
            this.lblWelcom.AutoSize = true;
            this.lblWelcom.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblWelcom.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.lblWelcom.Location = new System.Drawing.Point(26, 30);
            this.lblWelcom.Name = "lblWelcom";
            this.lblWelcom.Size = new System.Drawing.Size(171, 16);
            this.lblWelcom.TabIndex = 24;
            this.lblWelcom.Text = "Welcome to SkillPro 11";
            // 
            // ucHelp
            // 
            this.ucHelp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.ucHelp.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ucHelp.BackColor = System.Drawing.SystemColors.HotTrack;
            this.ucHelp.Location = new System.Drawing.Point(5, 0);
            this.ucHelp.Name = "ucHelp";
            this.ucHelp.Size = new System.Drawing.Size(202, 676);
            this.ucHelp.TabIndex = 15;
            // 
            // errorProvider
            // 
            this.errorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.errorProvider.ContainerControl = this;
            // 
            // Login
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(1016, 734);
            this.Controls.Add(this.splitContainer1);
            this.Name = "Login";
            this.ShowIcon = false;
            this.Text = "Welcome To SkillPro!";
            this.Load += new System.EventHandler(this.Login_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Login_FormClosed);
            this.Controls.SetChildIndex(this.splitContainer1, 0);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lvRegisteredAnalysts)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);

        }
        /// <summary>
        /// Owns the errorProvider created in InitializeComponent and is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private UserControls.Help ucHelp;
        private BRAVEDOR.Common.UI.CustomListControl.ObjectListView lvRegisteredAnalysts;
        /// <summary>
        /// Hidden, zero-width column bound to AnalystId. Its text is what LoginAnalyst,
        /// btnDelete_Click and the current-user search in Login_Load read.
        /// </summary>
        private BRAVEDOR.Common.UI.CustomListControl.OLVColumn  columnUserId;
        private BRAVEDOR.Common.UI.CustomListControl.OLVColumn  columnFirstName;
        private BRAVEDOR.Common.UI.CustomListControl.OLVColumn  columnLastName;
        private BRAVEDOR.Common.UI.CustomListControl.OLVColumn  columnExpirationDate;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.LinkLabel llblNotOnList;
        private System.Windows.Forms.Label lblInstructions;
        private System.Windows.Forms.Label lblWelcom;
        private System.Windows.Forms.ErrorProvider errorProvider;

        #endregion

        #endregion

    }
}
