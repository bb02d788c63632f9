namespace eRecoveryUI_V3
{
    partial class MainFormCommercial
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainFormCommercial));
            this.mainTab_MainForm = new Framework.UIComponent.MainTab();
            this.tabPage_Backup = new Framework.UIComponent.TabPage();
            this.userControl_Backup1 = new UserControl_Backup();
            this.tabPage_Restore = new Framework.UIComponent.TabPage();
            this.userControl_Restore1 = new UserControl_Restore();
            this.timer_FindeRyMain = new System.Windows.Forms.Timer(this.components);
            this.uiPanel.SuspendLayout();
            this.mainTab_MainForm.SuspendLayout();
            this.tabPage_Backup.SuspendLayout();
            this.tabPage_Restore.SuspendLayout();
            this.SuspendLayout();
            // 
            // uiPanel
            // 
            this.uiPanel.Controls.Add(this.mainTab_MainForm);
            this.uiPanel.Size = new System.Drawing.Size(505, 421);
            // 
            // mainTab_MainForm
            // 
            this.mainTab_MainForm.Controls.Add(this.tabPage_Backup);
            this.mainTab_MainForm.Controls.Add(this.tabPage_Restore);
            this.mainTab_MainForm.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.mainTab_MainForm.HeightOfTab = 29;
            this.mainTab_MainForm.Location = new System.Drawing.Point(0, 0);
            this.mainTab_MainForm.Name = "mainTab_MainForm";
            this.mainTab_MainForm.SelectedIndex = 0;
            this.mainTab_MainForm.Size = new System.Drawing.Size(550, 550);
            this.mainTab_MainForm.TabIndex = 0;
            this.mainTab_MainForm.Text = "mainTab1";
            this.mainTab_MainForm.WidthOfTab = 160;
            this.mainTab_MainForm.TabPageChangedEvent += new Framework.UIComponent.TabPageChangedHandler(this.mainTab_MainForm_TabPageChangedEvent);
            // 
            // tabPage_Backup
            // 
            this.tabPage_Backup.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.tabPage_Backup.Controls.Add(this.userControl_Backup1);
            this.tabPage_Backup.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.tabPage_Backup.Location = new System.Drawing.Point(1, 30);
            this.tabPage_Backup.Name = "tabPage_Backup";
            this.tabPage_Backup.Size = new System.Drawing.Size(548, 519);
            this.tabPage_Backup.TabIndex = 0;
            this.tabPage_Backup.TabName = "Backup";
            // 
            // userControl_Backup1
            // 
            this.userControl_Backup1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.userControl_Backup1.BorderColor = System.Drawing.Color.Empty;
            this.userControl_Backup1.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.userControl_Backup1.Location = new System.Drawing.Point(0, 0);
            this.userControl_Backup1.Name = "userControl_Backup1";
            this.userControl_Backup1.Size = new System.Drawing.Size(459, 418);
            this.userControl_Backup1.TabIndex = 0;
            // 
            // tabPage_Restore
            // 
            this.tabPage_Restore.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.tabPage_Restore.Controls.Add(this.userControl_Restore1);
            this.tabPage_Restore.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.tabPage_Restore.Location = new System.Drawing.Point(1, 30);
            this.tabPage_Restore.Name = "tabPage_Restore";
            this.tabPage_Restore.Size = new System.Drawing.Size(548, 519);
            this.tabPage_Restore.TabIndex = 1;
            this.tabPage_Restore.TabName = "Restore";
            // 
            // userControl_Restore1
            // 
            this.userControl_Restore1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.userControl_Restore1.BorderColor = System.Drawing.Color.Empty;
            this.userControl_Restore1.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.userControl_Restore1.Location = new System.Drawing.Point(0, 0);
            this.userControl_Restore1.Name = "userControl_Restore1";
            this.userControl_Restore1.Size = new System.Drawing.Size(459, 418);
            this.userControl_Restore1.TabIndex = 0;
            // 
            // timer_FindeRyMain
            // 
            this.timer_FindeRyMain.Interval = 300;
            this.timer_FindeRyMain.Tick += new System.EventHandler(this.timer_FindeRyMain_Tick);
            // 
            // MainFormCommercial
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(459, 455);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(472, 301);
            this.Name = "MainFormCommercial";
            this.ShowIcon = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.SwitchPanel = true;
            this.Text = "Alririo eRecovery Management";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainFormCommercial_FormClosing);
            this.Load += new System.EventHandler(this.MainFormCommercial_Load);
            this.uiPanel.ResumeLayout(false);
            this.mainTab_MainForm.ResumeLayout(false);
            this.tabPage_Backup.ResumeLayout(false);
            this.tabPage_Restore.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Framework.UIComponent.MainTab mainTab_MainForm;
        private Framework.UIComponent.TabPage tabPage_Backup;
        private Framework.UIComponent.TabPage tabPage_Restore;
        private UserControl_Restore userControl_Restore1;
        private UserControl_Backup userControl_Backup1;
        private System.Windows.Forms.Timer timer_FindeRyMain;
    }
}
