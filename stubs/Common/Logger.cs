// Stand-in for the shared error log: one line per exception in a file in the temp folder.
using System;
using System.IO;

namespace AddinExpress.AddIns.Common
{
    public class Logger
    {
        private static readonly object fileLock = new object();
        private readonly string version;
        private readonly bool enabled;

        public Logger(string productName, string version, bool isCollection, bool enabled)
        {
            this.version = version;
            this.enabled = enabled;
            string name = string.Join("_", (productName ?? "AddIn").Split(Path.GetInvalidFileNameChars()));
            LogFile = Path.Combine(Path.GetTempPath(), name + ".log");
        }

        public string LogFile { get; private set; }

        public void AddException(string where, Exception ex)
        {
            if (!enabled)
                return;
            string line = string.Format("{0:u} {1} {2}: {3}", DateTime.Now, version, where,
                ex == null ? string.Empty : ex.GetType().Name + ": " + ex.Message.Replace(Environment.NewLine, " "));
            try
            {
                lock (fileLock)
                    File.AppendAllText(LogFile, line + Environment.NewLine);
            }
            catch (IOException)
            {
            }
        }
    }
}
