namespace eRecoveryUI_V3
{
    partial class Dlg_WaitKernelReady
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
            this.SuspendLayout();
            // 
            // Dlg_WaitKernelReady
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(432, 184);
            this.Cursor = System.Windows.Forms.Cursors.AppStarting;
            this.MinimizeBox = false;
            this.Name = "Dlg_WaitKernelReady";
            this.Opacity = 0D;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Wait kernel...";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Dlg_WaitKernelReady_FormClosing);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
