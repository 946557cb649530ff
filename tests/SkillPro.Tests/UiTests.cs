/*
 * End-to-end tests of the screens. Each test saves its analysts and profiles through TestData,
 * opens the main window in a UiDriver and steers it by control names and private handlers. It then
 * checks both the screen shown and what the process layer reads back from the database. Answers to
 * dialogs are queued with Then before the click or menu that opens them. The helpers log in, type
 * keys, drop list rows and fill in file and input dialogs.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using BRAVEDOR.Common.UI.CustomListControl;
using BRAVEDOR.FenlaRex.SkillPro.UI;
using Xunit;
using AnalystProcess = BRAVEDOR.FenlaRex.SkillPro.Process.Analyst;

namespace SkillPro.Tests
{
    public class UiTests : TestBase
    {
        private static void Select(ObjectListView list, Func<object, bool> model)
        {
            // First throws if no row matches, so a missing analyst fails here, not later.
            list.SelectedItem = list.Items.Cast<OLVListItem>().First(i => model(i.RowObject));
        }

        private static void LogIn(UiDriver ui, int analystId, string password)
        {
            Select(UiDriver.Find<ObjectListView>(ui.Screen, "lvRegisteredAnalysts"), m => ((BRAVEDOR.FenlaRex.SkillPro.Common.Data.Analyst)m).AnalystId == analystId);
            // Queued before btnNext, because the password dialog opens inside that click. The
            // answer types into the dialog's focused control and closes it with OK.
            ui.Then(form => { Type(form.ActiveControl, password); form.DialogResult = DialogResult.OK; });
            ui.Click(ui.Screen, "btnNext");
        }

        /// <summary>
        /// Types the text into the focused control key by key, as the keyboard does (WM_CHAR).
        /// </summary>
        private static void Type(Control focused, string text)
        {
            // Each character goes through the control's WndProc instead of setting Text, so the
            // control's own key handling sees the input.
            foreach (char key in text)
                UiDriver.Invoke(focused, "WndProc", Message.Create(focused.Handle, 0x0102, (IntPtr)key, IntPtr.Zero));
        }

        /// <summary>
        /// Drops the list's selected rows on the top half of the given row, as a mouse drag does.
        /// </summary>
        private static void DropOn(ObjectListView list, int row)
        {
            // The type is looked up by name in the list control's assembly. Its full name is the
            // key under which the drop handler reads the dragged rows.
            Type dragged = typeof(ObjectListView).Assembly.GetType("BRAVEDOR.Common.UI.CustomListControl.DraggedModels");
            object models = Activator.CreateInstance(dragged, list, list.SelectedObjects);
            System.Drawing.Rectangle bounds = list.Items[row].Bounds;
            // Five pixels right and two below the row's top edge is inside the top half of that
            // row. DragEventArgs take screen coordinates.
            System.Drawing.Point at = list.PointToScreen(new System.Drawing.Point(bounds.X + 5, bounds.Y + 2));
            // Calls the drop handler directly, with no drag-over step, and with Move both allowed
            // and chosen.
            UiDriver.Invoke(list, "OnDragDrop", new DragEventArgs(new DataObject(dragged.FullName, models), 0, at.X, at.Y, DragDropEffects.Move, DragDropEffects.Move));
        }

        [Fact]
        public void LoginListsAnalystsAndAcceptsOnlyTheRightPassword()
        {
            TestData.SaveAnalyst(601);
            using (UiDriver ui = new UiDriver())
            {
                Assert.IsType<Login>(ui.Screen);
                // Column 1 shows the first name, which SaveAnalyst builds as "Ann" plus the id.
                Assert.Contains(UiDriver.Find<ObjectListView>(ui.Screen, "lvRegisteredAnalysts").Items.Cast<ListViewItem>(), i => i.SubItems[1].Text == "Ann601");
                // The tips menu is a toggle: the first click collapses the tips panel and the
                // second brings it back.
                ui.Menu("skillProTipsToolStripMenuItem");
                Assert.True(UiDriver.Find<SplitContainer>(ui.Screen, "splitContainer1").Panel2Collapsed);
                ui.Menu("skillProTipsToolStripMenuItem");
                Assert.False(UiDriver.Find<SplitContainer>(ui.Screen, "splitContainer1").Panel2Collapsed);

                // A wrong password is expected to give the failure message and leave Login on
                // screen.
                LogIn(ui, 601, "wrong");
                Assert.Contains("Authentication Failed: Invalid Password", ui.Messages);
                Assert.IsType<Login>(ui.Screen);

                LogIn(ui, 601, "DEFAULT_PASSWORD_PLACEHOLDER");
                Assert.IsType<ProfileOptions>(ui.Screen);
                Assert.Equal(601, ui.Main.CurrentUser.AnalystId);
                // No version alert is expected here, because this test starts no services.
                Assert.DoesNotContain(ui.Messages, m => m.StartsWith("SkillPro Alert"));
            }
        }

        [Fact]
        public void ExpiredLicenseIsMarkedAndRefusedExceptForAnalyst100()
        {
            // Both licenses expired the day before the test.
            TestData.SaveAnalyst(602, DateTime.Today.AddDays(-1));
            TestData.SaveAnalyst(100, DateTime.Today.AddDays(-1));
            using (UiDriver ui = new UiDriver())
            {
                LogIn(ui, 602, "DEFAULT_PASSWORD_PLACEHOLDER");
                Assert.Contains(ui.Messages, m => m.StartsWith("Expired License"));
                Assert.IsType<Login>(ui.Screen);
                // Refusing the login is also expected to store the analyst as expired.
                Assert.True(new AnalystProcess().RetrieveLicensedUser(602).Expired);

                // Analyst 100 gets in even though the license has expired.
                LogIn(ui, 100, "DEFAULT_PASSWORD_PLACEHOLDER");
                Assert.IsType<ProfileOptions>(ui.Screen);
            }
        }

        [Fact]
        public void DeletingAnAnalystRemovesThemFromTheList()
        {
            TestData.SaveAnalyst(603);
            using (UiDriver ui = new UiDriver())
            {
                ObjectListView list = UiDriver.Find<ObjectListView>(ui.Screen, "lvRegisteredAnalysts");
                Select(list, m => ((BRAVEDOR.FenlaRex.SkillPro.Common.Data.Analyst)m).AnalystId == 603);
                ui.Click(ui.Screen, "btnDelete");

                Assert.DoesNotContain(list.Items.Cast<ListViewItem>(), i => i.SubItems[1].Text == "Ann603");
                Assert.Null(new AnalystProcess().RetrieveLicensedUser(603));
            }
        }

        [Fact]
        public void RegistrationRefusesAnEmptyPathAndEveryLicenseFile()
        {
            string file = System.IO.Path.Combine(TestData.Folder, "new.lic");
            // A license file on disk that the import is expected to refuse.
            System.IO.File.WriteAllBytes(file, new byte[128]);
            using (UiDriver ui = new UiDriver())
            {
                // Calls the link handler directly with null sender and arguments; Pump then lets
                // the screen switch to Registration.
                UiDriver.Invoke(ui.Screen, "llblNotOnList_LinkClicked", null, null);
                ui.Pump();
                Assert.IsType<Registration>(ui.Screen);

                // With the path box still empty, Next is expected to give only the validation
                // message.
                ui.Click(ui.Screen, "btnNext");
                Assert.Contains("Validation: File Location is a required field.", ui.Messages);

                UiDriver.Find<TextBox>(ui.Screen, "txtFileLocation").Text = file;
                ui.Click(ui.Screen, "btnNext");
                Assert.Contains(ui.Messages, m => m.StartsWith("Import Failed"));
                Assert.IsType<Registration>(ui.Screen);
                // No one is logged in after the failed import.
                Assert.Null(ui.Main.CurrentUser);
            }
        }

        [Fact]
        public void ProfileOptionsShowsTheVersionAlertFromTheService()
        {
            TestData.SaveAnalyst(604);
            TestData.StartServices();
            try
            {
                using (UiDriver ui = new UiDriver())
                {
                    LogIn(ui, 604, "DEFAULT_PASSWORD_PLACEHOLDER");
                    Assert.Contains(ui.Messages, m => m.StartsWith("SkillPro Alert: SkillPro 12.0.0.0 is available"));
                }
            }
            finally
            {
                // Runs even when an assertion fails, so no process is left running for later
                // tests.
                TestData.StopServices();
            }
        }
    
        [Fact]
        public void CreatedProfileIsStoredWithItsTasksRatingsLinksAndSMEs()
        {
            TestData.SaveAnalyst(611);
            string taskFile = System.IO.Path.Combine(TestData.Folder, "tasks.txt");
            System.IO.File.WriteAllText(taskFile, "Set up the lathe\r\nMeasure parts with calipers\r\nRecord results<newLine>in the log\r\n", System.Text.Encoding.GetEncoding(1252));
            using (UiDriver ui = new UiDriver())
            {
                LogIn(ui, 611, "DEFAULT_PASSWORD_PLACEHOLDER");
                // From ProfileOptions, Next leads to the skills screen that holds clbSkills.
                ui.Click(ui.Screen, "btnNext");
                CheckedListBox skills = UiDriver.Find<CheckedListBox>(ui.Screen, "clbSkills");
                // Items are found by their displayed names.
                skills.SetItemChecked(skills.Items.IndexOf("Workplace Documents"), true);
                skills.SetItemChecked(skills.Items.IndexOf("Applied Math"), true);
                ui.Click(ui.Screen, "btnNext");
                Form details = ui.Screen;
                Assert.IsType<ProfileDetails>(details);

                UiDriver.Find<TextBox>(details, "txtSessionName").Text = "Shop floor";
                UiDriver.Find<MaskedTextBox>(details, "txtSessionDate").Text = "03/02/2026";
                UiDriver.Find<TextBox>(details, "txtCity").Text = "Dayton";
                UiDriver.Find<TextBox>(details, "txtStateCode").Text = "OH";
                TabControl tabs = UiDriver.Find<TabControl>(details, "tabControl");
                // The tabs are used by index: 1 is task setup, 3 links, 4 skill ratings and 5
                // SMEs.
                tabs.SelectedIndex = 1;
                ui.Pump();

                // Answer for the open-file dialog: the editable combo takes the path and the Open
                // button is pressed. Replace strips a mnemonic ampersand from the button text.
                ui.Then(form =>
                {
                    ComboBox name = AllControls(form).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown);
                    name.Text = taskFile;
                    AllControls(form).OfType<Button>().First(b => b.Text.Replace("&", "") == "Open").PerformClick();
                });
                ui.Menu("importTasksToolStripMenuItem");
                ObjectListView setup = UiDriver.Find<ObjectListView>(details, "lvTaskSetup");
                // One task for each line in the file, so three.
                Assert.Equal(3, setup.Items.Count);

                tabs.SelectedIndex = 4;
                ui.Pump();
                UiDriver.Find<ComboBox>(details, "ddEntryLevel1").SelectedValue = "14";
                UiDriver.Find<ComboBox>(details, "ddEffectiveLevel1").SelectedValue = "15";
                tabs.SelectedIndex = 3;
                ui.Pump();

                DataListView links = UiDriver.Find<DataListView>(details, "dlLinkTasks");
                // The column named "1" belongs to skill type 1; row 0 is the first task.
                ListViewItem.ListViewSubItem cell = links.Items[0].SubItems[links.Columns["1"].Index];
                // A left click on the cell is expected to turn the link on, so the cell then reads
                // "True".
                UiDriver.Invoke(links, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, cell.Bounds.X + 5, cell.Bounds.Y + 5, 0));
                Assert.Equal("True", cell.Text);

                tabs.SelectedIndex = 5;
                ui.Pump();
                ui.Then(form =>
                {
                    UiDriver.Find<TextBox>(form, "txtName").Text = "Kim";
                    UiDriver.Find<TextBox>(form, "txtJobTitle").Text = "Operator";
                    UiDriver.Find<CheckBox>(form, "chkAM").Checked = true;
                    UiDriver.Find<Button>(form, "btnOK").PerformClick();
                });
                ui.Menu("addSMEToolStripMenuItem");
                Assert.Single(UiDriver.Find<ObjectListView>(details, "lvSME").Items.Cast<ListViewItem>());
                // Next on the details screen leads to ProfileManagement; everything checked below
                // is read back from the database after the window is closed.
                ui.Click(details, "btnNext");
                Assert.IsType<ProfileManagement>(ui.Screen);
            }

            var analyst = new AnalystProcess().RetrieveLicensedUser(611);
            var profile = new BRAVEDOR.FenlaRex.SkillPro.Process.Profile().RetrieveProfile(new BRAVEDOR.FenlaRex.SkillPro.Process.Profile().RetrieveProfiles(analyst).Single().ProfileId);
            Assert.Equal(new[] { 1, 4 }, profile.Skills.Where(s => s.IsAssociated).Select(s => s.SkillTypeId).OrderBy(i => i));
            var session = profile.Sessions.Single();
            Assert.Equal("Shop floor", session.SessionName);
            Assert.Equal(new DateTime(2026, 3, 2), session.SessionDate);
            Assert.Equal("OH", session.State);
            Assert.Equal(new[] { "Set up the lathe", "Measure parts with calipers", "Record results" + Environment.NewLine + "in the log" }, session.Tasks.Select(t => t.Description));
            // Tasks are numbered 1, 2, 3 in file order.
            Assert.Equal(new[] { 1.0, 2.0, 3.0 }, session.Tasks.Select(t => t.OrderId));
            var documents = session.SessionSkills.Single(s => s.SkillTypeId == 1);
            Assert.Equal(14, documents.EntryId);
            Assert.Equal(15, documents.EffectiveLevelId);
            // Only the one cell clicked above was linked: skill 1 to the first task.
            var link = session.LinkedTasks.Single();
            Assert.Equal(1, link.SkillTypeId);
            Assert.Equal(session.Tasks[0].Id, link.TaskId);
            var sme = session.SMEs.Single();
            Assert.Equal("Kim", sme.Name);
            Assert.Equal((byte)1, sme.AM);
        }

        private static System.Collections.Generic.IEnumerable<Control> AllControls(Control owner)
        {
            // Depth first, each parent before its children. It is used on dialogs whose controls
            // are not found by name.
            return owner.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(AllControls(c)));
        }

        private static void AnswerFileDialog(UiDriver ui, string file, string button)
        {
            // Same answer as the inline one in the created-profile test, with the button text as a
            // parameter (Open or Save).
            ui.Then(form =>
            {
                AllControls(form).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                AllControls(form).OfType<Button>().First(b => b.Text.Replace("&", "") == button).PerformClick();
            });
        }

        private static void AnswerInputBox(UiDriver ui, string response)
        {
            // Sets the response directly and closes the box with OK, with no typing.
            ui.Then(form => { ((InputBox)form).Response = response; form.DialogResult = DialogResult.OK; });
        }

        /// <summary>
        /// Logs the analyst in and opens their first profile from Manage my profiles.
        /// </summary>
        private static Form OpenProfile(UiDriver ui, int analystId)
        {
            // Picks row 0, so the analyst must already have a profile; SaveLinkedProfile gives
            // them one.
            LogIn(ui, analystId, "DEFAULT_PASSWORD_PLACEHOLDER");
            UiDriver.Find<RadioButton>(ui.Screen, "optManageExisting").Checked = true;
            ui.Click(ui.Screen, "btnNext");
            UiDriver.Find<ObjectListView>(ui.Screen, "lvProfiles").SelectedIndex = 0;
            ui.Click(ui.Screen, "btnOpen");
            return ui.Screen;
        }

        [Fact]
        public void SMEsAreEditedAndDeletedAndASessionIsDeleted()
        {
            TestData.SaveAnalyst(614);
            // Two sessions, each with one SME named "Sam" and its session number.
            var saved = TestData.SaveLinkedProfile(614);
            using (UiDriver ui = new UiDriver())
            {
                Form details = OpenProfile(ui, 614);
                UiDriver.Find<TabControl>(details, "tabControl").SelectedIndex = 5;
                ui.Pump();
                ObjectListView smes = UiDriver.Find<ObjectListView>(details, "lvSME");
                smes.SelectedIndex = 0;
                // Checks that the edit dialog opens filled with the selected SME, then changes
                // only the job title.
                ui.Then(form =>
                {
                    Assert.Equal("Sam 1", UiDriver.Find<TextBox>(form, "txtName").Text);
                    UiDriver.Find<TextBox>(form, "txtJobTitle").Text = "Shift Lead";
                    UiDriver.Find<Button>(form, "btnOK").PerformClick();
                });
                ui.Click(details, "btnEditSME");
                // The edit is expected in the database at once, read by the first session's id.
                Assert.Equal("Shift Lead", new BRAVEDOR.FenlaRex.SkillPro.Process.SME().RetrieveSMEs(saved.Sessions[0].SessionId).Single().JobTitle);

                smes.SelectedIndex = 0;
                // Any confirmation dialog gets the leftmost button.
                ui.Menu("deleteToolStripMenuItem");
                Assert.Empty(smes.Items);
                Assert.Empty(new BRAVEDOR.FenlaRex.SkillPro.Process.SME().RetrieveSMEs(saved.Sessions[0].SessionId));

                // Deleting the shown session is expected to move to Session 2 and leave only that
                // session stored.
                UiDriver.Invoke(details, "lnkDeleteSession_LinkClicked", null, null);
                ui.Pump();
                Assert.Equal("Session 2", UiDriver.Find<TextBox>(details, "txtSessionName").Text);
                Assert.Equal(new[] { saved.Sessions[1].SessionId }, new BRAVEDOR.FenlaRex.SkillPro.Process.Profile().RetrieveProfile(saved.ProfileId).Sessions.Select(s => s.SessionId));

                // Deleting the last session leaves an empty form, so the date box is blank.
                UiDriver.Invoke(details, "lnkDeleteSession_LinkClicked", null, null);
                ui.Pump();
                Assert.Equal("", UiDriver.Find<MaskedTextBox>(details, "txtSessionDate").Text);
            }
        }

        [Fact]
        public void TaskMenuAddsDeletesAndExportsTasks()
        {
            TestData.SaveAnalyst(613);
            int sessionId = TestData.SaveLinkedProfile(613).Sessions[0].SessionId;
            string export = System.IO.Path.Combine(TestData.Folder, "export.txt");
            using (UiDriver ui = new UiDriver())
            {
                Form details = OpenProfile(ui, 613);
                UiDriver.Find<TabControl>(details, "tabControl").SelectedIndex = 1;
                ui.Pump();
                ObjectListView setup = UiDriver.Find<ObjectListView>(details, "lvTaskSetup");

                // Row 4 is Task 1.5, the last task, so the custom task goes after it.
                setup.SelectedIndex = 4;
                AnswerInputBox(ui, "Deburr parts");
                ui.Menu("addCustomTaskToolStripMenuItem");
                AnswerInputBox(ui, "Finishing");
                ui.Menu("addGroupTaskToolStripMenuItem");
                // The expected list below starts with the new group's blank task, so row 1 at this
                // point is Task 1.1, and that is the row deleted.
                setup.SelectedIndex = 1;
                ui.Menu("deleteToolStripMenuItem");
                AnswerFileDialog(ui, export, "Save");
                ui.Menu("exportTasksToolStripMenuItem");

                // The screen and the exported file must both list the same six descriptions.
                Assert.Equal(new[] { "", "Task 1.2", "Task 1.3", "Task 1.4", "Task 1.5", "Deburr parts" },
                    setup.Objects.Cast<BRAVEDOR.FenlaRex.SkillPro.Common.Data.Task>().Select(t => t.Description));
                Assert.Equal(new[] { "", "Task 1.2", "Task 1.3", "Task 1.4", "Task 1.5", "Deburr parts" },
                    System.IO.File.ReadAllLines(export, System.Text.Encoding.GetEncoding(1252)));

                // Row 2 is Task 1.2 before the drop. Dropped on the top half of row 0, it moves
                // ahead of the blank row, and order ids are renumbered 1 to 6.
                setup.SelectedIndex = 2;
                DropOn(setup, 0);
                ui.Pump();
                var shown = setup.Objects.Cast<BRAVEDOR.FenlaRex.SkillPro.Common.Data.Task>().ToList();
                Assert.Equal(new[] { "Task 1.3", "", "Task 1.2", "Task 1.4", "Task 1.5", "Deburr parts" }, shown.Select(t => t.Description));
                Assert.Equal(new[] { 1.0, 2.0, 3.0, 4.0, 5.0, 6.0 }, shown.Select(t => t.OrderId));
                // After leaving the screen, the stored order is expected to match the one shown.
                ui.Click(details, "btnPrevious");
            }

            var tasks = new BRAVEDOR.FenlaRex.SkillPro.Data.Task().RetrieveTasks(sessionId);
            // The blank row belongs to the Finishing group, and the task dropped above it is
            // expected to join that group, so the first two rows are Finishing.
            Assert.Equal(new[] { "Finishing", "Finishing", "Machining", "Machining", "Machining", "Machining" }, tasks.Select(t => t.GroupName));
            Assert.Equal(new[] { "Task 1.3", "", "Task 1.2", "Task 1.4", "Task 1.5", "Deburr parts" }, tasks.Select(t => t.Description));
            Assert.Equal(new[] { 1.0, 2.0, 3.0, 4.0, 5.0, 6.0 }, tasks.Select(t => t.OrderId));
        }

        [Fact]
        public void ProfileManagementListsDeletesAndRestoresProfiles()
        {
            TestData.SaveAnalyst(612);
            int profileId = TestData.SaveLinkedProfile(612).ProfileId;
            using (UiDriver ui = new UiDriver())
            {
                LogIn(ui, 612, "DEFAULT_PASSWORD_PLACEHOLDER");
                UiDriver.Find<RadioButton>(ui.Screen, "optManageExisting").Checked = true;
                ui.Click(ui.Screen, "btnNext");
                Form management = ui.Screen;
                ObjectListView profiles = UiDriver.Find<ObjectListView>(management, "lvProfiles");
                Assert.Equal("Machinist", profiles.Items.Cast<ListViewItem>().Single().SubItems[1].Text);

                profiles.SelectedIndex = 0;
                // Deleting the only profile empties the list of active profiles.
                ui.Click(management, "btnDelete");
                Assert.Empty(profiles.Items);
                UiDriver.Find<CheckBox>(management, "chkShowDeleted").Checked = true;
                ui.Pump();
                profiles.SelectedIndex = 0;
                // A restored profile no longer counts as deleted, so the list of deleted profiles
                // is empty again.
                ui.Click(management, "btnRestore");
                Assert.Empty(profiles.Items);
                UiDriver.Find<CheckBox>(management, "chkShowDeleted").Checked = false;
                ui.Pump();
                // Restoring is expected to set the profile's status back to InProgress.
                Assert.Equal(BRAVEDOR.FenlaRex.SkillPro.Common.AssemblyFramework.StatusCodes.InProgress, new BRAVEDOR.FenlaRex.SkillPro.Process.Profile().RetrieveProfile(profileId).StatusCode);

                profiles.SelectedIndex = 0;
                ui.Click(management, "btnOpen");
                Assert.IsType<ProfileDetails>(ui.Screen);
                Assert.Equal(profileId, ui.Main.CurrentProfile.ProfileId);
                // Opening the profile shows its first session.
                Assert.Equal("Session 1", UiDriver.Find<TextBox>(ui.Screen, "txtSessionName").Text);
            }
        }
    }
}
