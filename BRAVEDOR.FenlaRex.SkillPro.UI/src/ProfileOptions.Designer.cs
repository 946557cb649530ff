namespace BRAVEDOR.FenlaRex.SkillPro.UI
{
    partial class ProfileOptions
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
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.optManageExisting = new System.Windows.Forms.RadioButton();
            this.optCreateNew = new System.Windows.Forms.RadioButton();
            this.lblInstructions = new System.Windows.Forms.Label();
            this.lblWelcom = new System.Windows.Forms.Label();
            this.ucHelp = new BRAVEDOR.FenlaRex.SkillPro.UI.UserControls.Help();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();

            // splitContainer1
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.AutoScroll = true;
            this.splitContainer1.Panel1.Controls.Add(this.optManageExisting);
            this.splitContainer1.Panel1.Controls.Add(this.optCreateNew);
            this.splitContainer1.Panel1.Controls.Add(this.lblInstructions);
            this.splitContainer1.Panel1.Controls.Add(this.lblWelcom);
            this.splitContainer1.Panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.splitContainer1_Panel1_Paint);
            this.splitContainer1.Panel2.AutoScroll = true;
            this.splitContainer1.Panel2.Controls.Add(this.ucHelp);
            this.splitContainer1.Size = new System.Drawing.Size(1016, 676);
            this.splitContainer1.SplitterDistance = 805;
            this.splitContainer1.TabIndex = 24;

            // optManageExisting
            this.optManageExisting.AutoSize = true;
            this.optManageExisting.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.optManageExisting.Location = new System.Drawing.Point(132, 137);
            this.optManageExisting.Name = "optManageExisting";
            this.optManageExisting.Size = new System.Drawing.Size(132, 19);
            this.optManageExisting.TabIndex = 28;
            this.optManageExisting.TabStop = true;
            this.optManageExisting.Text = "Manage my profiles";
            this.optManageExisting.UseVisualStyleBackColor = true;

            // optCreateNew
            this.optCreateNew.AutoSize = true;
            this.optCreateNew.Checked = true;
            this.optCreateNew.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.optCreateNew.Location = new System.Drawing.Point(132, 99);
            this.optCreateNew.Name = "optCreateNew";
            this.optCreateNew.Size = new System.Drawing.Size(125, 19);
            this.optCreateNew.TabIndex = 27;
            this.optCreateNew.TabStop = true;
            this.optCreateNew.Text = "Create new profile";
            this.optCreateNew.UseVisualStyleBackColor = true;

            // lblInstructions
            this.lblInstructions.AutoSize = true;
            this.lblInstructions.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInstructions.Location = new System.Drawing.Point(70, 60);
            this.lblInstructions.Name = "lblInstructions";
            this.lblInstructions.Size = new System.Drawing.Size(158, 15);
            this.lblInstructions.TabIndex = 26;
            this.lblInstructions.Text = "What would you like to do?";

            // lblWelcom
            this.lblWelcom.AutoSize = true;
            this.lblWelcom.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblWelcom.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.lblWelcom.Location = new System.Drawing.Point(25, 30);
            this.lblWelcom.Name = "lblWelcom";
            this.lblWelcom.Size = new System.Drawing.Size(113, 16);
            this.lblWelcom.TabIndex = 24;
            this.lblWelcom.Text = "Profile Options";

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

            // ProfileOptions
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(1016, 734);
            this.Controls.Add(this.splitContainer1);
            this.Name = "ProfileOptions";
            this.Text = "Profile Management";
            this.Load += new System.EventHandler(this.ProfileOptions_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ProfileOptions_FormClosed);
            this.Controls.SetChildIndex(this.splitContainer1, 0);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Label lblWelcom;
        private BRAVEDOR.FenlaRex.SkillPro.UI.UserControls.Help ucHelp;
        private System.Windows.Forms.RadioButton optManageExisting;
        private System.Windows.Forms.RadioButton optCreateNew;
        private System.Windows.Forms.Label lblInstructions;
    }
}
