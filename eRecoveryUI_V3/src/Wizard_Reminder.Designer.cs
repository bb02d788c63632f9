namespace eRecoveryUI_V3
{
    partial class Wizard_Reminder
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Wizard_Reminder));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.labReminderTitle = new Framework.UIComponent.Label();
            this.labReminder = new Framework.UIComponent.Label();
            this.button_Prev = new Framework.UIComponent.Button();
            this.button_Next = new Framework.UIComponent.Button();
            this.button_Cancel = new Framework.UIComponent.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.uiPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // uiPanel
            // 
            resources.ApplyResources(this.uiPanel, "uiPanel");
            this.uiPanel.Controls.Add(this.button_Cancel);
            this.uiPanel.Controls.Add(this.button_Next);
            this.uiPanel.Controls.Add(this.button_Prev);
            this.uiPanel.Controls.Add(this.labReminder);
            this.uiPanel.Controls.Add(this.labReminderTitle);
            this.uiPanel.Controls.Add(this.pictureBox1);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Image = DPIGraphicResource.InfoIconInfo;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabStop = false;
            // 
            // labReminderTitle
            // 
            this.labReminderTitle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.labReminderTitle.DrawLine = false;
            this.labReminderTitle.EllipsisWord = false;
            this.labReminderTitle.EnabledTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
            resources.ApplyResources(this.labReminderTitle, "labReminderTitle");
            this.labReminderTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
            this.labReminderTitle.Name = "labReminderTitle";
            this.labReminderTitle.TextAlignmentLevel = Framework.UIComponent.Label.AlignmentLevel.Left;
            // 
            // labReminder
            // 
            this.labReminder.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.labReminder.DrawLine = false;
            this.labReminder.EllipsisWord = false;
            this.labReminder.EnabledTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
            resources.ApplyResources(this.labReminder, "labReminder");
            this.labReminder.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
            this.labReminder.Name = "labReminder";
            this.labReminder.TextAlignmentLevel = Framework.UIComponent.Label.AlignmentLevel.Left;
            // 
            // button_Prev
            // 
            resources.ApplyResources(this.button_Prev, "button_Prev");
            this.button_Prev.AutoResizeWithText = false;
            this.button_Prev.DisableTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(90)))), ((int)(((byte)(90)))), ((int)(((byte)(90)))));
            this.button_Prev.EnabledTextColor = System.Drawing.Color.White;
            this.button_Prev.ForeColor = System.Drawing.Color.White;
            this.button_Prev.Name = "button_Prev";
            this.button_Prev.UseVisualStyleBackColor = false;
            this.button_Prev.Click += new System.EventHandler(this.button_Prev_Click);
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
            // Wizard_Reminder
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.MinimizeBox = false;
            this.Name = "Wizard_Reminder";
            this.ShowInTaskbar = false;
            this.SwitchPanel = true;
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.uiPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.PictureBox pictureBox1;
        private Framework.UIComponent.Label labReminderTitle;
        private Framework.UIComponent.Label labReminder;
        private Framework.UIComponent.Button button_Prev;
        private Framework.UIComponent.Button button_Next;
        private Framework.UIComponent.Button button_Cancel;
    }
}
