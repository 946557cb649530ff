/*
 * A fixed-size modal prompt. The constructor sets the caption, the prompt and the length limit;
 * the caller runs ShowDialog, checks for OK and then reads Response.
 */
using System;
using System.Windows.Forms;

namespace BRAVEDOR.FenlaRex.SkillPro.UI
{
    /// <summary>
    /// Asks for one line of text; Response is the text entered when the dialog closes with OK.
    /// </summary>
    public class InputBox : Form
    {
        private Label lblPrompt;
        private TextBox txtResponse;
        private Button btnOK;
        private Button btnCancel;

        public InputBox(string prompt, string title, int maxLength)
        {
            this.InitializeComponent();
            this.Text = title;
            this.lblPrompt.Text = prompt;
            // Caps how many characters can be typed; the task screen passes 355 for a task
            // description and 100 for a group name.
            this.txtResponse.MaxLength = maxLength;
        }

        /// <summary>
        /// Hides the characters typed, for passwords.
        /// </summary>
        public bool MaskInput
        {
            get { return this.txtResponse.UseSystemPasswordChar; }
            set { this.txtResponse.UseSystemPasswordChar = value; }
        }

        public string Response
        {
            get { return this.txtResponse.Text; }
            // Setting this before ShowDialog pre-fills the box.
            set { this.txtResponse.Text = value; }
        }

        /// <summary>
        /// The OK and Cancel buttons are the accept and cancel buttons, so Enter and Escape close
        /// the dialog with OK and Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblPrompt = new Label() { Location = new System.Drawing.Point(12, 12), Size = new System.Drawing.Size(360, 20), Name = "lblPrompt" };
            this.txtResponse = new TextBox() { Location = new System.Drawing.Point(12, 36), Size = new System.Drawing.Size(360, 20), Name = "txtResponse" };
            this.btnOK = new Button() { Location = new System.Drawing.Point(216, 68), Size = new System.Drawing.Size(75, 26), Text = "OK", DialogResult = DialogResult.OK, Name = "btnOK" };
            this.btnCancel = new Button() { Location = new System.Drawing.Point(297, 68), Size = new System.Drawing.Size(75, 26), Text = "Cancel", DialogResult = DialogResult.Cancel, Name = "btnCancel" };
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(384, 106);
            this.Controls.AddRange(new Control[] { this.lblPrompt, this.txtResponse, this.btnOK, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
        }
    }
}
