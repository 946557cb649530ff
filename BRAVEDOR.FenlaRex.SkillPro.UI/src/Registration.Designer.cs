namespace BRAVEDOR.FenlaRex.SkillPro.UI
{
    partial class Registration
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.txtFileLocation = new System.Windows.Forms.TextBox();
            this.btnOpenFileDialog = new System.Windows.Forms.Button();
            this.lblInstructions = new System.Windows.Forms.Label();
            this.lblWelcom = new System.Windows.Forms.Label();
            this.ucHelp = new BRAVEDOR.FenlaRex.SkillPro.UI.UserControls.Help();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();

            // openFileDialog1
            this.openFileDialog1.FileName = "openFileDialog1";

            // splitContainer1
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.AutoScroll = true;
            this.splitContainer1.Panel1.Controls.Add(this.txtFileLocation);
            this.splitContainer1.Panel1.Controls.Add(this.btnOpenFileDialog);
            this.splitContainer1.Panel1.Controls.Add(this.lblInstructions);
            this.splitContainer1.Panel1.Controls.Add(this.lblWelcom);
            this.splitContainer1.Panel2.AutoScroll = true;
            this.splitContainer1.Panel2.Controls.Add(this.ucHelp);
            this.splitContainer1.Size = new System.Drawing.Size(1016, 676);
            this.splitContainer1.SplitterDistance = 805;
            this.splitContainer1.TabIndex = 23;

            // txtFileLocation
            this.txtFileLocation.Location = new System.Drawing.Point(73, 102);
            this.txtFileLocation.Name = "txtFileLocation";
            this.txtFileLocation.Size = new System.Drawing.Size(491, 20);
            this.txtFileLocation.TabIndex = 29;
            this.txtFileLocation.Tag = "File Location";

            // btnOpenFileDialog
            this.btnOpenFileDialog.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOpenFileDialog.Location = new System.Drawing.Point(579, 102);
            this.btnOpenFileDialog.Name = "btnOpenFileDialog";
            this.btnOpenFileDialog.Size = new System.Drawing.Size(69, 20);
            this.btnOpenFileDialog.TabIndex = 28;
            this.btnOpenFileDialog.Text = "Browse";
            this.btnOpenFileDialog.UseVisualStyleBackColor = true;
            this.btnOpenFileDialog.Click += new System.EventHandler(this.btnOpenFileDialog_Click);

            // lblInstructions
            this.lblInstructions.AutoSize = true;
            this.lblInstructions.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInstructions.Location = new System.Drawing.Point(70, 63);
            this.lblInstructions.Name = "lblInstructions";
            this.lblInstructions.Size = new System.Drawing.Size(242, 15);
            this.lblInstructions.TabIndex = 27;
            this.lblInstructions.Text = "Enter the path to your SkillPro license file.";

            // lblWelcom
            this.lblWelcom.AutoSize = true;
            this.lblWelcom.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblWelcom.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.lblWelcom.Location = new System.Drawing.Point(26, 30);
            this.lblWelcom.Name = "lblWelcom";
            this.lblWelcom.Size = new System.Drawing.Size(142, 16);
            this.lblWelcom.TabIndex = 24;
            this.lblWelcom.Text = "Register an analyst";

            // ucHelp
            this.ucHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ucHelp.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ucHelp.BackColor = System.Drawing.SystemColors.HotTrack;
            this.ucHelp.Location = new System.Drawing.Point(5, 0);
            this.ucHelp.Name = "ucHelp";
            this.ucHelp.Size = new System.Drawing.Size(202, 676);
            this.ucHelp.TabIndex = 15;

            // Registration
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(1016, 734);
            this.Controls.Add(this.splitContainer1);
            this.Name = "Registration";
            this.ShowIcon = false;
            this.Text = "Register Analyst";
            this.Load += new System.EventHandler(this.Registration_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Registration_FormClosed);
            this.Controls.SetChildIndex(this.splitContainer1, 0);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Label lblWelcom;
        private BRAVEDOR.FenlaRex.SkillPro.UI.UserControls.Help ucHelp;
        private System.Windows.Forms.TextBox txtFileLocation;
        private System.Windows.Forms.Button btnOpenFileDialog;
        private System.Windows.Forms.Label lblInstructions;
    }
}
