using System;
using System.Windows.Forms;
using System.Threading;
using System.IO;

namespace vmount
{
    static class Program
    {
        static Mutex runOnce;
        static FileStream runOnceLock;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Command-line images are mounted before the single-instance check, so a second launch
            // still mounts its files and then exits.
            if (args.Length > 0)
            {
                vmmount vm = new vmmount();
                foreach (string path in args)
                    vm.VmDriveMount(path);
            }

            try
            {
                bool result;
                // The named mutex is held for the process lifetime; if another instance already
                // owns it, this launch closes without opening a window.
                runOnce = new Mutex(true, "vmmountApp", out result);
                if (!result)
                    return;
                // Mono keeps a named mutex inside its own process; a lock on a file is seen by
                // every process, and a second lock throws IOException.
                runOnceLock = new FileStream(Path.Combine(Path.GetTempPath(), "vmmountApp.lock"), FileMode.OpenOrCreate);
                runOnceLock.Lock(0, 1);
            }
            catch (System.SystemException)
            {
                return;
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);


            Application.Run(new FormMain());
        }
    }
}
