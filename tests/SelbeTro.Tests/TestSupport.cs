using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SelbeTro.Automation;

namespace SelbeTro.Tests
{
    /// <summary>
    /// Helpers shared by the tests.
    /// </summary>
    static class TestSupport
    {
        [DllImport("libX11.so.6")]
        static extern IntPtr XOpenDisplay(IntPtr name);

        /// <summary>
        /// Xvfb resets itself when its last client leaves, and GDI+ opens and closes a display
        /// just before WinForms opens its own: a connection held for the whole run keeps WinForms
        /// from reaching a server in the middle of that reset.
        /// </summary>
        [ModuleInitializer]
        internal static void HoldDisplay()
        {
            if (Environment.OSVersion.Platform == PlatformID.Unix && Environment.GetEnvironmentVariable("DISPLAY") != null)
                XOpenDisplay(IntPtr.Zero);
        }

        /// <summary>
        /// Runs a plan's actions over the context the way PlanExecutor.Run does (Execute itself
        /// stops at the licence check).
        /// </summary>
        public static ExecutionContext RunActions(Plan plan, ExecutionContext context = null)
        {
            context = context ?? new ExecutionContext();
            foreach (IAction action in plan.Actions)
            {
                if (action.HasOutput && !action.DoesNeedInput)
                    context.ClearDefault();
                action.Process(context);
            }
            return context;
        }

        public static string NewTempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "selbetro-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// The value of the owner's private field.
        /// </summary>
        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Raises Leave on the control, as the user leaving it does.
        /// </summary>
        public static void Leave(Control control)
        {
            typeof(Control).GetMethod("OnLeave", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(control, new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// Calls the control's link-click handler and returns the text of the message box it shows.
        /// </summary>
        public static string MessageShownByLink(Control control, string handler)
        {
            return MessageShownBy(() => control.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { null, null }));
        }

        /// <summary>
        /// Does the work and returns the text of the message box it shows (null, when the first
        /// dialog it shows is another, which is closed).
        /// </summary>
        public static string MessageShownBy(Action work)
        {
            string shown = null;
            WhenShown<Form>(box =>
            {
                FieldInfo text = box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                shown = text == null ? null : (string)text.GetValue(box);
                box.Close();
            }, f => f.Modal);
            work();
            return shown;
        }

        /// <summary>
        /// Runs the action on the first dialog of the type that shows, while the caller's modal
        /// loop runs it.
        /// </summary>
        public static void WhenShown<T>(Action<T> action, Func<T, bool> which = null) where T : Form
        {
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && (which == null || which(f)));
                if (dialog == null)
                    return;
                timer.Dispose();
                action(dialog);
            };
            timer.Start();
        }

        /// <summary>
        /// Lets the message loop run until the condition holds or the time is out.
        /// </summary>
        public static bool WaitFor(Func<bool> condition, int milliseconds = 20000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (!condition())
            {
                if (DateTime.Now > end)
                    return false;
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            return true;
        }
    }
}

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Method)]
    sealed class ModuleInitializerAttribute : Attribute { }
}
