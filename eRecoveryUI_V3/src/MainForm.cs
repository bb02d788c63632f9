/*
 * Hosts the Backup and Restore tabs and drives a separate kernel process they depend on.
 * Construction applies DPI, text and images, starts eRecoveryMain.exe, and begins polling every
 * 300 ms for a window titled "eRecovery Main". Once found, that handle goes to both user controls
 * and enables them. A 200 ms System.Timers timer then queries the kernel until it reports ready,
 * then pushes BitLocker status to both controls. The help button launches or re-fronts a CHM
 * viewer held in a static, lock-guarded field. Closing the form closes the viewer and posts
 * WM_CLOSE to the kernel.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using Framework.Library.Enum;
using Framework.UIComponent;
using Framework.Utility;
using eRecoveryUI_V3.TextResource;

namespace eRecoveryUI_V3
{
    public partial class MainForm : FormEx
    {
        /// <summary>
        /// Incremented by both polling timers, so the 2000-tick limit on kernel checks also counts
        /// earlier window-search ticks.
        /// </summary>
        private int PollingeRyMainCount;
        private int PollingKernelReadyCount;
        /// <summary>
        /// Stays 0 until the kernel window is found, and FormClosing posts WM_CLOSE only when it is
        /// nonzero.
        /// </summary>
        private int eRyMainHwnd;
        private CultureInfo culture;
        /// <summary>
        /// Keeps its default value with the parameterless constructor. It is handed to the backup
        /// control once the kernel window is found.
        /// </summary>
        private BURN_FUNC_ENUM BurnFunctionEnum;
        /// <summary>
        /// No SynchronizingObject is set, so Elapsed is raised on a thread-pool thread rather than
        /// the UI thread.
        /// </summary>
        private System.Timers.Timer ChkKernelInitTimer;

        /// <summary>
        /// Static, so every MainForm shares it; the default is replaced by the detected setting in
        /// InitialUIStyle.
        /// </summary>
        public static DPISetting dpiSetting = DPISetting.DPISetting_144DPI;

        /// <summary>
        /// Shared by all instances. It is null when no viewer is tracked and is cleared by the
        /// process's Exited event under helpFileProcessLock.
        /// </summary>
        static Process HelpProcess = null;
        static object helpFileProcessLock = new object();

        /// <summary>
        /// InitializeComponent must run before InitialUIStyle, which touches the designer controls.
        /// The kernel launch comes last, and it starts the timer the designer created.
        /// </summary>
        public MainForm()
        {
            this.culture = Thread.CurrentThread.CurrentUICulture;
            InitializeComponent();
            PollingeRyMainCount = 0;
            PollingKernelReadyCount = 0;
            eRyMainHwnd = 0;
            InitialUIStyle();

            LauncheRecoveryKernel();
        }

        public MainForm(BURN_FUNC_ENUM BurnFuncEnum)
        {
            this.culture = Thread.CurrentThread.CurrentUICulture;
            this.BurnFunctionEnum = BurnFuncEnum;
            InitializeComponent();
            PollingeRyMainCount = 0;
            PollingKernelReadyCount = 0;
            eRyMainHwnd = 0;
            InitialUIStyle();

            LauncheRecoveryKernel();
        }

        /// <summary>
        /// At 120 DPI, tabs are scaled by 1.25 and truncated, so a width of 160 becomes 200 and a
        /// height of 29 becomes 36.
        /// </summary>
        private void InitialUIStyle()
        {
            dpiSetting = eAPHelper.GetDPISetting();
            if (dpiSetting == DPISetting.D120)
            {
                mainTab_MainForm.WidthOfTab = (int)(mainTab_MainForm.WidthOfTab * 1.25);
                mainTab_MainForm.HeightOfTab = (int)(mainTab_MainForm.HeightOfTab * 1.25);
            }

            this.ButtonHelp = true;
            this.AppImage = DPIGraphicResource.eRecoveryAp;
            this.AppTextImage = DPIGraphicResource.eRecoveryTitle;

            this.tabPage_Backup.TabName = MyTextResource.Backup;
            this.tabPage_Backup.TabImage = DPIGraphicResource.BackupH;
            this.tabPage_Restore.TabName = MyTextResource.Restore;
            this.tabPage_Restore.TabImage = DPIGraphicResource.RestoreN;

            
            // Centers on the primary screen with integer division; a 1920-pixel screen and a
            // 480-pixel-wide form put the left edge at 720.
            this.Location = new Point(Screen.PrimaryScreen.Bounds.Width / 2 - this.Width / 2, Screen.PrimaryScreen.Bounds.Height / 2 - this.Height / 2);

            // The controls receive a snapshot of location and size; nothing in this form updates
            // them later.
            this.userControl_Backup1.ParentLocationValue = this.Location;
            this.userControl_Backup1.ParentSizeValue = this.Size;

            this.userControl_Restore1.ParentLocationValue = this.Location;
            this.userControl_Restore1.ParentFormSizeValue = this.Size;

            // Selecting Backup matches the highlighted Backup and normal Restore images set above.
            this.mainTab_MainForm.SelectedIndex = 0;
        }

        /// <summary>
        /// If the path is empty or the executable is absent, Process.Start throws out of the
        /// constructor before the polling timer starts.
        /// </summary>
        private void LauncheRecoveryKernel()
        {
            string eRyMainPath = this.GeteRyMainPath();

            System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo();
            startInfo.WorkingDirectory = eRyMainPath;
            startInfo.FileName = eRyMainPath + @"\eRecoveryMain.exe";
            System.Diagnostics.Process.Start(startInfo);

            this.timer_FindeRyMain.Start();
        }

        /// <summary>
        /// Prefers the eRyMainPath value, falls back to InstallPath, and returns "" when neither
        /// exists.
        /// </summary>
        private string GeteRyMainPath()
        {
            string r = "";

            Microsoft.Win32.RegistryKey RyKey;
            object ValueObj;

            using (RyKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\alririo\Empowering Technology 3.0\eRecovery", false))
            {
                if (RyKey != null)
                {
                    if (null != (ValueObj = RyKey.GetValue("eRyMainPath")))
                    {
                        r = ValueObj.ToString();
                        return r;
                    }               
                }
            }

            r = this.GetInstallPath();
            return r;
        }

        private string GetInstallPath()
        {
            string r = "";

            Microsoft.Win32.RegistryKey RyKey;
            object ValueObj;

            using (RyKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\alririo\Empowering Technology 3.0\eRecovery", false))
            {
                if (RyKey != null)
                {
                    if (null != (ValueObj = RyKey.GetValue("InstallPath")))
                    {
                        r = ValueObj.ToString();
                    }
                }
            }

            return r;
        }

        /// <summary>
        /// Only the first "Program Files" is replaced, so "C:\Program Files\App" becomes
        /// "C:\Program Files (x86)\App"; a path without it is returned unchanged.
        /// </summary>
        private string ModifyInstallPathTox86(string InstallPath)
        {
            int Xindex = 0;
            string TempstrInstallPath = "";
            Xindex = InstallPath.IndexOf("Program Files");
            if (-1 != Xindex)
            {
                TempstrInstallPath = InstallPath.Remove(Xindex, "Program Files".Length);
                TempstrInstallPath = TempstrInstallPath.Insert(Xindex, "Program Files (x86)");
                return TempstrInstallPath;
            }
            return InstallPath;
        }       

        /// <summary>
        /// Index 0 highlights Backup and index 1 highlights Restore; any other index leaves both
        /// images as they are.
        /// </summary>
        private void mainTab_MainForm_TabPageChangedEvent(object sender, int index)
        {
            if (index == 0)
            {
                this.tabPage_Backup.TabImage = DPIGraphicResource.BackupH;
                this.tabPage_Restore.TabImage = DPIGraphicResource.RestoreN;
            }
            else if (index == 1)
            {
                this.tabPage_Backup.TabImage = DPIGraphicResource.BackupN;
                this.tabPage_Restore.TabImage = DPIGraphicResource.RestoreH;
            }
        }

        /// <summary>
        /// Asks the help viewer to close its window, then posts WM_CLOSE to the engine without
        /// waiting for a reply. The engine gets nothing if its window was never found.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Shares the lock with helpFileProcess_Exited, so HelpProcess cannot be cleared
            // between the null check and CloseMainWindow.
            lock (helpFileProcessLock)
            {
                if (HelpProcess != null)
                {
                    HelpProcess.CloseMainWindow();
                }
            }

            if (this.eRyMainHwnd != 0)
            {
                eRyImport.PostMessage(this.eRyMainHwnd, Framework.Library.Constant.WM_CLOSE, 0, 0);
            }
        }

        /// <summary>
        /// When a viewer is tracked, it tries FindWindow up to five times 300 ms apart on the UI
        /// thread, about 1.5 s at most, then restores and fronts the window. Otherwise it launches
        /// a new viewer.
        /// </summary>
        protected override void OnBtnHelp()
        {
            if (HelpProcess != null)
            {
                int Hwnd = 0;
                int hwndTry = 0;

                while (hwndTry < 5)
                {
                    Hwnd = eRyImport.FindWindow("HH Parent", "Alririo eRecovery Management");
                    if (Hwnd != 0) break;
                    hwndTry++;
                    Thread.Sleep(300);
                }

                if (Hwnd != 0)
                {
                    // Show command 1 (SW_SHOWNORMAL) restores a minimized viewer before it is
                    // brought forward.
                    eRyImport.ShowWindow((IntPtr)Hwnd, 1);
                    eRyImport.SetForegroundWindow((IntPtr)Hwnd);
                }
            }
            else
            {
                try
                {
                    lock (helpFileProcessLock)
                    {
                        CultureInfo culture = eAPHelper.GetCurrentUICulture();
                        // Uses the parent culture name when there is one, so "fr-FR" looks for
                        // ERECOVERY-fr.CHM. A neutral culture, whose parent name is empty, uses
                        // its own name.
                        string localeStr = culture.Parent.Name == "" ? culture.Name : culture.Parent.Name;

                        string installPath = GetInstallPath();

                        string szHelpFileName = "";
                        szHelpFileName = installPath + @"\HelpFile\ERECOVERY-" + localeStr + ".CHM";
                        // Falls back to the unlocalized file; if that is absent too, nothing is
                        // launched.
                        if (!System.IO.File.Exists(szHelpFileName))
                        {
                            szHelpFileName = installPath + @"\HelpFile\ERECOVERY.CHM";
                        }

                        if (System.IO.File.Exists(szHelpFileName))
                        {
                            ProcessStartInfo startInfo = new ProcessStartInfo();
                            startInfo.WorkingDirectory = installPath;
                            startInfo.FileName = szHelpFileName;

                            HelpProcess = Process.Start(startInfo);
                            // No process comes back when the file went to a viewer already open.
                            if (HelpProcess != null)
                            {
                                HelpProcess.Exited += new EventHandler(helpFileProcess_Exited);
                                // Without EnableRaisingEvents, Exited never fires and HelpProcess
                                // would never be reset to null.
                                HelpProcess.EnableRaisingEvents = true;
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }

            // The base handler runs in both branches, whether or not a viewer was found or
            // started.
            base.OnBtnHelp();
        }

        /// <summary>
        /// Exited arrives on a worker thread, which is why the field is cleared under the lock.
        /// </summary>
        void helpFileProcess_Exited(object sender, EventArgs e)
        {
            lock (helpFileProcessLock)
            {
                HelpProcess = null;
            }
        }

        /// <summary>
        /// Stopping first prevents overlapping ticks while FindWindow runs. The timer restarts only
        /// while the count is at most 200, about 60 s at 300 ms, after which polling ends.
        /// </summary>
        private void timer_FindeRyMain_Tick(object sender, EventArgs e)
        {
            this.timer_FindeRyMain.Stop();
            PollingeRyMainCount++;
            if ((eRyMainHwnd = eRyImport.FindWindow(null, "eRecovery Main")) != 0)
            {
                this.userControl_Backup1.eRyMainHwndValue = this.eRyMainHwnd;
                this.userControl_Backup1.BurnFuncEnumValue = BurnFunctionEnum;
                this.userControl_Restore1.eRyMainHwndValue = this.eRyMainHwnd;

                // A success does not restart timer_FindeRyMain, so this kernel-check timer is
                // created once.
                ChkKernelInitTimer = new System.Timers.Timer();
                ChkKernelInitTimer.Elapsed += new System.Timers.ElapsedEventHandler(ChkKernelInitTimer_Elapsed);
                ChkKernelInitTimer.Interval = 200;
                ChkKernelInitTimer.Enabled = true;

                // Both controls are enabled as soon as the window exists, before the kernel has
                // reported ready.
                this.userControl_Backup1.UsrCtlBackupButtonValue = true;
                this.userControl_Restore1.UsrCtlRestoreValue = true;
            }
            else
            {
                if (PollingeRyMainCount <= 200)
                {
                    this.timer_FindeRyMain.Start();
                }
            }
        }

        /// <summary>
        /// Each check disables the timer, sends a synchronous query and re-enables the timer only
        /// while not ready. A KernelState of 1 is the only value that leads to the BitLocker query.
        /// </summary>
        private void ChkKernelInitTimer_Elapsed(object source, System.Timers.ElapsedEventArgs e)
        {
            this.ChkKernelInitTimer.Enabled = false;
            PollingeRyMainCount++;
            int KernelState = (int)eRyImport.SendMessage(this.eRyMainHwnd, 1531, 61200, 0);
            if (KernelState == 1)
            {
                int BitLockerStatus = (int)eRyImport.SendMessage(this.eRyMainHwnd, 1524, 60018, 0);
                // Zero maps to a non-BitLocker disk; every other reply, including a failed send,
                // maps to BitLocker.
                if (BitLockerStatus == 0)
                {
                    this.userControl_Backup1.BitLockerValue = DISK_STATUS_ENUM.NON_BITLOCKER_DISK;
                    this.userControl_Restore1.BitLockerValue = DISK_STATUS_ENUM.NON_BITLOCKER_DISK;
                }
                else
                {
                    this.userControl_Backup1.BitLockerValue = DISK_STATUS_ENUM.BITLOCKER_DISK;
                    this.userControl_Restore1.BitLockerValue = DISK_STATUS_ENUM.BITLOCKER_DISK;
                }               
            }
            else 
            {
                if (PollingeRyMainCount <= 2000)
                {
                    this.ChkKernelInitTimer.Enabled = true;
                }
            }
        }
    }
}
