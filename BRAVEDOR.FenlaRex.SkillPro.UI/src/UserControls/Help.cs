using System.IO;
using System.Windows.Forms;

namespace BRAVEDOR.FenlaRex.SkillPro.UI.UserControls
{
    /// <summary>
    /// The tips pane beside each screen.
    /// </summary>
    public class Help : UserControl
    {
        private Label lblTitle;
        private Label lblTips;

        public Help()
        {
            this.lblTitle = new Label() { Dock = DockStyle.Top, Height = 30, Text = "SkillPro Tips", ForeColor = System.Drawing.Color.White, Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold), Padding = new Padding(6) };
            this.lblTips = new Label() { Dock = DockStyle.Fill, ForeColor = System.Drawing.Color.White, Font = new System.Drawing.Font("Arial", 9F), Padding = new Padding(6), Name = "lblTips" };
            this.Controls.Add(this.lblTips);
            this.Controls.Add(this.lblTitle);
        }

        /// <summary>
        /// Shows the tips of the screen named, read from the Tips resource, where each screen's text
        /// follows a line "[FormName]".
        /// </summary>
        public void LoadHelp(string formName)
        {
            this.lblTips.Text = string.Empty;
            using (StreamReader reader = new StreamReader(typeof(Help).Assembly.GetManifestResourceStream("BRAVEDOR.FenlaRex.SkillPro.UI.UserControls.Tips.txt")))
            {
                bool found = false;
                for (string line = reader.ReadLine(); line != null; line = reader.ReadLine())
                {
                    if (line.StartsWith("["))
                        found = line == "[" + formName + "]";
                    else if (found)
                        this.lblTips.Text += line + "\n";
                }
            }
        }
    }

    /// <summary>
    /// The profile navigator of the details screen.
    /// </summary>
    public class ProfileNavigator : UserControl
    {
    }
}
