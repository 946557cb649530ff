/*
 * Runs the Profile Details screen's task, link, skill level and SME tabs for the session that the
 * parent window marks current. On load it hooks the main window's shared menu items and fills
 * every tab; on closing it saves and unhooks those items, because the menu items belong to the
 * main window and outlive this form. Changing tabs saves the tab being left, by setting activeTab
 * and calling Save, then refills the tab being entered from the stored session. Task changes
 * happen in the grid's list and are renumbered and marked dirty. Link deletions, SME changes and
 * session deletion go straight to the process layer, followed by a profile reload.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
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
        #region --- Properties ---

        /// <summary>
        /// Read through the parent on every use, so after ReloadProfile swaps the profile this
        /// returns the reloaded session at the new CurrentSessionIndex.
        /// </summary>
        private Session CurrentSession
        {
            get
            {
                Profile profile = ((SkillProMain)MdiParent).CurrentProfile;
                return profile.Sessions[profile.CurrentSessionIndex];
            }
        }

        /// <summary>
        /// The task grid of the task tab that is open; the Create Tasks grid on any other tab.
        /// </summary>
        private ObjectListView CurrentGrid
        {
            // The task menu actions call ShowTaskTab first, so the grid returned here is the one
            // on screen.
            get { return tabControl.SelectedTab == tabEditTasks ? lvTaskRating : lvTaskSetup; }
        }

        #endregion

        #region --- Form Events ---

        /// <summary>
        /// The tabs are filled once here; after that, tabControl_Selected refreshes only the tab
        /// being entered.
        /// </summary>
        private void ProfileDetails_Load(object sender, EventArgs e)
        {
            SkillProMain main = (SkillProMain)MdiParent;
            // Each handler added here must be removed again in ProfileDetails_FormClosing, or the
            // main window's menus would keep calling into this form after it closes.
            main.skillProTipsToolStripMenuItem.Click += skillProTipsToolStripMenuItem_Click;
            main.newTaskToolStripMenuItem.Click += newTaskToolStripMenuItem_Click;
            main.addCustomTaskToolStripMenuItem.Click += addCustomTaskToolStripMenuItem_Click;
            main.addGroupTaskToolStripMenuItem.Click += addGroupTaskToolStripMenuItem_Click;
            main.importTasksToolStripMenuItem.Click += importTasksToolStripMenuItem_Click;
            main.exportTasksToolStripMenuItem.Click += exportTasksToolStripMenuItem_Click;
            main.deleteToolStripMenuItem.Click += deleteToolStripMenuItem_Click;
            main.renumberTasksToolStripMenuItem.Click += renumberTasksToolStripMenuItem_Click;
            main.addSMEToolStripMenuItem.Click += addSMEToolStripMenuItem_Click;
            // The tips panel follows the main window's ShowTips setting;
            // skillProTipsToolStripMenuItem_Click reads it again on each click.
            splitContainer1.Panel2Collapsed = !main.ShowTips;
            ucHelp.LoadHelp(Name);

            PopulateStates();
            Populate();
            InitializeTasks();
            InitializeSMEs();
            SetSkillRatings();
            SetLinkTaskList();
            ApplySecurity();
            // No tab change has happened yet, so activeTab starts as the tab shown at load.
            activeTab = tabControl.SelectedTab;
        }

        /// <summary>
        /// Leaving the screen saves the tab that is open.
        /// </summary>
        private void ProfileDetails_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closes any cell editor still open in either task grid before the save.
            lvTaskSetup.FinishCellEdit(true);
            lvTaskRating.FinishCellEdit(true);
            // The tab on screen is the one saved as the form closes.
            activeTab = tabControl.SelectedTab;
            Save();

            SkillProMain main = (SkillProMain)MdiParent;
            // The removals match the additions in ProfileDetails_Load one for one.
            main.skillProTipsToolStripMenuItem.Click -= skillProTipsToolStripMenuItem_Click;
            main.newTaskToolStripMenuItem.Click -= newTaskToolStripMenuItem_Click;
            main.addCustomTaskToolStripMenuItem.Click -= addCustomTaskToolStripMenuItem_Click;
            main.addGroupTaskToolStripMenuItem.Click -= addGroupTaskToolStripMenuItem_Click;
            main.importTasksToolStripMenuItem.Click -= importTasksToolStripMenuItem_Click;
            main.exportTasksToolStripMenuItem.Click -= exportTasksToolStripMenuItem_Click;
            main.deleteToolStripMenuItem.Click -= deleteToolStripMenuItem_Click;
            main.renumberTasksToolStripMenuItem.Click -= renumberTasksToolStripMenuItem_Click;
            main.addSMEToolStripMenuItem.Click -= addSMEToolStripMenuItem_Click;
        }

        private void skillProTipsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Shows or hides the tips panel to match the main window's ShowTips value at the time
            // of the click.
            splitContainer1.Panel2Collapsed = !((SkillProMain)MdiParent).ShowTips;
        }

        /// <summary>
        /// The tab that is left is saved.
        /// </summary>
        private void tabControl_Deselecting(object sender, TabControlCancelEventArgs e)
        {
            // Editors are closed first, so a cell still being edited belongs to the save of the
            // tab being left.
            lvTaskSetup.FinishCellEdit(true);
            lvTaskRating.FinishCellEdit(true);
            // In Deselecting, e.TabPage is the tab being left, not the one about to open.
            activeTab = e.TabPage;
            Save();
        }

        /// <summary>
        /// The tab that is entered shows the session as saved.
        /// </summary>
        private void tabControl_Selected(object sender, TabControlEventArgs e)
        {
            // Only the tab being entered is refreshed; the other tabs keep their contents until
            // they are entered again.
            activeTab = e.TabPage;
            if (e.TabPage == tabSessionInfo)
                Populate();
            else if (e.TabPage == tabCreateTasks || e.TabPage == tabEditTasks)
            {
                // Both task tabs show one list: taskList is taken from the session and set into
                // both grids.
                taskList = CurrentSession.Tasks;
                SetTaskList();
            }
            else if (e.TabPage == tabLinkTasks)
                SetLinkTaskList();
            else if (e.TabPage == tabSkills)
                SetSkillRatings();
            else if (e.TabPage == tabSMEInfo)
                InitializeSMEs();
        }

        private void ddState_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With no state selected, SelectedValue is null and the code box is cleared.
            txtStateCode.Text = (ddState.SelectedValue ?? "").ToString();
        }

        /// <summary>
        /// Disables the session after a question and shows the profile as reloaded.
        /// </summary>
        private void lnkDeleteSession_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (MessageBox.Show("Are you sure you want to delete this session?", "Delete Session", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // Unsaved edits on the open tab are written first, because ReloadProfile then
                // replaces the in-memory profile with the stored one.
                activeTab = tabControl.SelectedTab;
                Save();
                new BRAVEDOR.FenlaRex.SkillPro.Process.Session().Delete(CurrentSession.SessionId);
                // The reloaded profile opens at its first session.
                ReloadProfile(0);
                // The non-task tabs are refilled here; the task grids are refilled when a task tab
                // is next entered.
                Populate();
                InitializeSMEs();
                SetSkillRatings();
                SetLinkTaskList();
            }
        }

        #endregion

        #region --- Task Menu Events ---

        private void newTaskToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowTaskTab();
            // A blank task goes in after the selection, and AddNewTask returns its row, which is
            // selected and opened for editing.
            int index = AddNewTask(new Tasks() { new Task("", 0, "") });
            ObjectListView grid = CurrentGrid;
            grid.SelectedIndex = index;
            // The Task column has a different index in each grid, so the column is taken from the
            // current grid.
            grid.EditSubItem((OLVListItem)grid.Items[index], (grid == lvTaskSetup ? colSetupDescription : colRatingDescription).Index);
        }

        private void addCustomTaskToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowTaskTab();
            InputBox box = new InputBox("Please enter the task description:", "Add Custom Task", 355);
            // Cancel, an empty entry or an entry of only spaces adds nothing.
            if (box.ShowDialog() == DialogResult.OK && box.Response.Trim().Length > 0)
            {
                Task task = new Task("", 0, box.Response.Trim());
                AddNewTask(new Tasks() { task });
                // The new task took the selected task's group; if that group had a placeholder row
                // from Add Group Task, the placeholder is removed now.
                RemoveEmptyRow(task.GroupName);
                // The index is looked up again after RemoveEmptyRow, because removing rows can
                // shift the new task's position.
                CurrentGrid.SelectedIndex = CurrentGrid.Objects.Cast<object>().ToList().IndexOf(task);
            }
        }

        /// <summary>
        /// A new group shows as an empty row until it gets a task.
        /// </summary>
        private void addGroupTaskToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowTaskTab();
            InputBox box = new InputBox("Please enter the group name:", "Add Group Task", 100);
            if (box.ShowDialog() == DialogResult.OK && box.Response.Trim().Length > 0)
            {
                // A task with the group name and no description becomes the group's placeholder
                // row.
                CurrentGrid.SelectedIndex = AddNewTask(new Tasks() { new Task(box.Response.Trim(), 0, "") });
            }
        }

        private void importTasksToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowTaskTab();
            OpenFileDialog dialog = new OpenFileDialog() { Title = "Import Tasks", Filter = "Text Files|*.txt|All Files|*.*", CheckFileExists = true };
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                LoadImportData(dialog.FileName);
            }
        }

        /// <summary>
        /// Writes the tasks one a line, in the encoding the import reads.
        /// </summary>
        private void exportTasksToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowTaskTab();
            SaveFileDialog dialog = new SaveFileDialog() { Title = "Export Tasks", Filter = "Text Files|*.txt", DefaultExt = "txt" };
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // File.WriteAllText replaces an existing file; SaveFileDialog's default overwrite
                // prompt has already asked the user.
                File.WriteAllText(dialog.FileName, GenerateExportData(), Encoding.GetEncoding(1252));
            }
        }

        /// <summary>
        /// Deletes the selected SME on the SME tab, else the selected tasks.
        /// </summary>
        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (tabControl.SelectedTab == tabSMEInfo)
            {
                // The as-cast gives null when nothing is selected, and that case is reported with
                // a message.
                SME sme = lvSME.SelectedObject as SME;
                if (sme == null)
                {
                    MessageBox.Show("Please select an SME to delete.", "Delete SME", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (MessageBox.Show("Are you sure you want to delete the selected SME?", "Delete SME", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // The SME is removed from storage, then the profile is reloaded at the same
                    // session so the list shows the change.
                    new BRAVEDOR.FenlaRex.SkillPro.Process.SME().DeleteSME(sme.Id);
                    ReloadProfile(((SkillProMain)MdiParent).CurrentProfile.CurrentSessionIndex);
                    InitializeSMEs();
                }
            }
            else
            {
                // Tasks are deleted from whichever task tab is open; when neither task tab is
                // open, Create Tasks is opened first.
                ShowTaskTab();
                DeleteTasks();
            }
        }

        private void renumberTasksToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowTaskTab();
            ReorderTasks(CurrentGrid, true);
        }

        private void addSMEToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Unlike Edit SME, adding an SME saves the open tab before the detail screen opens.
            activeTab = tabControl.SelectedTab;
            Save();
            DisplaySMEDetail();
        }

        #endregion

        #region --- Task Methods ---

        private void ShowTaskTab()
        {
            // Changing SelectedTab from code raises Deselecting and Selected. The tab being left
            // is therefore saved and the task list reloaded before the menu action touches the
            // grid.
            if (tabControl.SelectedTab != tabCreateTasks && tabControl.SelectedTab != tabEditTasks)
            {
                tabControl.SelectedTab = tabCreateTasks;
            }
        }

        void SetTaskList()
        {
            // Both grids get the same taskList: one shows the setup columns and the other the
            // rating columns.
            lvTaskSetup.SetObjects(taskList);
            lvTaskRating.SetObjects(taskList);
        }

        /// <summary>
        /// Puts the tasks after the selected task, in its group (the default group when nothing
        /// is selected), renumbers the grid and returns the first new row's index.
        /// </summary>
        int AddNewTask(Tasks tasks)
        {
            ObjectListView grid = CurrentGrid;
            // Works on a new list of the rows shown, then gives the whole list back to the grid
            // with SetObjects.
            List<Task> models = grid.Objects.Cast<Task>().ToList();
            Task selected = grid.SelectedObject as Task;
            // Tasks with no group take the selected task's group, or DEFAULT_GROUP when nothing is
            // selected. A task that already has a group, such as a group placeholder, keeps it.
            string group = selected == null ? DEFAULT_GROUP : selected.GroupName;
            foreach (Task task in tasks)
            {
                if (task.GroupName.Length == 0)
                    task.GroupName = group;
            }
            // Example: with rows A, B, C and B selected, two new tasks go in at index 2, giving A,
            // B, new1, new2, C. With nothing selected, they go at the end.
            models.InsertRange(selected == null ? models.Count : models.IndexOf(selected) + 1, tasks);
            grid.SetObjects(models);
            // Renumbering also sets taskIsDirty, so the tab's next save includes the new tasks.
            ReorderTasks(grid, true);
            // The callers select this index, taken after renumbering and rebuilding.
            return grid.Objects.Cast<object>().ToList().IndexOf(tasks[0]);
        }

        /// <summary>
        /// Removes the empty row that stands for a group once the group has a task.
        /// </summary>
        void RemoveEmptyRow(string group)
        {
            ObjectListView grid = CurrentGrid;
            // Example: if group "Safety" has an empty row and a row "Lock out power", it has one
            // empty row out of two, so the empty row is removed.
            List<Task> groupTasks = grid.Objects.Cast<Task>().Where(t => t.GroupName == group).ToList();
            List<Task> emptyRows = groupTasks.Where(t => t.Description.Trim().Length == 0).ToList();
            // A group whose rows are all empty keeps them, so a new group stays visible until it
            // has a described task.
            if (emptyRows.Count > 0 && emptyRows.Count < groupTasks.Count)
            {
                grid.RemoveObjects(emptyRows);
                ReorderTasks(grid, true);
            }
        }

        /// <summary>
        /// Numbers the tasks 1, 2, 3 in display order; with rebuild the grid shows the new numbers.
        /// </summary>
        void ReorderTasks(ObjectListView grid, bool rebuild)
        {
            // Numbers follow the order of grid.Objects, so a drag or an insert decides the new
            // numbers; OrderId is a double but gets only whole numbers here.
            int orderId = 0;
            foreach (Task task in grid.Objects)
            {
                task.OrderId = ++orderId;
            }
            // Set even when no number changed.
            taskIsDirty = true;
            if (rebuild)
                grid.BuildList();
        }

        /// <summary>
        /// Dropped tasks join the group of the task they were dropped on (or of the last task
        /// when dropped below it), and the tasks are renumbered in the order then shown.
        /// </summary>
        void ObjectListView_ModelDropped(object sender, ModelDropEventArgs e)
        {
            ObjectListView grid = (ObjectListView)sender;
            // With no target model, the drop was below the rows, and the group comes from the last
            // row not being dragged. This is null when every row is being dragged or the grid is
            // empty.
            Task target = e.TargetModel as Task ?? grid.Objects.Cast<Task>().LastOrDefault(t => !e.SourceModels.Contains(t));
            if (target != null)
            {
                foreach (Task task in e.SourceModels)
                    task.GroupName = target.GroupName;
                grid.BuildList();
            }
            // Runs even when there is no target, so the order after any drop is renumbered.
            ReorderTasks(grid, true);
        }

        /// <summary>
        /// A task edited in place is saved with the tab, and its group loses its empty row.
        /// </summary>
        private void TaskGrid_CellEditFinished(object sender, CellEditEventArgs e)
        {
            taskIsDirty = true;
            // If the edited row was the group's placeholder, it now has text and nothing is
            // removed. If it was another row of the group, the placeholder is removed.
            RemoveEmptyRow(((Task)e.RowObject).GroupName);
        }

        /// <summary>
        /// The row at the drop place is selected.
        /// </summary>
        void ObjectListView_Dropped(object sender, OlvDropEventArgs e)
        {
            ObjectListView grid = (ObjectListView)sender;
            // Clamped to the last row, because a drop below the rows can give an index past the
            // end. Example: 5 rows and drop index 5 select row 4.
            grid.SelectedIndex = Math.Min(e.DropTargetIndex, grid.Items.Count - 1);
            grid.Focus();
        }

        #endregion

        #region --- Skills, Links and SMEs ---

        /// <summary>
        /// A row for each session skill: its name, and its entry and effective level lists set to
        /// the levels stored.
        /// </summary>
        private void SetSkillRatings()
        {
            // Only the controls tagged with a SessionSkill are built rows, so the three header
            // captions stay. ToList copies the matches, so removing controls does not disturb the
            // loop.
            foreach (Control control in gbSkillRatings.Controls.Cast<Control>().Where(c => c.Tag is SessionSkill).ToList())
            {
                gbSkillRatings.Controls.Remove(control);
                // Removing a control does not free it; Dispose does.
                control.Dispose();
            }
            Session session = CurrentSession;
            if (session == null)
                return;
            // Rows start below the header captions and step down 30 pixels: the first skill at 50,
            // the second at 80.
            int top = 50;
            foreach (SessionSkill skill in session.SessionSkills)
            {
                List<KeyValueEntity> ratings = new BRAVEDOR.FenlaRex.SkillPro.Process.Session().SkillTypeRatings(skill.SkillTypeId);
                gbSkillRatings.Controls.Add(new Label() { Text = skill.SkillDescription, Tag = skill, Location = new System.Drawing.Point(12, top + 3), AutoSize = true });
                ComboBox entry = new ComboBox() { Name = "ddEntryLevel" + skill.SkillTypeId, Tag = skill, Location = new System.Drawing.Point(250, top), DropDownStyle = ComboBoxStyle.DropDownList };
                ComboBox effective = new ComboBox() { Name = "ddEffectiveLevel" + skill.SkillTypeId, Tag = skill, Location = new System.Drawing.Point(420, top), DropDownStyle = ComboBoxStyle.DropDownList };
                gbSkillRatings.Controls.Add(entry);
                gbSkillRatings.Controls.Add(effective);
                AssemblyFramework.PopulateComboBox(ref entry, ratings, false);
                AssemblyFramework.PopulateComboBox(ref effective, new List<KeyValueEntity>(ratings), false);
                // Levels are matched by their text key, and a level of 0 or less is treated as not
                // set.
                entry.SelectedValue = skill.EntryId > 0 ? skill.EntryId.ToString() : "";
                effective.SelectedValue = skill.EffectiveLevelId > 0 ? skill.EffectiveLevelId.ToString() : "";
                top += 30;
            }
        }

        /// <summary>
        /// The session's saved tasks with a check column for each session skill, named by its skill
        /// type id.
        /// </summary>
        private void SetLinkTaskList()
        {
            // The first four columns are the fixed ones built in the designer; skill columns from
            // an earlier call are removed before new ones are added.
            while (dlLinkTasks.Columns.Count > 4)
                dlLinkTasks.Columns.RemoveAt(4);
            Session session = CurrentSession;
            if (session == null)
                return;
            DataTable table = new DataTable();
            table.Columns.Add("OrderId", typeof(double));
            table.Columns.Add("TaskId", typeof(int));
            table.Columns.Add("Description", typeof(string));
            table.Columns.Add("Criticality", typeof(double));
            // Each skill gets a true/false column named by its skill type id.
            // dlLinkTasks_CellEditFinished turns AspectName back into that id, so the name must
            // stay the bare number.
            foreach (SessionSkill skill in session.SessionSkills)
                table.Columns.Add(skill.SkillTypeId.ToString(), typeof(bool)).Caption = skill.SkillDescription;
            // Only saved tasks, which have an Id, and tasks with a description get a row, because
            // links are keyed by task id.
            foreach (Task task in session.Tasks.Where(t => t.Id.HasValue && t.Description.Trim().Length > 0))
            {
                DataRow row = table.Rows.Add(task.OrderId, task.Id.Value, task.Description, task.ImportanceRounded);
                foreach (SessionSkill skill in session.SessionSkills)
                    row[skill.SkillTypeId.ToString()] = session.LinkedTasks.Exists(l => l.SkillTypeId == skill.SkillTypeId && l.TaskId == task.Id);
            }
            dlLinkTasks.DataSource = table;
        }

        /// <summary>
        /// A link switched on or off is stored at once.
        /// </summary>
        private void dlLinkTasks_CellEditFinished(object sender, CellEditEventArgs e)
        {
            Session session = CurrentSession;
            DataRowView row = (DataRowView)e.RowObject;
            // The column name is the skill type id, as SetLinkTaskList named it.
            int skillTypeId = Convert.ToInt32(e.Column.AspectName);
            int taskId = (int)row["TaskId"];
            LinkedTask linkedTask = session.LinkedTasks.Find(l => l.SkillTypeId == skillTypeId && l.TaskId == taskId);
            // Only a box switched off that had a stored link deletes that link here. In both cases
            // the session's link list is then rebuilt and saved.
            if (!(bool)row[e.Column.AspectName] && linkedTask != null)
            {
                new BRAVEDOR.FenlaRex.SkillPro.Process.Task().DeleteSkillTaskRelationship(linkedTask, session.SessionId);
            }
            session.LinkedTasks = BuildLinkTaskList(session);
            session.LinkedTasksIsDirty = true;
            // activeTab is set to the link tab before Save, whatever tab the form is on.
            activeTab = tabLinkTasks;
            Save();
        }

        private void lvSME_CellEditFinished(object sender, CellEditEventArgs e)
        {
            try
            {
                // A failure is shown as a message instead of being thrown. The profile is reloaded
                // either way, so the list shows what storage holds.
                new BRAVEDOR.FenlaRex.SkillPro.Process.SME().SaveSME(CurrentSession.SessionId, (SME)e.RowObject);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "SME", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            ReloadProfile(((SkillProMain)MdiParent).CurrentProfile.CurrentSessionIndex);
            InitializeSMEs();
        }

        private void btnEditSME_Click(object sender, EventArgs e)
        {
            SME sme = lvSME.SelectedObject as SME;
            if (sme == null)
                ValidationMessageAlert("An SME must be selected.");
            else
                DisplaySMEDetail(sme);
        }

        /// <summary>
        /// The profile as stored, showing the session at the index.
        /// </summary>
        private void ReloadProfile(int sessionIndex)
        {
            SkillProMain main = (SkillProMain)MdiParent;
            // Replaces the main window's profile with a new copy read by id, so any in-memory
            // changes not yet saved are lost.
            main.CurrentProfile = new BRAVEDOR.FenlaRex.SkillPro.Process.Profile().RetrieveProfile(main.CurrentProfile.ProfileId);
            // The index is set on the new profile object, so CurrentSession reads that session
            // from now on.
            main.CurrentProfile.CurrentSessionIndex = sessionIndex;
        }

        #endregion
    }
}
