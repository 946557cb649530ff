/*
 * A dialog that fills its fields from an SME, or from a blank one, when it loads, and saves an SME
 * built from those fields when OK is clicked. The target session is the profile's session at
 * CurrentSessionIndex at the moment of the click. Gender uses a fixed three-entry list. Race and
 * job status lists are filled through AssemblyFramework. Their numeric keys are read back through
 * Number, where anything non-numeric becomes 0.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BRAVEDOR.FenlaRex.SkillPro.Common.Data;
using BRAVEDOR.FenlaRex.SkillPro.UI.Common;

namespace BRAVEDOR.FenlaRex.SkillPro.UI
{
    /// <summary>
    /// Adds an SME to the current session of the profile, or edits the SME given as DataSource.
    /// </summary>
    public class SMEDetail : Form
    {
        /// <summary>
        /// Its Sessions and CurrentSessionIndex choose the session the SME is saved to; both are
        /// read only when OK is clicked.
        /// </summary>
        private readonly Profile profile;
        /// <summary>
        /// Null means a new SME: the form then shows a blank SME's values and saves with Id 0.
        /// </summary>
        private SME dataSource;
        private TextBox txtName, txtJobTitle, txtCompanyName, txtAge, txtEmployedYears, txtEmployedMonths,
            txtProfiledJobYears, txtProfiledJobMonths, txtTotalJobYears, txtTotalJobMonths;
        private ComboBox ddGender, ddRace, ddJobStatus;
        private CheckBox chkRFI, chkAM, chkAT, chkWO, chkBW, chkGL;
        private Button btnOK, btnCancel;

        public SMEDetail(Profile profile)
        {
            this.profile = profile;
            this.InitializeComponent();
            // The empty-key first entry gives a null or empty Gender something to select on load.
            this.ddGender.DataSource = new List<KeyValueEntity>() { new KeyValueEntity("", ""), new KeyValueEntity("F", "Female"), new KeyValueEntity("M", "Male") };
            this.ddGender.DisplayMember = "Value";
            this.ddGender.ValueMember = "Key";
            AssemblyFramework.PopulateComboBox(ref this.ddRace, AssemblyFramework.ListTypes.Race);
            AssemblyFramework.PopulateComboBox(ref this.ddJobStatus, AssemblyFramework.ListTypes.JobStatus);
        }

        /// <summary>
        /// The SME to edit; its fields are shown when the dialog loads.
        /// </summary>
        public SME DataSource
        {
            get { return this.dataSource; }
            set { this.dataSource = value; }
        }

        private void SMEDetail_Load(object sender, EventArgs e)
        {
            // With no DataSource, a default SME supplies every field, so the lines below need no
            // null checks on the SME itself.
            SME sme = this.dataSource ?? new SME();
            this.txtName.Text = sme.Name;
            this.txtJobTitle.Text = sme.JobTitle;
            this.txtCompanyName.Text = sme.CompanyName;
            this.ddGender.SelectedValue = sme.Gender ?? "";
            // A RaceId or JobStatus of 0 or less selects the empty value instead of a numeric key.
            this.ddRace.SelectedValue = sme.RaceId > 0 ? sme.RaceId.ToString() : "";
            this.ddJobStatus.SelectedValue = sme.JobStatus > 0 ? sme.JobStatus.ToString() : "";
            this.txtAge.Text = sme.Age;
            this.txtEmployedYears.Text = sme.EmployedYears;
            this.txtEmployedMonths.Text = sme.EmployedMonths;
            this.txtProfiledJobYears.Text = sme.ProfiledJobYears;
            this.txtProfiledJobMonths.Text = sme.ProfiledJobMonths;
            this.txtTotalJobYears.Text = sme.TotalJobYears;
            this.txtTotalJobMonths.Text = sme.TotalJobMonths;
            // The flags are stored as bytes: only 1 checks a box, and any other value leaves it
            // clear.
            this.chkRFI.Checked = sme.RFI == 1;
            this.chkAM.Checked = sme.AM == 1;
            this.chkAT.Checked = sme.AT == 1;
            this.chkWO.Checked = sme.WO == 1;
            this.chkBW.Checked = sme.BW == 1;
            this.chkGL.Checked = sme.GL == 1;
        }

        /// <summary>
        /// Saves the SME for the current session; a refused SME keeps the dialog open with the
        /// reason shown.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Id is carried over from the edited SME, so saving changes that one; a new SME goes
            // with Id 0.
            SME sme = new SME()
            {
                Id = this.dataSource == null ? 0 : this.dataSource.Id,
                Name = this.txtName.Text.Trim(),
                JobTitle = this.txtJobTitle.Text.Trim(),
                CompanyName = this.txtCompanyName.Text.Trim(),
                Gender = (this.ddGender.SelectedValue ?? "").ToString(),
                RaceId = Number(this.ddRace.SelectedValue),
                JobStatus = Number(this.ddJobStatus.SelectedValue),
                Age = this.txtAge.Text.Trim(),
                EmployedYears = this.txtEmployedYears.Text.Trim(),
                EmployedMonths = this.txtEmployedMonths.Text.Trim(),
                ProfiledJobYears = this.txtProfiledJobYears.Text.Trim(),
                ProfiledJobMonths = this.txtProfiledJobMonths.Text.Trim(),
                TotalJobYears = this.txtTotalJobYears.Text.Trim(),
                TotalJobMonths = this.txtTotalJobMonths.Text.Trim(),
                RFI = Convert.ToByte(this.chkRFI.Checked),
                AM = Convert.ToByte(this.chkAM.Checked),
                AT = Convert.ToByte(this.chkAT.Checked),
                WO = Convert.ToByte(this.chkWO.Checked),
                BW = Convert.ToByte(this.chkBW.Checked),
                GL = Convert.ToByte(this.chkGL.Checked)
            };
            // DialogResult is set only after SaveSME returns, so any exception, including a
            // session index out of range, skips it and the dialog stays open.
            try
            {
                new BRAVEDOR.FenlaRex.SkillPro.Process.SME().SaveSME(this.profile.Sessions[this.profile.CurrentSessionIndex].SessionId, sme);
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "SME", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Turns a combo SelectedValue into an int when AssemblyFramework.IsNumeric accepts it, and
        /// into 0 otherwise, such as for a null or empty value.
        /// </summary>
        private static int Number(object value)
        {
            return BRAVEDOR.FenlaRex.SkillPro.Common.AssemblyFramework.IsNumeric(value) ? Convert.ToInt32(value) : 0;
        }

        /// <summary>
        /// The controls are built in code. Each Row puts a label at x=12 and its control at x=160,
        /// then moves down 28. Nineteen rows take top from 12 to 544, so the buttons sit at y=552
        /// and the client height is 590. Cancel closes the form through its own DialogResult. OK
        /// closes it only when btnOK_Click sets DialogResult.
        /// </summary>
        private void InitializeComponent()
        {
            int top = 12;
            Control Row(string label, Control control, int width = 250)
            {
                this.Controls.Add(new Label() { Text = label, Location = new System.Drawing.Point(12, top + 3), Size = new System.Drawing.Size(140, 20) });
                control.Location = new System.Drawing.Point(160, top);
                control.Width = width;
                this.Controls.Add(control);
                top += 28;
                return control;
            }
            ComboBox List(string name) => new ComboBox() { Name = name, DropDownStyle = ComboBoxStyle.DropDownList };
            this.txtName = (TextBox)Row("Name", new TextBox() { Name = "txtName", MaxLength = 100 });
            this.txtJobTitle = (TextBox)Row("Job Title", new TextBox() { Name = "txtJobTitle", MaxLength = 100 });
            this.txtCompanyName = (TextBox)Row("Company", new TextBox() { Name = "txtCompanyName", MaxLength = 100 });
            this.ddGender = (ComboBox)Row("Gender", List("ddGender"));
            this.ddRace = (ComboBox)Row("Race/Ethnicity", List("ddRace"));
            this.ddJobStatus = (ComboBox)Row("Job Status", List("ddJobStatus"));
            this.txtAge = (TextBox)Row("Age", new TextBox() { Name = "txtAge", MaxLength = 3 }, 50);
            this.txtEmployedYears = (TextBox)Row("Years with company", new TextBox() { Name = "txtEmployedYears", MaxLength = 3 }, 50);
            this.txtEmployedMonths = (TextBox)Row("Months with company", new TextBox() { Name = "txtEmployedMonths", MaxLength = 3 }, 50);
            this.txtProfiledJobYears = (TextBox)Row("Years in profiled job", new TextBox() { Name = "txtProfiledJobYears", MaxLength = 3 }, 50);
            this.txtProfiledJobMonths = (TextBox)Row("Months in profiled job", new TextBox() { Name = "txtProfiledJobMonths", MaxLength = 3 }, 50);
            this.txtTotalJobYears = (TextBox)Row("Total years in job", new TextBox() { Name = "txtTotalJobYears", MaxLength = 3 }, 50);
            this.txtTotalJobMonths = (TextBox)Row("Total months in job", new TextBox() { Name = "txtTotalJobMonths", MaxLength = 3 }, 50);
            this.chkRFI = (CheckBox)Row("Workplace Documents", new CheckBox() { Name = "chkRFI" });
            this.chkAM = (CheckBox)Row("Applied Math", new CheckBox() { Name = "chkAM" });
            this.chkAT = (CheckBox)Row("Applied Technology", new CheckBox() { Name = "chkAT" });
            this.chkWO = (CheckBox)Row("Observation", new CheckBox() { Name = "chkWO" });
            this.chkBW = (CheckBox)Row("Business Writing", new CheckBox() { Name = "chkBW" });
            this.chkGL = (CheckBox)Row("Graphic Literacy", new CheckBox() { Name = "chkGL" });
            this.btnOK = new Button() { Name = "btnOK", Text = "OK", Location = new System.Drawing.Point(254, top + 8), Size = new System.Drawing.Size(75, 26) };
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel = new Button() { Name = "btnCancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new System.Drawing.Point(335, top + 8), Size = new System.Drawing.Size(75, 26) };
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(424, top + 46);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SMEDetail";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Subject Matter Expert";
            this.Load += new EventHandler(this.SMEDetail_Load);
        }
    }
}
