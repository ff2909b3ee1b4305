using System;
using System.IO;

namespace ReportGetterApp
{
    /// <summary>
    /// A plain text log in the Logs folder beside the exe: Log.General for the program, one more
    /// for each register.
    /// </summary>
    class Log
    {
        private static readonly object sync = new object();

        public static Log General { get; } = new Log("General");

        internal string FilePath { get; }

        public Log(string name)
        {
            FilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs", name + ".txt");
        }

        public void Write(string text)
        {
            lock (sync)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
                File.AppendAllText(FilePath, DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss") + " " + text + Environment.NewLine);
            }
        }
    }
}
