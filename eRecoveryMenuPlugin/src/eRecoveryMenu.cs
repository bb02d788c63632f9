/*
 * Shows a slide-out menu that reports how many days have passed since the last recorded backup,
 * with a button that launches the recovery program. At construction the form looks through the
 * ready drives other than C: and picks the one whose backup INI file holds the largest LastBackup
 * value. It stores that drive in m_strDriveLetter. ShowMenu later rebuilds the INI path from that
 * drive through InitBackupFilePath and reads the value again to fill titleLabel. The methods share
 * m_strDriveLetter, m_strFullFilePath and m_bFileExist, so InitBackupFilePath must run after the
 * drive letter is set. The button click resolves the install folder from the registry and starts
 * the executable.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Framework.UIComponent;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Text;
using System.IO;
using Framework.Library;
using Framework.Utility;
using System.Resources;
using Microsoft.Win32;
using Registry = Microsoft.Win32.Registry;
using Microsoft.VisualBasic.CompilerServices;

namespace eRecoveryMenuPlugin
{
    /// <summary>
    /// Summary description for eRecoveryMenu.
    /// </summary>
    public class eRecoveryMenu : BaseMenu
    {
        #region constructor

        public eRecoveryMenu()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            this.AppName = "Alririo eRecovery Management";
            InitDriverLetter();
            // 120 DPI gets a taller fixed height (169 vs 135) so the label fits; the width is
            // left as the designer set it.
            if (Framework.Library.Enum.DPISetting.D120 == eAPHelper.GetDPISetting())
            {
                this.Size = new Size(this.Size.Width, 169);
            }
            else
            {
                this.Size = new Size(this.Size.Width, 135);
            }

            // Initial focus goes to button1; the VisibleChanged handler repeats this each time the
            // menu becomes visible.
            button1.Focus();
            this.Refresh();
        }
        #endregion
        /// <summary>
        /// Chooses the drive with the newest backup. Drives are tried in enumeration order, and the
        /// LastBackup values are compared as numbers. Strict &gt; means a tie keeps the earlier
        /// drive, and a value of 0 or less never wins. Example: E: holds 1600000000 and F: holds
        /// 1700000000, so F:\ is kept. If no drive wins, D:\ is used.
        /// </summary>
        private void InitDriverLetter()
        {
            DriveInfo[] drives = DriveInfo.GetDrives();            
            Int64 lastDate = 0;
            string drive = @"D:\";

            try
            {
                foreach (DriveInfo drvInfo in drives)
                {
                    if (drvInfo.IsReady == true && drvInfo.Name.ToUpper().CompareTo(@"C:\") != 0)
                    {
                        // m_strDriveLetter is overwritten for each drive because
                        // InitBackupFilePath reads it to build the path.
                        m_strDriveLetter = drvInfo.Name;
                        if (InitBackupFilePath())
                        {
                            StringBuilder sb = new StringBuilder(32);
                            string section = "Backup";
                            string key = "LastBackup";
                            // At most 31 characters plus the terminator fit the 32-char buffer;
                            // the return is the count copied, so 0 means the key is missing or
                            // empty.
                            int len = GetPrivateProfileString(section, key, "", sb, 32, m_strFullFilePath);

                            if (len != 0)
                            {
                                // A non-numeric value leaves this drive out of the scan.
                                Int64 date;
                                try
                                {
                                    date = Conversions.ToLong(sb.ToString());
                                }
                                catch (InvalidCastException)
                                {
                                    continue;
                                }
                                if (date > lastDate)
                                {
                                    lastDate = date;
                                    drive = m_strDriveLetter;
                                }
                            }
                        }
                    }
                }

                // Needed because the loop left m_strDriveLetter at the last drive examined, not at
                // the newest one.
                m_strDriveLetter = drive;
            }
            catch (System.Exception ex) {
                Console.WriteLine(ex.Message);
                return;
            }
        }

        /// <summary>
        /// Joins the drive root in m_strDriveLetter with the relative INI path into
        /// m_strFullFilePath. It records whether that file exists in m_bFileExist and returns the
        /// same flag.
        /// </summary>
        private bool InitBackupFilePath()
        {
            m_bFileExist = true;
            m_strFullFilePath = m_strDriveLetter + m_strFilePath;

            if (!File.Exists(m_strFullFilePath))
            {
                m_bFileExist = false;
            }
            return m_bFileExist;
        }

        /// <summary>
        /// Show this menu
        /// </summary>
        /// <param name="edge">taget's edge</param>
        /// <param name="insideLayout">menu self's direction</param>
        public override void ShowMenu(uint edge, InsideLayout insideLayout)
        {
            string strNoBackup = MyTextResource.NO_BACKUP;
            // The file is checked again on each show, but the drive chosen at construction is not
            // rescanned.
            InitBackupFilePath();

            try
            {
                // The label starts as the no-backup text; only a positive timestamp earlier than
                // now replaces it.
                this.titleLabel.Text = strNoBackup;
                if (m_bFileExist)
                {                    
                    StringBuilder sb = new StringBuilder(32);
                    string section = "Backup";
                    string key = "LastBackup";
                    int len = GetPrivateProfileString(section, key, "", sb, 32, m_strFullFilePath);
                    if (len != 0)
                    {
                        // A value that cannot be converted throws here, and the catch below
                        // restores the no-backup text.
                        Int64 date = Conversions.ToLong(sb.ToString());
                        DateTime dt = new DateTime(1970, 1, 1);
                        // Current time as Unix seconds.
                        Int64 currentDate = (DateTime.UtcNow.Ticks - dt.Ticks) / TimeSpan.TicksPerSecond;

                        // A stored time that is not positive, or is at or after the current time,
                        // leaves the no-backup text.
                        if (date > 0 && currentDate > 0 && currentDate > date)
                        {
                            // Whole days, truncated: a stored 1700000000 and a current 1700259300
                            // give 259300 / 86400 = 3, so anything under 24 hours shows 0.
                            Int64 diffDay = (currentDate - date) / 86400;
                            string strDays = MyTextResource.SINCE_LAST_BACKUP;
                            // The resource text carries %s as the placeholder for the day count.
                            this.titleLabel.Text = strDays.Replace("%s", diffDay.ToString());
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                Console.WriteLine(ex.ToString());
                this.titleLabel.Text = strNoBackup;
            }
            // The menu is shown whatever text the label ended up with.
            base.ShowMenu(edge, insideLayout);
        }
        
        /// <summary>
        /// Hide this menu
        /// </summary>
        public override void HideMenu()
        {
            base.HideMenu();
        }

        /// <summary>
        /// Launches the recovery executable with the /UBK argument, using its own folder as the
        /// working directory. A registry error, a missing executable or a failed start each ends
        /// the click with only console output.
        /// </summary>
        private void button_Click(object sender, EventArgs e)
        {            
            string folderPath = @"C:\Alririo\Empowering Technology\eRecovery";

            try {
                // A BaseFolder value in the registry overrides the default folder. If the value is
                // absent, the default folder is kept.
                using (RegistryKey hklm = Registry.LocalMachine.
                OpenSubKey(@"SOFTWARE\Alririo\Empowering Technology 3.0\Framework"))
                {
                    if (null != hklm)
                    {
                        // Convert.ToString turns a missing (null) value into an empty string, so
                        // an absent value skips the override.
                        if (Convert.ToString(hklm.GetValue("BaseFolder")) != "")
                        {
                            folderPath = hklm.GetValue("BaseFolder").ToString() + @"\eRecovery";
                        }
                    }
                }
            }
            catch (System.Exception ex) {
                Console.WriteLine(ex.ToString());
                return;
            }

            string file = @"\eRecoveryUI.exe";
            string argu = @"/UBK";
            
            string eRecoveryPath = folderPath + file;
            if (File.Exists(eRecoveryPath))
            {
                try
                {
                    ProcessStartInfo processInfo = new ProcessStartInfo(eRecoveryPath);
                    processInfo.WorkingDirectory = folderPath;
                    processInfo.Arguments = argu;
                    Process.Start(processInfo);
                }
                catch (System.Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    return;
                }
            }    
        }

        /// <summary>
        /// Refocuses button1 and repaints each time the menu is shown; hiding does nothing here.
        /// </summary>
        private void eRecoveryMenu_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible == true)
            {
                button1.Focus();
                this.Refresh();
            }
        }

        /// <summary>
        /// With the default ANSI CharSet the call binds to the ANSI export and writes into the
        /// StringBuilder passed as lpReturnedString.
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern int GetPrivateProfileString(string lpAppName, string lpKeyName, string lpDefault, StringBuilder lpReturnedString, int nSize, string lpFileName);

        /// <summary>
        /// Relative to a drive root; drive names end in a backslash, so plain concatenation forms
        /// the full path.
        /// </summary>
        private string m_strFilePath = @"erData\erUBK_folder\Images\LastBackupTime.ini";
        /// <summary>
        /// Set by InitBackupFilePath and read by both INI lookups.
        /// </summary>
        private string m_strFullFilePath;
        private bool m_bFileExist;
        /// <summary>
        /// Holds a drive root; during InitDriverLetter it names each drive in turn as it is
        /// scanned.
        /// </summary>
        private string m_strDriveLetter;
        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {

            // Managed components are released only on an explicit Dispose, not from the finalizer.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(eRecoveryMenu));
            this.button = new Framework.UIComponent.Button();
            this.titleLabel = new Framework.UIComponent.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // button
            // 
            this.button.AutoResizeWithText = false;
            this.button.ButtonIcon = null;
            this.button.DisableTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
            this.button.DocksOnTranslucentParent = true;
            this.button.EnabledTextColor = System.Drawing.Color.White;
            resources.ApplyResources(this.button, "button");
            this.button.ForeColor = System.Drawing.Color.White;
            this.button.Name = "button";
            this.button.SetTransparency = true;
            this.button.TextRendering = System.Drawing.Text.TextRenderingHint.SystemDefault;
            this.button.UseVisualStyleBackColor = true;
            this.button.Click += new System.EventHandler(this.button_Click);
            // 
            // titleLabel
            // 
            this.titleLabel.BackColor = System.Drawing.Color.Transparent;
            this.titleLabel.DrawLine = false;
            this.titleLabel.EllipsisWord = true;
            this.titleLabel.EnabledTextColor = System.Drawing.Color.White;
            resources.ApplyResources(this.titleLabel, "titleLabel");
            this.titleLabel.ForeColor = System.Drawing.Color.White;
            this.titleLabel.Image = null;
            this.titleLabel.ImageCount = -1;
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.SecondImage = null;
            this.titleLabel.SetTransparency = true;
            this.titleLabel.Sizable = false;
            this.titleLabel.TextAlignmentLevel = Framework.UIComponent.Label.AlignmentLevel.Normal;
            this.titleLabel.ThirdImage = null;
            this.titleLabel.ToolTipEnabled = true;
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // eRecoveryMenu
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ControlBox = false;
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button);
            this.Controls.Add(this.titleLabel);

            this.DoubleBuffered = true;
            this.Name = "eRecoveryMenu";
            this.VisibleChanged += new System.EventHandler(this.eRecoveryMenu_VisibleChanged);
            this.ResumeLayout(false);

        }
        #endregion

        private System.ComponentModel.IContainer components;
        private Framework.UIComponent.Button button;
        private Framework.UIComponent.Label titleLabel;
        private System.Windows.Forms.Button button1;
    }
}
