using System;
using System.Windows.Forms;

namespace BRAVEDOR.FenlaRex.SkillPro.UI
{
    static class Program
    {
        /// <summary>
        /// Brings the database up to date, then runs the main window.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            BRAVEDOR.FenlaRex.SkillPro.Process.Utilities.UpdateSkillProDatabase();
            Application.Run(new SkillProMain());
        }
    }
}
