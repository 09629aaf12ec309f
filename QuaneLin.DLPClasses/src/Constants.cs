/*
 * Shared names and integer codes: the name under which every process finds the same memory-mapped
 * file and its writer mutex, the codes stored in DLPMessage.Type, and snapshot reason codes.
 */
namespace QuaneLin.DLPClasses
{
    public class Constants
    {
        // Memory Mapped File name
        public const string MMFName = "B4A7A92D-C801-4827-B2B6-064004335C08";

        // Mutex name
        public const string IsWriteingToMMFMutexName = "1E741E69-3B51-43D7-BEE2-C53DF5E31922";

        public class DLPMessageType
        {
            public const int Info = 0;
            public const int Warning = 1;
            public const int Error = 2;
            /// <summary>
            /// Codes 3 to 5 are not Info, Warning or Error, so DLPMessage.IsVisible is false for
            /// them and TypeText reports them as INFO.
            /// </summary>
            public const int ProgrammClosed = 3;
            public const int InitMessage = 4;
            public const int LogsFolderUpdated = 5;
        }

        public class SnapshotReason
        {
            public const int ByError = 0;
            public const int ByUserRequest = 1;
        }
    }
}
