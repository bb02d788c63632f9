/*
 * A WinForms user control with four recovery actions: factory restore, application reinstall,
 * restore from user backup and password setup. Each restore click runs a chain of modal dialogs:
 * an optional password check, a wait while disk status is still UNKNOWN, an AC power notice, a
 * confirmation and partition info. Only when every gate passes does it post a request to the main
 * window handle. That handle is given through eRyMainHwndValue and must be set before any click or
 * BitLockerValue assignment, because every SendMessage and PostMessage targets it. Disk status
 * starts UNKNOWN and changes only through BitLockerValue.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Text;
using Framework.Library.Enum;
using Framework.PasswordCenter;
using Framework.PasswordCenter.Dialog;

namespace eRecoveryUI_V3
{
    public partial class UserControl_Restore : Framework.UIComponent.UserControl
    {
        /// <summary>
        /// The designer assigns one set of button images, and InitialUIStyle then replaces them
        /// with the DPI images. Status starts UNKNOWN, so the first restore or reinstall click
        /// shows the kernel wait dialog.
        /// </summary>
        public UserControl_Restore()
        {
            InitializeComponent();

            DiskStatusEnum = DISK_STATUS_ENUM.UNKNOWN;
            InitialUIStyle();
        }
        #region 变量/属性定义
        //设置/获取变量
        private int eRyMainHwnd;
        private Point ParentLocation;
        private System.Drawing.Size ParentFormSize;
        /// <summary>
        /// Read by the click handlers. UNKNOWN triggers the wait dialog, and BITLOCKER_DISK diverts
        /// the user-backup restore to an info dialog.
        /// </summary>
        private DISK_STATUS_ENUM DiskStatusEnum;
        /// <summary>
        /// Write-only. If it is never set, the field keeps its default of 0 and every message goes
        /// to that value.
        /// </summary>
        public int eRyMainHwndValue            // 父窗句柄
        {
            set { eRyMainHwnd = value; }
        }
        /// <summary>
        /// Sets four state images (disabled, hover, normal, pressed) for each of the four buttons,
        /// then sets the label colours for the current theme.
        /// </summary>
        private void InitialUIStyle()
        {
            imageButton_RestoreFac.DisabledImage = DPIGraphicResource.IconRestoreSystemToFactoryDefaultD;
            imageButton_RestoreFac.HoverImage = DPIGraphicResource.IconRestoreSystemToFactoryDefaultH;
            imageButton_RestoreFac.NormalImage = DPIGraphicResource.IconRestoreSystemToFactoryDefaultN;
            imageButton_RestoreFac.PressedImage = DPIGraphicResource.IconRestoreSystemToFactoryDefaultP;

            imageButton_RestoreApp.DisabledImage = DPIGraphicResource.IconReinstallApplicationD;
            imageButton_RestoreApp.HoverImage = DPIGraphicResource.IconReinstallApplicationH;
            imageButton_RestoreApp.NormalImage = DPIGraphicResource.IconReinstallApplicationN;
            imageButton_RestoreApp.PressedImage = DPIGraphicResource.IconReinstallApplicationP;

            imageButton_RestoreUBK.DisabledImage = DPIGraphicResource.IconRestoreSystemFormUserBackupD;
            imageButton_RestoreUBK.HoverImage = DPIGraphicResource.IconRestoreSystemFormUserBackupH;
            imageButton_RestoreUBK.NormalImage = DPIGraphicResource.IconRestoreSystemFormUserBackupN;
            imageButton_RestoreUBK.PressedImage = DPIGraphicResource.IconRestoreSystemFormUserBackupP;

            imageButton_Password.DisabledImage = DPIGraphicResource.IconPasswordSettingsD;
            imageButton_Password.HoverImage = DPIGraphicResource.IconPasswordSettingsH;
            imageButton_Password.NormalImage = DPIGraphicResource.IconPasswordSettingsN;
            imageButton_Password.PressedImage = DPIGraphicResource.IconPasswordSettingsP;

            ApplyUIStyle();
        }
        private void ApplyUIStyle()
        {
            // The Consumer theme uses black label text; other themes use RGB 2,41,68.
            if (Framework.Utility.eAPHelper.GetCurrentUITheme() == Framework.Library.Enum.UIStyle.Consumer)
            {
                label_Password.ForeColor = label_RestoreApp.ForeColor = label_RestoreFac.ForeColor = label_RestoreUBK.ForeColor = Color.FromArgb(0, 0, 0);
            }
            else
            {
                label_Password.ForeColor = label_RestoreApp.ForeColor = label_RestoreFac.ForeColor = label_RestoreUBK.ForeColor = Color.FromArgb(2, 41, 68);
            }
        }
        /// <summary>
        /// Write-only. It toggles the reinstall and password buttons together and never touches the
        /// factory and user-backup buttons, which BitLockerValue handles.
        /// </summary>
        public bool UsrCtlRestoreValue         // 获取/设置“使用者恢复”页面按钮状态
        {
            set
            {
                imageButton_RestoreApp.Enabled = value;
                imageButton_Password.Enabled = value;
            }
        }
        /// <summary>
        /// The status is stored before the main window is queried, so the handlers see the new
        /// value even if the query fails. Only a reply of 1 enables both restore buttons. Any other
        /// reply leaves them as they were, because this setter never disables them.
        /// </summary>
        public DISK_STATUS_ENUM BitLockerValue          // 获悉是否BitLocker硬盘
        {
            set 
            {
                DiskStatusEnum = value;
                if (eRyImport.SendMessage(eRyMainHwnd, 1524, 60020, 0).ToInt32() == 1)
                {
                    SetRestoreFacBtnEnable(true);
                    SetRestoreUBKBtnEnable(true);
                }
            }
        }
        #region 设置imageButton_RestoreFac按钮Enabled属性
        private delegate void SetImgBtnFacCallback(bool bEnable);
        /// <summary>
        /// Can be called from a worker thread. In that case it re-enters itself on the UI thread
        /// through Invoke, which blocks the caller until the Enabled change has been made.
        /// </summary>
        private void SetRestoreFacBtnEnable(bool bEnable)
        {
            if (imageButton_RestoreFac.InvokeRequired)
            {
                SetImgBtnFacCallback d = new SetImgBtnFacCallback(SetRestoreFacBtnEnable);
                this.Invoke(d, new object[] { bEnable });
            }
            else
            {
                this.imageButton_RestoreFac.Enabled = bEnable;
            }

        }
        #endregion
        #region 设置imageButton_RestoreUBK按钮Enabled属性
        private delegate void SetImgBtnUBKCallback(bool bEnable);
        /// <summary>
        /// Same marshalling pattern as SetRestoreFacBtnEnable, applied to the user-backup button.
        /// </summary>
        private void SetRestoreUBKBtnEnable(bool bEnable)
        {
            if (this.imageButton_RestoreUBK.InvokeRequired)
            {
                SetImgBtnUBKCallback d = new SetImgBtnUBKCallback(SetRestoreUBKBtnEnable);
                this.Invoke(d, new object[] { bEnable });
            }
            else
            {
                this.imageButton_RestoreUBK.Enabled = bEnable;
            }

        }
        #endregion
        public Point ParentLocationValue
        {
            set { ParentLocation = value; }
        }
        public System.Drawing.Size ParentFormSizeValue
        {
            set { ParentFormSize = value; }
        }
        #endregion
        #region 单击“恢复出厂状态”按钮响应函数
        /// <summary>
        /// The gates run in a fixed order, and any dialog other than the AC notice ends the flow
        /// when it does not return OK. The password is checked only when a password is required and
        /// one exists. The confirmation and partition dialogs are disposed by their using blocks.
        /// </summary>
        private void imageButton_RestoreFac_Click(object sender, EventArgs e)
        {
            if (PasswordFunctions.eRNeedPassword() == eRNeedPassword.YES)
            {
                PasswordFunctions m_PasswordFunctions = new PasswordFunctions();
                if (m_PasswordFunctions.PasswordExisted())
                {
                    CheckPassword Dlg = new CheckPassword();
                    Dlg.ShowDialog(this);
                    if (Dlg.DialogResult != System.Windows.Forms.DialogResult.OK)
                    {
                        return;
                    }
                }
            }
            //等待内核就绪，判断出厂系统系统盘是否可用
            if (DiskStatusEnum == DISK_STATUS_ENUM.UNKNOWN)
            {
                // Modal, so the rest of the handler waits until this dialog closes.
                Dlg_WaitKernelReady f = new Dlg_WaitKernelReady(eRyMainHwnd);
                f.ShowDialog(this);
            }
            // A reply of 0 shows the AC notice. The notice's result is not checked, so the flow
            // goes on to confirmation after it closes.
            if (eRyImport.SendMessage(eRyMainHwnd, 1524, 60005, 0).ToInt32() == 0)
            {//未连接交流电源
                Dlg_ACNotice Dlg = new Dlg_ACNotice();
                Dlg.ShowDialog(this);
            }

            using (Dlg_ConfirmRestore dlgC = new Dlg_ConfirmRestore())
            {
                dlgC.ShowDialog(this);
                if (dlgC.DialogResult != DialogResult.OK)
                    return;
            }
            using (Dlg_RestorePartitionInfo dlg = new Dlg_RestorePartitionInfo(eRyMainHwnd))
            {
                dlg.ShowDialog(this);
                if (dlg.DialogResult != DialogResult.OK)
                    return;
            }

            // PostMessage returns at once; the main window performs the factory restore after it
            // receives this message.
            eRyImport.PostMessage(eRyMainHwnd, 1527, 60303, 0);
        }
        #endregion
        #region 单击“重新安装应用程序”按钮响应函数
        /// <summary>
        /// No password check here. In a test UI build it only shows a success dialog and returns,
        /// without waiting, checking or launching anything.
        /// </summary>
        private void imageButton_RestoreApp_Click(object sender, EventArgs e)
        {
            if (BaseFunction.IsTestUIVersion())
            {
                DLG_Backup_Success dlgSucess = new DLG_Backup_Success("@@@@@@@@@@@@@@@@@@@@@@@@@@@@");
                dlgSucess.ShowDialog(this);
                return;
            }
            //等待内核就绪，判断出厂系统系统盘是否可用
            if (DiskStatusEnum == DISK_STATUS_ENUM.UNKNOWN)
            {
                Dlg_WaitKernelReady f = new Dlg_WaitKernelReady(eRyMainHwnd);
                f.ShowDialog(this);
            }
            // Its bNeedExtract flag, read after it closes, decides whether an extraction step runs
            // before the launch.
            Dlg_CheckSWCD dlg = new Dlg_CheckSWCD(eRyMainHwnd);
            dlg.ShowDialog(this);

            // Both branches end in LaunchAutorunX, so extraction only adds a step before the same
            // launch.
            if (dlg.bNeedExtract)
            {
                Dlg_ExtractApp dlgExtractApp = new Dlg_ExtractApp(eRyMainHwnd);
                dlgExtractApp.ShowDialog(this);

                LaunchAutorunX();
            }
            else
            {
                LaunchAutorunX();
            }
        }
        #endregion
        #region 单击“恢复到用户备份”按钮响应函数
        /// <summary>
        /// The wait runs before the BitLocker test. If the status is still UNKNOWN after the wait,
        /// the normal restore path is taken.
        /// </summary>
        private void imageButton_RestoreUBK_Click(object sender, EventArgs e)
        {
            if (DiskStatusEnum == DISK_STATUS_ENUM.UNKNOWN)
            {
                Dlg_WaitKernelReady f = new Dlg_WaitKernelReady(eRyMainHwnd);
                f.ShowDialog(this);
            }
            // On a BitLocker disk only the info dialog is shown, and no password check,
            // confirmation or restore message follows.
            if (DiskStatusEnum == DISK_STATUS_ENUM.BITLOCKER_DISK)
            {
                Dlg_BitLockerShowInfo dlgBitlocker = new Dlg_BitLockerShowInfo();
                dlgBitlocker.ShowDialog(this);
            }
            else
            {
                // Same gate sequence as the factory restore, but the final message carries 60304
                // instead of 60303.
                if (PasswordFunctions.eRNeedPassword() == eRNeedPassword.YES)
                {
                    PasswordFunctions m_PasswordFunctions = new PasswordFunctions();
                    if (m_PasswordFunctions.PasswordExisted())
                    {
                        CheckPassword Dlg = new CheckPassword();
                        Dlg.ShowDialog(this);
                        if (Dlg.DialogResult != System.Windows.Forms.DialogResult.OK)
                        {
                            return;
                        }
                    }
                }
                if (eRyImport.SendMessage(eRyMainHwnd, 1524, 60005, 0).ToInt32() == 0)
                {//未连接交流电源
                    Dlg_ACNotice Dlg = new Dlg_ACNotice();
                    Dlg.ShowDialog(this);
                }

                Dlg_ConfirmRestore dlgC = new Dlg_ConfirmRestore();
                dlgC.ShowDialog(this);
                if (dlgC.DialogResult != DialogResult.OK)
                    return;
                Dlg_RestorePartitionInfo dlg = new Dlg_RestorePartitionInfo(eRyMainHwnd);
                dlg.ShowDialog(this);
                if (dlg.DialogResult != DialogResult.OK)
                    return;

                eRyImport.PostMessage(eRyMainHwnd, 1527, 60304, 0);
            }
        }
        #endregion
        #region 单击“密码设置”按钮响应函数
        /// <summary>
        /// Requires administrator rights; other users see an account error and nothing else
        /// happens. An existing password opens the dialog in change mode, otherwise it opens in
        /// setting mode.
        /// </summary>
        private void imageButton_Password_Click(object sender, EventArgs e)
        {
            BaseFunction bf = new BaseFunction();
            if (!bf.IsAdmin)
            {
                DLG_AccountError dlg = new DLG_AccountError();
                dlg.ShowDialog(this);
                return;
            }

            PasswordFunctions m_PasswordFunctions = new PasswordFunctions();
            if (m_PasswordFunctions.PasswordExisted())
            {
                PasswordSetupDialog ChangeDlg = new PasswordSetupDialog(PasswordOperation.ChangePassword, true);
                // The dialog is shown only if it reports Enabled after construction.
                if (ChangeDlg != null && ChangeDlg.Enabled)
                {
                    ChangeDlg.ShowDialog(this);
                }
            }
            else
            {
                PasswordSetupDialog ChangeDlg = new PasswordSetupDialog(PasswordOperation.SettingPassword, true);
                if (ChangeDlg != null && ChangeDlg.Enabled)
                {
                    ChangeDlg.ShowDialog(this);
                }
            }
        }
        #endregion
        #region 启动AutorunX.exe
        /// <summary>
        /// Does nothing if the executable is missing. Its working directory is the executable's own
        /// folder, and SW_SHOWNOACTIVATE shows it without taking focus from this window.
        /// </summary>
        private void LaunchAutorunX()
        {
            string AutorunXFile = @"C:\Alririo\Preload\Autorun\AutorunX\AutorunX.exe";
            string AutorunConfig = @"C:\Alririo\Preload\Autorun\Autorun.inf";
            if (File.Exists(AutorunXFile) == true)
            {
                StringBuilder AutoParams = new StringBuilder(255);
                // Reads the open key of the Autorun section into a 255-character buffer. "GetFail"
                // comes back as the default when the key or file is absent, and a longer value is
                // cut to fit the buffer.
                int intOut = eRyImport.GetPrivateProfileString("Autorun", "open", "GetFail", AutoParams, (uint)AutoParams.Capacity, AutorunConfig);
                string ParameterPath = AutoParams.ToString();
                // The sentinel comparison also treats a configured value of exactly "GetFail" as a
                // failed read, so the program is started with no arguments.
                if (ParameterPath.CompareTo("GetFail") == 0)
                {//读取Autorun.inf出错，启动Autorunx.exe默认桌面
                    eRyImport.ShellExecute(System.IntPtr.Zero, "", AutorunXFile, "", @"C:\Alririo\Preload\Autorun\AutorunX", eRyImport.ShowCommands.SW_SHOWNOACTIVATE);
                }
                else
                { //根据Autorun.inf的配置启动Autorunx
                    eRyImport.ShellExecute(System.IntPtr.Zero, "", AutorunXFile, ParameterPath, @"C:\Alririo\Preload\Autorun\AutorunX", eRyImport.ShowCommands.SW_SHOWNOACTIVATE);
                }
            }
        }
        #endregion
    }
}
