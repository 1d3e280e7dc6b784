using System;
using System.IO;
using System.Windows.Forms;

namespace se.alvotix.FreeManPlan
{
    /// <summary>
    /// The program's log: each line is appended with its time to FreeManPlan.log beside the
    /// program.
    /// </summary>
    public class clLog
    {
        private string logFile = Path.Combine(Application.StartupPath, "FreeManPlan.log");

        public void writeToLog(string text)
        {
            lock (this)
            {
                File.AppendAllText(logFile, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + text + Environment.NewLine);
            }
        }
    }
}
