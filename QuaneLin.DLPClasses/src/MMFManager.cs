/*
 * Opens the shared memory-mapped file that carries the serialized message list, and the named
 * mutex used around writing to it. CreateOrOpenMMF maps a fixed-size named region and, when its
 * contents do not read as a non-empty list, writes an empty serialized list at the start. The
 * mutex helpers return a mutex already owned by the calling thread, or close one. Errors are
 * written to the event log through Utils.WriteError, and the open methods return null on failure.
 */
using System;
using System.IO.MemoryMappedFiles;
using System.Reflection;
using System.Threading;

namespace QuaneLin.DLPClasses
{
    public class MMFManager
    {
        public static MemoryMappedFile CreateOrOpenMMF()
        {
            try
            {
                // 10 * 1024 * 1024 = 10,485,760 bytes; if a mapping with this name already exists
                // it is opened instead, with its existing contents.
                var mmf = MemoryMappedFile.CreateOrOpen(Constants.MMFName, 10 * 1024 * 1024);

                using (var stream = mmf.CreateViewStream())
                {
                    var list = new DLPMessageList(stream);
                    // An empty or unreadable region, including a newly created one, gets a freshly
                    // serialized empty list, so later readers find a valid list at offset 0.
                    if (list.Messages.Count == 0)
                        list.Serialise(stream);
                }

                // Only the view stream is disposed here; the mapping stays open until DisposeMMF
                // is called on it.
                return mmf;
            }
            catch (Exception ex)
            {
                Utils.WriteError($"{MethodBase.GetCurrentMethod().DeclaringType.FullName}.{MethodBase.GetCurrentMethod().Name}: Exception: {ex}");
                return null;
            }
        }

        public static void DisposeMMF(MemoryMappedFile mmf)
        {
            try
            {
                if (mmf != null)
                    mmf.Dispose();
            }
            catch (Exception ex)
            {
                Utils.WriteError($"{MethodBase.GetCurrentMethod().DeclaringType.FullName}.{MethodBase.GetCurrentMethod().Name}: Exception: {ex}");
            }
        }

        /// <summary>
        /// Returns the mutex owned by the calling thread, or null; it first tries the existing
        /// mutex and only creates one if opening fails.
        /// </summary>
        public static Mutex CreateOrOpenIsWrittingMutex()
        {
            Mutex mutex = null;

            try
            {
                mutex = Mutex.OpenExisting(Constants.IsWriteingToMMFMutexName);
                // Blocks with no timeout until whichever holder has it lets it go.
                mutex.WaitOne();

                return mutex;
            }
            catch (AbandonedMutexException)
            {
                // The last holder ended without releasing it; the wait still gave this thread ownership.
                return mutex;
            }
            catch (Exception)
            {
                // Mutex doesn't exist - the first one to run is the one who needs to create it
            }

            try
            {
                // Creating with initial ownership; if another process created it meanwhile,
                // ownership is not granted, so this waits for it as above.
                bool createdNew;
                // With createdNew true the calling thread owns the mutex straight away; otherwise
                // it only has a handle and must wait.
                mutex = new Mutex(true, Constants.IsWriteingToMMFMutexName, out createdNew);
                if (!createdNew)
                    mutex.WaitOne();
                return mutex;
            }
            catch (AbandonedMutexException)
            {
                // Same abandoned-holder case as above, reached when the mutex existed and the wait
                // above was needed.
                return mutex;
            }
            catch (Exception ex)
            {
                Utils.WriteError($"{MethodBase.GetCurrentMethod().DeclaringType.FullName}.{MethodBase.GetCurrentMethod().Name}: Exception: {ex}");
                return null;
            }
        }

        /// <summary>
        /// Closes this process's handle to the mutex; a null from the acquire method is accepted.
        /// </summary>
        public static void CloseIsWrittingMutex(Mutex mutex)
        {
            try
            {
                if (mutex != null)
                    mutex.Close();
            }
            catch (Exception ex)
            {
                Utils.WriteError($"{MethodBase.GetCurrentMethod().DeclaringType.FullName}.{MethodBase.GetCurrentMethod().Name}: Exception: {ex}");
            }
        }
    }
}
