using System;
using System.IO;
using System.Windows.Forms;

namespace ITools.Classes {
    /// <summary>
    /// Appends timestamped lines to a log file next to the executable, e.g. C:\app\tool.exe gives
    /// C:\app\tool.log.
    /// </summary>
    public static class Log {
        public static void Write(string message) {
            File.AppendAllText(Path.ChangeExtension(Application.ExecutablePath, ".log"),
                string.Format("{0:yyyy-MM-dd HH:mm:ss} {1}{2}", DateTime.Now, message, Environment.NewLine));
        }
    }
}
