using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Security.Cryptography;
using BRAVEDOR.FenlaRex.SkillPro.Common.Data;

namespace BRAVEDOR.FenlaRex.SkillPro.UI.Common
{
    public class AssemblyFramework
    {
        #region Enumerations
        /// <summary>
        /// These are compared by value in the UI, so keep the declaration order when inserting
        /// entries.
        /// </summary>
        internal enum EditMenuOptions : int
        {
            Cut,
            Copy,
            Paste,
            Undo
        }

        internal enum Forms : int
        {
            Login,
            Registration,
            ProfileOptions,
            ProfileOrganization,
            ProfileType,
            ProfileSkills,
            ProfileSession,
            ProfileDetails,
            ProfileSummaryConfirmation,
            ProfileSummaryValidation,
            ProfileSummaryInformation,
            ProfileSummaryTitle,
            ProfileManagement
        }

        /// <summary>
        /// Enum for group tasks actions
        /// </summary>
        public enum GroupAction : int
        {
            Update,
            Delete,
            Cancel
        }

        internal enum ListTypes : int
        {
            States,
            InformationReleases,
            ProfilePurposes,
            Organizations,
            Race,
            JobStatus,
            Sessions
        }

        internal enum NavigationTypes : int
        {
            Previous,
            Next
        }

        /// <summary>
        /// The values are set explicitly, so LinkTasks is 3 and Skills is 4 even though Skills is
        /// declared first. Cast to int, the tabs run BasicInfo 0, CreateTasks 1, EditTasks 2,
        /// LinkTasks 3, Skills 4, SMEInfo 5.
        /// </summary>
        internal enum ProfileDetailTabs : int
        {
            BasicInfo,
            CreateTasks,
            EditTasks,
            Skills = 4,
            LinkTasks = 3,
            SMEInfo = 5
        }
        #endregion

        #region Class Level Variable

        static Tasks m_taskList = new Tasks();
        static List<KeyValueEntity> m_jobList = new List<KeyValueEntity>();
        static bool m_jobsPending;
        static bool m_tasksPending;

        #endregion

        #region Global Constants
        /// <summary>
        /// Gets or sets the required field background color.
        /// </summary>
        /// <value>The required font color.</value>
        public static Color RequiredFieldBackground = System.Drawing.Color.AliceBlue;

        #endregion

        #region Public Properties
        /// <summary>
        /// Every read creates the folder if it is missing, including any parent folders, so callers
        /// can write into it straight away. The path depends on the running product's name.
        /// </summary>
        public static string ApplicationUserDirectory
        {
            get
            {
                // Get the user profile and add the application name to it along with tasks since this is the path for things like Tasks
                string sPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Contoso\" + System.Windows.Forms.Application.ProductName + @"\Tasks";

                // Make sure the path is created 
                if (!Directory.Exists(sPath))
                {
                    Directory.CreateDirectory(sPath);
                }

                return sPath;
            }
        }
        /// <summary>
        /// Unlike ApplicationUserDirectory, this path is fixed and the folder is not created here.
        /// Callers must handle the case where it does not exist.
        /// </summary>
        public static string ApplicationUserDatabaseDirectory
        {
            get
            {
                // Get the user profile and add the application name to it along with the resources folder
                string sPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Contoso\SkillPro\Resources";
 
                return sPath;
            }
        }

        /// <summary>
        /// The cache is filled once per process and shared by every caller. Callers that bind to
        /// the returned list right away may see zero items on the first call.
        /// </summary>
        public static List<KeyValueEntity> JobList()
        {
            // Derive JobList object list
            if (m_jobList.Count == 0)
            {
                PopulateJobs();
            }

            return m_jobList;
        }

        public static Tasks TaskList()
        {
            // Derive the task list from the jobs fetched so far
            if (m_taskList.Count == 0)
            {
                PopulateTasks();
            }

            return m_taskList;
        }

        #endregion

        /// <summary>
        /// This runs only until its first await and then returns, so JobList() can hand back
        /// m_jobList while it is still empty; the entries appear later on the same list instance.
        /// Any failure is swallowed and leaves the list empty, so the next JobList() call tries the
        /// request again. A call while the request is pending starts no second one.
        /// </summary>
        private static async void PopulateJobs()
        {
            if (m_jobList.Count == 0 && !m_jobsPending)
            {
                m_jobsPending = true;
                try
                {
                    using (HttpClient client = new HttpClient())
                    {
                        client.BaseAddress = new Uri(Properties.Settings.Default.OccupationsServiceAddress);
                        client.DefaultRequestHeaders.Accept.Clear();
                        client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/xml"));
                        client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(string.Format("{0}:{1}", "<onet-username>", "<onet-password>"))));
                        // The response status is not checked. An error body is read like a normal
                        // one, and when it fails to deserialize, the catch below leaves m_jobList
                        // unchanged.
                        using (HttpContent content = (await client.GetAsync("occupations?start=1;end=20000;")).Content)
                        {
                            // Get the xml data
                            string data = await content.ReadAsStringAsync();
                            try
                            {
                                // Convert the string to the reader object
                                XmlReader xr = ToXmlReader(data);

                                // instance of serializer with new object
                                XmlSerializer xs = new XmlSerializer(typeof(BRAVEDOR.FenlaRex.SkillPro.Common.Data.ONET.occupations));

                                // Deserialize object
                                BRAVEDOR.FenlaRex.SkillPro.Common.Data.ONET.occupations jobs = ((BRAVEDOR.FenlaRex.SkillPro.Common.Data.ONET.occupations)xs.Deserialize(xr));

                                // Iterate through list
                                foreach (BRAVEDOR.FenlaRex.SkillPro.Common.Data.ONET.occupationsOccupation occupation in jobs.occupation)
                                {
                                    m_jobList.Add(new KeyValueEntity(occupation.code, occupation.title));
                                }
                            }
                            catch (Exception ex)
                            {
                                ex.ToString();
                            }
                        }
                    }

                }
                catch (Exception)
                {
                }
                finally
                {
                    m_jobsPending = false;
                }
            }
        }

        private static async void PopulateTasks()
        {
            if (m_jobList.Count > 0 && !m_tasksPending)
            {
                m_tasksPending = true;
                try
                {
                    using (HttpClient client = new HttpClient())
                    {
                        client.BaseAddress = new Uri(Properties.Settings.Default.OccupationsServiceAddress);
                        client.DefaultRequestHeaders.Accept.Clear();
                        client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/xml"));
                        client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(string.Format("{0}:{1}", "<onet-username>", "<onet-password>"))));

                        // Iterate through the job list in order to get all the jobs.
                        foreach (KeyValueEntity job in m_jobList)
                        {
                            // Derive the extension
                            var extension = string.Format("occupations/{0}/details/tasks", job.Key);
                            using (HttpContent content = (await client.GetAsync(extension)).Content)
                            {
                                // Get the xml data
                                string data = await content.ReadAsStringAsync();
                                try
                                {
                                    // Convert the string to the reader object
                                    XmlReader xr = ToXmlReader(data);

                                    // instance of serializer with new object
                                    XmlSerializer xs = new XmlSerializer(typeof(BRAVEDOR.FenlaRex.SkillPro.Common.Data.ONET.tasks));

                                    // Deserialize object
                                    BRAVEDOR.FenlaRex.SkillPro.Common.Data.ONET.tasks CareerTasks = ((BRAVEDOR.FenlaRex.SkillPro.Common.Data.ONET.tasks)xs.Deserialize(xr));

                                    // Iterate through list
                                    foreach (BRAVEDOR.FenlaRex.SkillPro.Common.Data.ONET.tasksTask task in CareerTasks.task)
                                    {
                                        // Instance of this object
                                        var newTask = new BRAVEDOR.FenlaRex.SkillPro.Common.Data.Task();
                                        newTask.OccupationalTaskCode = task.id.ToString();
                                        newTask.OriginalOccupationalJobCode = job.Key;
                                        newTask.OriginalOccupationalTaskCode = task.id.ToString();
                                        newTask.Description = task.statement;
                                        newTask.OccupationalJobCode = job.Key;
                                        newTask.OccupationalJobTitle = job.Value;

                                        // Add the task
                                        m_taskList.Add(newTask);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    ex.ToString();
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
                finally
                {
                    m_tasksPending = false;
                }
            }
        }

        /// <summary>
        /// Fragment conformance lets the reader accept input that has no single document wrapper.
        /// The caller owns the returned reader.
        /// </summary>
        public static XmlReader ToXmlReader(string value)
        {
            XmlReaderSettings settings = new XmlReaderSettings
            {
                ConformanceLevel = ConformanceLevel.Fragment,
                IgnoreWhitespace = true,
                IgnoreComments = true
            };
            XmlReader reader = XmlReader.Create(new StringReader(value), settings);
            // This moves to the first node, which is the XML declaration if there is one,
            // otherwise the root element, because whitespace and comments are skipped. Deserialize
            // continues from that position.
            reader.Read();
            return reader;
        }

        #region Internal Methods
        /// <summary>
        /// Keys are compared with ordinal, case-sensitive equality, and the first match wins. The
        /// result is null when nothing matches. Every item must be a KeyValueEntity, or the cast in
        /// the foreach throws InvalidCastException.
        /// </summary>
        internal static KeyValueEntity FindComboBoxListItem(ComboBox comboBox, string value)
        {
            // Return value
            KeyValueEntity foundItem = null;

            // Iterate through the ComboBox
            foreach (KeyValueEntity keyValueEntity in comboBox.Items)
            {
                // Determine if value has been found
                if (keyValueEntity.Key == value)
                {
                    // Assign the object item
                    foundItem = keyValueEntity;
                    break;
                }
            }

            // Return the object
            return foundItem;
        }

        /// <summary>
        /// Matching ignores case by lowering both sides with the current culture. A null value, or
        /// an item with a null Value, throws NullReferenceException. The result is the first match,
        /// or null when nothing matches.
        /// </summary>
        internal static KeyValueEntity FindComboBoxListItemByText(ComboBox comboBox, string value)
        {
            // Return value
            KeyValueEntity foundItem = null;

            // Iterate through the ComboBox
            foreach (KeyValueEntity keyValueEntity in comboBox.Items)
            {
                // Determine if value has been found
                if (keyValueEntity.Value.ToLower() == value.ToLower())
                {
                    // Assign the object item
                    foundItem = keyValueEntity;
                    break;
                }
            }

            // Return the object
            return foundItem;
        }

        /// <summary>
        /// DisplayMember and ValueMember are set before DataSource so the binding picks them up
        /// when it is attached.
        /// </summary>
        internal static void PopulateComboBox(ref ComboBox comboBox, AssemblyFramework.ListTypes listType)
        {
            // Set the Binding Source
            BindingSource source = new BindingSource();

            // Establish the objects that will be used for display the data
            comboBox.DisplayMember = "Value";
            comboBox.ValueMember = "Key";

            // Determine the data source
            switch (listType)
            {
                case ListTypes.InformationReleases:
                    source.DataSource = new Process.Profile().RetrieveInformationReleases();
                    break;

                case ListTypes.JobStatus:
                    source.DataSource = new Process.Session().RetrieveJobStatuses();
                    break;

                case ListTypes.States:
                    source.DataSource = Process.Utilities.RetrieveStates();
                    break;

                case ListTypes.Organizations:
                    source.DataSource = new Process.Profile().RetrieveProfileOrganizations();
                    // For Organizations, and also for Sessions, SelectedValue returns the display
                    // text rather than the key. Code that reads these combos must match on text.
                    comboBox.ValueMember = "Value";
                    break;

                case ListTypes.ProfilePurposes:
                    source.DataSource = new Process.Profile().RetrieveProfilePurposes();
                    break;

                case ListTypes.Race:
                    source.DataSource = new Process.Session().RetrieveRaceEthnicities();
                    break;

                case ListTypes.Sessions:
                    source.DataSource = new Process.Profile().RetrieveProfileOrganizations();
                    comboBox.ValueMember = "Value";
                    break;
                // An unhandled list type binds an empty BindingSource, so the combo shows no items
                // and raises no error.
                default:
                    break;
            }
            // Bind the ComboBox
            comboBox.DataSource = source;
        }

        /// <summary>
        /// This overload always sorts, which reorders dataList for the caller as well.
        /// </summary>
        internal static void PopulateComboBox(ref ComboBox comboBox, List<KeyValueEntity> dataList)
        {
            // Bind the data with an alphabetical sort
            PopulateComboBox(ref comboBox, dataList, true);
        }

        internal static void PopulateComboBox(ref ComboBox comboBox, List<KeyValueEntity> dataList, bool sortList)
        {
            // Set the Binding Source
            BindingSource source = new BindingSource();
            comboBox.DisplayMember = "Value";
            comboBox.ValueMember = "Key";
            if (sortList == true)
            {
                // This sorts the caller's list in place, so the caller sees the new order
                // afterwards. CompareTo is culture-sensitive, and a null Value throws here.
                dataList.Sort((kve1, kve2) => kve1.Value.CompareTo(kve2.Value));
            }
            source.DataSource = dataList;

            comboBox.DataSource = source;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Method to get the encoding for the text file in order
        /// to get a StreamReader object from the file in order
        /// to process it accordingly
        /// </summary>
        /// <param name="srcFile">Original text file</param>
        /// <returns>Text file encoding</returns>
        public static Encoding GetFileEncoding(string srcFile)
        {
            // *** Detect byte order mark if any - otherwise assume default
            Encoding enc = Encoding.Default;
            byte[] buffer = new byte[5];
            // The stream is closed before any check, so only the first five bytes are ever read. A
            // missing file throws FileNotFoundException to the caller.
            FileStream file = new FileStream(srcFile, FileMode.Open);
            file.Read(buffer, 0, 5);
            file.Close();
            // The buffer starts zeroed, and Read may return fewer than 5 bytes. A short or empty
            // file is compared against zeros and ends up with Encoding.Default, the system ANSI
            // code page on .NET Framework.
            if (buffer[0] == 0xef && buffer[1] == 0xbb && buffer[2] == 0xbf)
            {
                enc = Encoding.UTF8;
            }
            else if (buffer[0] == 0xfe && buffer[1] == 0xff)
            {
                enc = Encoding.BigEndianUnicode;
            }
            else if (buffer[0] == 0 && buffer[1] == 0 && buffer[2] == 0xfe && buffer[3] == 0xff)
            {
                enc = new UTF32Encoding(true, true);
            }
            else if (buffer[0] == 0x2b && buffer[1] == 0x2f && buffer[2] == 0x76)
            {
                enc = Encoding.UTF7;
            }
            return enc;
        }

        /// <summary>
        /// Method to return the StreamReader object, allowing the file to be processed accordingly
        /// </summary>
        /// <param name="srcFile">Text file being used as input into the method</param>
        /// <returns>StreamReader object using the file encoding</returns>
        public static StreamReader OpenStreamReaderWithEncoding(string srcFile)
        {
            // Get the encoding
            Encoding enc = GetFileEncoding(srcFile);

            // return the stream reader que we want to return it with the encoding
            return new StreamReader(srcFile, enc);
        }
        #endregion
    }
}
