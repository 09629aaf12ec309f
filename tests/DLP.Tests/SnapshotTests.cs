/*
 * Exercises snapshots end to end through the main form: taking one by hand, the snapshots grid and
 * its message filters, deleting, writing a log file and showing it, the logs folder fallbacks, and
 * tooltips. ErrorSnapshot is the shared setup. It logs the given messages plus an error, which
 * makes the program take an Error detected snapshot. It then selects the Snapshots tab and waits
 * until the grid shows that one row. Grid cells are clicked and hovered at points from CellPoint,
 * and modal dialogs are answered by WhenOpen handlers registered beforehand.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraTab;
using Microsoft.Win32;
using QuaneLin.DLPClasses;
using Xunit;
using static QuaneLin.DLP.Tests.Ui;
using T = QuaneLin.DLPClasses.Constants.DLPMessageType;

namespace QuaneLin.DLP.Tests
{
    public class SnapshotTests
    {
        static void ShowSnapshotsTab(Dlp dlp)
        {
            var tabs = dlp.Get<XtraTabControl>("xtcTabs");
            tabs.SelectedTabPage = (XtraTabPage)tabs.TabPages[1];
            Pump(100);
        }

        // A session with an error, so an "Error detected" snapshot of it, shown in the Snapshots tab
        static DLPSnapshot ErrorSnapshot(Dlp dlp, Guid session, params DLPMessage[] before)
        {
            Log(before.Concat(new[] { Msg(session, T.Error, "App", "QuaneLin.Reader: failed") }).ToArray());
            WaitUntil(() => dlp.Manager.GetSnapshots().Count == 1);
            ShowSnapshotsTab(dlp);
            WaitUntil(() => dlp.View("gvSnapshots").RowCount == 1);
            // By the first wait the manager holds exactly one snapshot, the one the error caused.
            return dlp.Manager.GetSnapshots()[0];
        }

        [Fact]
        public void TakeSnapshotAddsAUserTriggeredSnapshotAndFocusesIt() => Sta(() =>
        {
            using (var dlp = new Dlp())
            {
                var button = dlp.Get<SimpleButton>("sbTakeSnapshot");
                var opened = false;
                WhenOpen("EnterDescriptionForm", f => { opened = true; Click(f, "Cancel"); });
                // With no messages at all, Take snapshot does nothing, so no description dialog
                // opens.
                button.PerformClick();
                Pump(300);
                Assert.False(opened);

                var a = Guid.NewGuid();
                Log(Msg(a, T.Info, "App", "one"), Msg(a, T.Warning, "App", "two"));
                WaitUntil(() => dlp.View("gvMessages").RowCount == 2);
                // Once there are messages, the description dialog opens, and answering Cancel adds
                // no snapshot.
                button.PerformClick();
                Assert.True(opened);
                Assert.Empty(dlp.Manager.GetSnapshots());

                // OK with a description adds a User triggered snapshot of both shown messages and
                // focuses it, with no wait needed.
                WhenOpen("EnterDescriptionForm", f => { Find<TextEdit>(f).Text = "by hand"; Click(f, "OK"); });
                button.PerformClick();
                var snapshot = dlp.Manager.GetSnapshots().Single();
                Assert.Equal(new object[] { "User triggered", "by hand", 2 }, new object[] { snapshot.ReasonText, snapshot.Description, snapshot.Messages.Count });
                Assert.Same(snapshot, dlp.View("gvSnapshots").GetRow(dlp.View("gvSnapshots").FocusedRowHandle));
            }
        });

        [Fact]
        public void SnapshotsListShowsTheFocusedSnapshotsMessagesWithTheirFilters() => Sta(() =>
        {
            var splitPosition = Global.SnapshotsSplitPosition;
            using (var dlp = new Dlp())
            {
                var a = Guid.NewGuid();
                var snapshot = ErrorSnapshot(dlp, a, Msg(a, T.Info, "App", "QuaneLin.Writer: one"), Msg(a, T.Warning, "App", "QuaneLin.Reader: two"));
                Assert.StartsWith("Today " + snapshot.DateTime.ToString("HH:mm:ss"), snapshot.DateTimeText);
                Assert.Equal("App", snapshot.ApplicationName);
                var columns = dlp.View("gvSnapshots").Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).Select(c => c.FieldName);
                // The last visible column is bound to no field.
                Assert.Equal(new[] { "DateTimeText", "ApplicationName", "ReasonText", "Description", null }, columns);

                var messages = dlp.View("gvSnapshotsMessages");
                // The lower grid shows the focused snapshot's three messages and filters them like
                // the live grid. Show info off removes the Info one, leaving 2. The tag filter
                // ignores case, and "writer" matches only the already hidden Info message, so 0
                // rows remain.
                Assert.Equal(3, messages.RowCount);
                dlp.Get<CheckEdit>("ceShowInfoSnapshotMessages").Checked = false;
                Assert.Equal(2, messages.RowCount);
                dlp.Get<TextEdit>("teTagFilterSnapshotMessages").Text = "qUANELIN.reader";
                Assert.Equal(2, messages.RowCount);
                dlp.Get<TextEdit>("teTagFilterSnapshotMessages").Text = "writer";
                Assert.Equal(0, messages.RowCount);

                // Moving the splitter writes straight through to Global.SnapshotsSplitPosition.
                dlp.Get<SplitContainerControl>("splitContainerControl").SplitterPosition = 150;
                Assert.Equal(150, Global.SnapshotsSplitPosition);
            }
            Global.SnapshotsSplitPosition = splitPosition;
        });

        [Fact]
        public void ADeletedSnapshotStaysDeleted() => Sta(() =>
        {
            using (var dlp = new Dlp())
            {
                var a = Guid.NewGuid();
                ErrorSnapshot(dlp, a);
                var view = dlp.View("gvSnapshots");
                // A mouse down and up at this delete cell act as a click. Each click asks for
                // confirmation, and answering No keeps the row.
                var cell = CellPoint(view, dlp.Get<GridColumn>("gcSnapshotDelete"), 0);

                WhenOpen("MessageBoxForm", f => Click(f, "No"));
                Mouse(view.GridControl, "MouseDown", cell.X, cell.Y);
                Mouse(view.GridControl, "MouseUp", cell.X, cell.Y);
                Assert.Equal(1, view.RowCount);

                WhenOpen("MessageBoxForm", f => Click(f, "Yes"));
                Mouse(view.GridControl, "MouseDown", cell.X, cell.Y);
                Mouse(view.GridControl, "MouseUp", cell.X, cell.Y);
                Assert.Equal(0, view.RowCount);

                // A later message from the same session must not bring the deleted snapshot back;
                // Pump allows for a late refresh before the check.
                Log(Msg(a, T.Info, "App", "later"));
                WaitUntil(() => dlp.Manager.GetCommonMessages().Count == 2);
                Pump(300);
                Assert.Equal(0, view.RowCount);
                Assert.Empty(dlp.Manager.GetSnapshots());
            }
        });

        [Fact]
        public void CreateLogFileWritesTheSnapshotAndAsksExplorerToShowIt() => Sta(() =>
        {
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            var report = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            // The explorer under stubs is put first on PATH, so when the program shows a file,
            // that explorer adds its path as a line to report.
            Environment.SetEnvironmentVariable("EXPLORER_STANDIN_LOG", report);
            Environment.SetEnvironmentVariable("PATH", Path.Combine(Top, "stubs/explorer") + ":" + Environment.GetEnvironmentVariable("PATH"));
            using (var dlp = new Dlp())
            {
                var create = dlp.Get<SimpleButton>("sbCreateLogFile");
                ShowSnapshotsTab(dlp);
                string caption = null;
                // With no snapshot in the grid, Create log file shows a message box whose caption
                // is the program's title.
                WhenOpen("MessageBoxForm", f => { caption = f.Text; Click(f, "OK"); });
                create.PerformClick();
                Assert.Equal("DLP - Diagnostic Logging Program", caption);

                var a = Guid.NewGuid();
                var first = Msg(a, T.Info, "App", "first");
                first.DateTime = new DateTime(2026, 3, 4, 15, 6, 7, 89);
                // This LogsFolderUpdated text sets the session's logs folder. Its ':' and '*'
                // become '_' when the folder is made, so the file lands in a_b_.
                ErrorSnapshot(dlp, a, first, Msg(a, T.InitMessage, "App", "Reader"), Msg(a, T.LogsFolderUpdated, "App", folder + "/a:b*"));
                create.PerformClick();

                var file = Directory.GetFiles(folder + "/a_b_").Single();
                // The name is the application, a day-month-year date with a three-letter month,
                // and the time with '_' between its parts.
                Assert.Matches(@"^App \d\d-\w{3}-\d{4} \d\d_\d\d_\d\d\.log$", Path.GetFileName(file));
                var lines = File.ReadAllLines(file);
                // The file starts with the first message's date in dd/MM/yyyy, then the session
                // name from the InitMessage. Each message follows as time to milliseconds, type
                // text and text, so 89 ms prints as .089.
                Assert.Equal(new[] { "04/03/2026", "Reader", "15:06:07.089 Info first" }, lines.Take(3));
                Assert.EndsWith(" Error QuaneLin.Reader: failed", lines[4]);
                WaitUntil(() => File.Exists(report) && File.ReadAllLines(report).Length == 1);
                Assert.Equal(file, File.ReadAllText(report).Trim());

                var view = dlp.View("gvSnapshots");
                Font drawn = null;
                // Once the file exists, the Description cell is drawn with an underlined font.
                view.CustomDrawCell += (s, e) => { if (e.Column.FieldName == "Description") drawn = e.Appearance.Font; };
                view.GridControl.Refresh();
                WaitUntil(() => drawn != null && drawn.Underline);

                var description = CellPoint(view, dlp.Get<GridColumn>("gcSnapshotDescription"), 0);
                // Hovering the description turns the form's cursor into Hand, and a mouse-up there
                // shows the file again, giving a second report line.
                Mouse(view.GridControl, "MouseMove", description.X, description.Y);
                Assert.Equal(Cursors.Hand, dlp.Form.Cursor);
                Mouse(view.GridControl, "MouseUp", description.X, description.Y);
                WaitUntil(() => File.ReadAllLines(report).Length == 2);

                File.Delete(file);
                // With the file gone, the same click shows nothing: the report still has two lines
                // after a 500 ms pump.
                Mouse(view.GridControl, "MouseUp", description.X, description.Y);
                Pump(500);
                Assert.Equal(2, File.ReadAllLines(report).Length);
            }
            Directory.Delete(folder, true);
            File.Delete(report);
        });

        [Fact]
        public void WriteToFileRefusesASnapshotWithNoMessagesAndAFolderThatCannotBeMade() => Sta(() =>
        {
            using (var dlp = new Dlp())
            {
                var a = Guid.NewGuid();
                var snapshot = ErrorSnapshot(dlp, a);
                string path;
                // WriteToFile returns false for a snapshot with no messages. It also returns
                // false, with an empty path, when the folder can't be made because a file already
                // holds the parent's name.
                Assert.False(dlp.Form.WriteToFile(Path.GetTempPath(), new DLPSnapshot { Messages = new List<DLPMessage>(), SessionId = a }, out path));
                var file = Path.GetTempFileName();
                Assert.False(dlp.Form.WriteToFile(Path.Combine(file, "sub"), snapshot, out path));
                Assert.Equal(string.Empty, path);
                File.Delete(file);
            }
        });

        [Fact]
        public void LogsFolderFallsBackToTheSharedResourcesFolderThenLocalApplicationData() => Sta(() =>
        {
            const string key = @"Software\ZALLELIX Solutions\Visual ZALLELIX";
            using (var dlp = new Dlp())
            {
                ErrorSnapshot(dlp, Guid.NewGuid());
                // With no shared resources value in the registry, the logs folder is DLP under the
                // user's local application data.
                Registry.CurrentUser.DeleteSubKeyTree(key, false);
                var local = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DLP");
                Assert.Equal(local, dlp.Call("GetLogsFolderForSelectedSnapshot"));
                using (var subKey = Registry.CurrentUser.CreateSubKey(key))
                    subKey.SetValue("SharedResourcesFolder", "/shared/x?y<z>|");
                try
                {
                    // The shared resources folder is used with each of '?', '<', '>' and '|'
                    // turned into '_' and Logs appended, so "/shared/x?y<z>|" gives
                    // "/shared/x_y_z__/Logs". Utils still returns the raw value.
                    Assert.Equal("/shared/x_y_z__/Logs", dlp.Call("GetLogsFolderForSelectedSnapshot"));
                    Assert.Equal("/shared/x?y<z>|", Utils.GetSharedResourcesFolder());
                }
                finally
                {
                    Registry.CurrentUser.DeleteSubKeyTree(key, false);
                }
            }
        });

        [Fact]
        public void TooltipsShowTheMessageTextAndTheSnapshotDescription() => Sta(() =>
        {
            using (var dlp = new Dlp())
            {
                var a = Guid.NewGuid();
                Log(Msg(a, T.Info, "App", "QuaneLin.Reader: the whole text"));
                WaitUntil(() => dlp.View("gvMessages").RowCount == 1);
                string shown = null;
                // Records the text of each tooltip the controller looks up, and ?. avoids a throw
                // when Info is null.
                dlp.Get<ToolTipController>("toolTipController").GetActiveObjectInfo += (s, e) => shown = e.Info?.Text;
                var messages = dlp.View("gvMessages");
                // Hovering the tag cell shows the message text, leading space kept, rather than
                // the tag.
                var cell = CellPoint(messages, dlp.Get<GridColumn>("gcMessageTag"), 0);
                Mouse(messages.GridControl, "MouseMove", cell.X, cell.Y);
                WaitUntil(() => shown == " the whole text");

                ErrorSnapshot(dlp, a);
                var snapshots = dlp.View("gvSnapshots");
                // Hovering a snapshot's Created cell shows its description, which is the error's
                // full text.
                cell = CellPoint(snapshots, dlp.Get<GridColumn>("gcSnapshotCreated"), 0);
                Mouse(snapshots.GridControl, "MouseMove", cell.X, cell.Y);
                WaitUntil(() => shown == "QuaneLin.Reader: failed");
            }
        });
    }
}
