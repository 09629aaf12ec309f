/*
 * Test helpers that host MainForm and a DLPManager inside the test process, pump the Windows Forms
 * message loop, and drive the UI through reflection and simulated input. A test runs its body
 * through Sta, builds a Dlp there, writes messages into the shared memory map with Log, and then
 * pumps or waits until the form shows them. Tests run one at a time because they share the message
 * queue, the open forms and the shared map.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using QuaneLin.DLP;
using QuaneLin.DLPClasses;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace QuaneLin.DLP.Tests
{
    /// <summary>
    /// Runs DLP in the test process as Program joins it, and writes messages as a logging
    /// application does.
    /// </summary>
    sealed class Dlp : IDisposable
    {
        public readonly DLPManager Manager = new DLPManager();
        public readonly MainForm Form;

        public Dlp()
        {
            // Mono starts a Forms timer only on a thread that has a message queue already
            Application.DoEvents();
            // Init must succeed before the form is built, and the manager's CommonListUpdated
            // callback is pointed at the form so that list changes reach it.
            Assert.True(Manager.Init());
            Form = new MainForm(Manager);
            Manager.CommonListUpdated = Form.OnCommonListUpdated;
            Form.Show();
            // Lets the shown form handle its first layout and paint messages before a test acts on
            // it.
            Ui.Pump(100);
        }

        /// <summary>
        /// Reads a private MainForm field by name. A wrong name makes GetField return null, which
        /// throws here, and a wrong type throws InvalidCastException.
        /// </summary>
        public T Get<T>(string field) => (T)typeof(MainForm).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);

        public object Call(string method, params object[] args) => typeof(MainForm).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Form, args);

        public GridView View(string field) => Get<GridView>(field);

        public void Dispose()
        {
            // Disposal runs in the reverse order of creation.
            Form.Dispose();
            Manager.Dispose();
        }
    }

    static class Ui
    {
        /// <summary>
        /// Five parent steps above the test's base directory.
        /// </summary>
        public static readonly string Top = System.IO.Path.GetFullPath(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../.."));

        public static void Sta(Action body)
        {
            Exception error = null;
            // The exception is caught on the worker thread, because an unhandled one there would
            // end the process instead of failing the test. ExceptionDispatchInfo then rethrows it
            // with its original stack trace.
            var thread = new Thread(() => { try { body(); } catch (Exception e) { error = e; } });
            // The apartment state must be set before Start.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        public static void Pump(int milliseconds)
        {
            // Uses wall-clock time and pumps about every 10 ms, so 100 ms gives roughly ten
            // rounds.
            var end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public static void WaitUntil(Func<bool> condition, int milliseconds = 5000)
        {
            var end = DateTime.Now.AddMilliseconds(milliseconds);
            while (!condition() && DateTime.Now < end)
                Pump(20);
            // The condition is checked once more after the deadline, so a success that arrives at
            // the last moment still passes.
            Assert.True(condition());
        }

        public static DLPMessage Msg(Guid session, int type, string tag, string text) =>
            new DLPMessage { SessionID = session, Type = type, Tag = tag, Message = text, DateTime = DateTime.Now };

        // As a logging application writes: owned mutex, the map, the list, then release
        public static void Log(params DLPMessage[] messages)
        {
            var mutex = MMFManager.CreateOrOpenIsWrittingMutex();
            var mmf = MMFManager.CreateOrOpenMMF();
            using (var stream = mmf.CreateViewStream())
            {
                // The new messages are added to the list made from the view stream, then
                // serialised back into that same stream.
                var list = new DLPMessageList(stream);
                list.Messages.AddRange(messages);
                Assert.True(list.Serialise(stream));
            }
            // Writing and closing the map both finish before the mutex is released.
            MMFManager.DisposeMMF(mmf);
            mutex.ReleaseMutex();
            MMFManager.CloseIsWrittingMutex(mutex);
        }

        // Acts on the next form of that type that opens, for example a modal dialog
        public static void WhenOpen(string formType, Action<Form> act)
        {
            // A Forms timer ticks on this UI thread, so it still runs while a modal dialog runs
            // its own message loop.
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                // Visible skips a form that has been created but not yet shown.
                var form = Application.OpenForms.Cast<Form>().ToList().FirstOrDefault(f => f.GetType().Name == formType && f.Visible);
                if (form == null)
                    return;
                // The timer is disposed before act, so act runs only once, even if it pumps
                // messages itself.
                timer.Dispose();
                act(form);
            };
            timer.Start();
        }

        // The first control of that type below parent, depth first, that matches
        public static T Find<T>(Control parent, Func<T, bool> match = null) where T : Control
        {
            // Each child is checked before its own descendants, then the next sibling. The method
            // returns null if nothing matches, so Click throws when no button has that text.
            foreach (Control child in parent.Controls)
            {
                var found = child as T;
                if (found != null && (match == null || match(found)))
                    return found;
                found = Find(child, match);
                if (found != null)
                    return found;
            }
            return null;
        }

        public static void Click(Form form, string text) => Find<Button>(form, b => b.Text == text).PerformClick();

        /// <summary>
        /// Invokes the protected On method directly, without real input. Mouse sends a single
        /// left-button click with zero wheel delta.
        /// </summary>
        public static void Raise(object target, string method, EventArgs e) =>
            target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, new object[] { e });

        public static void Mouse(Control control, string what, int x, int y) =>
            Raise(control, "On" + what, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));

        // A point inside the cell of that row and column
        public static System.Drawing.Point CellPoint(GridView view, GridColumn column, int row)
        {
            // Scans the grid in 4-pixel steps from the top left. The first hit lies at the cell's
            // edge, so the returned point is moved 4 pixels inward.
            for (var y = 0; y < view.GridControl.Height; y += 4)
                for (var x = 0; x < view.GridControl.Width; x += 4)
                {
                    var hit = view.CalcHitInfo(new System.Drawing.Point(x, y));
                    if (hit.RowHandle == row && hit.Column == column)
                        return new System.Drawing.Point(x + 4, y + 4);
                }
            // Reached when the row and column are not visible anywhere in the grid.
            throw new InvalidOperationException("no such cell");
        }
    }
}
