using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;

using Framework.Library.Enum;
using Framework.Utility;

namespace eRecoveryUI_V3
{
    public static class Program
    {
        /// <summary>
        /// Held in static fields so the mutex, and the lock that stands for it across processes,
        /// stay owned for the whole run of the window.
        /// </summary>
        private static Mutex SingleInstanceMutex;
        private static FileStream SingleInstanceLock;

        /// <summary>
        /// 應用程式的主要進入點。"/UBK" opens create-user-backup and "/BurnFD" the factory burn
        /// once the engine is found; the main window starts the engine itself.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // A second start exits while the first runs, so that one UI alone drives the engine.
            if (CheckSingleInstance())
            {
                Application.Run(CreateMainForm(args));
            }
        }

        /// <summary>
        /// Returns true only for the first process to create the named mutex; later instances get
        /// false while it exists.
        /// </summary>
        private static bool CheckSingleInstance()
        {
            bool CreateNew;
            SingleInstanceMutex = new Mutex(true, eRyConstants.SINGLE_INSTANCE_MUTEX_NAME, out CreateNew);
            // Mono keeps a named mutex inside its process, so a lock on a file of the same name is
            // what another process sees.
            try
            {
                SingleInstanceLock = new FileStream(Path.Combine(Path.GetTempPath(), eRyConstants.SINGLE_INSTANCE_MUTEX_NAME), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
                SingleInstanceLock.Lock(0, 1);
            }
            catch (IOException)
            {
                return false;
            }
            return CreateNew;
        }

        /// <summary>
        /// The commercial theme gets MainFormCommercial, every other theme MainForm. Without a
        /// known argument the default constructor leaves the burn function UNKNOWN.
        /// </summary>
        public static Form CreateMainForm(string[] args)
        {
            BURN_FUNC_ENUM BurnFuncEnum = BURN_FUNC_ENUM.UNKNOWN;
            if (args.Length > 0 && String.Compare(args[0], eRyConstants.LAUNCH_BURN_UBK, StringComparison.OrdinalIgnoreCase) == 0)
            {
                BurnFuncEnum = BURN_FUNC_ENUM.LAUNCH_USERBACKUP;
            }
            else if (args.Length > 0 && String.Compare(args[0], eRyConstants.LAUNCH_BURN_FD, StringComparison.OrdinalIgnoreCase) == 0)
            {
                BurnFuncEnum = BURN_FUNC_ENUM.LAUNCH_FACTORY;
            }

            if (eAPHelper.GetCurrentUITheme() == UIStyle.Commercial)
            {
                return BurnFuncEnum == BURN_FUNC_ENUM.UNKNOWN ? new MainFormCommercial() : new MainFormCommercial(BurnFuncEnum);
            }
            return BurnFuncEnum == BURN_FUNC_ENUM.UNKNOWN ? new MainForm() : new MainForm(BurnFuncEnum);
        }
    }
}
