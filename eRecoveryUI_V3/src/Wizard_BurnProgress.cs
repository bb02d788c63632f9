/*
 * Shows a disc-burn progress dialog that is fed by window messages from the window whose handle is
 * passed to the constructor. The constructor posts this form's handle and a burn-type message to
 * that window, then starts a one-second timer. WndProc routes message 1526 to
 * ProcessBurnModuleMessage, which updates the burn and verify progress, the remaining time, an
 * error code and a finish flag. The timer ticks read that shared state to count elapsed seconds,
 * pass from burning to verifying to waiting, and dispose the form on error or completion.
 * FormClosing refuses to close until a timer path has set bClose.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Framework.UIComponent;
using Framework.Utility;

namespace eRecoveryUI_V3
{
    public partial class Wizard_BurnProgress : FormEx
    {
        #region Member
        /// <summary>
        /// Handle of the window that receives every PostMessage from this form; it stays 0 when the
        /// parameterless constructor is used.
        /// </summary>
        private int eRyMainHwnd;
        /// <summary>
        /// Seconds counted by the one-second timers; it is reset to 0 when verifying starts, so the
        /// verify time counts from zero.
        /// </summary>
        private int nTimerCount = 0;
        private int nBurnProgressPercent = 0;
        private int nVerifyProgressPercent = 0;
        private bool bVerify;
        /// <summary>
        /// Any non-zero value, set by message 60503 or 60511, makes the next timer tick end the
        /// dialog.
        /// </summary>
        public int nErrorCode = 0;
        public bool bBurnVerifyFinish = false;
        /// <summary>
        /// Set only just before Dispose in the timer paths, so FormClosing lets the close go
        /// through.
        /// </summary>
        private bool bClose = false;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public Wizard_BurnProgress()
        {
            // Leaves bVerify false and starts no timer, so this form only shows the designer
            // layout and never advances by itself.
            InitializeComponent();
        }

        /// <summary>
        /// The Consumer theme makes every label black; any other theme keeps the dark blue that the
        /// designer also assigns.
        /// </summary>
        private void ApplyUIStyle()
        {
            if (eAPHelper.GetCurrentUITheme() == Framework.Library.Enum.UIStyle.Consumer)
            {
                this.label_BackupTo.ForeColor = this.label_BurnDisc.ForeColor = this.label_ElapseBurningTime.ForeColor = this.label_ElapsedVerifyingTime.ForeColor = 
                this.label_EstimateTimeRemaining.ForeColor = this.label_ShowBackupTo.ForeColor = this.label_ShowBurningTime.ForeColor = this.label_ShowBurnProgress.ForeColor =
                this.label_ShowBurnTimeRemaining.ForeColor = this.label_ShowVerifyProgress.ForeColor = this.label_ShowVerifyTime.ForeColor = this.label_Verifying.ForeColor = Color.FromArgb(0 ,0 ,0);
            }
            else
            {
                this.label_BackupTo.ForeColor = this.label_BurnDisc.ForeColor = this.label_ElapseBurningTime.ForeColor = this.label_ElapsedVerifyingTime.ForeColor =
                this.label_EstimateTimeRemaining.ForeColor = this.label_ShowBackupTo.ForeColor = this.label_ShowBurningTime.ForeColor = this.label_ShowBurnProgress.ForeColor =
                this.label_ShowBurnTimeRemaining.ForeColor = this.label_ShowVerifyProgress.ForeColor = this.label_ShowVerifyTime.ForeColor = this.label_Verifying.ForeColor = Color.FromArgb(2 ,41 ,68);
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="Hwnd">EryWindow Handle</param>
        public Wizard_BurnProgress(Int32 Hwnd, bool Verify, Point ParentLocation, Size ParntSize, 
                                   BURN_FUNC_ENUM BurnFuncEnum, Int32 DiscNum)
        {
            // bVerify must be set before InitialUIStyle runs, because that method reads it to show
            // or hide the verify controls.
            InitializeComponent();
            eRyMainHwnd = Hwnd;

            //Set module status
            bVerify = Verify;

            InitialUIStyle(ParentLocation, ParntSize, BurnFuncEnum, DiscNum);

            //Set Wizard_BurnProgress Windows Handle
            eRyImport.PostMessage(eRyMainHwnd, 1524, 60003, this.Handle.ToInt32());
            // Reading this.Handle on the line above creates the window handle if it does not exist
            // yet. The burn type then selects one of three messages; any other enum value posts
            // none.
            if (BurnFuncEnum == BURN_FUNC_ENUM.FACTORY || BurnFuncEnum == BURN_FUNC_ENUM.LAUNCH_FACTORY)
            {
                eRyImport.PostMessage(eRyMainHwnd, 1528, 60212, 1);
            }
            else if (BurnFuncEnum == BURN_FUNC_ENUM.USERBACKUP || BurnFuncEnum == BURN_FUNC_ENUM.LAUNCH_USERBACKUP || BurnFuncEnum == BURN_FUNC_ENUM.CURRENT_SYSTEM)
            {
                eRyImport.PostMessage(eRyMainHwnd, 1528, 60214, 1);
            }
            else if (BurnFuncEnum == BURN_FUNC_ENUM.APPLICATION)
            {
                eRyImport.PostMessage(eRyMainHwnd, 1528, 60213, 1);
            }

            //Start Burning
            timer_BurnElapsed.Start();
        }
        #endregion

        /// <summary>
        /// Centers the form on the given parent rectangle. For example, a parent at (100,50) sized
        /// 800x600 and a 400x300 form give (100+400-200, 50+300-150) = (300,200).
        /// </summary>
        private void InitialUIStyle(Point ParentLocation, Size ParentSize, BURN_FUNC_ENUM BurnFuncEnum, int DiscNum)
        {
            this.Location = new Point(ParentLocation.X + ParentSize.Width / 2 - this.Width / 2, 
                ParentLocation.Y + ParentSize.Height / 2 - this.Height / 2); 

            //Icon
            this.AppTextImage = null;
            this.AppText = TextResource.MyTextResource.Make_Backup_Image;
            this.AppImage = DPIGraphicResource.IconMakeBackup;

            //Burning Message
            if (BurnFuncEnum == BURN_FUNC_ENUM.FACTORY || BurnFuncEnum == BURN_FUNC_ENUM.LAUNCH_FACTORY)
            {
                // DiscNum is appended without padding, so disc 2 shows as "Recovery2". Burn types
                // not named here keep the label text loaded from resources.
                label_ShowBackupTo.Text = "Recovery"+DiscNum.ToString();
            }
            else if (BurnFuncEnum == BURN_FUNC_ENUM.USERBACKUP || BurnFuncEnum == BURN_FUNC_ENUM.LAUNCH_USERBACKUP || BurnFuncEnum == BURN_FUNC_ENUM.CURRENT_SYSTEM)
            {
                label_ShowBackupTo.Text = "MyBackup" + DiscNum.ToString();
            }
            else if (BurnFuncEnum == BURN_FUNC_ENUM.APPLICATION)
            {
                label_ShowBackupTo.Text = "AppDrv" + DiscNum.ToString();
            }

            //Verify
            if (bVerify == false)
            {
                // Without verification the verify controls are hidden, and they stay hidden for
                // the life of the dialog.
                label_Verifying.Visible = false;
                progressBar_Verifying.Visible = false;
                label_ShowVerifyProgress.Visible = false;
                label_ElapsedVerifyingTime.Visible = false;
                label_ShowVerifyTime.Visible = false;
            }
            else
            {
                label_Verifying.Visible = true;
                progressBar_Verifying.Visible = true;
                label_ShowVerifyProgress.Visible = true;
                label_ElapsedVerifyingTime.Visible = true;
                label_ShowVerifyTime.Visible = true;
            }

            ApplyUIStyle();
        }

        /// <summary>
        /// WndProc event for get message.
        /// This function can use to process burn module process and burn module complete.
        /// </summary>
        /// <param name="msg">message</param>
        protected override void WndProc(ref Message msg)
        {
            // Only message 1526 is handled here; every message, this one included, still goes on
            // to the base WndProc.
            switch (msg.Msg)
            {
                case 1526:
                    ProcessBurnModuleMessage(msg.WParam.ToInt32(), msg.LParam.ToInt32());
                    break;
            }
            base.WndProc(ref msg);
        }
        #region Main function
        /// <summary>
        /// Process Burn Module message
        /// </summary>
        /// <param name="WParamValue">WParam</param>
        /// <param name="LParamValue">LParam</param>
        public void ProcessBurnModuleMessage(Int32 WParamValue, Int32 LParamValue)
        {
            switch (WParamValue)
            {
                // LParam is taken as a percent and written to a bar whose Maximum is 100. At 100
                // with verification on, the remaining time is zeroed and the verify controls are
                // enabled.
                case 60500:
                    //Get burn module percent value
                    this.progressBar_Burning.Value = LParamValue;
                    //Show percent
                    this.label_ShowBurnProgress.Text = LParamValue.ToString() + "%";
                    // The burn timer reads this value and keeps running until it equals 100.
                    nBurnProgressPercent = LParamValue;
                    if (LParamValue == 100)
                    {
                        if (bVerify == true)
                        {
                            TimeSpan tps = new TimeSpan(0, 0, 0, 0, 0);
                            label_ShowBurnTimeRemaining.Text = tps.ToString();
                            SetVerifyEnable();
                        }
                    }
                    break;
                // LParam is seconds remaining; for example 3725 becomes 01:02:05. Once burning
                // reached 100 percent, any later estimate shows 00:00:00.
                case 60502:
                    //Get estimate time
                    if (nBurnProgressPercent == 100)
                    {
                        TimeSpan tps = new TimeSpan(0, 0, 0, 0, 0);
                        this.label_ShowBurnTimeRemaining.Text = tps.ToString();
                    }
                    else
                    {
                        TimeSpan tps = new TimeSpan(0, 0, 0, LParamValue, 0);
                        this.label_ShowBurnTimeRemaining.Text = tps.ToString();
                    }
                    break;
                case 60510:
                    //Get verify module percent value
                    this.progressBar_Verifying.Value = LParamValue;
                    //Show percent
                    this.label_ShowVerifyProgress.Text = LParamValue.ToString() + "%";
                    // The verify timer keeps running until this value equals 100.
                    nVerifyProgressPercent = LParamValue;
                    break;
                // The error code is only stored; the next tick of whichever timer is running sees
                // it and disposes the form.
                case 60503:
                    nErrorCode = LParamValue;
                    break;
                case 60511:
                    nErrorCode = LParamValue;
                    break;
                // timer_Finish polls this flag after progress reaches 100 percent and closes the
                // dialog once it is set.
                case 60504:
                    bBurnVerifyFinish = true;
                    break;
                case 60501:
                    break;
            }
        }

        /// <summary>
        /// Only enables these controls; whether they are visible was already decided in
        /// InitialUIStyle.
        /// </summary>
        private void SetVerifyEnable()
        {
            this.label_Verifying.Enabled = true;
            this.progressBar_Verifying.Enabled = true;
            this.label_ShowVerifyProgress.Enabled = true;
            this.label_ElapsedVerifyingTime.Enabled = true;
            this.label_ShowVerifyTime.Enabled = true;
        }
        #endregion
        #region Log
        private void Log(string KeyName, string KeyValue)
        {
            DateTime dt = DateTime.Now;
            string dtMsec = dt.ToString() + " " + dt.Millisecond + " msec " + dt.Ticks + " ticks";
            //Write to ini (log.ini).
            eRyImport.WritePrivateProfileString(dtMsec, KeyName, KeyValue, @"C:\Alririo\log.ini");
        }
        #endregion
        #region Timer Function
        /// <summary>
        /// The timer stops itself at the start of each tick and restarts only on the paths below,
        /// so at most one tick is handled at a time. With the 1000 ms interval, 75 ticks show
        /// 00:01:15.
        /// </summary>
        private void timer_BurnElapsed_Tick(object sender, EventArgs e)
        {
            //Stop timer
            timer_BurnElapsed.Stop();
            //Add count
            nTimerCount++;
            //Show elapse time
            TimeSpan span = new TimeSpan(0, 0, 0, nTimerCount, 0);
            label_ShowBurningTime.Text = span.ToString();

            if (nErrorCode == 0)
            {
                if (nBurnProgressPercent != 100)
                {
                    //Continue burning
                    timer_BurnElapsed.Start();
                }
                else
                {
                    // At 100 percent, control moves on to the verify timer or, without
                    // verification, to the finish timer.
                    if (bVerify == true)
                    {
                        //Verifying
                        nTimerCount = 0;
                        timer_VerifyElapsed.Start();
                    }
                    else
                    {
                        timer_Finish.Start();
                    }
                }
            }
            else
            {
                // On error the bar is forced to 100 percent, and bClose is set so FormClosing does
                // not cancel the dispose.
                progressBar_Burning.Value = 100;
                label_ShowBurnProgress.Text = "100%";
                bClose = true;
                this.Dispose();
            }
          
        }

        /// <summary>
        /// Same stop, count and restart pattern as the burn timer, but it reads the verify percent
        /// and writes the verify time label.
        /// </summary>
        private void timer_VerifyElapsed_Tick(object sender, EventArgs e)
        {
            //Stop timer
            timer_VerifyElapsed.Stop();
            //Add count
            nTimerCount++;
            //Show elapse time
            TimeSpan span = new TimeSpan(0, 0, 0, nTimerCount, 0);
            label_ShowVerifyTime.Text = span.ToString();

            if (nErrorCode == 0)
            {
                if (nVerifyProgressPercent != 100)
                {
                    //Continue verify
                    timer_VerifyElapsed.Start();
                }
                else
                {
                    //Add timer for waiting procedure close
                    timer_Finish.Start();
                }
            }
            else
            {
                progressBar_Verifying.Value = 100;
                label_ShowVerifyProgress.Text = "100%";
                bClose = true;
                this.Dispose();
            }
        }

        /// <summary>
        /// The designer sets no Interval for this timer, so it uses the Windows Forms default of
        /// 100 ms. It keeps restarting until message 60504 sets bBurnVerifyFinish, or until an
        /// error code is set.
        /// </summary>
        private void timer_Finish_Tick(object sender, EventArgs e)
        {
            timer_Finish.Stop();

            //Closing dlg
            if (nErrorCode == 0)
            {
                if (bBurnVerifyFinish == true)
                {
                    bClose = true;
                    this.Dispose();
                }
                else
                {
                    timer_Finish.Start();
                }
            }
            else
            {
                bClose = true;
                this.Dispose();
            }
        }
        #endregion

        /// <summary>
        /// Outside the test UI version, any close request is cancelled until bClose is true, so the
        /// user cannot close the dialog while it is burning. In the test UI version, e.Cancel is
        /// left as it was.
        /// </summary>
        private void Wizard_BurnProgress_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (BaseFunction.IsTestUIVersion() == false)
            {
                if (bClose == false)
                    e.Cancel = true;
                else
                    e.Cancel = false;
            }

            base.OnClosing(e);
        }
    }
}
