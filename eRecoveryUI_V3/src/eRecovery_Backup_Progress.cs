/*
 * Shows a backup progress window driven by window messages from a main window whose handle is
 * passed in, plus a dialog that shows a failure code. The constructor posts this window's handle
 * to the main window and then asks it to start the backup. After that, WndProc hands each
 * WM_eRyProcessWnd message to ProcessBackupMessage, which updates remaining time or percentage, or
 * handles success or failure. A one-second timer counts elapsed time on its own, apart from those
 * messages. Closing is refused while the bar's Percentage is 0..99, and the shown code sets it to
 * 100 only in BackupSuccess.
 */
using System;
using System.ComponentModel;
using Framework.UIComponent;
using System.Windows.Forms;
using Framework.Library;
using Framework.Library.Enum;
using Framework.Utility;
using System.Drawing;

namespace eRecoveryUI_V3
{
    public class Wizard_BackupProgress : FormEx
    {
        IContainer components;
        Framework.UIComponent.Label labBackupPoint;
        Framework.UIComponent.Label labElapsed;
        Framework.UIComponent.Label labLeft;
        Framework.UIComponent.Label labProgress;
        Framework.UIComponent.Label labBackupPointName;
        Framework.UIComponent.Label label_ShowBackupElapseTime;
        Framework.UIComponent.Label label_ShowBackupRemainTime;
        Framework.UIComponent.ProgressBar progressBar_Backup;
        Framework.UIComponent.Label label_ShowBackupPercet;
        System.Windows.Forms.Timer timer_BackupElapsed;

        /// <summary>
        /// Main window handle, the target of both messages posted from the constructor.
        /// </summary>
        int eRyMainHwndHandle;
        string BackupPointName = "";
        /// <summary>
        /// Seconds since construction; each tick adds one and it is shown as hh:mm:ss, e.g. 75
        /// becomes 00:01:15.
        /// </summary>
        int ElapsedTimeSecond;
        /// <summary>
        /// Backup type; CURRENT_SYSTEM skips the success dialog.
        /// </summary>
        BACKUP_POINT_TYPE_ENUM UBKTypeEnum;
        /// <summary>
        /// Public so the owner can read the failure code after an EPWWP_Backup_Failed message has
        /// disposed the window.
        /// </summary>
        public int nErrorCode;
        /// <summary>
        /// Last percentage received; at 100, later remaining-time messages are shown as zero.
        /// </summary>
        int nBackupProgressPercent;

        /// <summary>
        /// Disposing the designer container also disposes the timer, which was created inside it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Labels go on the base class's uiPanel, texts and positions come from the resources, and
        /// the timer fires timer_BackupElapsed_Tick every 1000 ms.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Wizard_BackupProgress));
            this.labBackupPoint = new Framework.UIComponent.Label();
            this.labElapsed = new Framework.UIComponent.Label();
            this.labLeft = new Framework.UIComponent.Label();
            this.labProgress = new Framework.UIComponent.Label();
            this.labBackupPointName = new Framework.UIComponent.Label();
            this.label_ShowBackupElapseTime = new Framework.UIComponent.Label();
            this.label_ShowBackupRemainTime = new Framework.UIComponent.Label();
            this.progressBar_Backup = new Framework.UIComponent.ProgressBar();
            this.label_ShowBackupPercet = new Framework.UIComponent.Label();
            this.timer_BackupElapsed = new System.Windows.Forms.Timer(this.components);
            this.uiPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // uiPanel
            // 
            this.uiPanel.AccessibleDescription = null;
            this.uiPanel.AccessibleName = null;
            resources.ApplyResources(this.uiPanel, "uiPanel");
            this.uiPanel.BackgroundImage = null;
            this.uiPanel.Controls.Add(this.label_ShowBackupPercet);
            this.uiPanel.Controls.Add(this.progressBar_Backup);
            this.uiPanel.Controls.Add(this.label_ShowBackupRemainTime);
            this.uiPanel.Controls.Add(this.label_ShowBackupElapseTime);
            this.uiPanel.Controls.Add(this.labBackupPointName);
            this.uiPanel.Controls.Add(this.labProgress);
            this.uiPanel.Controls.Add(this.labLeft);
            this.uiPanel.Controls.Add(this.labElapsed);
            this.uiPanel.Controls.Add(this.labBackupPoint);
            this.uiPanel.Font = null;
            // 
            // labBackupPoint
            // 
            this.labBackupPoint.AccessibleDescription = null;
            this.labBackupPoint.AccessibleName = null;
            resources.ApplyResources(this.labBackupPoint, "labBackupPoint");
            this.labBackupPoint.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.labBackupPoint.DrawLine = false;
            this.labBackupPoint.EllipsisWord = false;
            this.labBackupPoint.EnabledTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
            this.labBackupPoint.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
            this.labBackupPoint.Image = null;
            this.labBackupPoint.ImageCount = -1;
            this.labBackupPoint.Name = "labBackupPoint";
            this.labBackupPoint.SecondImage = null;
            this.labBackupPoint.SetTransparency = false;
            this.labBackupPoint.Sizable = false;
            this.labBackupPoint.TextAlignmentLevel = Framework.UIComponent.Label.AlignmentLevel.Left;
            this.labBackupPoint.ThirdImage = null;
            // 
            // labElapsed
            // 
            this.labElapsed.AccessibleDescription = null;
            this.labElapsed.AccessibleName = null;
            resources.ApplyResources(this.labElapsed, "labElapsed");
            this.labElapsed.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.labElapsed.DrawLine = false;
            this.labElapsed.EllipsisWord = false;
            this.labElapsed.EnabledTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
            this.labElapsed.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
            this.labElapsed.Image = null;
            this.labElapsed.ImageCount = -1;
            this.labElapsed.Name = "labElapsed";
            this.labElapsed.SecondImage = null;
            this.labElapsed.SetTransparency = false;
            this.labElapsed.Sizable = false;
            this.labElapsed.TextAlignmentLevel = Framework.UIComponent.Label.AlignmentLevel.Left;
            this.labElapsed.ThirdImage = null;
            // 
            // labLeft
            // 
            this.labLeft.AccessibleDescription = null;
            this.labLeft.AccessibleName = null;
            resources.ApplyResources(this.labLeft, "labLeft");
            this.labLeft.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.labLeft.DrawLine = false;
            this.labLeft.EllipsisWord = false;
            this.labLeft.EnabledTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
            this.labLeft.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
            this.labLeft.Image = null;
            this.labLeft.ImageCount = -1;
            this.labLeft.Name = "labLeft";
            this.labLeft.SecondImage = null;
            this.labLeft.SetTransparency = false;
            this.labLeft.Sizable = false;
            this.labLeft.TextAlignmentLevel = Framework.UIComponent.Label.AlignmentLevel.Left;
            this.labLeft.ThirdImage = null;
            // 
            // labProgress
            // 
            this.labProgress.AccessibleDescription = null;
            this.labProgress.AccessibleName = null;
            resources.ApplyResources(this.labProgress, "labProgress");
            this.labProgress.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.labProgress.DrawLine = false;
            this.labProgress.EllipsisWord = false;
            this.labProgress.EnabledTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
            this.labProgress.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
            this.labProgress.Image = null;
            this.labProgress.ImageCount = -1;
            this.labProgress.Name = "labProgress";
            this.labProgress.SecondImage = null;
            this.labProgress.SetTransparency = false;
            this.labProgress.Sizable = false;
            this.labProgress.TextAlignmentLevel = Framework.UIComponent.Label.AlignmentLevel.Left;
            this.labProgress.ThirdImage = null;
            // 
            // labBackupPointName
            // 
            this.labBackupPointName.AccessibleDescription = null;
            this.labBackupPointName.AccessibleName = null;
            resources.ApplyResources(this.labBackupPointName, "labBackupPointName");
            this.labBackupPointName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.labBackupPointName.DrawLine = false;
            this.labBackupPointName.EllipsisWord = false;
            this.labBackupPointName.EnabledTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
            this.labBackupPointName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
            this.labBackupPointName.Image = null;
            this.labBackupPointName.ImageCount = -1;
            this.labBackupPointName.Name = "labBackupPointName";
            this.labBackupPointName.SecondImage = null;
            this.labBackupPointName.SetTransparency = false;
            this.labBackupPointName.Sizable = false;
            this.labBackupPointName.TextAlignmentLevel = Framework.UIComponent.Label.AlignmentLevel.Left;
            this.labBackupPointName.ThirdImage = null;
            // 
            // label_ShowBackupElapseTime
            // 
            this.label_ShowBackupElapseTime.AccessibleDescription = null;
            this.label_ShowBackupElapseTime.AccessibleName = null;
            resources.ApplyResources(this.label_ShowBackupElapseTime, "label_ShowBackupElapseTime");
            this.label_ShowBackupElapseTime.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.label_ShowBackupElapseTime.DrawLine = false;
            this.label_ShowBackupElapseTime.EllipsisWord = false;
            this.label_ShowBackupElapseTime.EnabledTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
            this.label_ShowBackupElapseTime.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
            this.label_ShowBackupElapseTime.Image = null;
            this.label_ShowBackupElapseTime.ImageCount = -1;
            this.label_ShowBackupElapseTime.Name = "label_ShowBackupElapseTime";
            this.label_ShowBackupElapseTime.SecondImage = null;
            this.label_ShowBackupElapseTime.SetTransparency = false;
            this.label_ShowBackupElapseTime.Sizable = false;
            this.label_ShowBackupElapseTime.TextAlignmentLevel = Framework.UIComponent.Label.AlignmentLevel.Left;
            this.label_ShowBackupElapseTime.ThirdImage = null;
            // 
            // label_ShowBackupRemainTime
            // 
            this.label_ShowBackupRemainTime.AccessibleDescription = null;
            this.label_ShowBackupRemainTime.AccessibleName = null;
            resources.ApplyResources(this.label_ShowBackupRemainTime, "label_ShowBackupRemainTime");
            this.label_ShowBackupRemainTime.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.label_ShowBackupRemainTime.DrawLine = false;
            this.label_ShowBackupRemainTime.EllipsisWord = false;
            this.label_ShowBackupRemainTime.EnabledTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
            this.label_ShowBackupRemainTime.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
            this.label_ShowBackupRemainTime.Image = null;
            this.label_ShowBackupRemainTime.ImageCount = -1;
            this.label_ShowBackupRemainTime.Name = "label_ShowBackupRemainTime";
            this.label_ShowBackupRemainTime.SecondImage = null;
            this.label_ShowBackupRemainTime.SetTransparency = false;
            this.label_ShowBackupRemainTime.Sizable = false;
            this.label_ShowBackupRemainTime.TextAlignmentLevel = Framework.UIComponent.Label.AlignmentLevel.Left;
            this.label_ShowBackupRemainTime.ThirdImage = null;
            this.label_ShowBackupRemainTime.Click += new System.EventHandler(this.label_ShowBackupRemainTime_Click);
            // 
            // progressBar_Backup
            // 
            this.progressBar_Backup.AccessibleDescription = null;
            this.progressBar_Backup.AccessibleName = null;
            resources.ApplyResources(this.progressBar_Backup, "progressBar_Backup");
            this.progressBar_Backup.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.progressBar_Backup.BackgroundImage = null;
            this.progressBar_Backup.BorderColor = System.Drawing.Color.Empty;
            this.progressBar_Backup.Font = null;
            this.progressBar_Backup.Maximum = 100;
            this.progressBar_Backup.Name = "progressBar_Backup";
            this.progressBar_Backup.Percentage = 0;
            this.progressBar_Backup.Step = 1;
            this.progressBar_Backup.Value = 0;
            // 
            // label_ShowBackupPercet
            // 
            this.label_ShowBackupPercet.AccessibleDescription = null;
            this.label_ShowBackupPercet.AccessibleName = null;
            resources.ApplyResources(this.label_ShowBackupPercet, "label_ShowBackupPercet");
            this.label_ShowBackupPercet.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.label_ShowBackupPercet.DrawLine = false;
            this.label_ShowBackupPercet.EllipsisWord = false;
            this.label_ShowBackupPercet.EnabledTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
            this.label_ShowBackupPercet.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
            this.label_ShowBackupPercet.Image = null;
            this.label_ShowBackupPercet.ImageCount = -1;
            this.label_ShowBackupPercet.Name = "label_ShowBackupPercet";
            this.label_ShowBackupPercet.SecondImage = null;
            this.label_ShowBackupPercet.SetTransparency = false;
            this.label_ShowBackupPercet.Sizable = false;
            this.label_ShowBackupPercet.TextAlignmentLevel = Framework.UIComponent.Label.AlignmentLevel.Left;
            this.label_ShowBackupPercet.ThirdImage = null;
            // 
            // timer_BackupElapsed
            // 
            this.timer_BackupElapsed.Interval = 1000;
            this.timer_BackupElapsed.Tick += new System.EventHandler(this.timer_BackupElapsed_Tick);
            // 
            // Wizard_BackupProgress
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackgroundImage = null;
            this.MinimizeBox = false;
            this.Name = "Wizard_BackupProgress";
            this.ShowInTaskbar = false;
            this.SwitchPanel = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Wizard_BackupProgress_FormClosing);
            this.uiPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Reading this.Handle creates the window handle before it is sent. The two posts are
        /// queued in order, so the main window learns where to send progress before it is told to
        /// run the backup. The timer starts here, so elapsed time counts from construction, not
        /// from when the form is shown.
        /// </summary>
        public Wizard_BackupProgress(int eRyMainHwnd, string UserBackupName, Point ParentLocation, Size ParentSize, BACKUP_POINT_TYPE_ENUM BackupTypeEnum)
        {
            InitializeComponent();
            BackupPointName = UserBackupName;
            UBKTypeEnum = BackupTypeEnum;
            eRyMainHwndHandle = eRyMainHwnd;

            // 告诉eRyMain窗口备份窗口已就绪
            eRyImport.PostMessage(eRyMainHwndHandle, (int)ErData.WM_eRySOS, (int)ErMainWndWParam.EWWP_NotifyShowBackupProcessWndHWND, (int)this.Handle);       

            InitialUIStyle(ParentLocation, ParentSize);
            // 通知eRyMain备份窗口已经弹出，可以执行备份任务了
            eRyImport.PostMessage(eRyMainHwndHandle, (int)ErData.WM_eRyProcessWnd, (int)ErProcessWndWParam.EPWWP_ExecBackupTask, 0);

            // 启动备份计时器计时
            timer_BackupElapsed.Start();
        }

        /// <summary>
        /// Same counting as timer_BackupElapsed_Tick: add one second and redisplay the total.
        /// </summary>
        private void timerProc(Object o1, EventArgs e1)
        {
            ElapsedTimeSecond++;    //增加已逝去的时间计数
            TimeSpan tmpTimeSpan = new TimeSpan(0, 0, 0, ElapsedTimeSecond, 0);
            this.label_ShowBackupElapseTime.Text = tmpTimeSpan.ToString();
        }

        /// <summary>
        /// Centers on the parent: a parent at (100,50) sized 800x600 and a 400x200 form give the
        /// location (300,250). The percent text starts as "(0%)", and progress messages later
        /// replace it with "N%".
        /// </summary>
        private void InitialUIStyle(Point ParentLocation, Size ParentSize)
        {
            this.Location = new Point(ParentLocation.X + ParentSize.Width / 2 - this.Width / 2, ParentLocation.Y + ParentSize.Height / 2 - this.Height / 2);

            this.AppImage = DPIGraphicResource.IconMakeBackup;
            this.AppTextImage = null;
            this.AppText = TextResource.MyTextResource.Make_Backup_Image;

            // A name wider than the label moves the label up 9 pixels and doubles its height to
            // leave room for a second line.
            if (this.measureString(BackupPointName).Width > this.labBackupPointName.Width)
            {
                this.labBackupPointName.Location = new Point(this.labBackupPointName.Location.X, this.labBackupPointName.Location.Y - 9);
                this.labBackupPointName.Size = new Size(this.labBackupPointName.Size.Width, this.labBackupPointName.Size.Height * 2);
            }
            this.labBackupPointName.Text = BackupPointName;

            progressBar_Backup.Percentage = 0;
            this.label_ShowBackupPercet.Text = "(0%)";
            ApplyUIStyle();
        }

        private void ApplyUIStyle()
        {
            // The Consumer theme uses black text, and other themes keep the designer color.
            if (eAPHelper.GetCurrentUITheme() == UIStyle.Consumer)
            {
                // The chained assignment gives all eight labels the same color.
                this.labBackupPoint.ForeColor = this.labBackupPointName.ForeColor = this.label_ShowBackupElapseTime.ForeColor = this.label_ShowBackupPercet.ForeColor = this.label_ShowBackupRemainTime.ForeColor
                    = this.labElapsed.ForeColor = this.labLeft.ForeColor = this.labProgress.ForeColor = Color.FromArgb(0x00, 0x00, 0x0);
            }
            else
            {
                this.labBackupPoint.ForeColor = this.labBackupPointName.ForeColor = this.label_ShowBackupElapseTime.ForeColor = this.label_ShowBackupPercet.ForeColor = this.label_ShowBackupRemainTime.ForeColor
                    = this.labElapsed.ForeColor = this.labLeft.ForeColor = this.labProgress.ForeColor = Color.FromArgb(0x02, 0x29, 0x44);
            }
        }

        /// <summary>
        /// Only WM_eRyProcessWnd is intercepted; every message, that one included, still reaches
        /// base.WndProc afterwards.
        /// </summary>
        protected override void WndProc(ref Message msg)
        {
            switch (msg.Msg)
            {
                case (int)ErData.WM_eRyProcessWnd:
                    ProcessBackupMessage(msg.WParam.ToInt32(), msg.LParam.ToInt32());
                    break;
                default:
                    break;
            }
            base.WndProc(ref msg);
        }

        void ProcessBackupMessage(int WParamValue, int LParamValue)
        {
            switch (WParamValue)
            {
                // LParam is seconds left, e.g. 3700 shows 01:01:40; once progress has reached 100
                // the value is ignored and zero is shown.
                case (int)ErProcessWndWParam.EPWWP_Backup_RemainSeconds:
                    {
                        TimeSpan tmpTimeSpan;
                        if (nBackupProgressPercent == 100)
                            tmpTimeSpan = new TimeSpan(0, 0, 0, 0, 0);
                        else
                            tmpTimeSpan = new TimeSpan(0, 0, 0, LParamValue, 0);

                        this.label_ShowBackupRemainTime.Text = tmpTimeSpan.ToString();
                    }
                    break;
                case (int)ErProcessWndWParam.EPWWP_Backup_Progress:
                    {
                        // LParam is the percentage; it sets the bar's Value, while closing checks
                        // Percentage, which this case does not assign.
                        this.progressBar_Backup.Value = LParamValue;
                        this.label_ShowBackupPercet.Text = LParamValue.ToString() + "%";
                        nBackupProgressPercent = LParamValue;
                    }
                    break;
                case (int)ErProcessWndWParam.EPWWP_Backup_Success:
                    BackupSuccess();
                    break;
                case (int)ErProcessWndWParam.EPWWP_Backup_Failed:
                    // The code is stored before Dispose so the owner can still read it from the
                    // public field.
                    nErrorCode = LParamValue;
                    this.Dispose();
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Percentage is set to 100 before DialogResult, because assigning DialogResult on a modal
        /// form starts a close that the FormClosing handler cancels while Percentage is 0..99.
        /// Stopping the timer freezes the elapsed display.
        /// </summary>
        void BackupSuccess()
        {
            TimeSpan tmpTimeSpan = new TimeSpan(0, 0, 0, 0, 0);
            this.label_ShowBackupRemainTime.Text = tmpTimeSpan.ToString();
            this.label_ShowBackupPercet.Text = "100%";
            progressBar_Backup.Percentage = 100;
            this.timer_BackupElapsed.Stop();
            if (UBKTypeEnum != BACKUP_POINT_TYPE_ENUM.CURRENT_SYSTEM)
            {
                DLG_Backup_Success dlgBackupSuccess = new DLG_Backup_Success(BackupPointName);
                dlgBackupSuccess.ShowDialog(this);
                dlgBackupSuccess.Dispose();
                this.DialogResult = DialogResult.OK;
            }
            else
                this.DialogResult = DialogResult.OK;  //供自动备份时关闭隐藏windows窗口
        }

        /// <summary>
        /// Outside the test UI build, closing is cancelled while Percentage is 0..99, and any other
        /// value allows it; base.OnClosing then runs in both cases with the same event args.
        /// </summary>
        private void Wizard_BackupProgress_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!BaseFunction.IsTestUIVersion())
            {
                if (progressBar_Backup.Percentage >= 0 && progressBar_Backup.Percentage <= 99)
                {
                    e.Cancel = true;
                }
                else
                    e.Cancel = false;
            }
            
             base.OnClosing(e);
        }

         private void timer_BackupElapsed_Tick(object sender, EventArgs e)
         {
             ElapsedTimeSecond++;    //增加已逝去的时间计数
             TimeSpan tmpTimeSpan = new TimeSpan(0, 0, 0, ElapsedTimeSecond, 0);
             label_ShowBackupElapseTime.Text = tmpTimeSpan.ToString();

         }

         private void label_ShowBackupRemainTime_Click(object sender, EventArgs e)
         {

         }

         /// <summary>
         /// Measures with the form's font, wrapping at 500 pixels and counting trailing spaces,
         /// through a temporary Graphics that is disposed on return.
         /// </summary>
         protected SizeF measureString(string t)
         {
             using (Graphics g = this.CreateGraphics())
             using (StringFormat sf = new StringFormat())
             {
                 sf.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;

                 return g.MeasureString(t, this.Font, 500, sf);
             }
         }
    }

    /// <summary>
    /// Modal failure dialog with a warning icon and the error code; OK closes it.
    /// </summary>
    public class Dlg_BackupFail : Dialog
    {
        int nErrorCode;

        IContainer components;
        Framework.UIComponent.Label labBackupFailDesp1;
        PictureBox pictureBox1;
        Framework.UIComponent.Button btnOK;
        Framework.UIComponent.Label labShowErrorCode;

        /// <summary>
        /// Without a code, the theme color and DPI warning icon are not applied and the error-code
        /// label keeps its resource text.
        /// </summary>
        public Dlg_BackupFail()
        {
            InitializeComponent();
        }

        public Dlg_BackupFail(int ErrorCode)
        {
            InitializeComponent();
            nErrorCode = ErrorCode;

            InitialUIStyle();       
        }

        void InitialUIStyle()
        {
            ApplyUIStyle();
            // E.g. code 5 shows "Error code: 5".
            labShowErrorCode.Text = "Error code: " + nErrorCode.ToString();
        }

         private void ApplyUIStyle()
         {
             if (eAPHelper.GetCurrentUITheme() == UIStyle.Consumer)
             {
                 this.labBackupFailDesp1.ForeColor = Color.FromArgb(0x00, 0x00, 0x00);
             }
             else
             {
                 this.labBackupFailDesp1.ForeColor = Color.FromArgb(0x02, 0x29, 0x44);
             }
             // Replaces the designer's warning image with the DPI-aware icon in every theme.
             this.pictureBox1.Image = DPIGraphicResource.InfoIconWarning;
         }

         /// <summary>
         /// When shown with ShowDialog, setting DialogResult closes the dialog and returns OK to
         /// the caller.
         /// </summary>
         private void btnOK_Click(object sender, EventArgs e)
         {
             this.DialogResult = DialogResult.OK;
         }

         protected override void Dispose(bool disposing)
         {
             if (disposing && (components != null))
             {
                 components.Dispose();
             }
             base.Dispose(disposing);
         }

         /// <summary>
         /// Controls sit directly on the dialog, not on a panel, and take their texts and positions
         /// from the resources.
         /// </summary>
         private void InitializeComponent()
         {
             System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Dlg_BackupFail));
             this.labBackupFailDesp1 = new Framework.UIComponent.Label();
             this.pictureBox1 = new System.Windows.Forms.PictureBox();
             this.btnOK = new Framework.UIComponent.Button();
             this.labShowErrorCode = new Framework.UIComponent.Label();
             ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
             this.SuspendLayout();
             // 
             // labBackupFailDesp1
             // 
             this.labBackupFailDesp1.AccessibleDescription = null;
             this.labBackupFailDesp1.AccessibleName = null;
             resources.ApplyResources(this.labBackupFailDesp1, "labBackupFailDesp1");
             this.labBackupFailDesp1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
             this.labBackupFailDesp1.DrawLine = false;
             this.labBackupFailDesp1.EllipsisWord = false;
             this.labBackupFailDesp1.EnabledTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
             this.labBackupFailDesp1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
             this.labBackupFailDesp1.Image = null;
             this.labBackupFailDesp1.ImageCount = -1;
             this.labBackupFailDesp1.Name = "labBackupFailDesp1";
             this.labBackupFailDesp1.SecondImage = null;
             this.labBackupFailDesp1.SetTransparency = false;
             this.labBackupFailDesp1.Sizable = false;
             this.labBackupFailDesp1.TextAlignmentLevel = Framework.UIComponent.Label.AlignmentLevel.Left;
             this.labBackupFailDesp1.ThirdImage = null;
             // 
             // pictureBox1
             // 
             this.pictureBox1.AccessibleDescription = null;
             this.pictureBox1.AccessibleName = null;
             resources.ApplyResources(this.pictureBox1, "pictureBox1");
             this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
             this.pictureBox1.BackgroundImage = null;
             this.pictureBox1.ErrorImage = null;
             this.pictureBox1.Image = global::eRecoveryUI_V3.eRyGraphicResource.Warning_pictureBox1_Image;
             this.pictureBox1.ImageLocation = null;
             this.pictureBox1.Name = "pictureBox1";
             this.pictureBox1.TabStop = false;
             // 
             // btnOK
             // 
             this.btnOK.AccessibleDescription = null;
             this.btnOK.AccessibleName = null;
             resources.ApplyResources(this.btnOK, "btnOK");
             this.btnOK.AutoResizeWithText = true;
             this.btnOK.BackgroundImage = null;
             this.btnOK.ButtonIcon = null;
             this.btnOK.DisableTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(90)))), ((int)(((byte)(90)))), ((int)(((byte)(90)))));
             this.btnOK.DocksOnTranslucentParent = false;
             this.btnOK.EnabledTextColor = System.Drawing.Color.White;
             this.btnOK.ForeColor = System.Drawing.Color.White;
             this.btnOK.Name = "btnOK";
             this.btnOK.SetTransparency = false;
             this.btnOK.TextRendering = System.Drawing.Text.TextRenderingHint.SystemDefault;
             this.btnOK.UseVisualStyleBackColor = true;
             this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
             // 
             // labShowErrorCode
             // 
             this.labShowErrorCode.AccessibleDescription = null;
             this.labShowErrorCode.AccessibleName = null;
             resources.ApplyResources(this.labShowErrorCode, "labShowErrorCode");
             this.labShowErrorCode.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
             this.labShowErrorCode.DrawLine = false;
             this.labShowErrorCode.EllipsisWord = false;
             this.labShowErrorCode.EnabledTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
             this.labShowErrorCode.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
             this.labShowErrorCode.Image = null;
             this.labShowErrorCode.ImageCount = -1;
             this.labShowErrorCode.Name = "labShowErrorCode";
             this.labShowErrorCode.SecondImage = null;
             this.labShowErrorCode.SetTransparency = false;
             this.labShowErrorCode.Sizable = false;
             this.labShowErrorCode.TextAlignmentLevel = Framework.UIComponent.Label.AlignmentLevel.Left;
             this.labShowErrorCode.ThirdImage = null;
             // 
             // Dlg_BackupFail
             // 
             this.AccessibleDescription = null;
             this.AccessibleName = null;
             resources.ApplyResources(this, "$this");
             this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
             this.BackgroundImage = null;
             this.Controls.Add(this.labShowErrorCode);
             this.Controls.Add(this.labBackupFailDesp1);
             this.Controls.Add(this.pictureBox1);
             this.Controls.Add(this.btnOK);
             this.Icon = null;
             this.MinimizeBox = false;
             this.Name = "Dlg_BackupFail";
             this.ShowInTaskbar = false;
             ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
             this.ResumeLayout(false);

         }
    }
}
