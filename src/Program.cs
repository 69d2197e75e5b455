using System;
using System.Windows.Forms;
using System.Threading;

namespace vmount
{
    static class Program
    {
        static Mutex runOnce;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [MTAThread]
        static void Main(string[] args)
        {
            // Command-line images are mounted before the single-instance check, so a second launch
            // still mounts its files and then exits.
            if (args.Length > 0)
            {
                vmmount vm = new vmmount();
                foreach (string drv in args)
                    vm.VmDriveMount(drv);
            }

            try
            {
                bool result;
                // The named mutex is held for the process lifetime; if another instance already
                // owns it, this launch closes without opening a window.
                runOnce = new Mutex(true, "vmmountApp", out result);
                if (!result)
                    return;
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
