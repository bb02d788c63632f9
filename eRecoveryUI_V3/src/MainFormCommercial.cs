using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Threading;
using System.Diagnostics;
using eRecoveryUI_V3.TextResource;
using System.Globalization;
using Framework.UIComponent;
using Framework.Utility;
using System.Timers;
using Framework.Library.Enum;
using Registry = Microsoft.Win32.Registry;


namespace eRecoveryUI_V3
{
    /// <summary>
    /// Represent the MainForm Class.
    /// </summary>
    public partial class MainFormCommercial : ComForm
    {
        #region Private Variable
        /// <summary>
        /// Shared by both polls. The kernel check keeps counting from wherever the window search
        /// stopped, so its 2000 limit includes the search ticks.
        /// </summary>
        private int PollingeRyMainCount;
        
        /// <summary>
        /// Zero means the engine window has not been found. FormClosing then skips sending
        /// WM_CLOSE.
        /// </summary>
        private int eRyMainHwnd;

        private CultureInfo culture;

        private BURN_FUNC_ENUM BurnFunctionEnum;

        private System.Timers.Timer ChkKernelInitTimer;
        #endregion

        #region Constructor
        /// <summary>
        /// Represent the MainForm constructor.
        /// </summary>
        public MainFormCommercial()
        {
            culture = Thread.CurrentThread.CurrentUICulture;

            InitializeComponent();

            PollingeRyMainCount = 0;
            eRyMainHwnd = 0;

            InitialUIStyle();
            LauncheRecoveryKernel();
        }

        /// <summary>
        /// Same as the parameterless constructor except that it records the burn function passed on
        /// to the backup control. Without it the field keeps the enum's zero value.
        /// </summary>
        public MainFormCommercial(BURN_FUNC_ENUM BurnFuncEnum)
        {
            culture = Thread.CurrentThread.CurrentUICulture;

            this.BurnFunctionEnum = BurnFuncEnum;

            InitializeComponent();

            PollingeRyMainCount = 0;
            eRyMainHwnd = 0;

            InitialUIStyle();
            LauncheRecoveryKernel();
        }
        #endregion

        #region Method
        /// <summary>
        /// According to resolution and DPI setting to decide which style it should adapt to.
        /// </summary>
        private void InitialUIStyle()
        {
            // Get DPI setting from registry.
            dpiSetting = eAPHelper.GetDPISetting();

            // If DPI settings is 125%,it will adapt resopnsive mode of maintab, tabpage and control size of the mainform.
            if (dpiSetting == DPISetting.D120)
            {
                // For example, 160 × 1.25 = 200 and 29 × 1.25 = 36.25, which truncates to 36.
                mainTab_MainForm.WidthOfTab = (int)(mainTab_MainForm.WidthOfTab * 1.25);
                mainTab_MainForm.HeightOfTab = (int)(mainTab_MainForm.HeightOfTab * 1.25);
                this.Size = new Size(475, 613);
            }

            this.ISHelpEnabled = true;
            tabPage_Backup.TabName = MyTextResource.Backup;
            tabPage_Backup.TabImage = DPIGraphicResource.BackupH;
            tabPage_Restore.TabName = MyTextResource.Restore;
            tabPage_Restore.TabImage = DPIGraphicResource.RestoreN;

            // This runs after the 125% resize so that centering uses the final size, and before
            // the user controls copy Location and Size.
            this.Location = new Point((Screen.PrimaryScreen.Bounds.Width / 2) - (this.Width / 2),
                                             (Screen.PrimaryScreen.Bounds.Height / 2) - (this.Height / 2));

            userControl_Backup1.ParentLocationValue = this.Location;
            userControl_Backup1.ParentSizeValue = this.Size;
            userControl_Restore1.ParentLocationValue = this.Location;
            userControl_Restore1.ParentFormSizeValue = this.Size;

            // Set default page for maintab.
            this.mainTab_MainForm.SelectedIndex = 0;
        }

        /// <summary>
        /// To launch eRecoveryMain.exe program.
        /// </summary>
        private void LauncheRecoveryKernel()
        {
            // Find eRecoveryMain.exe program path 
            string eRyMainPath = this.GeteRyMainPath();
            ProcessStartInfo p = new ProcessStartInfo();
            p.WorkingDirectory = eRyMainPath;
            // If neither registry value exists the path is empty, and this becomes
            // "\eRecoveryMain.exe". Process.Start throws if the file cannot be started, and
            // nothing here catches it.
            p.FileName = eRyMainPath + "\\eRecoveryMain.exe";
            Process.Start(p);
            // Start polling Timer            
            timer_FindeRyMain.Start();
        }

        /// <summary>
        /// According to path stored in registry to find eRecovery Path.
        /// </summary>
        private string GeteRyMainPath()
        {
            // Get eRecovery MainForm Path
            string eRyMainPath = "";
            RegistryKey eRyRegKey;
            using (eRyRegKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\alririo\\Empowering Technology 3.0\\eRecovery", false))
            {
                if(eRyRegKey != null)
                {
                    // Get eRyMainPath value from registry:
                    object obj = eRyRegKey.GetValue("eRyMainPath");
                    // Only a missing value falls back to InstallPath; an empty string stored here
                    // is returned as is.
                    if (obj != null)
                    {
                        eRyMainPath = obj.ToString();
                        return eRyMainPath;
                    }
                }
            }

            // if find no target path from registry, then use the install path from registry
            eRyMainPath = GetInstallPath();

            return eRyMainPath;
        }

        private string GetInstallPath()
        {
            // find installpath from registry
            string eRyInstallPath = "";
            RegistryKey eRyRegKey;
            using (eRyRegKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\alririo\\Empowering Technology 3.0\\eRecovery", false))
            {
                if (eRyRegKey != null)
                {
                    // Get InstallPath value from registry:
                    object obj = eRyRegKey.GetValue("InstallPath");
                    if (obj != null)
                    {
                        eRyInstallPath = obj.ToString();                    
                    }
                }
            }

            // Returns an empty string when the key or value is absent.
            return eRyInstallPath;
        }

        /// <summary>
        /// According to the installpath of Program and the path saved in registry,to modify x32 or x64
        /// </summary>
        private string ModifyInstallPathTox86(string InstallPath)
        {
            int programFiles = 0;
            string x86Path = "";
            programFiles = InstallPath.IndexOf("Program Files");
            if (programFiles != -1)
            {
                // Only the first occurrence is replaced, case-sensitively. For example,
                // "C:\Program Files\X" becomes "C:\Program Files (x86)\X".
                x86Path = InstallPath.Remove(programFiles, "Program Files".Length);
                x86Path = x86Path.Insert(programFiles, "Program Files (x86)");                
                return x86Path;
            }
            else
            {
                return InstallPath;
            }
        }
        #endregion

        #region MainTabPage Events Function
        /// <summary>
        /// According to be selected tabpage of MainTab, to trigger this function to change tabpage UI style.
        /// </summary>
        /// <param name="sender">Trigger by mainTab instance.</param>
        /// <param name="index">The index of be selected tabpage.</param>
        private void mainTab_MainForm_TabPageChangedEvent(object sender, int index)
        {
            if (index == 0)
            {
                tabPage_Backup.TabImage = DPIGraphicResource.BackupH;
                tabPage_Restore.TabImage = DPIGraphicResource.RestoreN;
            }
            else if (index == 1)
            {
                tabPage_Backup.TabImage = DPIGraphicResource.BackupN;
                tabPage_Restore.TabImage = DPIGraphicResource.RestoreH;
            }
        }
        #endregion

        #region Mainform Events Function
        /// <summary>
        /// When Closing mainform , to terminate eRecoveryMain.exe for normally existing purpose.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainFormCommercial_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Avoid clicking on help button again and again.
            lock (helpFileProcessLock)
            {
                // HelpProcess is cleared from the Exited handler on another thread, so the null
                // check is made under the same lock.
                if (HelpProcess != null)
                {
                    HelpProcess.CloseMainWindow();
                }
            }
            
            if (eRyMainHwnd != 0)
            {
               // PostMessage returns without waiting for the engine to close.
               eRyImport.PostMessage(eRyMainHwnd, Framework.Library.Constant.WM_CLOSE, 0, 0);
            }            
        }

        protected override void OnBtnHelp()
        {
            if (HelpProcess != null)
            {
                // Activate window if eRecovery help process exists.
                int hWnd = 0;
                // Up to 5 tries with a 300 ms sleep after each miss, so the UI thread can block
                // about 1.5 s.
                for (int index = 0, tryTime = 5; index < tryTime; index++)
                {
                     // the caption of help file window always hard code blank "Alririo eRecovery Management".    
                    hWnd = eRyImport.FindWindow("HH Parent", "Alririo eRecovery Management"); 
                
                    if (hWnd != 0)
                    {
                        break;
                    }

                    Thread.Sleep(300);
                }

                if (hWnd != 0)
                {
                    // 1 is SW_SHOWNORMAL, which also restores a minimized help window.
                    eRyImport.ShowWindow((IntPtr)hWnd, 1);
                    eRyImport.SetForegroundWindow((IntPtr)hWnd);
                }
            }
            else
            {
                try
                {
                    // Start help process if eRecovery help process is not exists.
                    lock (helpFileProcessLock)
                    {
                        CultureInfo culture = eAPHelper.GetCurrentUICulture();
                        // For example, "de-DE" uses its parent "de". A neutral culture such as
                        // "de" has the invariant parent with an empty name, so its own name is
                        // used.
                        string fileCulture = culture.Parent.Name == string.Empty ? culture.Name : culture.Parent.Name;

                        string eRInstallPath = GetInstallPath();
                        string eRychm = "";
                        eRychm = eRInstallPath + "\\HelpFile\\ERECOVERY-" + fileCulture + ".CHM";
                        if (!File.Exists(eRychm))
                        {
                            // Falls back to the unlocalized help file. If neither file exists,
                            // nothing opens and no error is shown.
                            eRychm = eRInstallPath + "\\HelpFile\\ERECOVERY.CHM";
                        }
                        if (File.Exists(eRychm))
                        {
                            ProcessStartInfo p = new ProcessStartInfo();
                            p.WorkingDirectory = eRInstallPath;
                            p.FileName = eRychm;
                            HelpProcess = Process.Start(p);
                            // No process comes back when the file went to a viewer already open.
                            if (HelpProcess != null)
                            {
                                HelpProcess.Exited += new EventHandler(helpFileProcess_Exited);
                                // Exited is raised only with EnableRaisingEvents set; the handler
                                // clears HelpProcess so the next click starts a new viewer.
                                HelpProcess.EnableRaisingEvents = true;
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }

            base.OnBtnHelp();
        }

        private void helpFileProcess_Exited(object sender, EventArgs e)
        {
            lock (helpFileProcessLock)
            {
                HelpProcess = null;
            }
        }

        #region Timer Events Function
        /// <summary>
        /// Polling to check Main Thread exist yet
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timer_FindeRyMain_Tick(object sender, EventArgs e)
        {
            // Stop this timer before processing
            timer_FindeRyMain.Stop();
            
            // Update timer polling count
            PollingeRyMainCount++;            

            // Working after get correct eRecoveryMain Handle
            if ((eRyMainHwnd = eRyImport.FindWindow(null, "eRecovery Main")) != 0)
            {
                userControl_Backup1.eRyMainHwndValue = eRyMainHwnd;
                userControl_Backup1.BurnFuncEnumValue = this.BurnFunctionEnum;
                userControl_Restore1.eRyMainHwndValue = eRyMainHwnd;
                //Add 200ms delay time for kernel get bitlocker status ok
                ChkKernelInitTimer = new System.Timers.Timer();
                ChkKernelInitTimer.Elapsed += new ElapsedEventHandler(ChkKernelInitTimer_Elapsed);
                ChkKernelInitTimer.Interval = 200;                
                ChkKernelInitTimer.Enabled = true;

                // Buttons are enabled as soon as the handle is known, before the BitLocker status
                // arrives at least 200 ms later.
                userControl_Backup1.UsrCtlBackupButtonValue = true;
                userControl_Restore1.UsrCtlRestoreValue = true;                
            }
            else
            {
                // With the 300 ms interval, at most 201 ticks run, about 60 s. After that polling
                // ends silently and the buttons are never enabled.
                if (PollingeRyMainCount <= 200)   // Checking main thread handle as possible as 1 minute
                {
                    timer_FindeRyMain.Start();
                }
            }            
        }
       #endregion

        private void MainFormCommercial_Load(object sender, EventArgs e)
        {
        }
        #endregion

        private void ChkKernelInitTimer_Elapsed(Object source, ElapsedEventArgs e)
        {
            //stop ckh timer
            ChkKernelInitTimer.Enabled = false;
            // Update timer polling count
            PollingeRyMainCount++;

            // SendMessage waits for the engine window to handle the message. Only a reply of 1
            // counts as initialized.
            int isinit = (int)eRyImport.SendMessage(eRyMainHwnd, 1531, 61200, 0);

            if (isinit == 1)
            {
                int bitlockerStatus = (int)eRyImport.SendMessage(eRyMainHwnd, 1524, 60018, 0);

                // Only 0 means unencrypted; any other reply is treated as a BitLocker disk.
                if (bitlockerStatus == 0)
                {
                    userControl_Backup1.BitLockerValue = DISK_STATUS_ENUM.NON_BITLOCKER_DISK;
                    userControl_Restore1.BitLockerValue = DISK_STATUS_ENUM.NON_BITLOCKER_DISK;
                }
                else
                {
                    userControl_Backup1.BitLockerValue = DISK_STATUS_ENUM.BITLOCKER_DISK;
                    userControl_Restore1.BitLockerValue = DISK_STATUS_ENUM.BITLOCKER_DISK;
                }
            }
            else
            {
                // The budget left is 2000 minus the count at the moment the window was found. For
                // example, found on tick 10 leaves about 1990 checks × 200 ms ≈ 398 s.
                if (PollingeRyMainCount <= 2000)   // Keep checking kernel initialization up to the polling limit
                {
                    ChkKernelInitTimer.Enabled = true;
                }
            }
        }

        /// <summary>
        /// DPISetting variable.
        /// </summary>
        public static DPISetting dpiSetting = DPISetting.D96;

        /// <summary>
        /// Static, so one help viewer is shared by every instance of this form.
        /// </summary>
        private static Process HelpProcess = null;

        private static object helpFileProcessLock = new object();
    }
}
