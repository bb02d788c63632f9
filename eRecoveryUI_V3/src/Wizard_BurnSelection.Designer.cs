#pragma warning disable CA1416
namespace eRecoveryUI_V3
{
    partial class Wizard_BurnSelection
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Wizard_BurnSelection));
            this.label_Backup = new Framework.UIComponent.Label();
            this.label_EstimateSize = new Framework.UIComponent.Label();
            this.label_CDDVDCount = new Framework.UIComponent.Label();
            this.label_Name = new Framework.UIComponent.Label();
            this.label_Description1 = new Framework.UIComponent.Label();
            this.checkBox_Verify = new Framework.UIComponent.CheckBox();
            this.button_Previous = new Framework.UIComponent.Button();
            this.button_Next = new Framework.UIComponent.Button();
            this.button_Cancel = new Framework.UIComponent.Button();
            this.label_ShowEstimateSize = new Framework.UIComponent.Label();
            this.label_ShowDiscLabel = new Framework.UIComponent.Label();
            this.comboBox_ShowODD = new Framework.UIComponent.ComboBox();
            this.label_DiscLabelName = new Framework.UIComponent.Label();
            this.label_ExternalWarring = new Framework.UIComponent.Label();
            this.uiPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // uiPanel
            // 
            this.uiPanel.Controls.Add(this.label_ExternalWarring);
            this.uiPanel.Controls.Add(this.label_DiscLabelName);
            this.uiPanel.Controls.Add(this.comboBox_ShowODD);
            this.uiPanel.Controls.Add(this.label_ShowDiscLabel);
            this.uiPanel.Controls.Add(this.label_ShowEstimateSize);
            this.uiPanel.Controls.Add(this.button_Cancel);
            this.uiPanel.Controls.Add(this.button_Next);
            this.uiPanel.Controls.Add(this.button_Previous);
            this.uiPanel.Controls.Add(this.checkBox_Verify);
            this.uiPanel.Controls.Add(this.label_Description1);
            this.uiPanel.Controls.Add(this.label_Name);
            this.uiPanel.Controls.Add(this.label_CDDVDCount);
            this.uiPanel.Controls.Add(this.label_EstimateSize);
            this.uiPanel.Controls.Add(this.label_Backup);
            resources.ApplyResources(this.uiPanel, "uiPanel");
            // 
            // label_Backup
            // 
            this.label_Backup.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.label_Backup.DrawLine = false;
            this.label_Backup.EllipsisWord = false;
            this.label_Backup.EnabledTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
            resources.ApplyResources(this.label_Backup, "label_Backup");
            this.label_Backup.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
            this.label_Backup.Image = null;
            this.label_Backup.ImageCount = -1;
            this.label_Backup.Name = "label_Backup";
            this.label_Backup.SecondImage = null;
            this.label_Backup.SetTransparency = false;
            this.label_Backup.Sizable = false;
            this.label_Backup.TextAlignmentLevel = Framework.UIComponent.Label.AlignmentLevel.Left;
            this.label_Backup.ThirdImage = null;
            this.label_Backup.ToolTipEnabled = true;
            // 
            // label_EstimateSize
            // 
            this.label_EstimateSize.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.label_EstimateSize.DrawLine = false;
            this.label_EstimateSize.EllipsisWord = false;
            this.label_EstimateSize.EnabledTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
            resources.ApplyResources(this.label_EstimateSize, "label_EstimateSize");
            this.label_EstimateSize.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
            this.label_EstimateSize.Image = null;
            this.label_EstimateSize.ImageCount = -1;
            this.label_EstimateSize.Name = "label_EstimateSize";
            this.label_EstimateSize.SecondImage = null;
            this.label_EstimateSize.SetTransparency = false;
            this.label_EstimateSize.Sizable = false;
            this.label_EstimateSize.TextAlignmentLevel = Framework.UIComponent.Label.AlignmentLevel.Left;
            this.label_EstimateSize.ThirdImage = null;
            this.label_EstimateSize.ToolTipEnabled = true;
            // 
            // label_CDDVDCount
            // 
            this.label_CDDVDCount.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.label_CDDVDCount.DrawLine = false;
            this.label_CDDVDCount.EllipsisWord = false;
            this.label_CDDVDCount.EnabledTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
            resources.ApplyResources(this.label_CDDVDCount, "label_CDDVDCount");
            this.label_CDDVDCount.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
            this.label_CDDVDCount.Image = null;
            this.label_CDDVDCount.ImageCount = -1;
            this.label_CDDVDCount.Name = "label_CDDVDCount";
            this.label_CDDVDCount.SecondImage = null;
            this.label_CDDVDCount.SetTransparency = false;
            this.label_CDDVDCount.Sizable = false;
            this.label_CDDVDCount.TextAlignmentLevel = Framework.UIComponent.Label.AlignmentLevel.Left;
            this.label_CDDVDCount.ThirdImage = null;
            this.label_CDDVDCount.ToolTipEnabled = true;
            // 
            // label_Name
            // 
            this.label_Name.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.label_Name.DrawLine = false;
            this.label_Name.EllipsisWord = false;
            this.label_Name.EnabledTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
            resources.ApplyResources(this.label_Name, "label_Name");
            this.label_Name.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
            this.label_Name.Image = null;
            this.label_Name.ImageCount = -1;
            this.label_Name.Name = "label_Name";
            this.label_Name.SecondImage = null;
            this.label_Name.SetTransparency = false;
            this.label_Name.Sizable = false;
            this.label_Name.TextAlignmentLevel = Framework.UIComponent.Label.AlignmentLevel.Left;
            this.label_Name.ThirdImage = null;
            this.label_Name.ToolTipEnabled = true;
            // 
            // label_Description1
            // 
            this.label_Description1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.label_Description1.DrawLine = false;
            this.label_Description1.EllipsisWord = false;
            this.label_Description1.EnabledTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
            resources.ApplyResources(this.label_Description1, "label_Description1");
            this.label_Description1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
            this.label_Description1.Image = null;
            this.label_Description1.ImageCount = -1;
            this.label_Description1.Name = "label_Description1";
            this.label_Description1.SecondImage = null;
            this.label_Description1.SetTransparency = false;
            this.label_Description1.Sizable = false;
            this.label_Description1.TextAlignmentLevel = Framework.UIComponent.Label.AlignmentLevel.Left;
            this.label_Description1.ThirdImage = null;
            this.label_Description1.ToolTipEnabled = true;
            // 
            // checkBox_Verify
            // 
            this.checkBox_Verify.AutoResize = false;
            this.checkBox_Verify.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.checkBox_Verify.Checked = true;
            this.checkBox_Verify.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_Verify.EnabledTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
            resources.ApplyResources(this.checkBox_Verify, "checkBox_Verify");
            this.checkBox_Verify.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
            this.checkBox_Verify.Name = "checkBox_Verify";
            this.checkBox_Verify.UseVisualStyleBackColor = true;
            // 
            // button_Previous
            // 
            this.button_Previous.AutoResizeWithText = true;
            this.button_Previous.ButtonIcon = null;
            this.button_Previous.DisableTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(90)))), ((int)(((byte)(90)))), ((int)(((byte)(90)))));
            this.button_Previous.DocksOnTranslucentParent = false;
            this.button_Previous.EnabledTextColor = System.Drawing.Color.White;
            resources.ApplyResources(this.button_Previous, "button_Previous");
            this.button_Previous.ForeColor = System.Drawing.Color.White;
            this.button_Previous.Name = "button_Previous";
            this.button_Previous.SetTransparency = false;
            this.button_Previous.TextRendering = System.Drawing.Text.TextRenderingHint.SystemDefault;
            this.button_Previous.UseVisualStyleBackColor = true;
            this.button_Previous.Click += new System.EventHandler(this.button_Previous_Click);
            // 
            // button_Next
            // 
            this.button_Next.AutoResizeWithText = true;
            this.button_Next.ButtonIcon = null;
            this.button_Next.DisableTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(90)))), ((int)(((byte)(90)))), ((int)(((byte)(90)))));
            this.button_Next.DocksOnTranslucentParent = false;
            resources.ApplyResources(this.button_Next, "button_Next");
            this.button_Next.EnabledTextColor = System.Drawing.Color.White;
            this.button_Next.ForeColor = System.Drawing.Color.White;
            this.button_Next.Name = "button_Next";
            this.button_Next.SetTransparency = false;
            this.button_Next.TextRendering = System.Drawing.Text.TextRenderingHint.SystemDefault;
            this.button_Next.UseVisualStyleBackColor = true;
            this.button_Next.Click += new System.EventHandler(this.button_Next_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.AutoResizeWithText = true;
            this.button_Cancel.ButtonIcon = null;
            this.button_Cancel.DisableTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(90)))), ((int)(((byte)(90)))), ((int)(((byte)(90)))));
            this.button_Cancel.DocksOnTranslucentParent = false;
            this.button_Cancel.EnabledTextColor = System.Drawing.Color.White;
            resources.ApplyResources(this.button_Cancel, "button_Cancel");
            this.button_Cancel.ForeColor = System.Drawing.Color.White;
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.SetTransparency = false;
            this.button_Cancel.TextRendering = System.Drawing.Text.TextRenderingHint.SystemDefault;
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // label_ShowEstimateSize
            // 
            this.label_ShowEstimateSize.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.label_ShowEstimateSize.DrawLine = false;
            this.label_ShowEstimateSize.EllipsisWord = false;
            this.label_ShowEstimateSize.EnabledTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
            resources.ApplyResources(this.label_ShowEstimateSize, "label_ShowEstimateSize");
            this.label_ShowEstimateSize.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
            this.label_ShowEstimateSize.Image = null;
            this.label_ShowEstimateSize.ImageCount = -1;
            this.label_ShowEstimateSize.Name = "label_ShowEstimateSize";
            this.label_ShowEstimateSize.SecondImage = null;
            this.label_ShowEstimateSize.SetTransparency = false;
            this.label_ShowEstimateSize.Sizable = false;
            this.label_ShowEstimateSize.TextAlignmentLevel = Framework.UIComponent.Label.AlignmentLevel.Left;
            this.label_ShowEstimateSize.ThirdImage = null;
            this.label_ShowEstimateSize.ToolTipEnabled = true;
            // 
            // label_ShowDiscLabel
            // 
            this.label_ShowDiscLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.label_ShowDiscLabel.DrawLine = false;
            this.label_ShowDiscLabel.EllipsisWord = false;
            this.label_ShowDiscLabel.EnabledTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
            resources.ApplyResources(this.label_ShowDiscLabel, "label_ShowDiscLabel");
            this.label_ShowDiscLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
            this.label_ShowDiscLabel.Image = null;
            this.label_ShowDiscLabel.ImageCount = -1;
            this.label_ShowDiscLabel.Name = "label_ShowDiscLabel";
            this.label_ShowDiscLabel.SecondImage = null;
            this.label_ShowDiscLabel.SetTransparency = false;
            this.label_ShowDiscLabel.Sizable = false;
            this.label_ShowDiscLabel.TextAlignmentLevel = Framework.UIComponent.Label.AlignmentLevel.Left;
            this.label_ShowDiscLabel.ThirdImage = null;
            this.label_ShowDiscLabel.ToolTipEnabled = true;
            // 
            // comboBox_ShowODD
            // 
            this.comboBox_ShowODD.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.comboBox_ShowODD.DroppedDown = false;
            resources.ApplyResources(this.comboBox_ShowODD, "comboBox_ShowODD");
            this.comboBox_ShowODD.ForeColor = System.Drawing.Color.Black;
            this.comboBox_ShowODD.ImageCount = 0;
            this.comboBox_ShowODD.MaxDropDownItems = 8;
            this.comboBox_ShowODD.MouseEntered = false;
            this.comboBox_ShowODD.Name = "comboBox_ShowODD";
            this.comboBox_ShowODD.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(164)))), ((int)(((byte)(218)))), ((int)(((byte)(121)))));
            this.comboBox_ShowODD.SelectedIndex = -1;
            // 
            // label_DiscLabelName
            // 
            this.label_DiscLabelName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.label_DiscLabelName.DrawLine = false;
            this.label_DiscLabelName.EllipsisWord = false;
            this.label_DiscLabelName.EnabledTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
            resources.ApplyResources(this.label_DiscLabelName, "label_DiscLabelName");
            this.label_DiscLabelName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
            this.label_DiscLabelName.Image = null;
            this.label_DiscLabelName.ImageCount = -1;
            this.label_DiscLabelName.Name = "label_DiscLabelName";
            this.label_DiscLabelName.SecondImage = null;
            this.label_DiscLabelName.SetTransparency = false;
            this.label_DiscLabelName.Sizable = false;
            this.label_DiscLabelName.TextAlignmentLevel = Framework.UIComponent.Label.AlignmentLevel.Left;
            this.label_DiscLabelName.ThirdImage = null;
            this.label_DiscLabelName.ToolTipEnabled = true;
            // 
            // label_ExternalWarring
            // 
            this.label_ExternalWarring.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.label_ExternalWarring.DrawLine = false;
            this.label_ExternalWarring.EllipsisWord = false;
            this.label_ExternalWarring.EnabledTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
            resources.ApplyResources(this.label_ExternalWarring, "label_ExternalWarring");
            this.label_ExternalWarring.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
            this.label_ExternalWarring.Image = null;
            this.label_ExternalWarring.ImageCount = -1;
            this.label_ExternalWarring.Name = "label_ExternalWarring";
            this.label_ExternalWarring.SecondImage = null;
            this.label_ExternalWarring.SetTransparency = false;
            this.label_ExternalWarring.Sizable = false;
            this.label_ExternalWarring.TextAlignmentLevel = Framework.UIComponent.Label.AlignmentLevel.Left;
            this.label_ExternalWarring.ThirdImage = null;
            this.label_ExternalWarring.ToolTipEnabled = true;
            // 
            // Wizard_BurnSelection
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.MinimizeBox = false;
            this.Name = "Wizard_BurnSelection";
            this.ShowInTaskbar = false;
            this.SwitchPanel = true;
            this.uiPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private Framework.UIComponent.Label label_Backup;
        private Framework.UIComponent.Label label_Description1;
        private Framework.UIComponent.Label label_Name;
        private Framework.UIComponent.Label label_CDDVDCount;
        private Framework.UIComponent.Label label_EstimateSize;
        private Framework.UIComponent.Button button_Cancel;
        private Framework.UIComponent.Button button_Next;
        private Framework.UIComponent.Button button_Previous;
        private Framework.UIComponent.CheckBox checkBox_Verify;
        private Framework.UIComponent.Label label_DiscLabelName;
        private Framework.UIComponent.ComboBox comboBox_ShowODD;
        private Framework.UIComponent.Label label_ShowDiscLabel;
        private Framework.UIComponent.Label label_ShowEstimateSize;
        private Framework.UIComponent.Label label_ExternalWarring;
    }
}
#pragma warning restore CA1416
