/*
 * Edits one session of the current profile through a series of tabs: session info, task setup,
 * task rating, skills, task links and SMEs. Next and Previous step through the tabs and hand off
 * to the MDI parent's navigation past either end. Populate copies the parent's current session
 * into the controls. Save writes back only the part of the session that belongs to activeTab, sets
 * the matching dirty flag, and replaces the parent's CurrentProfile with the process-layer result.
 * Task edits are gathered in taskList and emptyGroupList until a save, and ApplySecurity sets
 * editability from CanEdit.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using BRAVEDOR.Common.UI.CustomListControl;
using BRAVEDOR.FenlaRex.SkillPro.Common.Data;
using BRAVEDOR.FenlaRex.SkillPro.UI.Common;
using Task = BRAVEDOR.FenlaRex.SkillPro.Common.Data.Task;

namespace BRAVEDOR.FenlaRex.SkillPro.UI
{
    public partial class ProfileDetails : FormBase
    {
        #region --- Declarations ---
        /// <summary>
        /// Group used by LoadImportData when no row is selected in the current grid.
        /// </summary>
        private const string DEFAULT_GROUP = "Default";
        /// <summary>
        /// Save compares this with each tab page to pick which part of the session to write back; a
        /// tab that matches none writes no fields but still triggers the profile save.
        /// </summary>
        private TabPage activeTab;
        /// <summary>
        /// Set to true only when leaving the SME tab forward through the parent's navigation.
        /// </summary>
        private bool m_saved;
        /// <summary>
        /// Set by DeleteTasks; Save rebuilds the session's task list only while this is true, then
        /// clears it.
        /// </summary>
        private bool taskIsDirty;
        private bool displayEditBox;
        private List<KeyValueEntity> taskLookupSelectedJobs;
        private bool cancel;
        private LinkedTasks linkedTasksWorking;
        private Task activeTask;
        private OLVListItem activeItem;
        private const uint CONST_OBJID_VSCROLL = 0xFFFFFFFB;
        private const uint CONST_OBJID_HSCROLL = 0xFFFFFFFA;
        private const int STATE_SYSTEM_UNAVAILABLE = 1;
        private const int STATE_SYSTEM_PRESSED = 8;
        private const int STATE_SYSTEM_INVISIBLE = 32768;
        private const int STATE_SYSTEM_OFFSCREEN = 65536;

        /// <summary>
        /// Populate points this at the session's own Tasks collection, so the Clear in Save empties
        /// that same object before refilling it from the grid.
        /// </summary>
        private Tasks taskList = new Tasks();
        /// <summary>
        /// Appended to taskList on the next task save and then cleared, so each entry is saved
        /// once.
        /// </summary>
        private Tasks emptyGroupList = new Tasks();
        private string groupNameClicked = string.Empty;
        private string taskLookupJobFilter = string.Empty;
        private string taskLookupTaskFilter = string.Empty;

        private IContainer components;
        private OLVColumn olvColumn6;
        private OLVColumn olvColumn17;
        private OLVColumn olvColumn13;
        private OLVColumn olvColumn14;
        private OLVColumn olvColumn15;
        private OLVColumn olvColumn11;
        private OLVColumn olvColumn16;
        private OLVColumn olvColumn20;
        private OLVColumn olvColumn24;
        private OLVColumn olvColumn25;
        private OLVColumn treeColumnFileExtension;
        private OLVColumn olvColumn21;
        private OLVColumn olvColumn22;
        private OLVColumn olvColumn23;
        private OLVColumn olvColumn30;
        private Button button20;
        private Button button21;
        private Button button22;
        private Button button23;
        private Button button24;
        private TextBox textBox1;
        private Label label27;
        private Label label28;
        private ComboBox comboBox11;
        private CheckBox checkBox14;
        private CheckBox checkBox16;
        private CheckBox checkBox17;
        private Label label29;
        private Label lblTitle;
        private SplitContainer splitContainer1;
        private UserControls.ProfileNavigator ucProfileNavigator;
        private SplitContainer splitContainer2;
        private UserControls.Help ucHelp;
        private TabControl tabControl;
        private TabPage tabSessionInfo;
        private MaskedTextBox txtSessionDate;
        private TextBox txtCity;
        private TextBox txtSessionName;
        private Label lblContact;
        private Label lblDivision;
        private Label lblOrganizationName;
        private TabPage tabCreateTasks;
        private ObjectListView lvTaskSetup;
        private OLVColumn colSetupGroupName;
        private OLVColumn colSetupCode;
        private OLVColumn colSetupDescription;
        private TabPage tabEditTasks;
        private ObjectListView lvTaskRating;
        private OLVColumn colRatingGroupName;
        private OLVColumn colRatingCode;
        private OLVColumn colRatingDescription;
        private OLVColumn colRatingImportance;
        private OLVColumn colTotalRatings;
        private OLVColumn colRatingCriticality;
        private Button button16;
        private Button button17;
        private ComboBox comboBox5;
        private Label label20;
        private Label label6;
        private ComboBox comboBox1;
        private Button button2;
        private CheckBox checkBox2;
        private CheckBox checkBox1;
        private TabPage tabSkills;
        private Label lblEntryLevel;
        private Label lblEffectiveLevel;
        private Label lblSkill;
        private TabPage tabLinkTasks;
        private TabPage tabSMEInfo;
        private ObjectListView lvSME;
        private OLVColumn olvColumn1;
        private OLVColumn colName;
        private OLVColumn colJobTitle;
        private ComboBox ddState;
        private Label lblState;
        private OLVColumn colSetupOccupationalJobNumber;
        private OLVColumn colRatingOccupationalJobNumber;
        private OLVColumn colSetupOccupationalTaskCode;
        private OLVColumn colRatingOccupationalTaskCode;
        private OLVColumn colSetupImportance;
        private OLVColumn colSetupTime;
        private OLVColumn colSetupCriticality;
        private GroupBox gbSkillRatings;
        private DataListView dlLinkTasks;
        private OLVColumn colTaskId;
        private OLVColumn colTaskDesc;
        private Label lblTasks;
        private OLVColumn colOrderId;
        private TextBox txtStateCode;
        private LinkLabel lnkDeleteSession;
        private OLVColumn colCriticality;
        private Label lblSkillPct;
        private Label lblSkillImportanceSum;
        private OLVColumn colSetupTaskId;
        private OLVColumn colRatingId;
        private OLVColumn colSMECount;
        private OLVColumn colState;

        /// <summary>
        /// Win32 call that fills the SCROLLBARINFO structure passed by reference for the given
        /// window and scroll bar object id.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetScrollBarInfo")]
        public static extern int GetScrollBarInfo(IntPtr hWnd, uint idObject, ref SCROLLBARINFO psbi);
        #endregion

        #region --- Constructors ---
        public ProfileDetails()
        {
            // Only builds the controls; session data is read later by Populate, which needs
            // MdiParent to be set.
            InitializeComponent();
        }

        #endregion

        #region --- Events ---

        /// <summary>
        /// navigates to the next Form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void Next_Click(object sender, EventArgs e)
        {
            // Any tab other than the SME tab just moves to the next tab index; only the SME tab
            // hands control to the parent.
            if (tabControl.SelectedTab != tabSMEInfo)
            {
                tabControl.SelectedIndex++;
            }
            else
            {
                // Marks the form as saved before the parent navigates to the next form.
                m_saved = true;
                ((SkillProMain)MdiParent).Navigate(AssemblyFramework.NavigationTypes.Next);
            }
        }

        /// <summary>
        /// navigates to the previous Form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void Previous_Click(object sender, EventArgs e)
        {
            // From the first tab (index 0) the parent navigates back to the previous form;
            // otherwise the tab index goes down by one.
            if (tabControl.SelectedIndex >= 1)
            {
                tabControl.SelectedIndex--;
            }
            else
            {
                ((SkillProMain)MdiParent).Navigate(AssemblyFramework.NavigationTypes.Previous);
            }

        }

        private void splitContainer_SplitterMoved(object sender, SplitterEventArgs e)
        {
            // Repaints the tab control after the splitter has resized it.
            tabControl.Invalidate();
        }

        #endregion

        #region --- Methods ---

        /// <summary>
        /// Opens the SME dialog without a DataSource.
        /// </summary>
        public void DisplaySMEDetail()
        {
            DisplaySMEDetail(null);
        }

        /// <summary>
        /// Shows the SME dialog modally, then reloads the whole profile so the SME list reflects
        /// what the dialog saved.
        /// </summary>
        public void DisplaySMEDetail(BRAVEDOR.FenlaRex.SkillPro.Common.Data.SME sme)
        {
            BRAVEDOR.FenlaRex.SkillPro.Common.Data.Profile profile = ((SkillProMain)MdiParent).CurrentProfile;
            // The reload replaces the profile object, so the current session index is kept here
            // and reapplied to the new object before Sessions is indexed.
            int sessionIndex = profile.CurrentSessionIndex;
            BRAVEDOR.FenlaRex.SkillPro.UI.SMEDetail frmDetail = new SMEDetail(profile);
            if (sme != null)
            {
                frmDetail.DataSource = sme;
            }
            // ShowDialog blocks until the dialog closes, so the refresh below runs only after the
            // user is done.
            frmDetail.ShowDialog();

            // refresh profile
            BRAVEDOR.FenlaRex.SkillPro.Process.Profile processProfile = new BRAVEDOR.FenlaRex.SkillPro.Process.Profile();
            ((SkillProMain)MdiParent).CurrentProfile = processProfile.RetrieveProfile(profile.ProfileId);
            profile = ((SkillProMain)MdiParent).CurrentProfile;
            profile.CurrentSessionIndex = sessionIndex;
            this.lvSME.SetObjects(profile.Sessions[profile.CurrentSessionIndex].SMEs);
        }

        void PopulateStates()
        {
            // Fills ddState with the states list; the combo is passed by reference to the
            // framework helper.
            AssemblyFramework.PopulateComboBox(ref this.ddState, AssemblyFramework.ListTypes.States);
        }

        /// <summary>
        /// Copies the current session's name, date, city, state and tasks into the controls; does
        /// nothing when the parent has no current profile.
        /// </summary>
        void Populate()
        {
            BRAVEDOR.FenlaRex.SkillPro.Common.Data.Profile profile = ((SkillProMain)MdiParent).CurrentProfile;
            if (profile != null)
            {
                // A profile without sessions asks the parent to create one; the next check reads
                // profile.Sessions again.
                if (profile.Sessions == null || profile.Sessions.Count == 0)
                {
                    ((SkillProMain)MdiParent).CreateSession(BRAVEDOR.FenlaRex.SkillPro.Common.AssemblyFramework.SessionTypes.Session);
                }
                if (profile.Sessions != null && profile.Sessions[profile.CurrentSessionIndex] != null)
                {
                    BRAVEDOR.FenlaRex.SkillPro.Common.Data.Session session = profile.Sessions[profile.CurrentSessionIndex];
                    txtSessionName.Text = session.SessionName;
                    if (session.SessionDate.HasValue)
                    {
                        // Shown as two-digit month, two-digit day and four-digit year separated by
                        // slashes.
                        txtSessionDate.Text = session.SessionDate.Value.ToString("MM/dd/yyyy");
                    }
                    else
                    {
                        txtSessionDate.Text = "";
                    }
                    txtCity.Text = session.City;
                    // The stored state is looked up by key; a code not in the list falls back to
                    // the "Other" item, whose Key is overwritten with the stored code so the code
                    // box below still shows it and Save writes it back unchanged.
                    if (AssemblyFramework.FindComboBoxListItem(ddState, session.State.ToString()) != null)
                    {
                        ddState.SelectedItem = AssemblyFramework.FindComboBoxListItem(ddState, session.State.ToString());
                    }
                    else
                    {
                        BRAVEDOR.FenlaRex.SkillPro.Common.Data.KeyValueEntity keyValItem = AssemblyFramework.FindComboBoxListItemByText(ddState, "Other");
                        keyValItem.Key = session.State.ToString();
                        ddState.SelectedItem = keyValItem;
                    }
                    // Save reads session.State from this code box, not from the dropdown.
                    txtStateCode.Text = ddState.SelectedValue.ToString();
                    // Takes the session's collection itself, not a copy, before SetTaskList fills
                    // the grids.
                    this.taskList = session.Tasks;
                    SetTaskList();
                }
            }
        }

        /// <summary>
        /// Nothing is written unless CanEdit is true.
        /// </summary>
        void Save()
        {
            if (CanEdit)
            {
                BRAVEDOR.FenlaRex.SkillPro.Common.Data.Profile profile = ((SkillProMain)MdiParent).CurrentProfile;
                if (((SkillProMain)MdiParent).CurrentProfile == null)
                {
                    // profile was only read, not used, before this check, so a missing profile
                    // fails here.
                    throw new Exception("Profile does not exist");
                }
                if (profile.Sessions == null)
                {
                    profile.Sessions = new BRAVEDOR.FenlaRex.SkillPro.Common.Data.Sessions();
                }
                // A missing session at the current index is created through the parent before it
                // is read.
                if (profile.Sessions[profile.CurrentSessionIndex] == null)
                {
                    ((SkillProMain)MdiParent).CreateSession(BRAVEDOR.FenlaRex.SkillPro.Common.AssemblyFramework.SessionTypes.Session);
                }
                BRAVEDOR.FenlaRex.SkillPro.Common.Data.Session session = profile.Sessions[profile.CurrentSessionIndex];

                if (activeTab == tabSessionInfo)
                {
                    session.SessionName = txtSessionName.Text;
                    // Empty text clears the date; text that is not a valid date leaves the
                    // previous SessionDate in place.
                    if (txtSessionDate.Text.Length > 0)
                    {
                        if (BRAVEDOR.FenlaRex.SkillPro.Common.AssemblyFramework.IsDate(txtSessionDate.Text))
                        {
                            session.SessionDate = Convert.ToDateTime(txtSessionDate.Text);
                        }
                    }
                    else
                    {
                        session.SessionDate = null;
                    }
                    session.City = txtCity.Text;
                    // The state comes from the code box, which Populate filled from the dropdown's
                    // selected value.
                    session.State = txtStateCode.Text;
                    session.SessionInfoIsDirty = true;
                }
                else if (activeTab == tabCreateTasks || activeTab == tabEditTasks)
                {
                    if (taskIsDirty)
                    {
                        #region --- BUYER BEWARE: HACK ---

                        // The list is rebuilt from the grid on the active tab, so the grid's
                        // current row order becomes the saved task order; clearing first keeps
                        // tasks from being added twice.
                        taskList.Clear();

                        if (activeTab == tabCreateTasks)
                        {
                            foreach (Task task in lvTaskSetup.Objects)
                                taskList.Add(task);
                        }
                        else
                        {
                            foreach (Task task in lvTaskRating.Objects)
                                taskList.Add(task);
                        }

                        // Entries held for empty groups go after the grid's tasks and are cleared
                        // so the next save does not add them again.
                        taskList.AddRange(emptyGroupList);
                        emptyGroupList.Clear();

                        session.Tasks = taskList;
                        session.TasksIsDirty = true;

                        #endregion
                    }
                    // Reset even when nothing changed, so the next save starts clean.
                    taskIsDirty = false;
                }
                else if (activeTab == tabSkills)
                {
                    // Reads the skill level combos into the session's skills before the flag marks
                    // them for saving.
                    UpdateSkillRatings(session);
                    session.SessionSkillsIsDirty = true;
                }

                // The saved profile returned by the process layer becomes the parent's
                // CurrentProfile, so later reads go through the returned object.
                BRAVEDOR.FenlaRex.SkillPro.Process.Profile saveProfile = new BRAVEDOR.FenlaRex.SkillPro.Process.Profile();
                ((SkillProMain)MdiParent).CurrentProfile = saveProfile.Save(profile);
            }
        }

        /// <summary>
        /// Builds the set of links from the checked cells of dlLinkTasks. Columns from index 4 on
        /// are one per skill type, each column's Name holding the skill type id. For every checked
        /// cell an existing link from session.LinkedTasks is reused, or a new dirty one is made;
        /// unchecked cells add nothing, so links left unchecked are absent from the result.
        /// </summary>
        private LinkedTasks BuildLinkTaskList(Session session, LinkedTask updatedLinkedTask = null)
        {
            LinkedTasks lnkTasks = new LinkedTasks();

            for (int i = 0; i < dlLinkTasks.Items.Count; i++)
            {
                for (int j = 4; j <= dlLinkTasks.Columns.Count - 1; j++)
                {
                    // Cell text is parsed with Convert.ToBoolean, so it must read "True" or
                    // "False" in any case.
                    if (Convert.ToBoolean(dlLinkTasks.Items[i].SubItems[j].Text))
                    {
                        int taskId = Convert.ToInt32(dlLinkTasks.Items[i].SubItems[colTaskId.Index].Text);
                        int skillTypeId = Convert.ToInt32(dlLinkTasks.Columns[j].Name);

                        // Example: a checked cell in the row with task id 12 under a column named
                        // "3" reuses the link with SkillTypeId 3 and TaskId 12.
                        LinkedTask linkedTask = session.LinkedTasks.Find(link => link.SkillTypeId == skillTypeId && link.TaskId == taskId);
                        if (linkedTask == null)
                        {
                            linkedTask = new LinkedTask(skillTypeId, taskId);
                            linkedTask.IsDirty = true;
                        }
                        else if (updatedLinkedTask == linkedTask)
                        {
                            // An existing link is marked dirty only when it is the same instance
                            // as updatedLinkedTask.
                            linkedTask.IsDirty = true;
                        }
                        lnkTasks.Add(linkedTask);
                    }
                }
            }
            return lnkTasks;
        }

        /// <summary>
        /// Reads the entry and effective level combos for each session skill. Combos are found by
        /// name, e.g. skill type 5 reads "ddEntryLevel5" and "ddEffectiveLevel5" from
        /// gbSkillRatings, so each skill needs both controls in that group box.
        /// </summary>
        void UpdateSkillRatings(BRAVEDOR.FenlaRex.SkillPro.Common.Data.Session session)
        {
            foreach (SessionSkill skill in session.SessionSkills)
            {
                ComboBox entryComboBox = (ComboBox)gbSkillRatings.Controls["ddEntryLevel" + skill.SkillTypeId.ToString()];
                // Reset to 0 first so an empty selection stores 0 instead of keeping the old
                // value.
                skill.EntryId = 0;
                if (entryComboBox.SelectedValue != null && entryComboBox.SelectedValue.ToString().Length > 0)
                {
                    skill.EntryId = Convert.ToInt32(entryComboBox.SelectedValue.ToString());
                }

                // Same reset as above, for the effective level.
                skill.EffectiveLevelId = 0;
                ComboBox effectiveComboBox = (ComboBox)gbSkillRatings.Controls["ddEffectiveLevel" + skill.SkillTypeId.ToString()];
                if (effectiveComboBox.SelectedValue != null && effectiveComboBox.SelectedValue.ToString().Length > 0)
                {
                    skill.EffectiveLevelId = Convert.ToInt32(effectiveComboBox.SelectedValue.ToString());
                }
            }
        }

        /// <summary>
        /// Imports tasks from a text file read with code page 1252, one task per line, including
        /// blank lines.
        /// </summary>
        void LoadImportData(String filename)
        {
            String readLine;
            String group = DEFAULT_GROUP;
            // The selected row's group is used only by RemoveEmptyRow after the import.
            if (CurrentGrid.SelectedObject != null)
                group = ((Task)CurrentGrid.SelectedObject).GroupName;
            Tasks addedTasks = new Tasks();

            using (StreamReader sr = new StreamReader(filename, Encoding.GetEncoding(1252)))
            {
                readLine = sr.ReadLine();
                while (readLine != null)
                {
                    // Longer lines are cut to their first 355 characters, e.g. a 400-character
                    // line keeps 355; this happens before the marker below is expanded, so the
                    // marker's characters count toward the limit.
                    if (readLine.Length > 355)
                    {
                        readLine = readLine.Substring(0, 355);
                    }

                    // Curly double and single quotes are turned into straight ones.
                    readLine = readLine.Replace("“", "\"").Replace("”", "\"").Replace("‘", "'").Replace("’", "'");
                    // Reverses the marker written by GenerateExportData, so descriptions spanning
                    // several lines survive an export and import.
                    readLine = readLine.Replace("<newLine>", Environment.NewLine);
                    
                    // Each line becomes a new Task with the cleaned line as its third argument.
                    addedTasks.Add(new Task("", 0, readLine));
                    readLine = sr.ReadLine();
                }
                sr.Close();
            }
            // The index returned by AddNewTask is used to select and scroll to a row after the
            // import.
            int pos = AddNewTask(addedTasks);
            RemoveEmptyRow(group);
            CurrentGrid.DeselectAll();
            CurrentGrid.Focus();
            CurrentGrid.Items[pos].Selected = true;
            CurrentGrid.EnsureVisible(pos);

        }
        /// <summary>
        /// Deletes the selected tasks from the current grid after confirmation, then selects the
        /// row just above the first deleted one.
        /// </summary>
        void DeleteTasks()
        {
            ObjectListView grid = CurrentGrid;

            if (grid.SelectedObjects.Count == 0)
            {
                MessageBox.Show("Please select a task to delete.", "Delete Task", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (MessageBox.Show("Are you sure you want to delete the selected Task(s) from the system?", "Delete Task", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // The first selected row's index is taken before removal, because the selection is
                // gone afterwards.
                int index = grid.SelectedItems[0].Index;
                grid.RemoveObjects(grid.SelectedObjects);
                grid.BuildGroups();

                if (tabControl.SelectedTab == tabCreateTasks)
                    ReorderTasks(lvTaskSetup, false);
                taskIsDirty = true;

                // Example: with 5 rows, deleting the row at index 4 leaves 4 rows; 4 is not above
                // 4, so Items[3], the new last row, is selected. Deleting the row at index 0
                // leaves nothing selected.
                if (index > grid.Items.Count)
                    index = grid.Items.Count;

                if (index > 0)
                {
                    grid.SelectedItem = grid.Items[index - 1];
                    grid.SelectedItem.EnsureVisible();
                }
                grid.BuildGroups();
            }
        }

        /// <summary>
        /// Writes one line per task in the current grid's order, with line breaks inside a
        /// description replaced by the marker, e.g. "Lift" followed by a line break and "Carry"
        /// becomes "Lift&lt;newLine&gt;Carry"; LoadImportData reverses this.
        /// </summary>
        String GenerateExportData()
        {
            StringBuilder output = new StringBuilder();
            foreach (Task o in CurrentGrid.Objects)
            {
                output.Append(o.Description.Replace(Environment.NewLine, "<newLine>") + Environment.NewLine);
            }
            return output.ToString();
        }

        /// <summary>
        /// Sets up both task grids: grouped by their group name column in ascending order, each
        /// with its own drag source and rearranging drop sink.
        /// </summary>
        void InitializeTasks()
        {
            lvTaskRating.AlwaysGroupByColumn = colRatingGroupName;
            lvTaskSetup.AlwaysGroupByColumn = colSetupGroupName;

            lvTaskRating.AlwaysGroupBySortOrder = SortOrder.Ascending;
            lvTaskSetup.AlwaysGroupBySortOrder = SortOrder.Ascending;

            SimpleDragSource dragSource = new SimpleDragSource();
            lvTaskRating.DragSource = dragSource;
            dragSource = new SimpleDragSource();
            lvTaskSetup.DragSource = dragSource;
            RearrangingDropSink drop = new RearrangingDropSink();
            lvTaskSetup.DropSink = drop;
            // With drops onto items turned off, rows can only be dropped between rows, which
            // rearranges them.
            drop.CanDropOnItem = false;
            drop.FeedbackColor = SystemColors.HotTrack;
            RearrangingDropSink dropSink = new RearrangingDropSink();
            lvTaskRating.DropSink = dropSink;
            dropSink.CanDropOnItem = false;
            dropSink.FeedbackColor = SystemColors.HotTrack;

            // Both grids share the same drop handlers.
            this.lvTaskSetup.ModelDropped += new EventHandler<ModelDropEventArgs>(ObjectListView_ModelDropped);
            lvTaskSetup.Dropped += new EventHandler<OlvDropEventArgs>(ObjectListView_Dropped);

            this.lvTaskRating.ModelDropped += new EventHandler<ModelDropEventArgs>(ObjectListView_ModelDropped);
            lvTaskRating.Dropped += new EventHandler<OlvDropEventArgs>(ObjectListView_Dropped);

            //for setup tasks, we want the group by bar
            this.lvTaskSetup.ShowGroups = true;
            // ShowGroups is set before BuildList so the list is built with that setting.
            lvTaskSetup.BuildList();
            //for rating tasks, we do not
            this.lvTaskRating.ShowGroups = false;
            lvTaskRating.BuildList();

            #region Hidden columns
            // These rating columns stay in the grid but get zero width, so they are not visible.
            this.colRatingCriticality.Width = 0;
            this.colRatingImportance.Width = 0;
            this.colTotalRatings.Width = 0;
            this.colSMECount.Width = 0;
            #endregion

            // One wrapping renderer is shared by the description columns of both grids, so long
            // descriptions show on several lines.
            BaseRenderer myRenderer = new BaseRenderer();
            myRenderer.CanWrap = true;
            lvTaskSetup.GetColumn(colSetupDescription.Index).Renderer = myRenderer;
            lvTaskRating.GetColumn(colRatingDescription.Index).Renderer = myRenderer;
        }

        /// <summary>
        /// Loads the session's SMEs through the process layer by session id rather than from the
        /// in-memory profile, and sets cells to be edited on double-click.
        /// </summary>
        void InitializeSMEs()
        {
            BRAVEDOR.FenlaRex.SkillPro.Common.Data.Profile profile = ((SkillProMain)MdiParent).CurrentProfile;
            BRAVEDOR.FenlaRex.SkillPro.Common.Data.Session session = profile.Sessions[profile.CurrentSessionIndex];

            BRAVEDOR.FenlaRex.SkillPro.Process.SME processSME = new BRAVEDOR.FenlaRex.SkillPro.Process.SME();
            lvSME.SetObjects(processSME.RetrieveSMEs(session.SessionId));
            lvSME.CellEditActivation = ObjectListView.CellEditActivateMode.DoubleClick;
        }

        void ApplySecurity()
        {
            // CanEdit is read once, so every control gets the same value.
            bool canEdit = CanEdit;

            ddState.Enabled = canEdit;
            txtCity.Enabled = canEdit;
            txtStateCode.Enabled = canEdit;
            txtSessionDate.Enabled = canEdit;
            txtSessionName.Enabled = canEdit;
            lvTaskRating.Enabled = canEdit;
            lvTaskSetup.Enabled = canEdit;
            lvSME.Enabled = canEdit;
            dlLinkTasks.Enabled = canEdit;
            gbSkillRatings.Enabled = canEdit;
            // The delete-session link is hidden, not just disabled, when editing is not allowed.
            lnkDeleteSession.Visible = canEdit;

            //Main Menu
            if (((SkillProMain)MdiParent).ShowNewTaskMenu)
            {
                ((SkillProMain)MdiParent).ShowNewTaskMenu = canEdit;
            }
            // Each menu flag here and in the checks around it is written only when it is already
            // true, so it can be turned off when editing is not allowed but never turned back on;
            // an item already hidden stays hidden.
            if (((SkillProMain)MdiParent).ShowDeleteMenu)
            {
                ((SkillProMain)MdiParent).ShowDeleteMenu = canEdit;
            }
            if (((SkillProMain)MdiParent).ShowEditMenu)
            {
                ((SkillProMain)MdiParent).ShowEditMenu = canEdit;
            }
            if (((SkillProMain)MdiParent).ShowAddCustomTaskMenu)
            {
                ((SkillProMain)MdiParent).ShowAddCustomTaskMenu = canEdit;
            }
            if (((SkillProMain)MdiParent).ShowImportMenu)
            {
                ((SkillProMain)MdiParent).ShowImportMenu = canEdit;
            }
            if (((SkillProMain)MdiParent).ShowAddGroupTaskMenu)
            {
                ((SkillProMain)MdiParent).ShowAddGroupTaskMenu = canEdit;
            }
            if (((SkillProMain)MdiParent).ShowAddSMETaskMenu)
            {
                ((SkillProMain)MdiParent).ShowAddSMETaskMenu = canEdit;
            }
            if (((SkillProMain)MdiParent).ShowRenumberTaskMenu)
            {
                ((SkillProMain)MdiParent).ShowRenumberTaskMenu = canEdit;
            }
        }
        #endregion
    }
}
