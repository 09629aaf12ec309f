/*
 * Drives the live-logging half of the program through its main form. Each test opens a Dlp, feeds
 * it messages built with Msg through Log, and uses WaitUntil until they have been taken in. It
 * then inspects the DevExpress grids and editors it fetches by control name. Messages arrive
 * asynchronously, so checks on grid rows or manager state come after a wait on a count. Changes
 * made on the form itself, such as a filter or a focused session, are checked straight away. The
 * one test that lowers the shared message capacity restores it in finally.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraTab;
using QuaneLin.DLPClasses;
using Xunit;
using static QuaneLin.DLP.Tests.Ui;
using T = QuaneLin.DLPClasses.Constants.DLPMessageType;

namespace QuaneLin.DLP.Tests
{
    public class LiveLoggingTests
    {
        /// <summary>
        /// Reads the message grid's rows by handle, from 0 to RowCount-1, in display order. The
        /// result therefore reflects the focused session and the current Show info and tag filters,
        /// not every stored message.
        /// </summary>
        static DLPMessage[] Rows(Dlp dlp) =>
            Enumerable.Range(0, dlp.View("gvMessages").RowCount).Select(i => (DLPMessage)dlp.View("gvMessages").GetRow(i)).ToArray();

        [Fact]
        public void StartShowsTheWindowWithItsTabs() => Sta(() =>
        {
            using (var dlp = new Dlp())
            {
                Assert.True(dlp.Form.Visible);
                var tabs = dlp.Get<XtraTabControl>("xtcTabs").TabPages.Cast<TabPage>().Select(p => p.Text);
                Assert.Equal(new[] { "Live logging", "Snapshots" }, tabs);
                Assert.True(dlp.Get<Control>("gcSessions").Visible && dlp.Get<Control>("gcMessages").Visible);
            }
        });

        [Fact]
        public void SessionsAppearNewestFirstAndShowTheirMessages() => Sta(() =>
        {
            using (var dlp = new Dlp())
            {
                Guid a = Guid.NewGuid(), b = Guid.NewGuid();
                // Session a opens with an InitMessage, and its text "Reader" becomes the session's
                // name. The InitMessage itself is not a grid row, so a's two messages give one
                // row.
                Log(Msg(a, T.InitMessage, "App", "Reader"), Msg(a, T.Info, "App", "from a"));
                // Waiting for a's row before b is logged fixes the order the sessions arrive in,
                // which the newest-first check depends on.
                WaitUntil(() => Rows(dlp).Length == 1);
                Log(Msg(b, T.Warning, "Other", "from b"));
                var sessions = dlp.View("gvSessions");
                WaitUntil(() => sessions.RowCount == 2);

                // Row 0 is the session that arrived last. b sent no InitMessage, so its name is
                // its application name followed by today in dd/MM/yyyy form.
                var newest = (DLPSessionInfo)sessions.GetRow(0);
                Assert.Equal(b, newest.Id);
                Assert.StartsWith("Other " + DateTime.Now.ToString("dd/MM/yyyy"), newest.Name);
                Assert.Equal("Reader", ((DLPSessionInfo)sessions.GetRow(1)).Name);
                Assert.Equal("from a", Rows(dlp).Single().Message);

                // Focusing b's row switches the messages grid to b's messages at once, with no
                // wait; until then a stayed focused.
                sessions.FocusedRowHandle = 0;
                Assert.Equal("from b", Rows(dlp).Single().Message);
            }
        });

        [Fact]
        public void MessagesShowTimeTypeTagAndTextButNoControlMessages() => Sta(() =>
        {
            using (var dlp = new Dlp())
            {
                var a = Guid.NewGuid();
                var error = Msg(a, T.Error, "App", "QuaneLin.Reader: file not found");
                error.DateTime = new DateTime(2026, 1, 2, 14, 5, 9, 123);
                // LogsFolderUpdated is a control message like InitMessage: neither becomes a row,
                // so only the error is shown.
                Log(Msg(a, T.InitMessage, "App", "Reader"), Msg(a, T.LogsFolderUpdated, "App", "/tmp"), error);
                WaitUntil(() => Rows(dlp).Length == 1);

                var row = Rows(dlp).Single();
                var columns = dlp.View("gvMessages").Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ToList();
                Assert.Equal(new[] { "DateTime", "TypeTextShort", "TagText", "MessageText" }, columns.Select(c => c.FieldName));
                Assert.Equal("14:05:09.123", row.DateTime.ToString(columns[0].DisplayFormat.FormatString));
                // TagText and MessageText come from splitting the text at the first ':', and the
                // message part keeps its leading space.
                Assert.Equal(new[] { "E", "QuaneLin.Reader", " file not found" }, new[] { row.TypeTextShort, row.TagText, row.MessageText });
            }
        });

        [Fact]
        public void ShowInfoAndTagFilterChooseTheMessages() => Sta(() =>
        {
            using (var dlp = new Dlp())
            {
                var a = Guid.NewGuid();
                Log(Msg(a, T.Info, "App", "QuaneLin.Reader: one"), Msg(a, T.Warning, "App", "QuaneLin.Writer: two"), Msg(a, T.Error, "App", "QuaneLin.READER.X: three"));
                WaitUntil(() => Rows(dlp).Length == 3);

                dlp.Get<CheckEdit>("ceShowInfo").Checked = false;
                Assert.Equal(new[] { T.Warning, T.Error }, Rows(dlp).Select(m => m.Type));
                // The tag filter matches TagText ignoring case and as a substring. "reader" keeps
                // the Reader and READER.X tags, and with Show info off only the error is left.
                // Turning info back on adds the Info Reader row, giving 2, while the Writer
                // warning stays out. Clearing the filter gives all 3.
                dlp.Get<TextEdit>("teTagFilter").Text = "reader";
                Assert.Equal("QuaneLin.READER.X: three", Rows(dlp).Single().Message);
                dlp.Get<CheckEdit>("ceShowInfo").Checked = true;
                Assert.Equal(2, Rows(dlp).Length);
                dlp.Get<TextEdit>("teTagFilter").Text = string.Empty;
                Assert.Equal(3, Rows(dlp).Length);
            }
        });

        [Fact]
        public void KeepScrolledFollowsTheLastMessageAndPauseFreezes() => Sta(() =>
        {
            using (var dlp = new Dlp())
            {
                var a = Guid.NewGuid();
                var view = dlp.View("gvMessages");
                Log(Enumerable.Range(0, 40).Select(i => Msg(a, T.Info, "App", "m" + i)).ToArray());
                WaitUntil(() => view.RowCount == 40);
                // Keep scrolled leaves focus on the newest row, handle 39 of 40.
                Assert.Equal(39, view.FocusedRowHandle);
                // the rows overflow: the grid's scrollbar is shown inside the window, and can go back up
                var bar = Find<VScrollBar>(view.GridControl);
                // The scrollbar's screen rectangle must lie wholly inside the form's client area,
                // so it can be used.
                Assert.True(bar.Visible && dlp.Form.RectangleToScreen(dlp.Form.ClientRectangle).Contains(bar.RectangleToScreen(bar.ClientRectangle)));
                bar.Value = 0;

                var pause = dlp.Get<CheckButton>("cbPause");
                // While paused, the manager still stores the message (41 in all), but the grid
                // keeps its 40 rows. Pump gives a refresh time to happen if one were queued.
                pause.Checked = true;
                Log(Msg(a, T.Info, "App", "while paused"));
                WaitUntil(() => dlp.Manager.GetCommonMessages().Count == 41);
                Pump(200);
                Assert.Equal(40, view.RowCount);
                // Unpausing refreshes at once: 41 rows, focus on the paused message, and the bar
                // at Maximum - LargeChange + 1. That is the largest Value a user can scroll a
                // WinForms scrollbar to, so the earlier scroll to the top is undone.
                pause.Checked = false;
                Assert.Equal(41, view.RowCount);
                Assert.Equal("while paused", ((DLPMessage)view.GetRow(view.FocusedRowHandle)).Message);
                Assert.Equal(bar.Maximum - bar.LargeChange + 1, bar.Value);
            }
        });

        [Fact]
        public void EachSessionKeepsAtMostTheCapacityDroppingItsOldest() => Sta(() =>
        {
            var capacity = Global.CommonListCapacity;
            try
            {
                using (var dlp = new Dlp())
                {
                    // The capacity is set after the window opens, so it applies to messages as
                    // they are stored.
                    Global.CommonListCapacity = 3;
                    Guid a = Guid.NewGuid(), b = Guid.NewGuid();
                    Log(Enumerable.Range(0, 5).Select(i => Msg(a, T.Info, "A", "a" + i)).Concat(new[] { Msg(b, T.Info, "B", "b0"), Msg(b, T.Info, "B", "b1") }).ToArray());
                    // The capacity counts per session. a keeps 3 of its 5 and b keeps both of its
                    // 2, so 5 are stored, not 3. a's oldest, a0 and a1, are the ones dropped.
                    WaitUntil(() => dlp.Manager.GetCommonMessages().Count == 5);

                    var messages = dlp.Manager.GetCommonMessages();
                    Assert.Equal(new[] { "a2", "a3", "a4" }, messages.Where(m => m.SessionID == a).Select(m => m.Message));
                    Assert.Equal(2, messages.Count(m => m.SessionID == b));
                }
            }
            finally
            {
                Global.CommonListCapacity = capacity;
            }
        });

        [Fact]
        public void AnErrorMakesAnErrorDetectedSnapshot() => Sta(() =>
        {
            using (var dlp = new Dlp())
            {
                var a = Guid.NewGuid();
                Log(Msg(a, T.Info, "App", "before"), Msg(a, T.Error, "App", "QuaneLin.Reader: file not found"));
                WaitUntil(() => dlp.Manager.GetSnapshots().Count == 1);

                var snapshot = dlp.Manager.GetSnapshots().Single();
                Assert.Equal("Error detected", snapshot.ReasonText);
                Assert.Equal("QuaneLin.Reader: file not found", snapshot.Description);
                Assert.Equal(new[] { "before", "QuaneLin.Reader: file not found" }, snapshot.Messages.Select(m => m.Message));

                var tabs = dlp.Get<XtraTabControl>("xtcTabs");
                // GetRow is compared with == on object, so the grid must hold the manager's own
                // snapshot instance, not an equal copy.
                tabs.SelectedTabPage = (XtraTabPage)tabs.TabPages[1];
                WaitUntil(() => dlp.View("gvSnapshots").GetRow(0) == snapshot);
            }
        });

        [Fact]
        public void TheLogsFolderMessageSetsTheFolderAndAnEmptyOneKeepsIt() => Sta(() =>
        {
            using (var dlp = new Dlp())
            {
                var a = Guid.NewGuid();
                Log(Msg(a, T.LogsFolderUpdated, "App", "/tmp/logs"), Msg(a, T.Info, "App", "x"));
                WaitUntil(() => dlp.Manager.GetLogsFolderForSession(a) == "/tmp/logs");
                // An empty LogsFolderUpdated leaves the saved folder unchanged. Control messages
                // are not stored, so the count of 2 means x and y. Reaching it shows the empty
                // update has already been processed when the folder is checked.
                Log(Msg(a, T.LogsFolderUpdated, "App", ""), Msg(a, T.Info, "App", "y"));
                WaitUntil(() => dlp.Manager.GetCommonMessages().Count == 2);
                Assert.Equal("/tmp/logs", dlp.Manager.GetLogsFolderForSession(a));
                Assert.Equal(string.Empty, dlp.Manager.GetLogsFolderForSession(Guid.NewGuid()));
            }
        });
    }
}
