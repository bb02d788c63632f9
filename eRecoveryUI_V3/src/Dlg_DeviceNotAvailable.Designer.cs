namespace eRecoveryUI_V3
{
    partial class Dlg_DeviceNotAvailable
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Dlg_DeviceNotAvailable));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label_DeviceNotAvailable = new Framework.UIComponent.Label();
            this.button_OK = new Framework.UIComponent.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Image = DPIGraphicResource.InfoIconWarning;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabStop = false;
            // 
            // label_DeviceNotAvailable
            // 
            this.label_DeviceNotAvailable.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.label_DeviceNotAvailable.DrawLine = false;
            this.label_DeviceNotAvailable.EllipsisWord = false;
            this.label_DeviceNotAvailable.EnabledTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
            resources.ApplyResources(this.label_DeviceNotAvailable, "label_DeviceNotAvailable");
            this.label_DeviceNotAvailable.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
            this.label_DeviceNotAvailable.Name = "label_DeviceNotAvailable";
            this.label_DeviceNotAvailable.TextAlignmentLevel = Framework.UIComponent.Label.AlignmentLevel.Normal;
            // 
            // button_OK
            // 
            this.button_OK.AutoResizeWithText = false;
            this.button_OK.DisableTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(90)))), ((int)(((byte)(90)))), ((int)(((byte)(90)))));
            this.button_OK.EnabledTextColor = System.Drawing.Color.White;
            resources.ApplyResources(this.button_OK, "button_OK");
            this.button_OK.ForeColor = System.Drawing.Color.White;
            this.button_OK.Name = "button_OK";
            this.button_OK.UseVisualStyleBackColor = false;
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // Dlg_DeviceNotAvailable
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.label_DeviceNotAvailable);
            this.Controls.Add(this.pictureBox1);
            this.Name = "Dlg_DeviceNotAvailable";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.PictureBox pictureBox1;
        private Framework.UIComponent.Label label_DeviceNotAvailable;
        private Framework.UIComponent.Button button_OK;
    }
}
