namespace eRecoveryUI_V3
{
    partial class Dlg_BurnFacWarning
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Dlg_BurnFacWarning));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label_Warning = new Framework.UIComponent.Label();
            this.button_Yes = new Framework.UIComponent.Button();
            this.button_No = new Framework.UIComponent.Button();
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
            // label_Warning
            // 
            this.label_Warning.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.label_Warning.DrawLine = false;
            this.label_Warning.EllipsisWord = false;
            this.label_Warning.EnabledTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
            resources.ApplyResources(this.label_Warning, "label_Warning");
            this.label_Warning.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
            this.label_Warning.Name = "label_Warning";
            this.label_Warning.TextAlignmentLevel = Framework.UIComponent.Label.AlignmentLevel.Normal;
            // 
            // button_Yes
            // 
            this.button_Yes.AutoResizeWithText = false;
            this.button_Yes.DisableTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(90)))), ((int)(((byte)(90)))), ((int)(((byte)(90)))));
            this.button_Yes.EnabledTextColor = System.Drawing.Color.White;
            resources.ApplyResources(this.button_Yes, "button_Yes");
            this.button_Yes.ForeColor = System.Drawing.Color.White;
            this.button_Yes.Name = "button_Yes";
            this.button_Yes.UseVisualStyleBackColor = false;
            this.button_Yes.Click += new System.EventHandler(this.button_Yes_Click);
            // 
            // button_No
            // 
            this.button_No.AutoResizeWithText = false;
            this.button_No.DisableTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(90)))), ((int)(((byte)(90)))), ((int)(((byte)(90)))));
            this.button_No.EnabledTextColor = System.Drawing.Color.White;
            resources.ApplyResources(this.button_No, "button_No");
            this.button_No.ForeColor = System.Drawing.Color.White;
            this.button_No.Name = "button_No";
            this.button_No.UseVisualStyleBackColor = false;
            this.button_No.Click += new System.EventHandler(this.button_No_Click);
            // 
            // Dlg_BurnFacWarning
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.Controls.Add(this.button_No);
            this.Controls.Add(this.button_Yes);
            this.Controls.Add(this.label_Warning);
            this.Controls.Add(this.pictureBox1);
            this.Name = "Dlg_BurnFacWarning";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.PictureBox pictureBox1;
        private Framework.UIComponent.Label label_Warning;
        private Framework.UIComponent.Button button_Yes;
        private Framework.UIComponent.Button button_No;
    }
}
