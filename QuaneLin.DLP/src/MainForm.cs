/*
 * Shows live diagnostic messages grouped by session, lets the user take snapshots of a session's
 * messages, browse them, and write a snapshot to a log file that Explorer then opens.
 * OnCommonListUpdated runs its work through InvokeEx. It replaces the snapshot list, the message
 * lookup and the session list, and sets two dirty flags. UpdateMessages and UpdateSnapshots rebind
 * a grid only when its flag is set and the grid is visible, and the grids' Paint handlers retry
 * later. After a log file is written its path is stored on the snapshot, which turns on the
 * underline, the hand cursor and click-to-open in the description column. Closing the window hides
 * it to the tray unless the tray's exit item was used, and Hide together with
 * MainForm_VisibleChanged keeps visibility in step with _isHidden.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using QuaneLin.DLP.Dialogs;
using QuaneLin.DLPClasses;

namespace QuaneLin.DLP
{
    /// <summary>
    /// Keeps the last batch received from the manager in three fields and compares each new batch
    /// against them, so a grid is rebound only when its content has changed.
    /// </summary>
    public class MainForm : XtraForm
    {
        #region Properties

        /// <summary>
        /// The manager supplies snapshots and log folders and accepts new and removed snapshots. It
        /// is assigned once, in the constructor.
        /// </summary>
        private readonly DLPManager _dlpManager;

        /// <summary>
        /// Replaced by a whole new list from GetSnapshots on each update and after a snapshot is
        /// added. Deleting a snapshot removes it from this list in place. The list is bound
        /// directly as the snapshots grid's data source.
        /// </summary>
        private List<DLPSnapshot> _snapshots;
        /// <summary>
        /// Null until the first OnCommonListUpdated, and FillMessages shows nothing while it is
        /// null. Indexing an ILookup with a key it lacks yields an empty sequence, so an unknown
        /// session simply shows no rows.
        /// </summary>
        private ILookup<Guid, DLPMessage> _messages;
        /// <summary>
        /// The reference is replaced only when the incoming list differs. WriteToFile searches it
        /// for the session name used in the log header.
        /// </summary>
        private List<DLPSessionInfo> _sessions;

        /// <summary>
        /// Set only by the tray's exit item. Once it is set, the next user close saves settings and
        /// really closes instead of hiding.
        /// </summary>
        private bool _isAllowCloseForm;
        /// <summary>
        /// The intended hidden state. MainForm_VisibleChanged reapplies it whenever Visible
        /// changes.
        /// </summary>
        private bool _isHidden;

        /// <summary>
        /// Dirty flag for the live messages grid. Data updates, filter changes, session switches
        /// and releasing Pause set it; UpdateMessages clears it only when it actually rebinds.
        /// </summary>
        private bool _isNeedUpdateMessages;
        /// <summary>
        /// Dirty flag for the snapshots grid, cleared by UpdateSnapshots when it rebinds.
        /// </summary>
        private bool _isNeedUpdateSnapshots;

        /// <summary>
        /// True only while UpdateSessions runs, inside its try/finally.
        /// </summary>
        private bool _isSessionsChanging;

        /// <summary>
        /// Created on first use in gvSnapshots_CustomDrawCell from the cell's current font, then
        /// reused for every underlined cell; disposed in Dispose.
        /// </summary>
        private Font _underlineFont;

        /// <summary>
        /// -1 means that no cell has been cached yet for the tooltip.
        /// </summary>
        private int _lastRowHandle = -1;
        /// <summary>
        /// Cached tooltip for the cell given by _lastRowHandle and _lastColumn, returned while the
        /// pointer stays in that cell.
        /// </summary>
        private ToolTipControlInfo _lastInfo;
        /// <summary>
        /// Column half of the tooltip cache key. It is compared with Equals against the hovered
        /// column.
        /// </summary>
        private GridColumn _lastColumn;

        #region Controls declaration

        /// <summary>
        /// Owns the tooltip controller, bar manager, tray icon and tray menu created with it in
        /// InitializeComponent; disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraGrid.GridControl gcMessages;
        private DevExpress.XtraGrid.Views.Grid.GridView gvMessages;
        private DevExpress.XtraGrid.Columns.GridColumn gcMessageMessage;
        private DevExpress.XtraGrid.Columns.GridColumn gcMessageDateTime;
        private DevExpress.XtraGrid.Columns.GridColumn gcMessageTag;
        private DevExpress.XtraGrid.Columns.GridColumn gcMessageType;
        private SimpleButton sbTakeSnapshot;
        private GridControl gcSnapshots;
        private GridView gvSnapshots;
        private GridColumn gcSnapshotCreated;
        private GridColumn gcSnapshotReason;
        private GridColumn gcSnapshotDescription;
        private CheckEdit ceShowInfo;
        private LabelControl lcTagFilter;
        private TextEdit teTagFilter;
        private SimpleButton sbCreateLogFile;
        private System.Windows.Forms.NotifyIcon notifyIcon;
        private BarManager barManager;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private BarButtonItem barButtonItem1;
        private BarButtonItem barButtonItem2;
        /// <summary>
        /// Tray menu holding three items: one restores the window, one opens the options dialog,
        /// and one sets _isAllowCloseForm and closes.
        /// </summary>
        private PopupMenu pmTray;
        private GridColumn gcSnapshotDelete;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit ribeSnapshotDelete;
        private CheckEdit ceKeepScrolled;
        private DevExpress.XtraTab.XtraTabControl xtcTabs;
        private DevExpress.XtraTab.XtraTabPage xtpSnapshots;
        private PanelControl pcSnapshots;
        private SplitContainerControl splitContainerControl;
        private GridControl gcSnapshotsMessages;
        private GridView gvSnapshotsMessages;
        private GridColumn gcSnapshotMessagesDateTime;
        private GridColumn gcSnapshotMessagesType;
        private GridColumn gcSnapshotMessagesMessage;
        private DevExpress.XtraTab.XtraTabPage xtpLiveLogging;
        private PanelControl pcLiveLogging;
        private GroupControl groupSnapshots;
        private GroupControl groupSnapshotMessages;
        private LabelControl labelControl1;
        private TextEdit teTagFilterSnapshotMessages;
        private CheckEdit ceShowInfoSnapshotMessages;
        private DevExpress.Utils.ToolTipController toolTipController;
        /// <summary>
        /// While it is checked, UpdateMessages leaves the messages grid as it is and keeps the
        /// dirty flag set.
        /// </summary>
        private DevExpress.XtraEditors.CheckButton cbPause;
        private DevExpress.XtraGrid.GridControl gcSessions;
        private DevExpress.XtraGrid.Views.Grid.GridView gvSessions;
        private DevExpress.XtraGrid.Columns.GridColumn gcSessionsName;
        private DevExpress.XtraEditors.GroupControl gcFilters;
        private GridColumn gcSnapshotsApplication;
        private GridColumn gcSnapshotMessagesTag;
        private BarButtonItem barButtonItem3;
        private DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit rihleSnapshotsDescription;
        private PanelControl pcSubsnapshots;
        private PanelControl pcSubSnapshotMessages;
        /// <summary>
        /// Registered with the snapshots grid, and disabled in the constructor.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit riteSnapshotsDescription;
        
        #endregion

        #region SelectedSession

        /// <summary>
        /// Reads the focused row of the sessions grid, so its value follows whatever list is
        /// currently bound there, including right after UpdateSessions rebinds.
        /// </summary>
        private DLPSessionInfo SelectedSession
        {
            get
            {
                // int.MinValue is the grid's invalid row handle, meaning no row is focused. In
                // that case null is returned instead of calling GetRow.
                if (gvSessions.FocusedRowHandle == int.MinValue)
                {
                    return null;
                }

                return (DLPSessionInfo)gvSessions.GetRow(gvSessions.FocusedRowHandle);
            }
        }

        #endregion

        #region SelectedSnapshot

        /// <summary>
        /// Same pattern for the snapshots grid. Log writing, deleting and the snapshot messages
        /// pane all act on this row.
        /// </summary>
        private DLPSnapshot SelectedSnapshot
        {
            get
            {
                if (gvSnapshots.FocusedRowHandle == int.MinValue)
                {
                    return null;
                }

                return (DLPSnapshot)gvSnapshots.GetRow(gvSnapshots.FocusedRowHandle);
            }
        }

        #endregion

        #region SelectedMessage

        /// <summary>
        /// Used only by UpdateMessages, to restore focus after a rebind when auto-scroll is off.
        /// </summary>
        private DLPMessage SelectedMessage
        {
            get
            {
                if (gvMessages.FocusedRowHandle == int.MinValue)
                {
                    return null;
                }

                return (DLPMessage)gvMessages.GetRow(gvMessages.FocusedRowHandle);
            }
        }

        #endregion

        #endregion

        #region Public methods

        #region Constructor

        /// <summary>
        /// InitializeComponent must run first, because every later step here uses controls it
        /// creates.
        /// </summary>
        public MainForm(DLPManager dlpManager)
        {
            InitializeComponent();

            // Global.MainForm is assigned before the settings load, so that settings code can
            // reach the form. The saved split position is then applied over the designer value of
            // 212.
            Global.MainForm = this;
            Global.LoadSettings();

            splitContainerControl.SplitterPosition = Global.SnapshotsSplitPosition;

            // Disabled here at runtime; the designer only registers it.
            riteSnapshotsDescription.Enabled = false;

            // These handlers let a grid that was hidden when data arrived, such as on an inactive
            // tab, catch up the first time it is painted.
            gcMessages.Paint += GcMessagesOnPaint;
            gcSnapshots.Paint += GcSnapshotsOnPaint;

            // The tray icon is taken from a resource at 16 by 16 pixels.
            notifyIcon.Icon = new Icon(Properties.Resources.Script_16_h_i32, 16, 16);

            _dlpManager = dlpManager;

            // Null means no batch has arrived yet. IsMessagesListEqual treats null against a real
            // lookup as a change.
            _messages = null;
            _snapshots = new List<DLPSnapshot>();
            _sessions = new List<DLPSessionInfo>();
        }

        /// <summary>
        /// Entry point for each batch from the manager. The steps run in this order: snapshots,
        /// message lookup, sessions, selected session's messages. Sessions are rebound before the
        /// message comparison so that SelectedSession reflects the new session list.
        /// </summary>
        public void OnCommonListUpdated(List<DLPMessage> newMessages, List<DLPSessionInfo> newSessions)
        {
            this.InvokeEx(f =>
                {
                    // if changes in snapshots - update
                    var oldSnapshots = _snapshots;
                    // The previous list is kept only for the comparison on the next line.
                    _snapshots = _dlpManager.GetSnapshots();

                    // Snapshots are refetched on every update, and the grid is rebound only when
                    // the list differs in length or in the element at some index. A selected session
                    // still forces a rebind below.
                    _isNeedUpdateSnapshots = !IsSnapshotsListEqual(_snapshots, oldSnapshots);

                    UpdateSnapshots();

                    var oldMessages = _messages;
                    // A fresh lookup is built from the whole incoming list each time. Old message
                    // objects are dropped along with the previous lookup.
                    _messages = newMessages.ToLookup(k => k.SessionID);

                    // Compares by index using DLPSessionInfo.Equals. On the first batch the empty
                    // starting list differs from any non-empty list, which triggers the first
                    // bind.
                    if (!IsSessionsListEqual(_sessions, newSessions))
                    {
                        // The caller's list object itself becomes the grid's data source.
                        _sessions = newSessions;
                        UpdateSessions();
                    }

                    // if changes in messages - update
                    if (SelectedSession != null)
                    {
                        // Only the selected session's messages are compared, so traffic from other
                        // sessions does not rebind the visible grid. The lookup was rebuilt just
                        // above, so this compares the new lookup against the previous one.
                        _isNeedUpdateMessages = !IsMessagesListEqual(SelectedSession.Id, _messages, oldMessages); 
                        _isNeedUpdateSnapshots = true;

                        UpdateMessages();
                    }
                });
        }

        #endregion

        #endregion

        #region Private methods

        /// <summary>
        /// Both lists must be non-null. The Count test runs first, so list2[i] is always within
        /// range. For example, [A,B] against [B,A] fails at index 0 because A is not equal to B.
        /// </summary>
        private static bool IsSessionsListEqual(List<DLPSessionInfo> list1, List<DLPSessionInfo> list2)
        {
            // Equality is order sensitive and checks element by index. The same items in a
            // different order count as a change and cause a rebind.
            return (list1.Count == list2.Count) && !list1.Where((t, i) => !t.Equals(list2[i])).Any();
        }

        /// <summary>
        /// Same index-by-index rule, with DLPSnapshot.Equals deciding whether two entries match.
        /// </summary>
        private static bool IsSnapshotsListEqual(List<DLPSnapshot> list1, List<DLPSnapshot> list2)
        {
            return (list1.Count == list2.Count) && !list1.Where((t, i) => !t.Equals(list2[i])).Any();
        }

        /// <summary>
        /// Compares only one session's messages between two lookups, index by index.
        /// </summary>
        private static bool IsMessagesListEqual(Guid sessionId, ILookup<Guid, DLPMessage> lookup1, ILookup<Guid, DLPMessage> lookup2)
        {
            if (lookup1 == null || lookup2 == null)
            {
                // If both lookups are null they count as equal. If only one is null, as on the
                // first update, they count as different, so the first batch is always shown.
                return Object.ReferenceEquals(lookup1, lookup2);
            }

            // A session missing from both lookups gives two empty lists, which compare as equal (0
            // == 0).
            var list1 = lookup1[sessionId].ToList();
            var list2 = lookup2[sessionId].ToList();

            return (list1.Count == list2.Count) && !list1.Where((t, i) => !t.Equals(list2[i])).Any();
        }

        /// <summary>
        /// Retries a rebind that was skipped while the grid was hidden. It does nothing if the
        /// dirty flag is clear.
        /// </summary>
        private void GcMessagesOnPaint(object sender, PaintEventArgs paintEventArgs)
        {
            UpdateMessages();
        }

        private void GcSnapshotsOnPaint(object sender, PaintEventArgs paintEventArgs)
        {
            UpdateSnapshots();   
        }

        /// <summary>
        /// Shared refresh path for the live messages grid, called from the update handler, the
        /// filter handlers, session focus changes, Pause release and Paint.
        /// </summary>
        private void UpdateMessages()
        {
            // Messages refresh only while the grid is visible, something has changed, and Pause is
            // off. If any of these fails, the dirty flag stays set, so the Paint handler catches
            // up later.
            if (gcMessages.Visible && _isNeedUpdateMessages && !cbPause.Checked)
            {
                // The flag is cleared before filling the grid. Filling can trigger Paint, and
                // Paint calls back into this method; clearing first keeps that from filling the
                // grid twice.
                _isNeedUpdateMessages = false;

                // The focused message is captured before rebinding. Rebinding replaces the data
                // source, and the object is then located again by reference or Equals.
                var lastMessage = SelectedMessage;

                FillMessages();

                // With auto-scroll on, focus jumps to the last row, for example to row 41 of 42,
                // and restoring the previous focus is skipped.
                if ((ceKeepScrolled.Checked) && (gvMessages.RowCount > 0))
                {
                    gvMessages.FocusedRowHandle = gvMessages.RowCount - 1;
                }
                else
                {
                    var list = gcMessages.DataSource as IEnumerable<DLPMessage>;
                    if (list != null)
                    {
                        // If the previously focused message is no longer in the filtered list,
                        // IndexOf returns -1, and that value is assigned as the focused handle.
                        var index = list.ToList().IndexOf(lastMessage);
                        // Reached when auto-scroll is off or the grid has no rows.
                        if (index < gvMessages.RowCount)
                        {
                            gvMessages.FocusedRowHandle = index;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebinds the sessions grid to _sessions and keeps the same session focused if it is still
        /// in the list.
        /// </summary>
        private void UpdateSessions()
        {
            // This flag suppresses gvSessions_FocusedRowChanged while the data source and focus
            // are reset. Without it, rebinding would trigger a message reload of its own.
            _isSessionsChanging = true;
        
            try
            {
                var selection = SelectedSession;

                gcSessions.DataSource = _sessions;

                // If nothing was focused, the first session is focused. Otherwise focus follows
                // the same session object to its new index, which is -1 if it has gone.
                gvSessions.FocusedRowHandle = selection == null ? 0 : _sessions.IndexOf(selection);
            }
            finally
            {
                _isSessionsChanging = false;
            }
        }

        /// <summary>
        /// Builds the message query for the selected session. It returns without touching the grid
        /// when there is no data or no selection, so the grid keeps its previous rows.
        /// </summary>
        private void FillMessages()
        {
            if (_messages == null || SelectedSession == null)
            {
                return;
            }

            // The query is deferred and bound to the grid as is. The filters run each time the
            // grid enumerates it, and the tag filter reads teTagFilter.Text at that moment, not
            // when this method ran.
            var messages = _messages[SelectedSession.Id].Where(m => m.IsVisible);

            if (!ceShowInfo.Checked)
            {
                // Info messages are dropped unless the Show Info box is checked.
                messages = messages.Where(m => m.Type != Constants.DLPMessageType.Info);
            }

            if (!string.IsNullOrEmpty(teTagFilter.Text))
            {
                // Matching is a case-insensitive substring test on TagText. An empty filter box
                // skips this step, so every tag passes.
                messages = messages.Where(m => (m.TagText.ToLower().Contains(teTagFilter.Text.ToLower())));
            }
            
            // A new data source is set on each call, and RefreshData makes the view read it again
            // at once.
            gcMessages.DataSource = messages;
            gvMessages.RefreshData();
        }

        /// <summary>
        /// Unlike UpdateMessages, this does not check Pause. Only visibility and the dirty flag
        /// gate the rebind.
        /// </summary>
        private void UpdateSnapshots()
        {
            if (gcSnapshots.Visible && _isNeedUpdateSnapshots)
            {
                _isNeedUpdateSnapshots = false;
                FillSnapshots();
            }
        }

        /// <summary>
        /// Binds unconditionally, so callers that need focus on a specific row can call it directly
        /// instead of UpdateSnapshots.
        /// </summary>
        private void FillSnapshots()
        {
            gcSnapshots.DataSource = _snapshots;
            gvSnapshots.RefreshData();
        }

        /// <summary>
        /// Asks for a description, stores a snapshot of the selected session through the manager,
        /// then shows and focuses it. It does nothing without a selected session.
        /// </summary>
        private void sbTakeSnapshot_Click(object sender, EventArgs e)
        {
            if (SelectedSession == null)
            {
                return;
            }
            
            try
            {
                string description;
                // Only an OK result continues. A cancelled dialog adds nothing.
                if (EnterDescriptionForm.Execute(this, out description) == DialogResult.OK)
                {
                    // When the manager returns false, nothing changes and no error is shown.
                    if (_dlpManager.AddSnapshot(description, SelectedSession.Id))
                    {
                        _snapshots = _dlpManager.GetSnapshots();
                        _isNeedUpdateSnapshots = true;

                        // Filled even while the Snapshots tab is hidden, so that the new row can
                        // be focused.
                        FillSnapshots();
                        // The new snapshot is assumed to be last in the list returned by the
                        // manager, so focus moves to the last row.
                        gvSnapshots.FocusedRowHandle = gvSnapshots.RowCount - 1;

                        // to correct view messages for new snapshot
                        ShowMessagesForSelectedSnapshot();
                    }
                }
            }
            catch (Exception ex)
            {
                // The log entry names the class and method before the exception text, and the user
                // then sees a short message.
                Utils.WriteError(MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name + ": Exception: " + ex);
                ShowError(Properties.Resources.CANNOT_ADD_SNAPSHOT);
            }
        }

        /// <summary>
        /// Each change of snapshot focus reloads the lower pane.
        /// </summary>
        private void gvSnapshots_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            ShowMessagesForSelectedSnapshot();
        }

        /// <summary>
        /// With no snapshot focused, the lower grid keeps showing whatever it showed last.
        /// </summary>
        private void ShowMessagesForSelectedSnapshot()
        {
            if (SelectedSnapshot != null)
            {
                FillSnapshotMessages(SelectedSnapshot);
            }
        }

        /// <summary>
        /// Binds a snapshot's visible messages, filtered by the lower pane's own Info box and tag
        /// box, which are separate from the live tab's filters.
        /// </summary>
        private void FillSnapshotMessages(DLPSnapshot snapshot)
        {
            if (snapshot == null)
            {
                return;  
            }

            // When neither extra filter applies, this deferred query is bound as it is.
            var messages = snapshot.Messages.Where(m => m.IsVisible);

            if (!ceShowInfoSnapshotMessages.Checked)
            {
                // The query is materialised here so the snapshot grid holds a fixed list. The
                // visibility filter alone would leave a deferred query.
                messages = messages.Where(m => m.Type != Constants.DLPMessageType.Info).ToList();
            }

            if (!string.IsNullOrEmpty(teTagFilterSnapshotMessages.Text))
            {
                // The filter text is read once per rebuild. Editing the box triggers a fresh call
                // through teTagFilterSnapshotMessages_EditValueChanged.
                messages = messages.Where(m => (m.TagText.ToLower().Contains(teTagFilterSnapshotMessages.Text.ToLower()))).ToList();
            }

            gcSnapshotsMessages.DataSource = messages;
            gvSnapshotsMessages.RefreshData();
        }

        /// <summary>
        /// The filter changes the result without changing the data, so the dirty flag is forced to
        /// make UpdateMessages rebind.
        /// </summary>
        private void ceShowInfo_CheckedChanged(object sender, EventArgs e)
        {
            _isNeedUpdateMessages = true;
            UpdateMessages();
        }

        /// <summary>
        /// Each edit of the tag box refilters at once, through the same forced rebind.
        /// </summary>
        private void teTagFilter_EditValueChanged(object sender, EventArgs e)
        {
            _isNeedUpdateMessages = true;
            UpdateMessages();
        }

        /// <summary>
        /// Requires a focused snapshot and a resolvable folder. It then writes the file, records
        /// its path on the snapshot, redraws the grid and opens Explorer on the file. Each failure
        /// shows an error and stops before any later step.
        /// </summary>
        private void sbCreateLogFile_Click(object sender, EventArgs e)
        {
            try
            {
                if (SelectedSnapshot == null)
                {
                    ShowError(Properties.Resources.MESSAGE_SELECT_SNAPSHOT);
                    return;
                }


                var folderPath = GetLogsFolderForSelectedSnapshot();

                if (string.IsNullOrEmpty(folderPath))
                {
                    ShowError(Properties.Resources.MESSAGE_CANNOT_SEND_LOG);
                    return;
                }


                string sentLogFilePath;
                if (!WriteToFile(folderPath, SelectedSnapshot, out sentLogFilePath))
                {
                    ShowError(Properties.Resources.MESSAGE_CANNOT_SEND_LOG);
                    return;
                }

                // The path is stored only after a successful write. This path is what makes the
                // description cell underlined and clickable.
                SelectedSnapshot.LastSentLogFilePath = sentLogFilePath;
                
                // Redrawing makes gvSnapshots_CustomDrawCell underline the description now that a
                // path is set.
                gvSnapshots.RefreshData();

                StartExplorerWithSelectedFile(sentLogFilePath);
            }
            catch (Exception ex)
            {
                Utils.WriteError(MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name + ": Exception: " + ex);
                ShowError(Properties.Resources.MESSAGE_CANNOT_SEND_LOG);
            }
        }

        /// <summary>
        /// Expects SelectedSnapshot to be non-null; sbCreateLogFile checks it before calling.
        /// </summary>
        private string GetLogsFolderForSelectedSnapshot()
        {
            // The session's own log folder is preferred. If there is none, the fallback is the
            // shared resources folder plus "Logs", and if that is also empty, LocalApplicationData
            // plus "DLP".
            var folderPath = _dlpManager.GetLogsFolderForSession(SelectedSnapshot.SessionId);
            if (string.IsNullOrEmpty(folderPath))
            {
                var resourceFolder = Utils.GetSharedResourcesFolder();

                folderPath = string.IsNullOrEmpty(resourceFolder) ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DLP") : Path.Combine(resourceFolder, "Logs");
            }

            // keep the drive prefix (e.g. "C:") intact
            var drivePrefix = folderPath.Length > 1 && folderPath[1] == ':' ? folderPath.Substring(0, 2) : string.Empty;
            // Only the first two characters are kept when they form a drive prefix such as "C:".
            // Any other ':' would make the path invalid, so it becomes '_', as do '*', '?', '<',
            // '>' and '|'. Backslashes and slashes are left alone, so folder separators survive. For
            // example, "C:\Logs\a:b?c" becomes "C:\Logs\a_b_c". A path without a drive prefix,
            // such as a UNC path, is cleaned over its whole length.
            return drivePrefix + folderPath.Substring(drivePrefix.Length).Replace(":", "_").Replace("*", "_").Replace("?", "_").Replace("<", "_").Replace(">", "_").Replace("|", "_"); 
        }

        /// <summary>
        /// Modal error box captioned with the program name from resources.
        /// </summary>
        private static void ShowError(string text)
        {
            MessageBox.Show(text, Properties.Resources.DIAGNOSTIC_LOGGING_PROGRAM, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Restores the window from the tray.
        /// </summary>
        private void notifyIcon_DoubleClick(object sender, EventArgs e)
        {
            Hide(false);
        }

        /// <summary>
        /// The form raises this both for a user close and for the Close call made by the exit item.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a user close, such as the window's X, hides the form to the tray. The tray Exit
            // item sets _isAllowCloseForm first. Other close reasons, such as system shutdown, go
            // on to save settings and close.
            if (e.CloseReason == CloseReason.UserClosing && !_isAllowCloseForm)
            {
                Hide(true);
                e.Cancel = true;
            }
            else
            {
                Global.SaveSettings();
            }
        }

        /// <summary>
        /// Overload of Control.Hide. Passing true hides the window and shows the tray icon; passing
        /// false does the reverse.
        /// </summary>
        public void Hide(bool isHide)
        {
            // _isHidden is the source of truth. MainForm_VisibleChanged forces Visible back to
            // match it, so this method must set the flag before changing Visible.
            _isHidden = isHide;

            Visible = !isHide;
            // The tray icon is visible only while the window is hidden.
            notifyIcon.Visible = isHide;
        }

        /// <summary>
        /// Tray item that restores the window.
        /// </summary>
        private void barButtonItem1_ItemClick(object sender, ItemClickEventArgs e)
        {
            Hide(false);
        }

        /// <summary>
        /// Tray exit item. It sets the flag before Close so that MainForm_FormClosing saves
        /// settings instead of cancelling.
        /// </summary>
        private void barButtonItem2_ItemClick(object sender, ItemClickEventArgs e)
        {
            _isAllowCloseForm = true;

            Close();
        }

        /// <summary>
        /// Opens the tray menu at the pointer on a right button release.
        /// </summary>
        private void notifyIcon_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // The popup is shown only once the form has a handle. The menu needs it even while the
            // form is hidden in the tray.
            if (e.Button == System.Windows.Forms.MouseButtons.Right && IsHandleCreated)
            {
                pmTray.ShowPopup(System.Windows.Forms.Control.MousePosition);
            }
        }

        /// <summary>
        /// Any change of Visible made elsewhere, while _isHidden says otherwise, is reverted here.
        /// </summary>
        private void MainForm_VisibleChanged(object sender, EventArgs e)
        {
            // typically, attempting to set the Visible property to false when the value of this property is already false has no effect
            Visible = !_isHidden;
        }

        /// <summary>
        /// Deletes the focused snapshot after a Yes/No confirmation. The dirty flag is forced, and
        /// the grid is rebound if it is visible.
        /// </summary>
        private void ribeSnapshotDelete_Click(object sender, EventArgs e)
        {
            if (SelectedSnapshot == null)
            {
                return;
            }

            if (XtraMessageBox.Show(this, Properties.Resources.QUESTION_DELETE_SNAPSHOT, Text, MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                // The snapshot is removed from the manager too, so the next OnCommonListUpdated
                // does not bring it back.
                _dlpManager.RemoveSnapshot(SelectedSnapshot);
                // The local list is the grid's data source, so it is updated at once instead of
                // waiting for the next batch.
                _snapshots.Remove(SelectedSnapshot);
                _isNeedUpdateSnapshots = true;

                UpdateSnapshots();
            }
        }

        /// <summary>
        /// Reapplies the lower pane's filters to the focused snapshot. With no snapshot,
        /// FillSnapshotMessages returns without change.
        /// </summary>
        private void ceShowInfoSnapshotMessages_CheckedChanged(object sender, EventArgs e)
        {
            FillSnapshotMessages(SelectedSnapshot);
        }

        /// <summary>
        /// Same refilter as the Info box, triggered by the tag text.
        /// </summary>
        private void teTagFilterSnapshotMessages_EditValueChanged(object sender, EventArgs e)
        {
            FillSnapshotMessages(SelectedSnapshot);
        }

        /// <summary>
        /// Checking Pause needs no action here, because UpdateMessages reads cbPause.Checked
        /// itself.
        /// </summary>
        private void cbPause_CheckedChanged(object sender, EventArgs e)
        {
            // Releasing Pause forces a refresh, so messages that arrived during the pause appear
            // at once.
            if (!cbPause.Checked)
            {
                _isNeedUpdateMessages = true;
                UpdateMessages();
            }
        }

        #region Message Tooltip

        /// <summary>
        /// Supplies tooltips for the two message grids and the snapshots grid. It acts only when no
        /// other handler has set e.Info already.
        /// </summary>
        private void toolTipController_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            if ((e.Info == null) && ((ReferenceEquals(e.SelectedControl, gcMessages)) 
                || (ReferenceEquals(e.SelectedControl, gcSnapshotsMessages)) || (ReferenceEquals(e.SelectedControl, gcSnapshots))))
            {
                // The grid's focused view is used for hit testing. If it is not a GridView, no
                // tooltip is given.
                var gridView = ((GridControl)e.SelectedControl).FocusedView as GridView;

                if (gridView != null)
                {
                    // Converts the pointer position into a row and column. Only data cells get a
                    // tooltip.
                    var hitInfo = gridView.CalcHitInfo(e.ControlMousePosition);

                    if (hitInfo.InRowCell)
                    {
                        // The tooltip is rebuilt only when the pointer moves to a different cell.
                        // Otherwise the cached info is reused, which keeps the tooltip from
                        // flickering on each mouse move.
                        if (_lastRowHandle != hitInfo.RowHandle || !Equals(_lastColumn, hitInfo.Column))
                        {
                            _lastColumn = hitInfo.Column;
                            _lastRowHandle = hitInfo.RowHandle;

                            var cellValue = GetText(gridView.GetRow(hitInfo.RowHandle));

                            // The tooltip text comes from the row object, not from the cell.
                            // Messages show MessageText and snapshots show Description, whichever
                            // column is hovered.
                            _lastInfo = new ToolTipControlInfo(new GridToolTipInfo(gridView, new CellToolTipInfo(hitInfo.RowHandle, hitInfo.Column, "Text")), cellValue);
                        }

                        e.Info = _lastInfo;
                    }
                }
            }
        }

        /// <summary>
        /// Returns MessageText for a message row and Description for a snapshot row. Any other row,
        /// or null, gives an empty string.
        /// </summary>
        private string GetText(object obj)
        {
            var message = obj as DLPMessage;

            if (message != null)
            {
                return message.MessageText;
            }

            var snapshot = obj as DLPSnapshot;

            if (snapshot != null)
            {
                return snapshot.Description;
            }

            return string.Empty;
        }

        #endregion

        /// <summary>
        /// Sessions grid focus changes from the user reload the messages. Changes made during
        /// UpdateSessions are ignored.
        /// </summary>
        private void gvSessions_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            if (!_isSessionsChanging)
            {
                // Switching sessions always requires a rebind, because the lookup key changes.
                _isNeedUpdateMessages = true;
                UpdateMessages();
            }
        }

        /// <summary>
        /// Tray item that opens the options dialog modally.
        /// </summary>
        private void barButtonItem3_ItemClick(object sender, ItemClickEventArgs e)
        {
            OptionsForm.Execute(this);
        }

        /// <summary>
        /// Opens Explorer on the focused snapshot's last log file. It silently does nothing when
        /// there is no path or the file no longer exists. Errors are only logged.
        /// </summary>
        private void rihleSnapshotsDescription_Click(object sender, EventArgs e)
        {
            try
            {
                if (SelectedSnapshot == null 
                    || string.IsNullOrEmpty(SelectedSnapshot.LastSentLogFilePath) 
                    || !File.Exists(SelectedSnapshot.LastSentLogFilePath))
                {
                    return;
                }

                gvSnapshots.RefreshData();
                StartExplorerWithSelectedFile(SelectedSnapshot.LastSentLogFilePath);
            }
            catch (Exception ex)
            {                
                Utils.WriteError(MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name + ": Exception: " + ex);                
            }
        }

        /// <summary>
        /// The /select switch makes Explorer open the file's folder with the file highlighted. The
        /// quotes keep paths that contain spaces intact.
        /// </summary>
        private void StartExplorerWithSelectedFile(string filePath)
        {
            // http://www.microsoft.com/resources/documentation/windows/xp/all/proddocs/en-us/explorer.mspx?mfr=true
            Process.Start("explorer.exe", string.Format("/select,\"{0}\"", filePath));
        }

        /// <summary>
        /// Writes one snapshot to a new or existing file in folderPath. It returns true and the
        /// full path only after every line is written; in all other cases it returns false with an
        /// empty path.
        /// </summary>
        public bool WriteToFile(string folderPath, DLPSnapshot snapshot, out string sentLogFilePath)
        {
            sentLogFilePath = string.Empty;

            // A snapshot with no messages produces no file, because the header takes its date from
            // the first message.
            if (snapshot == null || snapshot.Messages.Count == 0 || string.IsNullOrEmpty(folderPath))
            {
                return false;
            }

            var filePath = string.Empty;

            try
            {
                var currTime = DateTime.Now;
                // The time part uses '_' instead of ':', which is not allowed in file names. For
                // example, 14:07:09 becomes "14_07_09".
                var dateTimeStr = currTime.ToString("dd-MMM-yyyy HH_mm_ss");
                // The name is the application name, then the day, the current culture's
                // abbreviated month, the year, and the time with underscores, plus ".log".
                var fileName = string.Format("{0} {1}.log", snapshot.ApplicationName, dateTimeStr);
                filePath = Path.Combine(folderPath, fileName);

                // GetDirectoryName gives back the folder part of the combined path. An empty
                // result stops the write.
                var dirPath = Path.GetDirectoryName(filePath);

                if (string.IsNullOrEmpty(dirPath))
                {
                    return false;
                }

                // The session name in the header comes from the live session list. If the
                // snapshot's session has ended and dropped out of that list, no file is written.
                var session = _sessions.FirstOrDefault(s => s.Id == snapshot.SessionId);

                if (session == null)
                {
                    return false;
                }

                // Missing folders, including parent folders, are created before the file is
                // opened.
                if (!Directory.Exists(dirPath))
                {
                    Directory.CreateDirectory(dirPath);
                }

                // Two snapshots of the same application written within the same second share a
                // file name. The second one is appended to the existing file.
                var file = File.Exists(filePath) ? File.AppendText(filePath) : File.CreateText(filePath);

                // The using block disposes the writer, and disposing it flushes and closes the
                // file even when a write throws.
                using (file)
                {
                    // The header is the date of the first message, then the session name, then one
                    // line per message with time, type and text.
                    file.WriteLine(snapshot.Messages.First().DateTime.Date.ToString("dd/MM/yyyy"));
                    // The session name comes from the matching entry in _sessions found above.
                    file.WriteLine(session.Name);

                    foreach (var message in snapshot.Messages)
                    {
                        var time = message.DateTime.ToString("HH:mm:ss.fff");

                        // Each line is the time with milliseconds, then TypeText, then Message.
                        // For example, 9.5 seconds past 14:07 prints as "14:07:09.500".
                        file.WriteLine("{0} {1} {2}", time, message.TypeText, message.Message);
                    }

                    // The output path is set only here, so the catch path always leaves it empty.
                    sentLogFilePath = filePath;
                    return true;
                }
            }
            catch (Exception e)
            {
                // The log entry starts with the attempted file path, which may still be empty if
                // the failure came before it was built.
                Utils.WriteError("filePath: " + filePath + "\n" + MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name + ": Exception: " + e);                
                return false;
            }
        }

        /// <summary>
        /// Called for every splitter move, including the assignment in the constructor.
        /// </summary>
        private void splitContainerControl_SplitterPositionChanged(object sender, EventArgs e)
        {
            // The split position is stored on every change and written out when settings are saved
            // on close.
            Global.SnapshotsSplitPosition = splitContainerControl.SplitterPosition;
        }

        /// <summary>
        /// Underlines the description cell of snapshots that have a recorded log path. All other
        /// cells keep their default font.
        /// </summary>
        private void gvSnapshots_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            if (e.Column == gcSnapshotDescription)
            {
                var snapshot = (DLPSnapshot)gvSnapshots.GetRow(e.RowHandle);

                if (snapshot != null)
                {
                    if (!string.IsNullOrEmpty(snapshot.LastSentLogFilePath))
                    {
                        // The underline marks snapshots that already have a written log file,
                        // matching the hand cursor in gvSnapshots_MouseMove. The font is made once
                        // and kept until the form is disposed.
                        e.Appearance.Font = _underlineFont ?? (_underlineFont = new Font(e.Appearance.Font, FontStyle.Underline));
                    }
                }
            }
        }

        /// <summary>
        /// Shows a hand cursor over description cells that have a log path, and the default cursor
        /// everywhere else.
        /// </summary>
        private void gvSnapshots_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            var hit = gvSnapshots.CalcHitInfo(new Point(e.X, e.Y));

            // Row handle -1 is excluded so that only data rows of the description column react.
            if (hit.InRow && hit.RowHandle != -1
                && hit.Column != null && hit.Column.Name == gcSnapshotDescription.Name)
            {
                var snapshot = (DLPSnapshot)gvSnapshots.GetRow(hit.RowHandle);

                if (snapshot != null)
                {
                    if (!string.IsNullOrEmpty(snapshot.LastSentLogFilePath)) 
                    {
                        // Sets the form's cursor and returns early, so the reset to the default
                        // cursor below is skipped.
                        Cursor = Cursors.Hand;
                        return;
                    }
                }
            }
            
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Left-click on a linked description cell opens Explorer on the recorded log file. It uses
        /// the same hit test as gvSnapshots_MouseMove, so the hand cursor and the click cover the
        /// same cells.
        /// </summary>
        private void gvSnapshots_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                var hit = gvSnapshots.CalcHitInfo(new Point(e.X, e.Y));

                if (hit.InRow && hit.RowHandle != -1 
                    && hit.Column != null && hit.Column.Name == gcSnapshotDescription.Name)
                {
                    var snapshot = (DLPSnapshot)gvSnapshots.GetRow(hit.RowHandle);

                    if (snapshot != null)
                    {
                        if (!string.IsNullOrEmpty(snapshot.LastSentLogFilePath))
                        {
                            try
                            {
                                // The file may have been deleted since it was written, so it is
                                // checked again before Explorer is started.
                                if (string.IsNullOrEmpty(snapshot.LastSentLogFilePath) || !File.Exists(snapshot.LastSentLogFilePath))
                                {
                                    return;
                                }

                                // http://www.microsoft.com/resources/documentation/windows/xp/all/proddocs/en-us/explorer.mspx?mfr=true
                                Process.Start("explorer.exe", string.Format("/select,\"{0}\"", snapshot.LastSentLogFilePath));
                            }
                            catch (Exception ex)
                            {
                                Utils.WriteError(MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name + ": Exception: " + ex);                
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Disposes the container's components, the tray icon and the lazily created underline
        /// font, then the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
                // Mono's NotifyIcon(IContainer) does not join the container; left to its
                // finalizer, a visible icon hangs or crashes the exit.
                notifyIcon.Dispose();
                // The font exists only if an underlined cell was ever drawn, so it may be null
                // here.
                _underlineFont?.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds every control, applies localized text and layout from the form's resources, and
        /// wires all the event handlers above. Controls such as the grids are configured between
        /// BeginInit and EndInit so that their settings are applied together.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.splitContainerControl = new DevExpress.XtraEditors.SplitContainerControl();
            this.pcSubsnapshots = new DevExpress.XtraEditors.PanelControl();
            this.groupSnapshots = new DevExpress.XtraEditors.GroupControl();
            this.gcSnapshots = new DevExpress.XtraGrid.GridControl();
            this.gvSnapshots = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcSnapshotCreated = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcSnapshotsApplication = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcSnapshotReason = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcSnapshotDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcSnapshotDelete = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ribeSnapshotDelete = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.rihleSnapshotsDescription = new DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit();
            this.riteSnapshotsDescription = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.toolTipController = new DevExpress.Utils.ToolTipController(this.components);
            this.sbCreateLogFile = new DevExpress.XtraEditors.SimpleButton();
            this.pcSubSnapshotMessages = new DevExpress.XtraEditors.PanelControl();
            this.groupSnapshotMessages = new DevExpress.XtraEditors.GroupControl();
            this.gcSnapshotsMessages = new DevExpress.XtraGrid.GridControl();
            this.gvSnapshotsMessages = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcSnapshotMessagesDateTime = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcSnapshotMessagesType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcSnapshotMessagesTag = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcSnapshotMessagesMessage = new DevExpress.XtraGrid.Columns.GridColumn();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.teTagFilterSnapshotMessages = new DevExpress.XtraEditors.TextEdit();
            this.ceShowInfoSnapshotMessages = new DevExpress.XtraEditors.CheckEdit();
            this.sbTakeSnapshot = new DevExpress.XtraEditors.SimpleButton();
            this.ceKeepScrolled = new DevExpress.XtraEditors.CheckEdit();
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem2 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem3 = new DevExpress.XtraBars.BarButtonItem();
            this.gcMessages = new DevExpress.XtraGrid.GridControl();
            this.gvMessages = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcMessageDateTime = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcMessageType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcMessageTag = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcMessageMessage = new DevExpress.XtraGrid.Columns.GridColumn();
            this.teTagFilter = new DevExpress.XtraEditors.TextEdit();
            this.ceShowInfo = new DevExpress.XtraEditors.CheckEdit();
            this.lcTagFilter = new DevExpress.XtraEditors.LabelControl();
            this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.pmTray = new DevExpress.XtraBars.PopupMenu(this.components);
            this.xtcTabs = new DevExpress.XtraTab.XtraTabControl();
            this.xtpLiveLogging = new DevExpress.XtraTab.XtraTabPage();
            this.pcLiveLogging = new DevExpress.XtraEditors.PanelControl();
            this.gcSessions = new DevExpress.XtraGrid.GridControl();
            this.gvSessions = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcSessionsName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcFilters = new DevExpress.XtraEditors.GroupControl();
            this.cbPause = new DevExpress.XtraEditors.CheckButton();
            this.xtpSnapshots = new DevExpress.XtraTab.XtraTabPage();
            this.pcSnapshots = new DevExpress.XtraEditors.PanelControl();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl)).BeginInit();
            this.splitContainerControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pcSubsnapshots)).BeginInit();
            this.pcSubsnapshots.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupSnapshots)).BeginInit();
            this.groupSnapshots.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcSnapshots)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvSnapshots)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribeSnapshotDelete)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rihleSnapshotsDescription)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riteSnapshotsDescription)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcSubSnapshotMessages)).BeginInit();
            this.pcSubSnapshotMessages.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupSnapshotMessages)).BeginInit();
            this.groupSnapshotMessages.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcSnapshotsMessages)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvSnapshotsMessages)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teTagFilterSnapshotMessages.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceShowInfoSnapshotMessages.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceKeepScrolled.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcMessages)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvMessages)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teTagFilter.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceShowInfo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pmTray)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtcTabs)).BeginInit();
            this.xtcTabs.SuspendLayout();
            this.xtpLiveLogging.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pcLiveLogging)).BeginInit();
            this.pcLiveLogging.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcSessions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvSessions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcFilters)).BeginInit();
            this.gcFilters.SuspendLayout();
            this.xtpSnapshots.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pcSnapshots)).BeginInit();
            this.pcSnapshots.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainerControl
            // 
            resources.ApplyResources(this.splitContainerControl, "splitContainerControl");
            this.splitContainerControl.Horizontal = false;
            this.splitContainerControl.Name = "splitContainerControl";
            // 
            // splitContainerControl.Panel1
            // 
            this.splitContainerControl.Panel1.Controls.Add(this.pcSubsnapshots);
            resources.ApplyResources(this.splitContainerControl.Panel1, "splitContainerControl.Panel1");
            // 
            // splitContainerControl.Panel2
            // 
            this.splitContainerControl.Panel2.Controls.Add(this.pcSubSnapshotMessages);
            resources.ApplyResources(this.splitContainerControl.Panel2, "splitContainerControl.Panel2");
            this.splitContainerControl.SplitterPosition = 212;
            this.splitContainerControl.SplitterPositionChanged += new System.EventHandler(this.splitContainerControl_SplitterPositionChanged);
            // 
            // pcSubsnapshots
            // 
            this.pcSubsnapshots.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pcSubsnapshots.Controls.Add(this.groupSnapshots);
            resources.ApplyResources(this.pcSubsnapshots, "pcSubsnapshots");
            this.pcSubsnapshots.Name = "pcSubsnapshots";
            // 
            // groupSnapshots
            // 
            resources.ApplyResources(this.groupSnapshots, "groupSnapshots");
            this.groupSnapshots.Controls.Add(this.gcSnapshots);
            this.groupSnapshots.Controls.Add(this.sbCreateLogFile);
            this.groupSnapshots.Name = "groupSnapshots";
            // 
            // gcSnapshots
            // 
            resources.ApplyResources(this.gcSnapshots, "gcSnapshots");
            this.gcSnapshots.MainView = this.gvSnapshots;
            this.gcSnapshots.Name = "gcSnapshots";
            this.gcSnapshots.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.ribeSnapshotDelete,
            this.rihleSnapshotsDescription,
            this.riteSnapshotsDescription});
            this.gcSnapshots.ToolTipController = this.toolTipController;
            this.gcSnapshots.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvSnapshots});
            // 
            // gvSnapshots
            // 
            this.gvSnapshots.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.gvSnapshots.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcSnapshotCreated,
            this.gcSnapshotsApplication,
            this.gcSnapshotReason,
            this.gcSnapshotDescription,
            this.gcSnapshotDelete});
            this.gvSnapshots.GridControl = this.gcSnapshots;
            this.gvSnapshots.Name = "gvSnapshots";
            this.gvSnapshots.OptionsBehavior.ReadOnly = true;
            this.gvSnapshots.OptionsDetail.EnableMasterViewMode = false;
            this.gvSnapshots.OptionsHint.ShowCellHints = false;
            this.gvSnapshots.OptionsView.ShowGroupPanel = false;
            this.gvSnapshots.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.gvSnapshots_CustomDrawCell);
            this.gvSnapshots.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gvSnapshots_FocusedRowChanged);
            this.gvSnapshots.MouseUp += new System.Windows.Forms.MouseEventHandler(this.gvSnapshots_MouseUp);
            this.gvSnapshots.MouseMove += new System.Windows.Forms.MouseEventHandler(this.gvSnapshots_MouseMove);
            // 
            // gcSnapshotCreated
            // 
            this.gcSnapshotCreated.AppearanceCell.Options.UseTextOptions = true;
            this.gcSnapshotCreated.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gcSnapshotCreated.AppearanceHeader.Options.UseTextOptions = true;
            this.gcSnapshotCreated.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.gcSnapshotCreated, "gcSnapshotCreated");
            this.gcSnapshotCreated.FieldName = "DateTimeText";
            this.gcSnapshotCreated.Name = "gcSnapshotCreated";
            this.gcSnapshotCreated.OptionsColumn.AllowEdit = false;
            this.gcSnapshotCreated.OptionsColumn.FixedWidth = true;
            // 
            // gcSnapshotsApplication
            // 
            resources.ApplyResources(this.gcSnapshotsApplication, "gcSnapshotsApplication");
            this.gcSnapshotsApplication.FieldName = "ApplicationName";
            this.gcSnapshotsApplication.Name = "gcSnapshotsApplication";
            this.gcSnapshotsApplication.OptionsColumn.AllowEdit = false;
            // 
            // gcSnapshotReason
            // 
            this.gcSnapshotReason.AppearanceCell.Options.UseTextOptions = true;
            this.gcSnapshotReason.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gcSnapshotReason.AppearanceHeader.Options.UseTextOptions = true;
            this.gcSnapshotReason.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.gcSnapshotReason, "gcSnapshotReason");
            this.gcSnapshotReason.FieldName = "ReasonText";
            this.gcSnapshotReason.Name = "gcSnapshotReason";
            this.gcSnapshotReason.OptionsColumn.AllowEdit = false;
            this.gcSnapshotReason.OptionsColumn.FixedWidth = true;
            // 
            // gcSnapshotDescription
            // 
            this.gcSnapshotDescription.AppearanceHeader.Options.UseTextOptions = true;
            this.gcSnapshotDescription.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.gcSnapshotDescription, "gcSnapshotDescription");
            this.gcSnapshotDescription.FieldName = "Description";
            this.gcSnapshotDescription.Name = "gcSnapshotDescription";
            this.gcSnapshotDescription.OptionsColumn.AllowEdit = false;
            // 
            // gcSnapshotDelete
            // 
            this.gcSnapshotDelete.ColumnEdit = this.ribeSnapshotDelete;
            this.gcSnapshotDelete.Name = "gcSnapshotDelete";
            this.gcSnapshotDelete.OptionsColumn.AllowMove = false;
            this.gcSnapshotDelete.OptionsColumn.FixedWidth = true;
            resources.ApplyResources(this.gcSnapshotDelete, "gcSnapshotDelete");
            // 
            // ribeSnapshotDelete
            // 
            resources.ApplyResources(this.ribeSnapshotDelete, "ribeSnapshotDelete");
            this.ribeSnapshotDelete.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ribeSnapshotDelete.Buttons"))))});
            this.ribeSnapshotDelete.Name = "ribeSnapshotDelete";
            this.ribeSnapshotDelete.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.ribeSnapshotDelete.Click += new System.EventHandler(this.ribeSnapshotDelete_Click);
            // 
            // rihleSnapshotsDescription
            // 
            resources.ApplyResources(this.rihleSnapshotsDescription, "rihleSnapshotsDescription");
            this.rihleSnapshotsDescription.Name = "rihleSnapshotsDescription";
            this.rihleSnapshotsDescription.Click += new System.EventHandler(this.rihleSnapshotsDescription_Click);
            // 
            // riteSnapshotsDescription
            // 
            resources.ApplyResources(this.riteSnapshotsDescription, "riteSnapshotsDescription");
            this.riteSnapshotsDescription.Name = "riteSnapshotsDescription";
            // 
            // toolTipController
            // 
            this.toolTipController.AutoPopDelay = 60000;
            this.toolTipController.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.toolTipController_GetActiveObjectInfo);
            // 
            // sbCreateLogFile
            // 
            resources.ApplyResources(this.sbCreateLogFile, "sbCreateLogFile");
            this.sbCreateLogFile.Name = "sbCreateLogFile";
            this.sbCreateLogFile.Click += new System.EventHandler(this.sbCreateLogFile_Click);
            // 
            // pcSubSnapshotMessages
            // 
            this.pcSubSnapshotMessages.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pcSubSnapshotMessages.Controls.Add(this.groupSnapshotMessages);
            resources.ApplyResources(this.pcSubSnapshotMessages, "pcSubSnapshotMessages");
            this.pcSubSnapshotMessages.Name = "pcSubSnapshotMessages";
            // 
            // groupSnapshotMessages
            // 
            this.groupSnapshotMessages.Controls.Add(this.gcSnapshotsMessages);
            this.groupSnapshotMessages.Controls.Add(this.labelControl1);
            this.groupSnapshotMessages.Controls.Add(this.teTagFilterSnapshotMessages);
            this.groupSnapshotMessages.Controls.Add(this.ceShowInfoSnapshotMessages);
            resources.ApplyResources(this.groupSnapshotMessages, "groupSnapshotMessages");
            this.groupSnapshotMessages.Name = "groupSnapshotMessages";
            // 
            // gcSnapshotsMessages
            // 
            resources.ApplyResources(this.gcSnapshotsMessages, "gcSnapshotsMessages");
            this.gcSnapshotsMessages.MainView = this.gvSnapshotsMessages;
            this.gcSnapshotsMessages.Name = "gcSnapshotsMessages";
            this.gcSnapshotsMessages.ToolTipController = this.toolTipController;
            this.gcSnapshotsMessages.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvSnapshotsMessages});
            // 
            // gvSnapshotsMessages
            // 
            this.gvSnapshotsMessages.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.gvSnapshotsMessages.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcSnapshotMessagesDateTime,
            this.gcSnapshotMessagesType,
            this.gcSnapshotMessagesTag,
            this.gcSnapshotMessagesMessage});
            this.gvSnapshotsMessages.GridControl = this.gcSnapshotsMessages;
            this.gvSnapshotsMessages.Name = "gvSnapshotsMessages";
            this.gvSnapshotsMessages.OptionsHint.ShowCellHints = false;
            this.gvSnapshotsMessages.OptionsView.ShowGroupPanel = false;
            // 
            // gcSnapshotMessagesDateTime
            // 
            this.gcSnapshotMessagesDateTime.AppearanceCell.Options.UseTextOptions = true;
            this.gcSnapshotMessagesDateTime.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gcSnapshotMessagesDateTime.AppearanceHeader.Options.UseTextOptions = true;
            this.gcSnapshotMessagesDateTime.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.gcSnapshotMessagesDateTime, "gcSnapshotMessagesDateTime");
            this.gcSnapshotMessagesDateTime.DisplayFormat.FormatString = "HH:mm:ss.fff";
            this.gcSnapshotMessagesDateTime.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.gcSnapshotMessagesDateTime.FieldName = "DateTime";
            this.gcSnapshotMessagesDateTime.Name = "gcSnapshotMessagesDateTime";
            this.gcSnapshotMessagesDateTime.OptionsColumn.AllowEdit = false;
            this.gcSnapshotMessagesDateTime.OptionsColumn.FixedWidth = true;
            // 
            // gcSnapshotMessagesType
            // 
            this.gcSnapshotMessagesType.AppearanceCell.Options.UseTextOptions = true;
            this.gcSnapshotMessagesType.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gcSnapshotMessagesType.AppearanceHeader.Options.UseTextOptions = true;
            this.gcSnapshotMessagesType.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.gcSnapshotMessagesType, "gcSnapshotMessagesType");
            this.gcSnapshotMessagesType.FieldName = "TypeTextShort";
            this.gcSnapshotMessagesType.Name = "gcSnapshotMessagesType";
            this.gcSnapshotMessagesType.OptionsColumn.AllowEdit = false;
            this.gcSnapshotMessagesType.OptionsColumn.FixedWidth = true;
            // 
            // gcSnapshotMessagesTag
            // 
            this.gcSnapshotMessagesTag.AppearanceHeader.Options.UseTextOptions = true;
            this.gcSnapshotMessagesTag.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.gcSnapshotMessagesTag, "gcSnapshotMessagesTag");
            this.gcSnapshotMessagesTag.FieldName = "TagText";
            this.gcSnapshotMessagesTag.Name = "gcSnapshotMessagesTag";
            this.gcSnapshotMessagesTag.OptionsColumn.AllowEdit = false;
            // 
            // gcSnapshotMessagesMessage
            // 
            this.gcSnapshotMessagesMessage.AppearanceHeader.Options.UseTextOptions = true;
            this.gcSnapshotMessagesMessage.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.gcSnapshotMessagesMessage, "gcSnapshotMessagesMessage");
            this.gcSnapshotMessagesMessage.FieldName = "MessageText";
            this.gcSnapshotMessagesMessage.Name = "gcSnapshotMessagesMessage";
            this.gcSnapshotMessagesMessage.OptionsColumn.AllowEdit = false;
            // 
            // labelControl1
            // 
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // teTagFilterSnapshotMessages
            // 
            resources.ApplyResources(this.teTagFilterSnapshotMessages, "teTagFilterSnapshotMessages");
            this.teTagFilterSnapshotMessages.Name = "teTagFilterSnapshotMessages";
            this.teTagFilterSnapshotMessages.EditValueChanged += new System.EventHandler(this.teTagFilterSnapshotMessages_EditValueChanged);
            // 
            // ceShowInfoSnapshotMessages
            // 
            resources.ApplyResources(this.ceShowInfoSnapshotMessages, "ceShowInfoSnapshotMessages");
            this.ceShowInfoSnapshotMessages.Name = "ceShowInfoSnapshotMessages";
            this.ceShowInfoSnapshotMessages.Properties.Caption = resources.GetString("ceShowInfoSnapshotMessages.Properties.Caption");
            this.ceShowInfoSnapshotMessages.CheckedChanged += new System.EventHandler(this.ceShowInfoSnapshotMessages_CheckedChanged);
            // 
            // sbTakeSnapshot
            // 
            resources.ApplyResources(this.sbTakeSnapshot, "sbTakeSnapshot");
            this.sbTakeSnapshot.Name = "sbTakeSnapshot";
            this.sbTakeSnapshot.Click += new System.EventHandler(this.sbTakeSnapshot_Click);
            // 
            // ceKeepScrolled
            // 
            resources.ApplyResources(this.ceKeepScrolled, "ceKeepScrolled");
            this.ceKeepScrolled.MenuManager = this.barManager;
            this.ceKeepScrolled.Name = "ceKeepScrolled";
            this.ceKeepScrolled.Properties.Caption = resources.GetString("ceKeepScrolled.Properties.Caption");
            // 
            // barManager
            // 
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.Form = this;
            this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonItem1,
            this.barButtonItem2,
            this.barButtonItem3});
            this.barManager.MaxItemId = 3;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            resources.ApplyResources(this.barDockControlTop, "barDockControlTop");
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            resources.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            resources.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            resources.ApplyResources(this.barDockControlRight, "barDockControlRight");
            // 
            // barButtonItem1
            // 
            resources.ApplyResources(this.barButtonItem1, "barButtonItem1");
            this.barButtonItem1.Id = 0;
            this.barButtonItem1.ItemAppearance.Normal.Font = ((System.Drawing.Font)(resources.GetObject("barButtonItem1.ItemAppearance.Normal.Font")));
            this.barButtonItem1.ItemAppearance.Normal.Options.UseFont = true;
            this.barButtonItem1.Name = "barButtonItem1";
            this.barButtonItem1.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem1_ItemClick);
            // 
            // barButtonItem2
            // 
            resources.ApplyResources(this.barButtonItem2, "barButtonItem2");
            this.barButtonItem2.Id = 1;
            this.barButtonItem2.Name = "barButtonItem2";
            this.barButtonItem2.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem2_ItemClick);
            // 
            // barButtonItem3
            // 
            resources.ApplyResources(this.barButtonItem3, "barButtonItem3");
            this.barButtonItem3.Id = 2;
            this.barButtonItem3.Name = "barButtonItem3";
            this.barButtonItem3.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem3_ItemClick);
            // 
            // gcMessages
            // 
            resources.ApplyResources(this.gcMessages, "gcMessages");
            this.gcMessages.MainView = this.gvMessages;
            this.gcMessages.Name = "gcMessages";
            this.gcMessages.ToolTipController = this.toolTipController;
            this.gcMessages.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvMessages});
            // 
            // gvMessages
            // 
            this.gvMessages.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.gvMessages.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcMessageDateTime,
            this.gcMessageType,
            this.gcMessageTag,
            this.gcMessageMessage});
            this.gvMessages.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gvMessages.GridControl = this.gcMessages;
            this.gvMessages.Name = "gvMessages";
            this.gvMessages.OptionsHint.ShowCellHints = false;
            this.gvMessages.OptionsView.ShowGroupPanel = false;
            // 
            // gcMessageDateTime
            // 
            this.gcMessageDateTime.AppearanceCell.Options.UseTextOptions = true;
            this.gcMessageDateTime.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gcMessageDateTime.AppearanceHeader.Options.UseTextOptions = true;
            this.gcMessageDateTime.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.gcMessageDateTime, "gcMessageDateTime");
            this.gcMessageDateTime.DisplayFormat.FormatString = "HH:mm:ss.fff";
            this.gcMessageDateTime.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.gcMessageDateTime.FieldName = "DateTime";
            this.gcMessageDateTime.Name = "gcMessageDateTime";
            this.gcMessageDateTime.OptionsColumn.AllowEdit = false;
            this.gcMessageDateTime.OptionsColumn.FixedWidth = true;
            // 
            // gcMessageType
            // 
            this.gcMessageType.AppearanceCell.Options.UseTextOptions = true;
            this.gcMessageType.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gcMessageType.AppearanceHeader.Options.UseTextOptions = true;
            this.gcMessageType.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.gcMessageType, "gcMessageType");
            this.gcMessageType.FieldName = "TypeTextShort";
            this.gcMessageType.Name = "gcMessageType";
            this.gcMessageType.OptionsColumn.AllowEdit = false;
            this.gcMessageType.OptionsColumn.FixedWidth = true;
            // 
            // gcMessageTag
            // 
            this.gcMessageTag.AppearanceHeader.Options.UseTextOptions = true;
            this.gcMessageTag.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.gcMessageTag, "gcMessageTag");
            this.gcMessageTag.FieldName = "TagText";
            this.gcMessageTag.Name = "gcMessageTag";
            this.gcMessageTag.OptionsColumn.AllowEdit = false;
            // 
            // gcMessageMessage
            // 
            this.gcMessageMessage.AppearanceHeader.Options.UseTextOptions = true;
            this.gcMessageMessage.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.gcMessageMessage, "gcMessageMessage");
            this.gcMessageMessage.FieldName = "MessageText";
            this.gcMessageMessage.Name = "gcMessageMessage";
            this.gcMessageMessage.OptionsColumn.AllowEdit = false;
            // 
            // teTagFilter
            // 
            resources.ApplyResources(this.teTagFilter, "teTagFilter");
            this.teTagFilter.Name = "teTagFilter";
            this.teTagFilter.EditValueChanged += new System.EventHandler(this.teTagFilter_EditValueChanged);
            // 
            // ceShowInfo
            // 
            resources.ApplyResources(this.ceShowInfo, "ceShowInfo");
            this.ceShowInfo.Name = "ceShowInfo";
            this.ceShowInfo.Properties.Caption = resources.GetString("ceShowInfo.Properties.Caption");
            this.ceShowInfo.CheckedChanged += new System.EventHandler(this.ceShowInfo_CheckedChanged);
            // 
            // lcTagFilter
            // 
            resources.ApplyResources(this.lcTagFilter, "lcTagFilter");
            this.lcTagFilter.Name = "lcTagFilter";
            // 
            // notifyIcon
            // 
            resources.ApplyResources(this.notifyIcon, "notifyIcon");
            this.notifyIcon.DoubleClick += new System.EventHandler(this.notifyIcon_DoubleClick);
            // MouseUp rather than MouseClick: Mono's NotifyIcon raises no MouseClick any more once the
            // icon was double-clicked (it never clears its double-click flag), and the tray menu is
            // opened on the button's release either way.
            this.notifyIcon.MouseUp += new System.Windows.Forms.MouseEventHandler(this.notifyIcon_MouseUp);
            // 
            // pmTray
            // 
            this.pmTray.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem1),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem3, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem2, true)});
            this.pmTray.Manager = this.barManager;
            this.pmTray.Name = "pmTray";
            // 
            // xtcTabs
            // 
            resources.ApplyResources(this.xtcTabs, "xtcTabs");
            this.xtcTabs.Name = "xtcTabs";
            this.xtcTabs.SelectedTabPage = this.xtpLiveLogging;
            this.xtcTabs.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtpLiveLogging,
            this.xtpSnapshots});
            // 
            // xtpLiveLogging
            // 
            this.xtpLiveLogging.Controls.Add(this.pcLiveLogging);
            this.xtpLiveLogging.Name = "xtpLiveLogging";
            resources.ApplyResources(this.xtpLiveLogging, "xtpLiveLogging");
            // 
            // pcLiveLogging
            // 
            this.pcLiveLogging.Controls.Add(this.gcSessions);
            this.pcLiveLogging.Controls.Add(this.gcFilters);
            resources.ApplyResources(this.pcLiveLogging, "pcLiveLogging");
            this.pcLiveLogging.Name = "pcLiveLogging";
            // 
            // gcSessions
            // 
            resources.ApplyResources(this.gcSessions, "gcSessions");
            this.gcSessions.MainView = this.gvSessions;
            this.gcSessions.MenuManager = this.barManager;
            this.gcSessions.Name = "gcSessions";
            this.gcSessions.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvSessions});
            // 
            // gvSessions
            // 
            this.gvSessions.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcSessionsName});
            this.gvSessions.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gvSessions.GridControl = this.gcSessions;
            this.gvSessions.Name = "gvSessions";
            this.gvSessions.OptionsView.ShowGroupPanel = false;
            this.gvSessions.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gvSessions_FocusedRowChanged);
            // 
            // gcSessionsName
            // 
            resources.ApplyResources(this.gcSessionsName, "gcSessionsName");
            this.gcSessionsName.FieldName = "Name";
            this.gcSessionsName.Name = "gcSessionsName";
            this.gcSessionsName.OptionsColumn.AllowEdit = false;
            // 
            // gcFilters
            // 
            resources.ApplyResources(this.gcFilters, "gcFilters");
            this.gcFilters.Controls.Add(this.cbPause);
            this.gcFilters.Controls.Add(this.ceShowInfo);
            this.gcFilters.Controls.Add(this.gcMessages);
            this.gcFilters.Controls.Add(this.ceKeepScrolled);
            this.gcFilters.Controls.Add(this.teTagFilter);
            this.gcFilters.Controls.Add(this.sbTakeSnapshot);
            this.gcFilters.Controls.Add(this.lcTagFilter);
            this.gcFilters.Name = "gcFilters";
            // 
            // cbPause
            // 
            resources.ApplyResources(this.cbPause, "cbPause");
            this.cbPause.Name = "cbPause";
            this.cbPause.CheckedChanged += new System.EventHandler(this.cbPause_CheckedChanged);
            // 
            // xtpSnapshots
            // 
            this.xtpSnapshots.Controls.Add(this.pcSnapshots);
            this.xtpSnapshots.Name = "xtpSnapshots";
            resources.ApplyResources(this.xtpSnapshots, "xtpSnapshots");
            // 
            // pcSnapshots
            // 
            this.pcSnapshots.Controls.Add(this.splitContainerControl);
            resources.ApplyResources(this.pcSnapshots, "pcSnapshots");
            this.pcSnapshots.Name = "pcSnapshots";
            // 
            // MainForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.xtcTabs);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "MainForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.VisibleChanged += new System.EventHandler(this.MainForm_VisibleChanged);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl)).EndInit();
            this.splitContainerControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pcSubsnapshots)).EndInit();
            this.pcSubsnapshots.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupSnapshots)).EndInit();
            this.groupSnapshots.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcSnapshots)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvSnapshots)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribeSnapshotDelete)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rihleSnapshotsDescription)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riteSnapshotsDescription)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcSubSnapshotMessages)).EndInit();
            this.pcSubSnapshotMessages.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupSnapshotMessages)).EndInit();
            this.groupSnapshotMessages.ResumeLayout(false);
            this.groupSnapshotMessages.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcSnapshotsMessages)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvSnapshotsMessages)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teTagFilterSnapshotMessages.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceShowInfoSnapshotMessages.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceKeepScrolled.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcMessages)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvMessages)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teTagFilter.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceShowInfo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pmTray)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtcTabs)).EndInit();
            this.xtcTabs.ResumeLayout(false);
            this.xtpLiveLogging.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pcLiveLogging)).EndInit();
            this.pcLiveLogging.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcSessions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvSessions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcFilters)).EndInit();
            this.gcFilters.ResumeLayout(false);
            this.gcFilters.PerformLayout();
            this.xtpSnapshots.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pcSnapshots)).EndInit();
            this.pcSnapshots.ResumeLayout(false);
            this.ResumeLayout(false);

        }


        #endregion
    }
}
