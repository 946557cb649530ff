namespace BRAVEDOR.FenlaRex.SkillPro.UI
{
    partial class SkillProMain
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
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.undoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tasksToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newTaskToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addCustomTaskToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addGroupTaskToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importTasksToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportTasksToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.renumberTasksToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addSMEToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.skillProTipsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editToolStripMenuItem,
            this.tasksToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new System.Drawing.Size(1024, 24);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cutToolStripMenuItem,
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem,
            this.undoToolStripMenuItem});
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Text = "&Edit";
            this.cutToolStripMenuItem.Name = "cutToolStripMenuItem";
            this.cutToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X;
            this.cutToolStripMenuItem.Text = "Cu&t";
            this.cutToolStripMenuItem.Click += (sender, e) => this.EditMenu(Common.AssemblyFramework.EditMenuOptions.Cut);
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C;
            this.copyToolStripMenuItem.Text = "&Copy";
            this.copyToolStripMenuItem.Click += (sender, e) => this.EditMenu(Common.AssemblyFramework.EditMenuOptions.Copy);
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V;
            this.pasteToolStripMenuItem.Text = "&Paste";
            this.pasteToolStripMenuItem.Click += (sender, e) => this.EditMenu(Common.AssemblyFramework.EditMenuOptions.Paste);
            this.undoToolStripMenuItem.Name = "undoToolStripMenuItem";
            this.undoToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z;
            this.undoToolStripMenuItem.Text = "&Undo";
            this.undoToolStripMenuItem.Click += (sender, e) => this.EditMenu(Common.AssemblyFramework.EditMenuOptions.Undo);
            // 
            // tasksToolStripMenuItem
            // 
            this.tasksToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newTaskToolStripMenuItem,
            this.addCustomTaskToolStripMenuItem,
            this.addGroupTaskToolStripMenuItem,
            this.importTasksToolStripMenuItem,
            this.exportTasksToolStripMenuItem,
            this.deleteToolStripMenuItem,
            this.renumberTasksToolStripMenuItem,
            this.addSMEToolStripMenuItem});
            this.tasksToolStripMenuItem.Name = "tasksToolStripMenuItem";
            this.tasksToolStripMenuItem.Text = "&Tasks";
            this.newTaskToolStripMenuItem.Name = "newTaskToolStripMenuItem";
            this.newTaskToolStripMenuItem.Text = "&New Task";
            this.addCustomTaskToolStripMenuItem.Name = "addCustomTaskToolStripMenuItem";
            this.addCustomTaskToolStripMenuItem.Text = "Add &Custom Task";
            this.addGroupTaskToolStripMenuItem.Name = "addGroupTaskToolStripMenuItem";
            this.addGroupTaskToolStripMenuItem.Text = "Add &Group Task";
            this.importTasksToolStripMenuItem.Name = "importTasksToolStripMenuItem";
            this.importTasksToolStripMenuItem.Text = "&Import Tasks...";
            this.exportTasksToolStripMenuItem.Name = "exportTasksToolStripMenuItem";
            this.exportTasksToolStripMenuItem.Text = "&Export Tasks...";
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Text = "&Delete";
            this.renumberTasksToolStripMenuItem.Name = "renumberTasksToolStripMenuItem";
            this.renumberTasksToolStripMenuItem.Text = "&Renumber Tasks";
            this.addSMEToolStripMenuItem.Name = "addSMEToolStripMenuItem";
            this.addSMEToolStripMenuItem.Text = "Add &SME";
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.skillProTipsToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Text = "&Help";
            this.skillProTipsToolStripMenuItem.Checked = true;
            this.skillProTipsToolStripMenuItem.CheckOnClick = true;
            this.skillProTipsToolStripMenuItem.Name = "skillProTipsToolStripMenuItem";
            this.skillProTipsToolStripMenuItem.Text = "SkillPro &Tips";
            // 
            // SkillProMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.menuStrip);
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.menuStrip;
            this.Name = "SkillProMain";
            this.Text = "SkillPro";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.SkillProMain_Load);
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem undoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tasksToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem newTaskToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem addCustomTaskToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem addGroupTaskToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem importTasksToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem exportTasksToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem renumberTasksToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem addSMEToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem skillProTipsToolStripMenuItem;
    }
}
