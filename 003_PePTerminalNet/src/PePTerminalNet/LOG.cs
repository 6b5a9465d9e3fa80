using System;
using System.IO;

namespace PePTerminalNet
{
    /// <summary>
    /// The session log LogFolder\PePTerminal.log. An exception is also written whole, with its
    /// stack, to EXcepLog.txt in the library's folder.
    /// </summary>
    internal static class LOG
    {
        private const string NazwaLogu = "PePTerminal.log";
        private const string NazwaLoguWyjatkow = "EXcepLog.txt";
        private static readonly object _blokada = new object();

        /// <summary>
        /// An empty text writes an empty separator line. Without a folder nothing is written.
        /// </summary>
        public static void Write(string folder, string text)
        {
            if (string.IsNullOrEmpty(folder))
                return;
            lock (_blokada)
            {
                Directory.CreateDirectory(folder);
                File.AppendAllText(Path.Combine(folder, NazwaLogu),
                    (text.Length == 0 ? "" : string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} {1}", DateTime.Now, text)) + Environment.NewLine);
            }
        }

        public static void WriteError(string folder, Exception ex)
        {
            Write(folder, "BŁĄD: " + ex.Message);
            lock (_blokada)
            {
                File.AppendAllText(Path.Combine(Path.GetDirectoryName(typeof(LOG).Assembly.Location), NazwaLoguWyjatkow),
                    string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} {1}{2}", DateTime.Now, ex, Environment.NewLine));
            }
        }
    }
}
