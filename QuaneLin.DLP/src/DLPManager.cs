/*
 * Gathers diagnostic messages that other processes write into a shared memory-mapped file and
 * keeps them in one in-memory list, tracked per session. Init opens the shared mutex and the
 * mapping and starts a UI timer. Each tick starts a task that holds the mutex while it reads the
 * pending messages, merges them into the common list and writes an emptied list back; it then
 * raises CommonListUpdated with copies. Error messages and user requests turn one session's
 * messages into a snapshot. The _commonList lock also guards _sessionsInfo, while _snapshots has
 * its own lock.
 */
namespace QuaneLin.DLP {
  using System;
  using System.Collections.Generic;
  using System.IO.MemoryMappedFiles;
  using System.Linq;
  using System.Threading;
  using System.Threading.Tasks;
  using System.Windows.Forms;
  using QuaneLin.DLPClasses;


  public class DLPManager : IDisposable {

    private const int TimerInterval = 500; // ms
    private const int MutexWaitingInterval = 9000; // ms            

    public delegate void CommonListUpdatedHandler(List<DLPMessage> messages, List<DLPSessionInfo> newSessions);

    /// <summary>
    /// Called from the task started by a timer tick, so it may run off the UI thread; handlers
    /// receive copies they can keep without locking.
    /// </summary>
    public CommonListUpdatedHandler CommonListUpdated;

    private List<DLPMessage> _commonList;
    private List<DLPSnapshot> _snapshots;
    private System.Windows.Forms.Timer _timer;
    private Mutex _isWrittingToMMFMutex;
    private MemoryMappedFile _mmf;
    /// <summary>
    /// Makes a tick return at once while an earlier copy is still running.
    /// </summary>
    private bool _isProcessingNow;
    /// <summary>
    /// Keyed by session id. Sort is the creation order (0, 1, 2…), and MessagesCount is how many of
    /// that session's messages are in _commonList; guarded by the _commonList lock.
    /// </summary>
    private Dictionary<Guid, DLPSessionInfo> _sessionsInfo;


    #region public

    /// <summary>
    /// Returns false and shows an error box if either the mutex or the mapping cannot be obtained;
    /// polling starts only when both exist.
    /// </summary>
    public bool Init() {
      // initialization
      this._commonList = new List<DLPMessage>();
      this._snapshots = new List<DLPSnapshot>();
      this._sessionsInfo = new Dictionary<Guid, DLPSessionInfo>();

      this._isWrittingToMMFMutex = MMFManager.CreateOrOpenIsWrittingMutex();
      if(this._isWrittingToMMFMutex == null) {
        ShowError(Properties.Resources.MESSAGE_CANNOT_CREATE_MUTEX);
        return false;
      }
      this._mmf = MMFManager.CreateOrOpenMMF();
      if(this._mmf == null) {
        this._isWrittingToMMFMutex.ReleaseMutex();
        ShowError(Properties.Resources.MESSAGE_CANNOT_CREATE_MMF);
        return false;
      }

      this._timer = new System.Windows.Forms.Timer { Interval = TimerInterval };
      this._timer.Tick += this.TimerOnTick;
      this._isWrittingToMMFMutex.ReleaseMutex();
      this._timer.Start();
      return true;
    }

    /// <summary>
    /// The timer is disposed first so no new tick is scheduled while MMFManager disposes the
    /// mapping and the mutex.
    /// </summary>
    public void Dispose() {
      // clean up
      this._timer?.Dispose();
      MMFManager.DisposeMMF(this._mmf);
      MMFManager.CloseIsWrittingMutex(this._isWrittingToMMFMutex);
    }

    public bool AddSnapshot(string description, Guid sessionId) {
      // ReasonText treats ByError as error detected and any other value as user triggered.
      return this.AddSnapshot(Constants.SnapshotReason.ByUserRequest, description, sessionId);
    }

    /// <summary>
    /// Returns a copy taken under the lock, so callers can enumerate it while the timer task adds
    /// error snapshots.
    /// </summary>
    public List<DLPSnapshot> GetSnapshots() {
      var needUnlock = false;
      try {
        Monitor.Enter(_snapshots, ref needUnlock);
        return new List<DLPSnapshot>(this._snapshots);
      } finally {
        if(needUnlock) Monitor.Exit(_snapshots);
      }
    }

    /// <summary>
    /// List.Remove uses default equality, which is reference equality here:
    /// DLPSnapshot.Equals(DLPSnapshot) is an overload, not an override.
    /// </summary>
    public bool RemoveSnapshot(DLPSnapshot snapshot) {
      var needUnlock = false;
      try {
        Monitor.Enter(_snapshots, ref needUnlock);
        return this._snapshots.Remove(snapshot);
      } finally {
        if(needUnlock) Monitor.Exit(_snapshots);
      }
    }

    #endregion

    #region private

    /// <summary>
    /// Returns false only when the common list is empty; otherwise the snapshot may hold no
    /// messages if the session has none. The two locks are taken one after the other and never held
    /// together.
    /// </summary>
    private bool AddSnapshot(int snapshotReason, string description, Guid sessionId) {
      List<DLPMessage> messagesPart;  // locking action        
      var needUnlock = false;
      try {
        Monitor.Enter(_commonList, ref needUnlock);
        // locking section
        if(this._commonList.Count == 0)
          return false;
        messagesPart = this._commonList.Where(m => m.SessionID == sessionId).ToList();
      } finally {
        if(needUnlock) Monitor.Exit(_commonList);
      }
      var snapshot = new DLPSnapshot { Reason = snapshotReason, DateTime = DateTime.Now, Description = description, Messages = messagesPart, SessionId = sessionId };
      var needUnlockSnapshots = false;
      try {
        Monitor.Enter(_snapshots, ref needUnlockSnapshots);
        this._snapshots.Add(snapshot);
      } finally {
        if(needUnlockSnapshots) Monitor.Exit(_snapshots);
      }
      return true;
    }

    public List<DLPMessage> GetCommonMessages() {
      var needUnlock = false;
      try {
        Monitor.Enter(_commonList, ref needUnlock);
        return new List<DLPMessage>(this._commonList);
      } finally {
        if(needUnlock) Monitor.Exit(_commonList);
      }
    }

    /// <summary>
    /// The copy runs on a separate task so the UI thread is not blocked while waiting up to 9
    /// seconds for the mutex.
    /// </summary>
    private void TimerOnTick(object sender, EventArgs eventArgs) {
      Task.Factory.StartNew(this.CopyFromMMFtoLocalBuffer);
    }

    private void CopyFromMMFtoLocalBuffer() {
      if(this._isProcessingNow)
        return;
      this._isProcessingNow = true;
      var mutexWaitedSuccess = false;
      var needFireEvent = false;
      try {
        // On timeout nothing is read, the shared file is left as it is and no event is raised.
        mutexWaitedSuccess = this._isWrittingToMMFMutex.WaitOne(MutexWaitingInterval);
        if(mutexWaitedSuccess) {
          using(var stream = this._mmf.CreateViewStream()) {
            var list = new DLPMessageList(stream);
            foreach(var message in list.Messages) {
              var needUnlock = false;
              try {
                Monitor.Enter(_commonList, ref needUnlock);
                DLPSessionInfo session;
                // A session id seen for the first time gets the next Sort number; for example, the
                // third distinct session gets Sort 2.
                if(this._sessionsInfo.ContainsKey(message.SessionID)) {
                  session = this._sessionsInfo[message.SessionID];
                } else {
                  session = new DLPSessionInfo { Id = message.SessionID, Sort = this._sessionsInfo.Count };
                  this._sessionsInfo.Add(message.SessionID, session);
                }
                // LogsFolderUpdated messages only set the session's folder, and only when the text
                // is non-empty; they are not added to the list.
                if(message.Type == Constants.DLPMessageType.LogsFolderUpdated) {
                  if(!string.IsNullOrEmpty(message.MessageText))
                    session.LogsFolder = message.MessageText;
                  continue;
                }
                if(message.Type == Constants.DLPMessageType.InitMessage) {
                  session.Name = message.MessageText;
                }
                // A session with no InitMessage is named from the message tag plus the local time
                // in dd/MM/yyyy HH:mm:ss format.
                if(string.IsNullOrEmpty(session.Name)) {
                  session.Name = message.Tag + " " + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss");
                }
                // The cap applies to each session separately: with capacity 2000 and a session
                // holding 2000 messages, that session's oldest message is removed first, so after
                // the add it holds 2000 again.
                if(session.MessagesCount >= Global.CommonListCapacity) {
                  while(session.MessagesCount >= Global.CommonListCapacity) {
                    var firstBySession = this._commonList.FirstOrDefault(m => m.SessionID == message.SessionID);
                    this._commonList.Remove(firstBySession);
                    session.MessagesCount--;
                  }
                }
                this._commonList.Add(message);
                session.MessagesCount++;
                needFireEvent = true;
              } finally {
                if(needUnlock) Monitor.Exit(_commonList);
              }
              // Called after the list lock is released, because AddSnapshot takes that lock itself
              // and then takes the snapshot lock.
              if(message.Type == Constants.DLPMessageType.Error)
                this.AddSnapshot(Constants.SnapshotReason.ByError, message.Message,
                    message.SessionID);
            }
            // clean up
            list.Messages.Clear();
            // The emptied message list is written back through the same view while the mutex is
            // still held.
            list.Serialise(stream);
          }
        }
      } catch(Exception ex) {
        // Errors are only logged; the finally block still clears the busy flag and releases the
        // mutex if it was taken.
        Utils.WriteError(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + ": Exception: " + ex);
      } finally {
        this._isProcessingNow = false;
        if(mutexWaitedSuccess)
          this._isWrittingToMMFMutex.ReleaseMutex();
      }
      // Copies are taken under the lock and the handler is called after the lock is released.
      // Sessions are ordered by Sort descending, so the newest comes first.
      if(needFireEvent) {
        var needUnlock = false;
        List<DLPMessage> copy;
        List<DLPSessionInfo> newSessions;
        try {
          Monitor.Enter(_commonList, ref needUnlock);
          copy = new List<DLPMessage>(this._commonList);
          newSessions =
              new List<DLPSessionInfo>(this._sessionsInfo.Values.OrderByDescending(s => s.Sort));
        } finally {
          if(needUnlock) Monitor.Exit(_commonList);
        }
        this.CommonListUpdated(copy, newSessions);
      }
    }

    /// <summary>
    /// Returns an empty string for an unknown session, and null for a session that never received a
    /// non-empty LogsFolderUpdated.
    /// </summary>
    public string GetLogsFolderForSession(Guid sessionId) {
      var needUnlock = false;
      try {
        Monitor.Enter(_commonList, ref needUnlock);
        if(!this._sessionsInfo.ContainsKey(sessionId))
          return string.Empty;
        return this._sessionsInfo[sessionId].LogsFolder;
      } finally {
        if(needUnlock) Monitor.Exit(_commonList);
      }
    }

    static void ShowError(string text) {
      MessageBox.Show(text, Properties.Resources.DIAGNOSTIC_LOGGING_PROGRAM, MessageBoxButtons.OK, MessageBoxIcon.Error);
    }

    #endregion
  }

  /// <summary>
  /// Equals compares only Id and Name and is an overload, so collections still use reference
  /// equality; ToString returns Name, which is what list controls display.
  /// </summary>
  public class DLPSessionInfo {
    public Guid Id { get; set; }
    public string Name { get; set; }
    public int MessagesCount { get; set; }
    public string LogsFolder { get; set; }
    public int Sort { get; set; }

    public bool Equals(DLPSessionInfo session) {
      if(session == null)
        return false;
      return this.Id == session.Id && this.Name == session.Name;
    }

    public override string ToString() {
      return this.Name;
    }
  }


}
