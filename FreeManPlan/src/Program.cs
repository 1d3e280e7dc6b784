using System;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;

namespace se.alvotix.FreeManPlan
{
    static class Program
    {
        /// <summary>
        /// The program was written for Swedish Windows: its texts, dates and numbers follow the
        /// Swedish culture.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("sv-SE");
            Application.EnableVisualStyles();
            Application.Run(new StartMDI());
        }
    }
}
