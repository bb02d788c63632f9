namespace eRecoveryUI_V3
{
    partial class Wizard_CreateUserBackup
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Wizard_CreateUserBackup));
            this.labBackupType = new Framework.UIComponent.Label();
            this.labFullDesp = new Framework.UIComponent.Label();
            this.labIncrementalDesp = new Framework.UIComponent.Label();
            this.labDest = new Framework.UIComponent.Label();
            this.radioButton_Full = new System.Windows.Forms.RadioButton();
            this.radioButton_Incremental = new System.Windows.Forms.RadioButton();
            this.comboBox_Dest = new Framework.UIComponent.ComboBox();
            this.button_Next = new Framework.UIComponent.Button();
            this.button_Cancel = new Framework.UIComponent.Button();
            this.uiPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // uiPanel
            // 
            resources.ApplyResources(this.uiPanel, "uiPanel");
            this.uiPanel.Controls.Add(this.button_Cancel);
            this.uiPanel.Controls.Add(this.button_Next);
            this.uiPanel.Controls.Add(this.comboBox_Dest);
            this.uiPanel.Controls.Add(this.radioButton_Incremental);
            this.uiPanel.Controls.Add(this.radioButton_Full);
            this.uiPanel.Controls.Add(this.labDest);
            this.uiPanel.Controls.Add(this.labIncrementalDesp);
            this.uiPanel.Controls.Add(this.labFullDesp);
            this.uiPanel.Controls.Add(this.labBackupType);
            // 
            // labBackupType
            // 
            this.labBackupType.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.labBackupType.DrawLine = false;
            this.labBackupType.EllipsisWord = false;
            this.labBackupType.EnabledTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
            resources.ApplyResources(this.labBackupType, "labBackupType");
            this.labBackupType.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
            this.labBackupType.Name = "labBackupType";
            this.labBackupType.TextAlignmentLevel = Framework.UIComponent.Label.AlignmentLevel.Left;
            // 
            // radioButton_Full
            // 
            this.radioButton_Full.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.radioButton_Full, "radioButton_Full");
            this.radioButton_Full.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
            this.radioButton_Full.Name = "radioButton_Full";
            this.radioButton_Full.UseVisualStyleBackColor = false;
            // 
            // labFullDesp
            // 
            this.labFullDesp.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.labFullDesp.DrawLine = false;
            this.labFullDesp.EllipsisWord = false;
            this.labFullDesp.EnabledTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
            resources.ApplyResources(this.labFullDesp, "labFullDesp");
            this.labFullDesp.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
            this.labFullDesp.Name = "labFullDesp";
            this.labFullDesp.TextAlignmentLevel = Framework.UIComponent.Label.AlignmentLevel.Left;
            // 
            // radioButton_Incremental
            // 
            this.radioButton_Incremental.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.radioButton_Incremental, "radioButton_Incremental");
            this.radioButton_Incremental.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
            this.radioButton_Incremental.Name = "radioButton_Incremental";
            this.radioButton_Incremental.UseVisualStyleBackColor = false;
            // 
            // labIncrementalDesp
            // 
            this.labIncrementalDesp.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.labIncrementalDesp.DrawLine = false;
            this.labIncrementalDesp.EllipsisWord = false;
            this.labIncrementalDesp.EnabledTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
            resources.ApplyResources(this.labIncrementalDesp, "labIncrementalDesp");
            this.labIncrementalDesp.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
            this.labIncrementalDesp.Name = "labIncrementalDesp";
            this.labIncrementalDesp.TextAlignmentLevel = Framework.UIComponent.Label.AlignmentLevel.Left;
            // 
            // labDest
            // 
            this.labDest.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.labDest.DrawLine = false;
            this.labDest.EllipsisWord = false;
            this.labDest.EnabledTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
            resources.ApplyResources(this.labDest, "labDest");
            this.labDest.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
            this.labDest.Name = "labDest";
            this.labDest.TextAlignmentLevel = Framework.UIComponent.Label.AlignmentLevel.Left;
            // 
            // comboBox_Dest
            // 
            resources.ApplyResources(this.comboBox_Dest, "comboBox_Dest");
            this.comboBox_Dest.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.comboBox_Dest.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
            this.comboBox_Dest.Name = "comboBox_Dest";
            this.comboBox_Dest.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(78)))), ((int)(((byte)(193)))), ((int)(((byte)(251)))));
            this.comboBox_Dest.SelectedIndexChanged += new System.EventHandler(this.comboBox_Dest_SelectedIndexChanged);
            // 
            // button_Next
            // 
            resources.ApplyResources(this.button_Next, "button_Next");
            this.button_Next.AutoResizeWithText = false;
            this.button_Next.DisableTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(90)))), ((int)(((byte)(90)))), ((int)(((byte)(90)))));
            this.button_Next.EnabledTextColor = System.Drawing.Color.White;
            this.button_Next.ForeColor = System.Drawing.Color.White;
            this.button_Next.Name = "button_Next";
            this.button_Next.UseVisualStyleBackColor = false;
            this.button_Next.Click += new System.EventHandler(this.button_Next_Click);
            // 
            // button_Cancel
            // 
            resources.ApplyResources(this.button_Cancel, "button_Cancel");
            this.button_Cancel.AutoResizeWithText = false;
            this.button_Cancel.DisableTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(90)))), ((int)(((byte)(90)))), ((int)(((byte)(90)))));
            this.button_Cancel.EnabledTextColor = System.Drawing.Color.White;
            this.button_Cancel.ForeColor = System.Drawing.Color.White;
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.UseVisualStyleBackColor = false;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // Wizard_CreateUserBackup
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.MinimizeBox = false;
            this.Name = "Wizard_CreateUserBackup";
            this.ShowInTaskbar = false;
            this.SwitchPanel = true;
            this.uiPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Framework.UIComponent.Label labBackupType;
        private Framework.UIComponent.Label labFullDesp;
        private Framework.UIComponent.Label labIncrementalDesp;
        private Framework.UIComponent.Label labDest;
        private System.Windows.Forms.RadioButton radioButton_Full;
        private System.Windows.Forms.RadioButton radioButton_Incremental;
        private Framework.UIComponent.ComboBox comboBox_Dest;
        private Framework.UIComponent.Button button_Next;
        private Framework.UIComponent.Button button_Cancel;
    }
}
