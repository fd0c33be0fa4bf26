/*
 * Hosts ObmeMex's Program.Main in this process so that a scenario filled in by Scenarios.Build can
 * drive its forms through reflection from the Windows Forms idle event. Main fills the step list,
 * starts a 50 ms timer that keeps idle events coming, hooks Tick to Application.Idle, starts a 60
 * s watchdog, then invokes ObmeMex's Main with the arguments after the scenario name. Tick runs at
 * most one step every 150 ms and retries any step that returns false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace ObmeMexDriver
{
    /// <summary>
    /// Runs ObmeMex's Main with the given arguments and, from the message loop, one step of the
    /// scenario at a time (a step returning false is tried again). Modal dialogs are driven from
    /// the same loop. Lines written with Out go to stdout for the test to read.
    /// </summary>
    public static class Driver
    {
        static List<Func<bool>> steps = new List<Func<bool>>();
        /// <summary>
        /// Index of the step Tick runs next; it advances only past a step that returns true or
        /// throws.
        /// </summary>
        static int next;
        static DateTime last = DateTime.Now;
        /// <summary>
        /// Lets reflection reach private and static members as well as public ones.
        /// </summary>
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        static int Main(string[] args)
        {
            Scenarios.Build(args[0], steps);
            Timer wake = new Timer();
            wake.Interval = 50;
            // The handler can stay empty: each tick posts a message, so the loop goes idle again
            // and Application.Idle keeps firing while nothing else happens.
            wake.Tick += delegate { };
            wake.Start();
            Application.Idle += Tick;
            // After 60 seconds this prints the step it stalled on and ends the process with 98, so
            // a stuck dialog cannot hang the test.
            new System.Threading.Thread(() => { System.Threading.Thread.Sleep(60000); Out("timeout at step " + next); Console.Out.Flush(); Environment.Exit(98); }) { IsBackground = true }.Start();
            MethodInfo main = typeof(ObmeMex.MainForm).Assembly.GetType("ObmeMex.Program").GetMethod("Main", Any);
            int rc = (int)main.Invoke(null, new object[] { args.Skip(1).ToArray() });
            Out("exit=" + rc);
            Console.Out.Flush();
            return rc;
        }

        static void Tick(object sender, EventArgs e)
        {
            // Idle can fire many times in a row, and the 150 ms gap paces the steps.
            if ((DateTime.Now - last).TotalMilliseconds < 150 || next >= steps.Count)
            {
                return;
            }
            last = DateTime.Now;
            int i = next;
            // next moves on before the step runs, so a step may set next itself to jump; the
            // rewind below happens only when next was left alone.
            next = i + 1;
            bool done;
            try
            {
                done = steps[i]();
            }
            catch (Exception ex)
            {
                Out("step " + i + " failed: " + ex);
                // A step that throws is reported and counted as done, so the scenario goes on.
                done = true;
            }
            if (!done && next == i + 1)
            {
                next = i;
            }
        }

        public static void Out(string line)
        {
            Console.WriteLine(line);
        }

        public static ObmeMex.MainForm Win
        {
            get { return Application.OpenForms.OfType<ObmeMex.MainForm>().FirstOrDefault(); }
        }

        /// <summary>
        /// A private field of the object, e.g. a control of the main form.
        /// </summary>
        public static T F<T>(object o, string name)
        {
            // Throws if the runtime type declares no field of that name.
            return (T)o.GetType().GetField(name, Any).GetValue(o);
        }

        public static object Call(object o, string name, params object[] args)
        {
            return o.GetType().GetMethod(name, Any).Invoke(o, args);
        }

        public static Form Open(string typeName)
        {
            // Only visible forms count, matched by their short type name.
            return Application.OpenForms.Cast<Form>().ToList().FirstOrDefault(f => f.GetType().Name == typeName && f.Visible);
        }

        public static Control Find(Control parent, string name)
        {
            return parent.Controls.Find(name, true).FirstOrDefault();
        }

        public static void Key(Control c, Keys key)
        {
            // Calls the protected OnKeyDown directly, so the control's own key handling runs as if
            // the key had been pressed.
            Call(c, "OnKeyDown", new KeyEventArgs(key));
        }

        public static void Menu(string name)
        {
            // The menu item is looked up by the name of the main form's field, not by its text.
            F<ToolStripMenuItem>(Win, name).PerformClick();
        }

        public static void Click(Control c)
        {
            ((Button)c).PerformClick();
        }
    }
}
