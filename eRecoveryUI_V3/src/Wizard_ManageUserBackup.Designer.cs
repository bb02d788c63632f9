namespace eRecoveryUI_V3
{
    partial class Wizard_ManageUserBackup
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Wizard_ManageUserBackup));
            this.labDest = new Framework.UIComponent.Label();
            this.labBackPoint = new Framework.UIComponent.Label();
            this.listView_BackupHistory = new Framework.UIComponent.ListView();
            this.colHeader_Name = new System.Windows.Forms.ColumnHeader();
            this.colHeader_Time = new System.Windows.Forms.ColumnHeader();
            this.colHeader_Size = new System.Windows.Forms.ColumnHeader();
            this.colHeader_Type = new System.Windows.Forms.ColumnHeader();
            this.comboBox_Backup = new Framework.UIComponent.ComboBox();
            this.button_Delete = new Framework.UIComponent.Button();
            this.button_Rename = new Framework.UIComponent.Button();
            this.button_BurnDisc = new Framework.UIComponent.Button();
            this.uiPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // uiPanel
            // 
            this.uiPanel.AccessibleDescription = null;
            this.uiPanel.AccessibleName = null;
            resources.ApplyResources(this.uiPanel, "uiPanel");
            this.uiPanel.BackgroundImage = null;
            this.uiPanel.Controls.Add(this.button_BurnDisc);
            this.uiPanel.Controls.Add(this.button_Rename);
            this.uiPanel.Controls.Add(this.button_Delete);
            this.uiPanel.Controls.Add(this.comboBox_Backup);
            this.uiPanel.Controls.Add(this.listView_BackupHistory);
            this.uiPanel.Controls.Add(this.labBackPoint);
            this.uiPanel.Controls.Add(this.labDest);
            this.uiPanel.Font = null;
            // 
            // labDest
            // 
            this.labDest.AccessibleDescription = null;
            this.labDest.AccessibleName = null;
            resources.ApplyResources(this.labDest, "labDest");
            this.labDest.BackColor = System.Drawing.Color.FromArgb(246, 246, 246);
            this.labDest.DrawLine = false;
            this.labDest.EllipsisWord = false;
            this.labDest.EnabledTextColor = System.Drawing.Color.FromArgb(2, 41, 68);
            this.labDest.ForeColor = System.Drawing.Color.FromArgb(2, 41, 68);
            this.labDest.Image = null;
            this.labDest.ImageCount = -1;
            this.labDest.Name = "labDest";
            this.labDest.SecondImage = null;
            this.labDest.SetTransparency = false;
            this.labDest.Sizable = false;
            this.labDest.TextAlignmentLevel = Framework.UIComponent.Label.AlignmentLevel.Left;
            this.labDest.ThirdImage = null;
            // 
            // labBackPoint
            // 
            this.labBackPoint.AccessibleDescription = null;
            this.labBackPoint.AccessibleName = null;
            resources.ApplyResources(this.labBackPoint, "labBackPoint");
            this.labBackPoint.BackColor = System.Drawing.Color.FromArgb(246, 246, 246);
            this.labBackPoint.DrawLine = false;
            this.labBackPoint.EllipsisWord = false;
            this.labBackPoint.EnabledTextColor = System.Drawing.Color.FromArgb(2, 41, 68);
            this.labBackPoint.ForeColor = System.Drawing.Color.FromArgb(2, 41, 68);
            this.labBackPoint.Image = null;
            this.labBackPoint.ImageCount = -1;
            this.labBackPoint.Name = "labBackPoint";
            this.labBackPoint.SecondImage = null;
            this.labBackPoint.SetTransparency = false;
            this.labBackPoint.Sizable = false;
            this.labBackPoint.TextAlignmentLevel = Framework.UIComponent.Label.AlignmentLevel.Left;
            this.labBackPoint.ThirdImage = null;
            // 
            // listView_BackupHistory
            // 
            this.listView_BackupHistory.AccessibleDescription = null;
            this.listView_BackupHistory.AccessibleName = null;
            resources.ApplyResources(this.listView_BackupHistory, "listView_BackupHistory");
            this.listView_BackupHistory.BackgroundImage = null;
            this.listView_BackupHistory.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colHeader_Name,
            this.colHeader_Time,
            this.colHeader_Size,
            this.colHeader_Type});
            this.listView_BackupHistory.ColumnSplitter = true;
            this.listView_BackupHistory.CustomBackgroundColor1 = System.Drawing.Color.FromArgb(230, 230, 230);
            this.listView_BackupHistory.CustomBackgroundColor2 = System.Drawing.Color.FromArgb(246, 246, 246);
            this.listView_BackupHistory.FullRowSelect = true;
            this.listView_BackupHistory.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listView_BackupHistory.IsCustomBackground = true;
            this.listView_BackupHistory.MultiSelect = false;
            this.listView_BackupHistory.Name = "listView_BackupHistory";
            this.listView_BackupHistory.UseCompatibleStateImageBehavior = false;
            this.listView_BackupHistory.View = System.Windows.Forms.View.Details;
            this.listView_BackupHistory.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.listView_BackupHistory_ItemSelectionChanged);
            // 
            // colHeader_Name
            // 
            resources.ApplyResources(this.colHeader_Name, "colHeader_Name");
            // 
            // colHeader_Time
            // 
            resources.ApplyResources(this.colHeader_Time, "colHeader_Time");
            // 
            // colHeader_Size
            // 
            resources.ApplyResources(this.colHeader_Size, "colHeader_Size");
            // 
            // colHeader_Type
            // 
            resources.ApplyResources(this.colHeader_Type, "colHeader_Type");
            // 
            // comboBox_Backup
            // 
            this.comboBox_Backup.AccessibleDescription = null;
            this.comboBox_Backup.AccessibleName = null;
            this.comboBox_Backup.AllowDrop = true;
            resources.ApplyResources(this.comboBox_Backup, "comboBox_Backup");
            this.comboBox_Backup.BackColor = System.Drawing.Color.FromArgb(246, 246, 246);
            this.comboBox_Backup.BackgroundImage = null;
            this.comboBox_Backup.DroppedDown = false;
            this.comboBox_Backup.ForeColor = System.Drawing.Color.FromArgb(2, 41, 68);
            this.comboBox_Backup.ImageCount = 0;
            this.comboBox_Backup.MaxDropDownItems = 8;
            this.comboBox_Backup.MouseEntered = false;
            this.comboBox_Backup.Name = "comboBox_Backup";
            this.comboBox_Backup.SelectedBackColor = System.Drawing.Color.FromArgb(78, 193, 251);
            this.comboBox_Backup.SelectedIndex = -1;
            this.comboBox_Backup.SelectedIndexChanged += new System.EventHandler(this.comboBox_Backup_SelectedIndexChanged);
            // 
            // button_Delete
            // 
            this.button_Delete.AccessibleDescription = null;
            this.button_Delete.AccessibleName = null;
            resources.ApplyResources(this.button_Delete, "button_Delete");
            this.button_Delete.AutoResizeWithText = true;
            this.button_Delete.BackgroundImage = null;
            this.button_Delete.ButtonIcon = null;
            this.button_Delete.DisableTextColor = System.Drawing.Color.FromArgb(90, 90, 90);
            this.button_Delete.DocksOnTranslucentParent = false;
            this.button_Delete.EnabledTextColor = System.Drawing.Color.White;
            this.button_Delete.ForeColor = System.Drawing.Color.White;
            this.button_Delete.Name = "button_Delete";
            this.button_Delete.SetTransparency = false;
            this.button_Delete.TextRendering = System.Drawing.Text.TextRenderingHint.SystemDefault;
            this.button_Delete.UseVisualStyleBackColor = true;
            this.button_Delete.Click += new System.EventHandler(this.button_Delete_Click);
            // 
            // button_Rename
            // 
            this.button_Rename.AccessibleDescription = null;
            this.button_Rename.AccessibleName = null;
            resources.ApplyResources(this.button_Rename, "button_Rename");
            this.button_Rename.AutoResizeWithText = true;
            this.button_Rename.BackgroundImage = null;
            this.button_Rename.ButtonIcon = null;
            this.button_Rename.DisableTextColor = System.Drawing.Color.FromArgb(90, 90, 90);
            this.button_Rename.DocksOnTranslucentParent = false;
            this.button_Rename.EnabledTextColor = System.Drawing.Color.White;
            this.button_Rename.ForeColor = System.Drawing.Color.White;
            this.button_Rename.Name = "button_Rename";
            this.button_Rename.SetTransparency = false;
            this.button_Rename.TextRendering = System.Drawing.Text.TextRenderingHint.SystemDefault;
            this.button_Rename.UseVisualStyleBackColor = true;
            this.button_Rename.Click += new System.EventHandler(this.button_Rename_Click);
            // 
            // button_BurnDisc
            // 
            this.button_BurnDisc.AccessibleDescription = null;
            this.button_BurnDisc.AccessibleName = null;
            resources.ApplyResources(this.button_BurnDisc, "button_BurnDisc");
            this.button_BurnDisc.AutoResizeWithText = true;
            this.button_BurnDisc.BackgroundImage = null;
            this.button_BurnDisc.ButtonIcon = null;
            this.button_BurnDisc.DisableTextColor = System.Drawing.Color.FromArgb(90, 90, 90);
            this.button_BurnDisc.DocksOnTranslucentParent = false;
            this.button_BurnDisc.EnabledTextColor = System.Drawing.Color.White;
            this.button_BurnDisc.ForeColor = System.Drawing.Color.White;
            this.button_BurnDisc.Name = "button_BurnDisc";
            this.button_BurnDisc.SetTransparency = false;
            this.button_BurnDisc.TextRendering = System.Drawing.Text.TextRenderingHint.SystemDefault;
            this.button_BurnDisc.UseVisualStyleBackColor = true;
            this.button_BurnDisc.Click += new System.EventHandler(this.button_BurnDisc_Click);
            // 
            // Wizard_ManageUserBackup
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackgroundImage = null;
            this.Icon = null;
            this.MinimizeBox = false;
            this.Name = "Wizard_ManageUserBackup";
            this.ShowInTaskbar = false;
            this.SwitchPanel = true;
            this.uiPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Framework.UIComponent.Label labDest;
        private Framework.UIComponent.Label labBackPoint;
        private Framework.UIComponent.ListView listView_BackupHistory;
        private System.Windows.Forms.ColumnHeader colHeader_Name;
        private System.Windows.Forms.ColumnHeader colHeader_Time;
        private System.Windows.Forms.ColumnHeader colHeader_Size;
        private System.Windows.Forms.ColumnHeader colHeader_Type;
        private Framework.UIComponent.ComboBox comboBox_Backup;
        private Framework.UIComponent.Button button_BurnDisc;
        private Framework.UIComponent.Button button_Rename;
        private Framework.UIComponent.Button button_Delete;
    }
}
