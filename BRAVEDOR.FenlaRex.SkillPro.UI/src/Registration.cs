/*
 * Imports an analyst from a license file, stores it through the process layer and makes it the
 * parent window's current user. The path comes from a text box, which Browse can fill. Load hooks
 * up the tips menu, loads help and marks the path box as required. Next checks that field, then
 * Save reads the file, reconciles it with any analyst already stored under the same id, checks
 * license expiry and saves. Next moves on when the import succeeds, and also when the user
 * declines to overwrite an existing analyst, who then stays logged in. The form unsubscribes from
 * the tips menu when it closes.
 */
using System;
using System.Windows.Forms;
using System.IO;
using BRAVEDOR.FenlaRex.License;
using BRAVEDOR.FenlaRex.Common;
using BRAVEDOR.FenlaRex.SkillPro.Process;
using BRAVEDOR.FenlaRex.SkillPro.Common.Data;
using BRAVEDOR.FenlaRex.SkillPro.UI;
using BRAVEDOR.FenlaRex.SkillPro.UI.Common;
using static BRAVEDOR.FenlaRex.SkillPro.UI.Common.AssemblyFramework;
using BRAVEDOR.FenlaRex.License.LicenseFileReader;

namespace BRAVEDOR.FenlaRex.SkillPro.UI
{
    public partial class Registration : FormBase
    {
        public Registration()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns true only when the path box is non-empty and names an existing file; an empty
        /// path returns false without touching the file system.
        /// </summary>
        private bool IsValidLicenseFile()
        {
            if (this.txtFileLocation.Text.Length > 0)
            {
                if (File.Exists(this.txtFileLocation.Text))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Validity rests only on the base class's required-field check, which covers the path box
        /// registered in Load.
        /// </summary>
        private bool IsValid()
        {
            return this.ValidateRequiredFields();
        }

        private void btnOpenFileDialog_Click(object sender, EventArgs e)
        {
            // The dialog lists only .lic files and refuses names of files that don't exist;
            // cancelling leaves the text box unchanged.
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Title = "License File Locator";
            ofd.Filter = "Lic Files|*.lic";
            ofd.CheckFileExists = true;
            ofd.InitialDirectory = @"C:\";
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                this.txtFileLocation.Text = ofd.FileName.ToString();
            }
        }

        private bool Save()
        {
            bool result = false;

            BRAVEDOR.FenlaRex.SkillPro.Common.Data.Analyst analyst = new BRAVEDOR.FenlaRex.SkillPro.Common.Data.Analyst();
            // CurrentUser is cleared first, so every failure below leaves nobody logged in, and
            // Next_Click treats that as a plain failure.
            try
            {
                ((SkillProMain)this.MdiParent).CurrentUser = null;
                AnalystInfo licenseInfo = new FenlaRexLicenseFileReader().ReadFromLicenseFile(this.txtFileLocation.Text);

                analyst.AnalystId = licenseInfo.AnalystId;
                analyst.FirstName = licenseInfo.FirstName;
                analyst.LastName = licenseInfo.LastName;
                analyst.Organization = licenseInfo.Organization;
                analyst.CertificationDate = licenseInfo.CertificationDate;
                analyst.CertificationExpirationDate = licenseInfo.CertificationExpirationDate;
                analyst.LicenseCreationDate = licenseInfo.LicenseCreationDate;
                analyst.LicenseExpirationDate = licenseInfo.LicenseExpirationDate;
                analyst.InternalId = licenseInfo.InternalId;
                analyst.Email = licenseInfo.Email;

                BRAVEDOR.FenlaRex.SkillPro.Process.Analyst processAnalyst = new BRAVEDOR.FenlaRex.SkillPro.Process.Analyst();

                bool preserveUserInfo = false;
                // Looks up a stored analyst with the same id. An expired record with the same
                // InternalId sets preserveUserInfo, so the expiry check below is skipped; an
                // expired record with a different InternalId still gets that check. An active
                // record prompts for an overwrite, and answering No logs in the stored analyst and
                // returns false without saving.
                BRAVEDOR.FenlaRex.SkillPro.Common.Data.Analyst licensedUser = processAnalyst.RetrieveLicensedUser(analyst.AnalystId);
                if (licensedUser != null)
                {
                    if (licensedUser.Expired)
                    {
                        if (licensedUser.InternalId == analyst.InternalId)
                        {
                            preserveUserInfo = true;
                        }
                    }
                    else
                    {
                        if (MessageBox.Show("The analyst you are importing already exists in the system. Do you want to overwrite the analyst's information with the data stored in the selected license file?", "Analyst Exists", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        {
                            ((SkillProMain)this.MdiParent).CurrentUser = licensedUser;
                            return false;
                        }
                    }
                }

                // An analyst id of 100 skips the expiry check entirely.
                if (analyst.AnalystId != 100)
                {
                    // A null expiration date never counts as expired, and the comparison is
                    // strictly before today. For example, a license expiring today imports, while
                    // one that expired yesterday is rejected unless preserveUserInfo was set.
                    if (!preserveUserInfo && (analyst.LicenseExpirationDate != null && analyst.LicenseExpirationDate < DateTime.Today))
                    {
                        MessageBox.Show("Your license file has expired.\nPlease contact Examplecorp at (555) 555-0100.", "Expired License", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        return false;
                    }
                }

                    // result becomes true only after the save and the login both complete.
                    processAnalyst.SaveLicensedUser(analyst);
                ((SkillProMain)this.MdiParent).CurrentUser = analyst;
                result = true;
            }
            catch (DirectoryNotFoundException)
            {
                // Missing-folder, missing-file and access errors get a validation alert, and any
                // other error from reading or saving gets the generic import-failed box; in each
                // case result stays false and CurrentUser stays null.
                this.ValidationMessageAlert("The system is unable to located the file location specified.");
            }
            catch (FileNotFoundException)
            {
                this.ValidationMessageAlert("The system is unable to located the file specified.");
            }
            catch (UnauthorizedAccessException)
            {
                this.ValidationMessageAlert("You do not have read access to the file specified.");
            }
            catch(Exception e)
            {
                e.ToString();
                MessageBox.Show("The license file failed to import. \nThe file you have selected is invalid or corrupt.", "Import Failed", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
            return result;
        }

        /// <summary>
        /// Same tips toggle as in the other forms: it mirrors the parent's ShowTips flag on the
        /// help panel.
        /// </summary>
        private void skillProTipsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (MdiParent != null)
            {
                this.splitContainer1.Panel2Collapsed = !((SkillProMain)this.MdiParent).ShowTips; 
            }
        }

        /// <summary>
        /// Undoes the subscription made in Load so the closed form isn't called again.
        /// </summary>
        private void Registration_FormClosed(object sender, FormClosedEventArgs e)
        {
            ((SkillProMain)this.MdiParent).skillProTipsToolStripMenuItem.Click -= new System.EventHandler(this.skillProTipsToolStripMenuItem_Click);
        }

        private void Registration_Load(object sender, EventArgs e)
        {
            ((SkillProMain)this.MdiParent).skillProTipsToolStripMenuItem.Click += new System.EventHandler(this.skillProTipsToolStripMenuItem_Click);
            this.ucHelp.LoadHelp(this.Name);
            this.splitContainer1.Panel2Collapsed = !((SkillProMain)this.MdiParent).ShowTips;
            // Registering the path box here is what makes IsValid reject an empty path.
            this.SetRequiredFields(new System.Collections.Generic.List<Control>() { this.txtFileLocation });
            this.ActiveControl = this.txtFileLocation;
        }

        protected override void Next_Click(object sender, EventArgs e)
        {
            if (this.IsValid())
            {
                if (this.Save())
                {
                    MessageBox.Show("The license file has been successfully imported.\nYou are now logged in as " + ((SkillProMain)MdiParent).CurrentUser.FirstName + " " + ((SkillProMain)MdiParent).CurrentUser.LastName + ".", "Import Successful", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    ((SkillProMain)this.MdiParent).Navigate(NavigationTypes.Next);
                }
                else if (((SkillProMain)MdiParent).CurrentUser != null)
                {
                    // Save returns false with a non-null CurrentUser only when the user declined
                    // to overwrite an active analyst, since every other false path leaves
                    // CurrentUser null, so that case still moves on as the stored analyst.
                    MessageBox.Show("The license file import was cancelled.\nYou are now logged in as " + ((SkillProMain)MdiParent).CurrentUser.FirstName + " " + ((SkillProMain)MdiParent).CurrentUser.LastName + ".", "Import Cancelled", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    ((SkillProMain)this.MdiParent).Navigate(NavigationTypes.Next);
                }
            }
        }
    }
}
