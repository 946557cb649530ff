/*
 * Runs the main window on the test thread and uses a 50 ms timer to answer each modal dialog once,
 * as it finds them. Click and Menu fire a control and then call Pump, so the handlers, any dialog
 * they open and the timer's answer all run before the test asserts. Get, Find and Invoke use
 * reflection to reach fields, nested controls and non-public methods by name. An answer must be
 * queued with Then before the action that opens its dialog, because answers are used in the order
 * the dialogs appear.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BRAVEDOR.FenlaRex.SkillPro.UI;

namespace SkillPro.Tests
{
    /// <summary>
    /// Runs the program's main window on the test thread and answers its dialogs: each modal
    /// dialog takes the next answer queued, else its first button (Yes or OK). Message box texts
    /// are kept as "caption: text".
    /// </summary>
    public sealed class UiDriver : IDisposable
    {
        public readonly SkillProMain Main = new SkillProMain();
        public readonly List<string> Messages = new List<string>();
        /// <summary>
        /// First in, first out: each dialog found takes the oldest queued answer.
        /// </summary>
        private readonly Queue<Action<Form>> answers = new Queue<Action<Form>>();
        /// <summary>
        /// Forms are added and never removed, so a dialog still open on a later tick is not
        /// answered again.
        /// </summary>
        private readonly HashSet<Form> answered = new HashSet<Form>();
        /// <summary>
        /// A Forms timer ticks through the message loop, so Answer also runs inside a dialog's own
        /// modal loop while a click that opened it is still blocked.
        /// </summary>
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer() { Interval = 50 };

        public UiDriver()
        {
            timer.Tick += (sender, e) => Answer();
            timer.Start();
            Main.Show();
            // Lets the first screen load, so Screen has a child to return.
            Pump();
        }

        public Form Screen
        {
            // Single throws when there is no child or more than one, so a test fails as soon as a
            // screen switch goes wrong.
            get { return Main.MdiChildren.Single(); }
        }

        public void Then(Action<Form> answer)
        {
            answers.Enqueue(answer);
        }

        public static T Get<T>(object owner, string field)
        {
            Type type = owner.GetType();
            // Private fields of a base class are not returned for a derived type, so the loop
            // walks up to the declaring class; if no class has the field, type becomes null and
            // the call throws.
            while (type.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public) == null)
                type = type.BaseType;
            return (T)type.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        public static T Find<T>(Control owner, string name) where T : Control
        {
            // Searches every nested control; Single throws on no match or a duplicate name.
            return (T)owner.Controls.Find(name, true).Single();
        }

        public static void Invoke(object owner, string method, params object[] arguments)
        {
            owner.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(owner, arguments);
        }

        public void Click(Control owner, string buttonName)
        {
            Find<Button>(owner, buttonName).PerformClick();
            Pump();
        }

        public void Menu(string itemName)
        {
            Get<ToolStripMenuItem>(Main, itemName).PerformClick();
            Pump();
        }

        public void Pump()
        {
            // Ten rounds of 10 ms give about two timer intervals for queued messages and ticks to
            // run.
            for (int i = 0; i < 10; i++)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        private void Answer()
        {
            // Copied with ToList, since answering a dialog closes it and changes OpenForms.
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && !answered.Contains(f)).ToList())
            {
                answered.Add(form);
                FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                // Forms without this field are answered but not recorded.
                if (text != null)
                    Messages.Add(form.Text + ": " + text.GetValue(form));
                if (answers.Count > 0)
                    answers.Dequeue()(form);
                else
                    form.Controls.OfType<Button>().OrderBy(b => b.Left).First().PerformClick();
            }
        }

        public void Dispose()
        {
            // Stopped first, so no tick answers a dialog while the window closes.
            timer.Stop();
            Main.Close();
            Main.Dispose();
            Pump();
        }
    }
}
