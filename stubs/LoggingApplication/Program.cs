// Stand-in for an application that logs to DLP, and an example of QuaneLin.DLPClasses in use.
// Named shared memory is seen only inside one process under Mono, so this program hosts DLP.exe
// (DLP's own start, in an application domain of its own on an STA thread, so that DLP keeps its own
// product name and settings) and writes each line typed on standard input as one message of its
// session, through MMFManager and DLPMessageList, as a logging application does:
//   I|W|E text    an Info, Warning or Error message, the text as written; DLP reads a tag from a
//                 text like "QuaneLin.X.Y: text", else shows the application name
//   N name        begins a new session of an application of that name (InitMessage)
//   F folder      the session's logs folder (LogsFolderUpdated)
using System;
using System.IO;
using System.Threading;
using QuaneLin.DLPClasses;

namespace QuaneLin.LoggingApplication
{
    static class Program
    {
        static void Main()
        {
            var dlp = new Thread(() =>
            {
                AppDomain.CreateDomain("DLP").ExecuteAssembly(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DLP.exe"));
                Environment.Exit(0);
            });
            dlp.SetApartmentState(ApartmentState.STA);
            dlp.Start();

            var sessionId = Guid.NewGuid();
            var applicationName = "LoggingApplication";
            Console.WriteLine("Type 'I|W|E text', 'N name' or 'F folder', one message a line.");
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                var parts = line.Trim().Split(new[] { ' ' }, 2);
                var text = parts.Length > 1 ? parts[1].Trim() : string.Empty;
                var message = new DLPMessage { SessionID = sessionId, Tag = applicationName, DateTime = DateTime.Now, Message = text };
                switch (parts[0].ToUpperInvariant())
                {
                    case "I": message.Type = Constants.DLPMessageType.Info; break;
                    case "W": message.Type = Constants.DLPMessageType.Warning; break;
                    case "E": message.Type = Constants.DLPMessageType.Error; break;
                    case "N":
                        message.Type = Constants.DLPMessageType.InitMessage;
                        message.SessionID = sessionId = Guid.NewGuid();
                        message.Tag = applicationName = text;
                        break;
                    case "F": message.Type = Constants.DLPMessageType.LogsFolderUpdated; break;
                    default: Console.WriteLine("Unknown type: " + parts[0]); continue;
                }
                Console.WriteLine(Write(message) ? "sent" : "not sent");
            }
            dlp.Join();
        }

        // Adds one message to the list in the shared memory, holding the writing mutex meanwhile
        static bool Write(DLPMessage message)
        {
            var mutex = MMFManager.CreateOrOpenIsWrittingMutex();
            var mmf = MMFManager.CreateOrOpenMMF();
            try
            {
                if (mutex == null || mmf == null)
                    return false;
                using (var stream = mmf.CreateViewStream())
                {
                    var list = new DLPMessageList(stream);
                    list.Messages.Add(message);
                    return list.Serialise(stream);
                }
            }
            finally
            {
                MMFManager.DisposeMMF(mmf);
                mutex?.ReleaseMutex();
                MMFManager.CloseIsWrittingMutex(mutex);
            }
        }
    }
}
