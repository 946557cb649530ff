/*
 * Checks that the UI's job and task lists are filled from the occupations service only while it
 * runs, and only after the calls return, and that occupational tasks are read from the occupation
 * database. WaitFor pumps the Windows Forms message queue while it waits, so work posted back to
 * this thread can run.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using UIFramework = BRAVEDOR.FenlaRex.SkillPro.UI.Common.AssemblyFramework;

namespace SkillPro.Tests
{
    public class OccupationTests : TestBase
    {
        /// <summary>
        /// Lets the fetches that run on finish, for at most the seconds given.
        /// </summary>
        private static void WaitFor(Func<bool> done, int seconds = 10)
        {
            // Stops at whichever comes first, done or the time limit. A timeout returns silently,
            // so the assertion after the wait is what fails.
            Stopwatch watch = Stopwatch.StartNew();
            while (!done() && watch.Elapsed < TimeSpan.FromSeconds(seconds))
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        [Fact]
        public void JobAndTaskListsComeFromTheOccupationsServiceOnceItAnswers()
        {
            TestData.StopServices();
            // With the services stopped, the list is empty at once and still empty two seconds
            // later.
            Assert.Empty(UIFramework.JobList());
            WaitFor(() => UIFramework.JobList().Count > 0, 2);
            Assert.Empty(UIFramework.JobList());

            TestData.StartServices();
            try
            {
                var jobs = UIFramework.JobList();
                // The second call must not add to the list the first call returned. The extra
                // one-second wait for more than three entries gives duplicates a chance to appear
                // before the exact count is checked.
                UIFramework.JobList();
                WaitFor(() => jobs.Count >= 3);
                WaitFor(() => jobs.Count > 3, 1);
                Assert.Equal(3, jobs.Count);
                Assert.Contains(jobs, j => j.Key == "51-4041.00" && j.Value == "Machinists");

                var tasks = UIFramework.TaskList();
                UIFramework.TaskList();
                WaitFor(() => tasks.Count >= 7);
                WaitFor(() => tasks.Count > 7, 1);
                Assert.Equal(7, tasks.Count);
                var task = tasks.Single(t => t.OccupationalTaskCode == "13301");
                Assert.Equal("51-4041.00", task.OccupationalJobCode);
                Assert.Equal("Machinists", task.OccupationalJobTitle);
                Assert.Equal("Set up, adjust, and operate machine tools to perform machining operations.", task.Description);
            }
            finally
            {
                // Stops the services even when an assertion fails.
                TestData.StopServices();
            }
        }

        [Fact]
        public void OccupationalTasksAreReadFromTheOccupationDatabase()
        {
            var tasks = new BRAVEDOR.FenlaRex.SkillPro.Data.Task().RetrieveOccupationalTaskLists();

            Assert.Equal(5, tasks.Count);
            // All five tasks carry version 25 from the occupation database.
            Assert.All(tasks, t => Assert.Equal(25, t.DatabaseVersion));
            Assert.Contains(tasks, t => t.OccupationalJobCode == "47-2111.00" && t.OccupationalTaskCode == "12170" && t.OccupationalJobTitle == "Electricians");
        }
    }
}
