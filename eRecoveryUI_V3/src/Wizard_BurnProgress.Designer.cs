namespace eRecoveryUI_V3
{
    partial class Wizard_BurnProgress
    {
        /// <summary>
        /// Variable for designer
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clear using resources
        /// </summary>
        /// <param name="disposing">True to clear</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Designer Builder Code
        /// <summary>
        /// Initial Component
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Wizard_BurnProgress));
            this.label_BackupTo = new Framework.UIComponent.Label();
            this.label_ShowBackupTo = new Framework.UIComponent.Label();
            this.label_BurnDisc = new Framework.UIComponent.Label();
            this.label_ElapseBurningTime = new Framework.UIComponent.Label();
            this.label_EstimateTimeRemaining = new Framework.UIComponent.Label();
            this.label_Verifying = new Framework.UIComponent.Label();
            this.label_ElapsedVerifyingTime = new Framework.UIComponent.Label();
            this.progressBar_Burning = new Framework.UIComponent.ProgressBar();
            this.label_ShowBurnProgress = new Framework.UIComponent.Label();
            this.label_ShowBurningTime = new Framework.UIComponent.Label();
            this.label_ShowBurnTimeRemaining = new Framework.UIComponent.Label();
            this.label_ShowVerifyTime = new Framework.UIComponent.Label();
            this.label_ShowVerifyProgress = new Framework.UIComponent.Label();
            this.progressBar_Verifying = new Framework.UIComponent.ProgressBar();
            this.timer_BurnElapsed = new System.Windows.Forms.Timer(this.components);
            this.timer_VerifyElapsed = new System.Windows.Forms.Timer(this.components);
            this.timer_Finish = new System.Windows.Forms.Timer(this.components);
            this.uiPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // uiPanel
            // 
            this.uiPanel.Controls.Add(this.label_ShowVerifyTime);
            this.uiPanel.Controls.Add(this.label_ShowVerifyProgress);
            this.uiPanel.Controls.Add(this.progressBar_Verifying);
            this.uiPanel.Controls.Add(this.label_ShowBurnTimeRemaining);
            this.uiPanel.Controls.Add(this.label_ShowBurningTime);
            this.uiPanel.Controls.Add(this.label_ShowBurnProgress);
            this.uiPanel.Controls.Add(this.progressBar_Burning);
            this.uiPanel.Controls.Add(this.label_ElapsedVerifyingTime);
            this.uiPanel.Controls.Add(this.label_Verifying);
            this.uiPanel.Controls.Add(this.label_EstimateTimeRemaining);
            this.uiPanel.Controls.Add(this.label_ElapseBurningTime);
            this.uiPanel.Controls.Add(this.label_BurnDisc);
            this.uiPanel.Controls.Add(this.label_ShowBackupTo);
            this.uiPanel.Controls.Add(this.label_BackupTo);
            resources.ApplyResources(this.uiPanel, "uiPanel");
            // 
            // label_BackupTo
            // 
            this.label_BackupTo.BackColor = System.Drawing.Color.FromArgb(246, ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.label_BackupTo.DrawLine = false;
            this.label_BackupTo.EllipsisWord = false;
            this.label_BackupTo.EnabledTextColor = System.Drawing.Color.FromArgb(2, 41, 68);
            resources.ApplyResources(this.label_BackupTo, "label_BackupTo");
            this.label_BackupTo.ForeColor = System.Drawing.Color.FromArgb(2, 41, 68);
            this.label_BackupTo.Image = null;
            this.label_BackupTo.ImageCount = -1;
            this.label_BackupTo.Name = "label_BackupTo";
            this.label_BackupTo.SecondImage = null;
            this.label_BackupTo.SetTransparency = false;
            this.label_BackupTo.Sizable = false;
            this.label_BackupTo.TextAlignmentLevel = Framework.UIComponent.Label.AlignmentLevel.Left;
            this.label_BackupTo.ThirdImage = null;
            // 
            // label_ShowBackupTo
            // 
            this.label_ShowBackupTo.BackColor = System.Drawing.Color.FromArgb(246, ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.label_ShowBackupTo.DrawLine = false;
            this.label_ShowBackupTo.EllipsisWord = false;
            this.label_ShowBackupTo.EnabledTextColor = System.Drawing.Color.FromArgb(2, 41, 68);
            resources.ApplyResources(this.label_ShowBackupTo, "label_ShowBackupTo");
            this.label_ShowBackupTo.ForeColor = System.Drawing.Color.FromArgb(2, 41, 68);
            this.label_ShowBackupTo.Image = null;
            this.label_ShowBackupTo.ImageCount = -1;
            this.label_ShowBackupTo.Name = "label_ShowBackupTo";
            this.label_ShowBackupTo.SecondImage = null;
            this.label_ShowBackupTo.SetTransparency = false;
            this.label_ShowBackupTo.Sizable = false;
            this.label_ShowBackupTo.TextAlignmentLevel = Framework.UIComponent.Label.AlignmentLevel.Left;
            this.label_ShowBackupTo.ThirdImage = null;
            // 
            // label_BurnDisc
            // 
            this.label_BurnDisc.BackColor = System.Drawing.Color.FromArgb(246, ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.label_BurnDisc.DrawLine = false;
            this.label_BurnDisc.EllipsisWord = false;
            this.label_BurnDisc.EnabledTextColor = System.Drawing.Color.FromArgb(2, 41, 68);
            resources.ApplyResources(this.label_BurnDisc, "label_BurnDisc");
            this.label_BurnDisc.ForeColor = System.Drawing.Color.FromArgb(2, 41, 68);
            this.label_BurnDisc.Image = null;
            this.label_BurnDisc.ImageCount = -1;
            this.label_BurnDisc.Name = "label_BurnDisc";
            this.label_BurnDisc.SecondImage = null;
            this.label_BurnDisc.SetTransparency = false;
            this.label_BurnDisc.Sizable = false;
            this.label_BurnDisc.TextAlignmentLevel = Framework.UIComponent.Label.AlignmentLevel.Left;
            this.label_BurnDisc.ThirdImage = null;
            // 
            // label_ElapseBurningTime
            // 
            this.label_ElapseBurningTime.BackColor = System.Drawing.Color.FromArgb(246, ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.label_ElapseBurningTime.DrawLine = false;
            this.label_ElapseBurningTime.EllipsisWord = false;
            this.label_ElapseBurningTime.EnabledTextColor = System.Drawing.Color.FromArgb(2, 41, 68);
            resources.ApplyResources(this.label_ElapseBurningTime, "label_ElapseBurningTime");
            this.label_ElapseBurningTime.ForeColor = System.Drawing.Color.FromArgb(2, 41, 68);
            this.label_ElapseBurningTime.Image = null;
            this.label_ElapseBurningTime.ImageCount = -1;
            this.label_ElapseBurningTime.Name = "label_ElapseBurningTime";
            this.label_ElapseBurningTime.SecondImage = null;
            this.label_ElapseBurningTime.SetTransparency = false;
            this.label_ElapseBurningTime.Sizable = false;
            this.label_ElapseBurningTime.TextAlignmentLevel = Framework.UIComponent.Label.AlignmentLevel.Left;
            this.label_ElapseBurningTime.ThirdImage = null;
            // 
            // label_EstimateTimeRemaining
            // 
            this.label_EstimateTimeRemaining.BackColor = System.Drawing.Color.FromArgb(246, ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.label_EstimateTimeRemaining.DrawLine = false;
            this.label_EstimateTimeRemaining.EllipsisWord = false;
            this.label_EstimateTimeRemaining.EnabledTextColor = System.Drawing.Color.FromArgb(2, 41, 68);
            resources.ApplyResources(this.label_EstimateTimeRemaining, "label_EstimateTimeRemaining");
            this.label_EstimateTimeRemaining.ForeColor = System.Drawing.Color.FromArgb(2, 41, 68);
            this.label_EstimateTimeRemaining.Image = null;
            this.label_EstimateTimeRemaining.ImageCount = -1;
            this.label_EstimateTimeRemaining.Name = "label_EstimateTimeRemaining";
            this.label_EstimateTimeRemaining.SecondImage = null;
            this.label_EstimateTimeRemaining.SetTransparency = false;
            this.label_EstimateTimeRemaining.Sizable = false;
            this.label_EstimateTimeRemaining.TextAlignmentLevel = Framework.UIComponent.Label.AlignmentLevel.Left;
            this.label_EstimateTimeRemaining.ThirdImage = null;
            // 
            // label_Verifying
            // 
            this.label_Verifying.BackColor = System.Drawing.Color.FromArgb(246, ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.label_Verifying.DrawLine = false;
            this.label_Verifying.EllipsisWord = false;
            resources.ApplyResources(this.label_Verifying, "label_Verifying");
            this.label_Verifying.EnabledTextColor = System.Drawing.Color.FromArgb(2, 41, 68);
            this.label_Verifying.ForeColor = System.Drawing.Color.FromArgb(2, 41, 68);
            this.label_Verifying.Image = null;
            this.label_Verifying.ImageCount = -1;
            this.label_Verifying.Name = "label_Verifying";
            this.label_Verifying.SecondImage = null;
            this.label_Verifying.SetTransparency = false;
            this.label_Verifying.Sizable = false;
            this.label_Verifying.TextAlignmentLevel = Framework.UIComponent.Label.AlignmentLevel.Left;
            this.label_Verifying.ThirdImage = null;
            // 
            // label_ElapsedVerifyingTime
            // 
            this.label_ElapsedVerifyingTime.BackColor = System.Drawing.Color.FromArgb(246, ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.label_ElapsedVerifyingTime.DrawLine = false;
            this.label_ElapsedVerifyingTime.EllipsisWord = false;
            resources.ApplyResources(this.label_ElapsedVerifyingTime, "label_ElapsedVerifyingTime");
            this.label_ElapsedVerifyingTime.EnabledTextColor = System.Drawing.Color.FromArgb(2, 41, 68);
            this.label_ElapsedVerifyingTime.ForeColor = System.Drawing.Color.FromArgb(2, 41, 68);
            this.label_ElapsedVerifyingTime.Image = null;
            this.label_ElapsedVerifyingTime.ImageCount = -1;
            this.label_ElapsedVerifyingTime.Name = "label_ElapsedVerifyingTime";
            this.label_ElapsedVerifyingTime.SecondImage = null;
            this.label_ElapsedVerifyingTime.SetTransparency = false;
            this.label_ElapsedVerifyingTime.Sizable = false;
            this.label_ElapsedVerifyingTime.TextAlignmentLevel = Framework.UIComponent.Label.AlignmentLevel.Left;
            this.label_ElapsedVerifyingTime.ThirdImage = null;
            // 
            // progressBar_Burning
            // 
            this.progressBar_Burning.BackColor = System.Drawing.Color.FromArgb(246, ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.progressBar_Burning.BorderColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.progressBar_Burning, "progressBar_Burning");
            this.progressBar_Burning.Maximum = 100;
            this.progressBar_Burning.Name = "progressBar_Burning";
            this.progressBar_Burning.Percentage = 0;
            this.progressBar_Burning.Step = 1;
            this.progressBar_Burning.Value = 0;
            // 
            // label_ShowBurnProgress
            // 
            this.label_ShowBurnProgress.BackColor = System.Drawing.Color.FromArgb(246, ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.label_ShowBurnProgress.DrawLine = false;
            this.label_ShowBurnProgress.EllipsisWord = false;
            this.label_ShowBurnProgress.EnabledTextColor = System.Drawing.Color.FromArgb(2, 41, 68);
            resources.ApplyResources(this.label_ShowBurnProgress, "label_ShowBurnProgress");
            this.label_ShowBurnProgress.ForeColor = System.Drawing.Color.FromArgb(2, 41, 68);
            this.label_ShowBurnProgress.Image = null;
            this.label_ShowBurnProgress.ImageCount = -1;
            this.label_ShowBurnProgress.Name = "label_ShowBurnProgress";
            this.label_ShowBurnProgress.SecondImage = null;
            this.label_ShowBurnProgress.SetTransparency = false;
            this.label_ShowBurnProgress.Sizable = false;
            this.label_ShowBurnProgress.TextAlignmentLevel = Framework.UIComponent.Label.AlignmentLevel.Left;
            this.label_ShowBurnProgress.ThirdImage = null;
            // 
            // label_ShowBurningTime
            // 
            this.label_ShowBurningTime.BackColor = System.Drawing.Color.FromArgb(246, ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.label_ShowBurningTime.DrawLine = false;
            this.label_ShowBurningTime.EllipsisWord = false;
            this.label_ShowBurningTime.EnabledTextColor = System.Drawing.Color.FromArgb(2, 41, 68);
            resources.ApplyResources(this.label_ShowBurningTime, "label_ShowBurningTime");
            this.label_ShowBurningTime.ForeColor = System.Drawing.Color.FromArgb(2, 41, 68);
            this.label_ShowBurningTime.Image = null;
            this.label_ShowBurningTime.ImageCount = -1;
            this.label_ShowBurningTime.Name = "label_ShowBurningTime";
            this.label_ShowBurningTime.SecondImage = null;
            this.label_ShowBurningTime.SetTransparency = false;
            this.label_ShowBurningTime.Sizable = false;
            this.label_ShowBurningTime.TextAlignmentLevel = Framework.UIComponent.Label.AlignmentLevel.Left;
            this.label_ShowBurningTime.ThirdImage = null;
            // 
            // label_ShowBurnTimeRemaining
            // 
            this.label_ShowBurnTimeRemaining.BackColor = System.Drawing.Color.FromArgb(246, ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.label_ShowBurnTimeRemaining.DrawLine = false;
            this.label_ShowBurnTimeRemaining.EllipsisWord = false;
            this.label_ShowBurnTimeRemaining.EnabledTextColor = System.Drawing.Color.FromArgb(2, 41, 68);
            resources.ApplyResources(this.label_ShowBurnTimeRemaining, "label_ShowBurnTimeRemaining");
            this.label_ShowBurnTimeRemaining.ForeColor = System.Drawing.Color.FromArgb(2, 41, 68);
            this.label_ShowBurnTimeRemaining.Image = null;
            this.label_ShowBurnTimeRemaining.ImageCount = -1;
            this.label_ShowBurnTimeRemaining.Name = "label_ShowBurnTimeRemaining";
            this.label_ShowBurnTimeRemaining.SecondImage = null;
            this.label_ShowBurnTimeRemaining.SetTransparency = false;
            this.label_ShowBurnTimeRemaining.Sizable = false;
            this.label_ShowBurnTimeRemaining.TextAlignmentLevel = Framework.UIComponent.Label.AlignmentLevel.Left;
            this.label_ShowBurnTimeRemaining.ThirdImage = null;
            // 
            // label_ShowVerifyTime
            // 
            this.label_ShowVerifyTime.BackColor = System.Drawing.Color.FromArgb(246, ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.label_ShowVerifyTime.DrawLine = false;
            this.label_ShowVerifyTime.EllipsisWord = false;
            resources.ApplyResources(this.label_ShowVerifyTime, "label_ShowVerifyTime");
            this.label_ShowVerifyTime.EnabledTextColor = System.Drawing.Color.FromArgb(2, 41, 68);
            this.label_ShowVerifyTime.ForeColor = System.Drawing.Color.FromArgb(2, 41, 68);
            this.label_ShowVerifyTime.Image = null;
            this.label_ShowVerifyTime.ImageCount = -1;
            this.label_ShowVerifyTime.Name = "label_ShowVerifyTime";
            this.label_ShowVerifyTime.SecondImage = null;
            this.label_ShowVerifyTime.SetTransparency = false;
            this.label_ShowVerifyTime.Sizable = false;
            this.label_ShowVerifyTime.TextAlignmentLevel = Framework.UIComponent.Label.AlignmentLevel.Left;
            this.label_ShowVerifyTime.ThirdImage = null;
            // 
            // label_ShowVerifyProgress
            // 
            this.label_ShowVerifyProgress.BackColor = System.Drawing.Color.FromArgb(246, ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.label_ShowVerifyProgress.DrawLine = false;
            this.label_ShowVerifyProgress.EllipsisWord = false;
            resources.ApplyResources(this.label_ShowVerifyProgress, "label_ShowVerifyProgress");
            this.label_ShowVerifyProgress.EnabledTextColor = System.Drawing.Color.FromArgb(2, 41, 68);
            this.label_ShowVerifyProgress.ForeColor = System.Drawing.Color.FromArgb(2, 41, 68);
            this.label_ShowVerifyProgress.Image = null;
            this.label_ShowVerifyProgress.ImageCount = -1;
            this.label_ShowVerifyProgress.Name = "label_ShowVerifyProgress";
            this.label_ShowVerifyProgress.SecondImage = null;
            this.label_ShowVerifyProgress.SetTransparency = false;
            this.label_ShowVerifyProgress.Sizable = false;
            this.label_ShowVerifyProgress.TextAlignmentLevel = Framework.UIComponent.Label.AlignmentLevel.Left;
            this.label_ShowVerifyProgress.ThirdImage = null;
            // 
            // progressBar_Verifying
            // 
            this.progressBar_Verifying.BackColor = System.Drawing.Color.FromArgb(246, ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.progressBar_Verifying.BorderColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.progressBar_Verifying, "progressBar_Verifying");
            this.progressBar_Verifying.Maximum = 100;
            this.progressBar_Verifying.Name = "progressBar_Verifying";
            this.progressBar_Verifying.Percentage = 0;
            this.progressBar_Verifying.Step = 1;
            this.progressBar_Verifying.Value = 0;
            // 
            // timer_BurnElapsed
            // 
            this.timer_BurnElapsed.Interval = 1000;
            this.timer_BurnElapsed.Tick += new System.EventHandler(this.timer_BurnElapsed_Tick);
            // 
            // timer_VerifyElapsed
            // 
            this.timer_VerifyElapsed.Interval = 1000;
            this.timer_VerifyElapsed.Tick += new System.EventHandler(this.timer_VerifyElapsed_Tick);
            // 
            // timer_Finish
            // 
            this.timer_Finish.Tick += new System.EventHandler(this.timer_Finish_Tick);
            // 
            // Wizard_BurnProgress
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.MinimizeBox = false;
            this.Name = "Wizard_BurnProgress";
            this.ShowInTaskbar = false;
            this.SwitchPanel = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Wizard_BurnProgress_FormClosing);
            this.uiPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region Component
        private Framework.UIComponent.Label label_BackupTo;
        private Framework.UIComponent.Label label_ShowBackupTo;
        private Framework.UIComponent.Label label_ShowBurnProgress;
        private Framework.UIComponent.ProgressBar progressBar_Burning;
        private Framework.UIComponent.Label label_BurnDisc;
        private Framework.UIComponent.Label label_ElapseBurningTime;
        private Framework.UIComponent.Label label_EstimateTimeRemaining;
        private Framework.UIComponent.Label label_ShowBurnTimeRemaining;
        private Framework.UIComponent.Label label_ShowBurningTime;
        private Framework.UIComponent.Label label_Verifying;
        private Framework.UIComponent.Label label_ElapsedVerifyingTime;
        private Framework.UIComponent.Label label_ShowVerifyTime;
        private Framework.UIComponent.Label label_ShowVerifyProgress;
        private Framework.UIComponent.ProgressBar progressBar_Verifying;
        private System.Windows.Forms.Timer timer_BurnElapsed;
        private System.Windows.Forms.Timer timer_VerifyElapsed;
        private System.Windows.Forms.Timer timer_Finish;
        #endregion
    }
}
