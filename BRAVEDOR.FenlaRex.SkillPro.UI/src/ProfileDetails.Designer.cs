using System.Drawing;
using System.Windows.Forms;
using BRAVEDOR.Common.UI.CustomListControl;

namespace BRAVEDOR.FenlaRex.SkillPro.UI
{
    partial class ProfileDetails
    {
        private Button btnEditSME;
        private Button btnAddSME;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private static OLVColumn Column(string aspectName, string text, int width)
        {
            return new OLVColumn() { AspectName = aspectName, Text = text, Width = width };
        }

        private static Label Caption(string name, string text, int x, int y, bool bold = false)
        {
            return new Label() { Name = name, Text = text, AutoSize = true, Location = new Point(x, y), Font = new Font("Arial", 9F, bold ? FontStyle.Bold : FontStyle.Regular) };
        }

        private static void AddColumns(ObjectListView list, params OLVColumn[] columns)
        {
            list.AllColumns.AddRange(columns);
            list.Columns.AddRange(columns);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.splitContainer1 = new SplitContainer();
            this.lblTitle = Caption("lblTitle", "Profile Details", 26, 20, true);
            this.tabControl = new TabControl();
            this.tabSessionInfo = new TabPage() { Name = "tabSessionInfo", Text = "Session Information", Location = new Point(4, 22), Size = new Size(777, 594) };
            this.tabCreateTasks = new TabPage() { Name = "tabCreateTasks", Text = "Create Tasks", Location = new Point(4, 22), Size = new Size(777, 594) };
            this.tabEditTasks = new TabPage() { Name = "tabEditTasks", Text = "Edit Tasks", Location = new Point(4, 22), Size = new Size(777, 594) };
            this.tabLinkTasks = new TabPage() { Name = "tabLinkTasks", Text = "Link Tasks", Location = new Point(4, 22), Size = new Size(777, 594) };
            this.tabSkills = new TabPage() { Name = "tabSkills", Text = "Skills", Location = new Point(4, 22), Size = new Size(777, 594) };
            this.tabSMEInfo = new TabPage() { Name = "tabSMEInfo", Text = "SME Information", Location = new Point(4, 22), Size = new Size(777, 594) };
            this.ucHelp = new UserControls.Help();
            // Each container has its size before anchored controls go into it, so that anchoring
            // keeps their margins as the screen grows.
            this.splitContainer1.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabSessionInfo
            // 
            this.lblOrganizationName = Caption("lblOrganizationName", "Session Name", 30, 33);
            this.lblDivision = Caption("lblDivision", "Session Date", 30, 63);
            this.lblContact = Caption("lblContact", "City", 30, 93);
            this.lblState = Caption("lblState", "State", 30, 123);
            this.txtSessionName = new TextBox() { Name = "txtSessionName", Location = new Point(150, 30), Size = new Size(300, 20), MaxLength = 100 };
            this.txtSessionDate = new MaskedTextBox() { Name = "txtSessionDate", Location = new Point(150, 60), Size = new Size(100, 20) };
            this.txtCity = new TextBox() { Name = "txtCity", Location = new Point(150, 90), Size = new Size(300, 20), MaxLength = 100 };
            this.ddState = new ComboBox() { Name = "ddState", Location = new Point(150, 120), Size = new Size(200, 21), DropDownStyle = ComboBoxStyle.DropDownList };
            this.ddState.SelectedIndexChanged += new System.EventHandler(this.ddState_SelectedIndexChanged);
            this.txtStateCode = new TextBox() { Name = "txtStateCode", Location = new Point(360, 120), Size = new Size(40, 20), MaxLength = 2 };
            this.lnkDeleteSession = new LinkLabel() { Name = "lnkDeleteSession", Text = "Delete session", AutoSize = true, Location = new Point(150, 170) };
            this.lnkDeleteSession.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkDeleteSession_LinkClicked);
            this.tabSessionInfo.Controls.AddRange(new Control[] { this.lblOrganizationName, this.lblDivision, this.lblContact, this.lblState,
                this.txtSessionName, this.txtSessionDate, this.txtCity, this.ddState, this.txtStateCode, this.lnkDeleteSession });
            // 
            // tabCreateTasks
            // 
            this.lvTaskSetup = new ObjectListView() { Name = "lvTaskSetup", Dock = DockStyle.Fill, HideSelection = false, Font = new Font("Arial", 9F) };
            this.colSetupGroupName = Column("GroupName", "Group", 120);
            this.colSetupCode = Column("OrderId", "No.", 45);
            this.colSetupDescription = Column("Description", "Task", 420);
            this.colSetupOccupationalJobNumber = Column("OccupationalJobCode", "Job Code", 90);
            this.colSetupOccupationalTaskCode = Column("OccupationalTaskCode", "Task Code", 80);
            AddColumns(this.lvTaskSetup, this.colSetupGroupName, this.colSetupCode, this.colSetupDescription, this.colSetupOccupationalJobNumber, this.colSetupOccupationalTaskCode);
            this.lvTaskSetup.CellEditActivation = ObjectListView.CellEditActivateMode.DoubleClick;
            this.lvTaskSetup.CellEditFinished += new System.EventHandler<CellEditEventArgs>(this.TaskGrid_CellEditFinished);
            this.tabCreateTasks.Controls.Add(this.lvTaskSetup);
            // 
            // tabEditTasks
            // 
            this.lvTaskRating = new ObjectListView() { Name = "lvTaskRating", Dock = DockStyle.Fill, HideSelection = false, Font = new Font("Arial", 9F) };
            this.colRatingGroupName = Column("GroupName", "Group", 120);
            this.colRatingCode = Column("OrderId", "No.", 45);
            this.colRatingDescription = Column("Description", "Task", 420);
            this.colRatingImportance = Column("Importance", "Importance", 80);
            this.colTotalRatings = Column("TotalRatings", "Ratings", 60);
            this.colSMECount = Column("SMECount", "SMEs", 60);
            this.colRatingCriticality = Column("ImportanceRounded", "Criticality", 70);
            AddColumns(this.lvTaskRating, this.colRatingGroupName, this.colRatingCode, this.colRatingDescription, this.colRatingImportance, this.colTotalRatings, this.colSMECount, this.colRatingCriticality);
            this.lvTaskRating.CellEditActivation = ObjectListView.CellEditActivateMode.DoubleClick;
            this.lvTaskRating.CellEditFinished += new System.EventHandler<CellEditEventArgs>(this.TaskGrid_CellEditFinished);
            this.tabEditTasks.Controls.Add(this.lvTaskRating);
            // 
            // tabLinkTasks
            // 
            this.lblTasks = Caption("lblTasks", "Check the skills each task needs.", 8, 8, true);
            this.dlLinkTasks = new DataListView() { Name = "dlLinkTasks", Location = new Point(8, 30), Size = new Size(760, 540), HideSelection = false, Font = new Font("Arial", 9F) };
            this.dlLinkTasks.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.colOrderId = Column("OrderId", "No.", 45);
            this.colTaskId = Column("TaskId", "Id", 0);
            this.colTaskDesc = Column("Description", "Task", 330);
            this.colCriticality = Column("Criticality", "Criticality", 70);
            AddColumns(this.dlLinkTasks, this.colOrderId, this.colTaskId, this.colTaskDesc, this.colCriticality);
            this.dlLinkTasks.CellEditFinished += new System.EventHandler<CellEditEventArgs>(this.dlLinkTasks_CellEditFinished);
            this.tabLinkTasks.Controls.AddRange(new Control[] { this.lblTasks, this.dlLinkTasks });
            // 
            // tabSkills
            // 
            this.gbSkillRatings = new GroupBox() { Name = "gbSkillRatings", Text = "Skill Levels", Location = new Point(8, 8), Size = new Size(620, 420) };
            this.lblSkill = Caption("lblSkill", "Skill", 12, 22, true);
            this.lblEntryLevel = Caption("lblEntryLevel", "Entry Level", 250, 22, true);
            this.lblEffectiveLevel = Caption("lblEffectiveLevel", "Effective Level", 420, 22, true);
            this.gbSkillRatings.Controls.AddRange(new Control[] { this.lblSkill, this.lblEntryLevel, this.lblEffectiveLevel });
            this.tabSkills.Controls.Add(this.gbSkillRatings);
            // 
            // tabSMEInfo
            // 
            this.lvSME = new ObjectListView() { Name = "lvSME", Location = new Point(8, 8), Size = new Size(660, 540), HideSelection = false, MultiSelect = false, Font = new Font("Arial", 9F) };
            this.lvSME.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.colName = Column("Name", "Name", 200);
            this.colJobTitle = Column("JobTitle", "Job Title", 200);
            this.olvColumn1 = Column("CompanyName", "Company", 200);
            AddColumns(this.lvSME, this.colName, this.colJobTitle, this.olvColumn1);
            this.lvSME.CellEditFinished += new System.EventHandler<CellEditEventArgs>(this.lvSME_CellEditFinished);
            this.btnAddSME = new Button() { Name = "btnAddSME", Text = "Add SME", Location = new Point(680, 8), Size = new Size(85, 26), Anchor = AnchorStyles.Top | AnchorStyles.Right };
            this.btnAddSME.Click += new System.EventHandler(this.addSMEToolStripMenuItem_Click);
            this.btnEditSME = new Button() { Name = "btnEditSME", Text = "Edit SME", Location = new Point(680, 40), Size = new Size(85, 26), Anchor = AnchorStyles.Top | AnchorStyles.Right };
            this.btnEditSME.Click += new System.EventHandler(this.btnEditSME_Click);
            this.tabSMEInfo.Controls.AddRange(new Control[] { this.lvSME, this.btnAddSME, this.btnEditSME });
            // 
            // tabControl
            // 
            this.tabControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tabControl.Controls.AddRange(new Control[] { this.tabSessionInfo, this.tabCreateTasks, this.tabEditTasks, this.tabLinkTasks, this.tabSkills, this.tabSMEInfo });
            this.tabControl.Location = new Point(12, 50);
            this.tabControl.Name = "tabControl";
            this.tabControl.Size = new Size(785, 620);
            this.tabControl.Deselecting += new TabControlCancelEventHandler(this.tabControl_Deselecting);
            this.tabControl.Selected += new TabControlEventHandler(this.tabControl_Selected);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Size = new Size(1016, 676);
            this.splitContainer1.SplitterDistance = 805;
            this.splitContainer1.Panel1.Controls.Add(this.tabControl);
            this.splitContainer1.Panel1.Controls.Add(this.lblTitle);
            this.splitContainer1.Panel2.Controls.Add(this.ucHelp);
            this.splitContainer1.SplitterMoved += new SplitterEventHandler(this.splitContainer_SplitterMoved);
            this.ucHelp.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.ucHelp.BackColor = SystemColors.HotTrack;
            this.ucHelp.Location = new Point(5, 0);
            this.ucHelp.Name = "ucHelp";
            this.ucHelp.Size = new Size(202, 676);
            // 
            // ProfileDetails
            // 
            this.BackColor = Color.White;
            this.ClientSize = new Size(1016, 734);
            this.Controls.Add(this.splitContainer1);
            this.Name = "ProfileDetails";
            this.Text = "Profile Details";
            this.Load += new System.EventHandler(this.ProfileDetails_Load);
            this.FormClosing += new FormClosingEventHandler(this.ProfileDetails_FormClosing);
            this.Controls.SetChildIndex(this.splitContainer1, 0);
            this.tabControl.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
