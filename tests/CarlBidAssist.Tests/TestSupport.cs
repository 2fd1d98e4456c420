using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CarlBidAssist;
using Xunit;

// The tests share the working directory and the program's static state: they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CarlBidAssist.Tests
{
    // Runs every test body on one long-lived UI thread, in a temporary copy of the data folder
    // (working directory two levels below it, as the program runs from bin/Debug), with stubs/ on
    // PATH so that the stand-in browser answers.
    public abstract class UiTest : IDisposable
    {
        private static readonly BlockingCollection<Action> Queue = new BlockingCollection<Action>();
        private static readonly string Root = FindRoot();
        private static readonly List<System.Windows.Forms.Timer> Timers = new List<System.Windows.Forms.Timer>();
        private readonly string _oldDirectory = Environment.CurrentDirectory;
        protected readonly string Temp = Path.Combine(Path.GetTempPath(), "cba-" + Guid.NewGuid().ToString("N"));

        static UiTest()
        {
            Thread thread = new Thread(() => { foreach (Action action in Queue.GetConsumingEnumerable()) action(); });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            string path = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", Path.Combine(Root, "stubs") + Path.PathSeparator + path);
        }

        protected UiTest()
        {
            CopyFolder(Path.Combine(Root, "CarlBidAssist", "data"), Path.Combine(Temp, "data"));
            Directory.CreateDirectory(Path.Combine(Temp, "dll"));
            Directory.CreateDirectory(Path.Combine(Temp, "bin", "Debug"));
            Environment.CurrentDirectory = Path.Combine(Temp, "bin", "Debug");
        }

        public void Dispose()
        {
            OnUi(() =>
            {
                foreach (System.Windows.Forms.Timer timer in Timers) timer.Dispose();
                Timers.Clear();
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray()) form.Dispose();
            });
            FormAccelerate._currRunningAccelerator = null;
            FormPractise._currRunningFormPractise_Bid = null;
            Environment.CurrentDirectory = _oldDirectory;
            Directory.Delete(Temp, true);
        }

        protected static string RootPath(params string[] parts)
        {
            return Path.Combine(new[] { Root }.Concat(parts).ToArray());
        }

        protected string DataPath(string file)
        {
            return Path.Combine(Temp, "data", file);
        }

        // Runs body on the UI thread and waits for it, passing on what it throws.
        protected static void OnUi(Action body)
        {
            Exception failure = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                Queue.Add(() =>
                {
                    try { body(); }
                    catch (Exception e) { failure = e; }
                    finally { done.Set(); }
                });
                done.Wait();
            }
            if (failure != null) throw new Exception(failure.Message, failure);
        }

        // Once an open window of type T shows up in a modal loop, passes it to act. Used to answer
        // message boxes and dialogs. Returns a check that act ran.
        protected static Func<bool> WhenShown<T>(Action<T> act, Func<T, bool> match = null) where T : Form
        {
            bool ran = false;
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                T form = Application.OpenForms.OfType<T>().LastOrDefault(f => f.Visible && (match == null || match(f)));
                if (form == null) return;
                timer.Stop();
                ran = true;
                act(form);
            };
            Timers.Add(timer);
            timer.Start();
            return () => ran;
        }

        // Answers the next message box with the given button and returns its caption.
        protected static Func<string> AnswerMessageBox(DialogResult answer)
        {
            string caption = null;
            WhenShown<Form>(f => { caption = f.Text; f.DialogResult = answer; }, f => f.GetType().Name == "MessageBoxForm");
            return () => caption;
        }

        // A main window that is shown as after a passed start: its Load (the protection) is
        // detached, so that the sections and buttons behind the checks can be tried.
        protected static FormMain ShownMain()
        {
            FormMain main = new FormMain();
            main.Load -= (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), main, "FormMain_Load");
            main.Show();
            return main;
        }

        protected static object Call(object target, string method, params object[] args)
        {
            MethodInfo info = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            try { return info.Invoke(target, args); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }

        // Calls a control's click handler, as the designer wires it: <name>_Click(control, args).
        protected static void Click(Form form, string controlName)
        {
            Call(form, controlName + "_Click", Field<Control>(form, controlName), EventArgs.Empty);
        }

        protected static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
        }

        private static string FindRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(dir, "CarlBidAssist"))) dir = Path.GetDirectoryName(dir);
            return dir;
        }

        private static void CopyFolder(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from)) File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
            foreach (string dir in Directory.GetDirectories(from)) CopyFolder(dir, Path.Combine(to, Path.GetFileName(dir)));
        }
    }
}
