using System;
using System.Windows.Forms;

using Framework.Library.Enum;
using Framework.Utility;

namespace eRecoveryUI_V3
{
    public static class Program
    {
        /// <summary>
        /// 應用程式的主要進入點。"/UBK" opens create-user-backup and "/BurnFD" the factory burn
        /// once the engine is found; the main window starts the engine itself.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(CreateMainForm(args));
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
