namespace eRecoveryUI_V3
{
    partial class DLG_RenameBackupPoint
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DLG_RenameBackupPoint));
            this.button_OK = new Framework.UIComponent.Button();
            this.button_Cancel = new Framework.UIComponent.Button();
            this.textBox_NewName = new Framework.UIComponent.TextBox();
            this.label_BPName = new Framework.UIComponent.Label();
            this.label_MaxLength = new Framework.UIComponent.Label();
            this.SuspendLayout();
            // 
            // button_OK
            // 
            this.button_OK.AccessibleDescription = null;
            this.button_OK.AccessibleName = null;
            resources.ApplyResources(this.button_OK, "button_OK");
            this.button_OK.AutoResizeWithText = true;
            this.button_OK.BackgroundImage = null;
            this.button_OK.ButtonIcon = null;
            this.button_OK.DisableTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(90)))), ((int)(((byte)(90)))), ((int)(((byte)(90)))));
            this.button_OK.DocksOnTranslucentParent = false;
            this.button_OK.EnabledTextColor = System.Drawing.Color.White;
            this.button_OK.ForeColor = System.Drawing.Color.White;
            this.button_OK.Name = "button_OK";
            this.button_OK.SetTransparency = false;
            this.button_OK.TextRendering = System.Drawing.Text.TextRenderingHint.SystemDefault;
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.AccessibleDescription = null;
            this.button_Cancel.AccessibleName = null;
            resources.ApplyResources(this.button_Cancel, "button_Cancel");
            this.button_Cancel.AutoResizeWithText = true;
            this.button_Cancel.BackgroundImage = null;
            this.button_Cancel.ButtonIcon = null;
            this.button_Cancel.DisableTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(90)))), ((int)(((byte)(90)))), ((int)(((byte)(90)))));
            this.button_Cancel.DocksOnTranslucentParent = false;
            this.button_Cancel.EnabledTextColor = System.Drawing.Color.White;
            this.button_Cancel.ForeColor = System.Drawing.Color.White;
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.SetTransparency = false;
            this.button_Cancel.TextRendering = System.Drawing.Text.TextRenderingHint.SystemDefault;
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // textBox_NewName
            // 
            this.textBox_NewName.AccessibleDescription = null;
            this.textBox_NewName.AccessibleName = null;
            resources.ApplyResources(this.textBox_NewName, "textBox_NewName");
            this.textBox_NewName.BackgroundImage = null;
            this.textBox_NewName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
            this.textBox_NewName.Name = "textBox_NewName";
            this.textBox_NewName.TextChanged += new System.EventHandler(this.textBox_NewName_TextChanged);
            // 
            // label_BPName
            // 
            this.label_BPName.AccessibleDescription = null;
            this.label_BPName.AccessibleName = null;
            resources.ApplyResources(this.label_BPName, "label_BPName");
            this.label_BPName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.label_BPName.DrawLine = false;
            this.label_BPName.EllipsisWord = false;
            this.label_BPName.EnabledTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
            this.label_BPName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
            this.label_BPName.Image = null;
            this.label_BPName.ImageCount = -1;
            this.label_BPName.Name = "label_BPName";
            this.label_BPName.SecondImage = null;
            this.label_BPName.SetTransparency = false;
            this.label_BPName.Sizable = false;
            this.label_BPName.TextAlignmentLevel = Framework.UIComponent.Label.AlignmentLevel.Normal;
            this.label_BPName.ThirdImage = null;
            // 
            // label_MaxLength
            // 
            this.label_MaxLength.AccessibleDescription = null;
            this.label_MaxLength.AccessibleName = null;
            resources.ApplyResources(this.label_MaxLength, "label_MaxLength");
            this.label_MaxLength.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.label_MaxLength.DrawLine = false;
            this.label_MaxLength.EllipsisWord = false;
            this.label_MaxLength.EnabledTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
            this.label_MaxLength.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
            this.label_MaxLength.Image = null;
            this.label_MaxLength.ImageCount = -1;
            this.label_MaxLength.Name = "label_MaxLength";
            this.label_MaxLength.SecondImage = null;
            this.label_MaxLength.SetTransparency = false;
            this.label_MaxLength.Sizable = false;
            this.label_MaxLength.TextAlignmentLevel = Framework.UIComponent.Label.AlignmentLevel.Normal;
            this.label_MaxLength.ThirdImage = null;
            // 
            // DLG_RenameBackupPoint
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackgroundImage = null;
            this.Controls.Add(this.label_MaxLength);
            this.Controls.Add(this.label_BPName);
            this.Controls.Add(this.textBox_NewName);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.button_OK);
            this.Font = null;
            this.MinimizeBox = false;
            this.Name = "DLG_RenameBackupPoint";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Framework.UIComponent.Button button_OK;
        private Framework.UIComponent.Button button_Cancel;
        private Framework.UIComponent.TextBox textBox_NewName;
        private Framework.UIComponent.Label label_BPName;
        private Framework.UIComponent.Label label_MaxLength;
    }
}
