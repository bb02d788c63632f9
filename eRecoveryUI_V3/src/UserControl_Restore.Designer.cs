namespace eRecoveryUI_V3
{
    partial class UserControl_Restore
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControl_Restore));
            this.imageButton_RestoreFac = new Framework.UIComponent.ImageButton();
            this.imageButton_RestoreApp = new Framework.UIComponent.ImageButton();
            this.imageButton_RestoreUBK = new Framework.UIComponent.ImageButton();
            this.imageButton_Password = new Framework.UIComponent.ImageButton();
            this.label_RestoreFac = new Framework.UIComponent.Label();
            this.label_RestoreApp = new Framework.UIComponent.Label();
            this.label_RestoreUBK = new Framework.UIComponent.Label();
            this.label_Password = new Framework.UIComponent.Label();
            this.SuspendLayout();
            // 
            // imageButton_RestoreFac
            // 
            this.imageButton_RestoreFac.AccessibleDescription = null;
            this.imageButton_RestoreFac.AccessibleName = null;
            resources.ApplyResources(this.imageButton_RestoreFac, "imageButton_RestoreFac");
            this.imageButton_RestoreFac.AppImage = null;
            this.imageButton_RestoreFac.AppNameImage = null;
            this.imageButton_RestoreFac.AutoResizeWithText = true;
            this.imageButton_RestoreFac.BackColor = System.Drawing.Color.Transparent;
            this.imageButton_RestoreFac.BackgroundImage = null;
            this.imageButton_RestoreFac.ButtonIcon = null;
            this.imageButton_RestoreFac.DisabledImage = eRyGraphicResource.Icon_RestoreSystemToFactoryDefault_D;
            this.imageButton_RestoreFac.DisableTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
            this.imageButton_RestoreFac.DocksOnTranslucentParent = false;
            this.imageButton_RestoreFac.EnabledTextColor = System.Drawing.Color.White;
            this.imageButton_RestoreFac.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
            this.imageButton_RestoreFac.HoverImage = eRyGraphicResource.Icon_RestoreSystemToFactoryDefault_N;
            this.imageButton_RestoreFac.Name = "imageButton_RestoreFac";
            this.imageButton_RestoreFac.NormalImage = eRyGraphicResource.Icon_RestoreSystemToFactoryDefault_N;
            this.imageButton_RestoreFac.PressedImage = eRyGraphicResource.Icon_RestoreSystemToFactoryDefault_P;
            this.imageButton_RestoreFac.SetTransparency = false;
            this.imageButton_RestoreFac.TextRendering = System.Drawing.Text.TextRenderingHint.SystemDefault;
            this.imageButton_RestoreFac.TextVisible = false;
            this.imageButton_RestoreFac.UseVisualStyleBackColor = true;
            this.imageButton_RestoreFac.Click += new System.EventHandler(this.imageButton_RestoreFac_Click);
            // 
            // imageButton_RestoreApp
            // 
            this.imageButton_RestoreApp.AccessibleDescription = null;
            this.imageButton_RestoreApp.AccessibleName = null;
            resources.ApplyResources(this.imageButton_RestoreApp, "imageButton_RestoreApp");
            this.imageButton_RestoreApp.AppImage = null;
            this.imageButton_RestoreApp.AppNameImage = null;
            this.imageButton_RestoreApp.AutoResizeWithText = true;
            this.imageButton_RestoreApp.BackColor = System.Drawing.Color.Transparent;
            this.imageButton_RestoreApp.BackgroundImage = null;
            this.imageButton_RestoreApp.ButtonIcon = null;
            this.imageButton_RestoreApp.DisabledImage = eRyGraphicResource.Icon_ReinstallApplication_D;
            this.imageButton_RestoreApp.DisableTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
            this.imageButton_RestoreApp.DocksOnTranslucentParent = false;
            this.imageButton_RestoreApp.EnabledTextColor = System.Drawing.Color.White;
            this.imageButton_RestoreApp.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
            this.imageButton_RestoreApp.HoverImage = eRyGraphicResource.Icon_ReinstallApplication_N;
            this.imageButton_RestoreApp.Name = "imageButton_RestoreApp";
            this.imageButton_RestoreApp.NormalImage = eRyGraphicResource.Icon_ReinstallApplication_N;
            this.imageButton_RestoreApp.PressedImage = eRyGraphicResource.Icon_ReinstallApplication_P;
            this.imageButton_RestoreApp.SetTransparency = false;
            this.imageButton_RestoreApp.TextRendering = System.Drawing.Text.TextRenderingHint.SystemDefault;
            this.imageButton_RestoreApp.TextVisible = false;
            this.imageButton_RestoreApp.UseVisualStyleBackColor = true;
            this.imageButton_RestoreApp.Click += new System.EventHandler(this.imageButton_RestoreApp_Click);
            // 
            // imageButton_RestoreUBK
            // 
            this.imageButton_RestoreUBK.AccessibleDescription = null;
            this.imageButton_RestoreUBK.AccessibleName = null;
            resources.ApplyResources(this.imageButton_RestoreUBK, "imageButton_RestoreUBK");
            this.imageButton_RestoreUBK.AppImage = null;
            this.imageButton_RestoreUBK.AppNameImage = null;
            this.imageButton_RestoreUBK.AutoResizeWithText = true;
            this.imageButton_RestoreUBK.BackColor = System.Drawing.Color.Transparent;
            this.imageButton_RestoreUBK.BackgroundImage = null;
            this.imageButton_RestoreUBK.ButtonIcon = null;
            this.imageButton_RestoreUBK.DisabledImage = eRyGraphicResource.Icon_RestoreSystemFormUserBackup_D;
            this.imageButton_RestoreUBK.DisableTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
            this.imageButton_RestoreUBK.DocksOnTranslucentParent = false;
            this.imageButton_RestoreUBK.EnabledTextColor = System.Drawing.Color.White;
            this.imageButton_RestoreUBK.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
            this.imageButton_RestoreUBK.HoverImage = eRyGraphicResource.Icon_RestoreSystemFormUserBackup_N;
            this.imageButton_RestoreUBK.Name = "imageButton_RestoreUBK";
            this.imageButton_RestoreUBK.NormalImage = eRyGraphicResource.Icon_RestoreSystemFormUserBackup_N;
            this.imageButton_RestoreUBK.PressedImage = eRyGraphicResource.Icon_RestoreSystemFormUserBackup_P;
            this.imageButton_RestoreUBK.SetTransparency = false;
            this.imageButton_RestoreUBK.TextRendering = System.Drawing.Text.TextRenderingHint.SystemDefault;
            this.imageButton_RestoreUBK.TextVisible = false;
            this.imageButton_RestoreUBK.UseVisualStyleBackColor = true;
            this.imageButton_RestoreUBK.Click += new System.EventHandler(this.imageButton_RestoreUBK_Click);
            // 
            // imageButton_Password
            // 
            this.imageButton_Password.AccessibleDescription = null;
            this.imageButton_Password.AccessibleName = null;
            resources.ApplyResources(this.imageButton_Password, "imageButton_Password");
            this.imageButton_Password.AppImage = null;
            this.imageButton_Password.AppNameImage = null;
            this.imageButton_Password.AutoResizeWithText = true;
            this.imageButton_Password.BackColor = System.Drawing.Color.Transparent;
            this.imageButton_Password.BackgroundImage = null;
            this.imageButton_Password.ButtonIcon = null;
            this.imageButton_Password.DisabledImage = eRyGraphicResource.Icon_PasswordSettings_D;
            this.imageButton_Password.DisableTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
            this.imageButton_Password.DocksOnTranslucentParent = false;
            this.imageButton_Password.EnabledTextColor = System.Drawing.Color.White;
            this.imageButton_Password.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
            this.imageButton_Password.HoverImage = eRyGraphicResource.Icon_PasswordSettings_N;
            this.imageButton_Password.Name = "imageButton_Password";
            this.imageButton_Password.NormalImage = eRyGraphicResource.Icon_PasswordSettings_N;
            this.imageButton_Password.PressedImage = eRyGraphicResource.Icon_PasswordSettings_P;
            this.imageButton_Password.SetTransparency = false;
            this.imageButton_Password.TextRendering = System.Drawing.Text.TextRenderingHint.SystemDefault;
            this.imageButton_Password.TextVisible = false;
            this.imageButton_Password.UseVisualStyleBackColor = true;
            this.imageButton_Password.Click += new System.EventHandler(this.imageButton_Password_Click);
            // 
            // label_RestoreFac
            // 
            this.label_RestoreFac.AccessibleDescription = null;
            this.label_RestoreFac.AccessibleName = null;
            resources.ApplyResources(this.label_RestoreFac, "label_RestoreFac");
            this.label_RestoreFac.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.label_RestoreFac.DrawLine = false;
            this.label_RestoreFac.EllipsisWord = false;
            this.label_RestoreFac.EnabledTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
            this.label_RestoreFac.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
            this.label_RestoreFac.Image = null;
            this.label_RestoreFac.ImageCount = -1;
            this.label_RestoreFac.Name = "label_RestoreFac";
            this.label_RestoreFac.SecondImage = null;
            this.label_RestoreFac.SetTransparency = false;
            this.label_RestoreFac.Sizable = false;
            this.label_RestoreFac.TextAlignmentLevel = Framework.UIComponent.Label.AlignmentLevel.Center;
            this.label_RestoreFac.ThirdImage = null;
            // 
            // label_RestoreApp
            // 
            this.label_RestoreApp.AccessibleDescription = null;
            this.label_RestoreApp.AccessibleName = null;
            resources.ApplyResources(this.label_RestoreApp, "label_RestoreApp");
            this.label_RestoreApp.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.label_RestoreApp.DrawLine = false;
            this.label_RestoreApp.EllipsisWord = false;
            this.label_RestoreApp.EnabledTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
            this.label_RestoreApp.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
            this.label_RestoreApp.Image = null;
            this.label_RestoreApp.ImageCount = -1;
            this.label_RestoreApp.Name = "label_RestoreApp";
            this.label_RestoreApp.SecondImage = null;
            this.label_RestoreApp.SetTransparency = false;
            this.label_RestoreApp.Sizable = false;
            this.label_RestoreApp.TextAlignmentLevel = Framework.UIComponent.Label.AlignmentLevel.Center;
            this.label_RestoreApp.ThirdImage = null;
            // 
            // label_RestoreUBK
            // 
            this.label_RestoreUBK.AccessibleDescription = null;
            this.label_RestoreUBK.AccessibleName = null;
            resources.ApplyResources(this.label_RestoreUBK, "label_RestoreUBK");
            this.label_RestoreUBK.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.label_RestoreUBK.DrawLine = false;
            this.label_RestoreUBK.EllipsisWord = false;
            this.label_RestoreUBK.EnabledTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
            this.label_RestoreUBK.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
            this.label_RestoreUBK.Image = null;
            this.label_RestoreUBK.ImageCount = -1;
            this.label_RestoreUBK.Name = "label_RestoreUBK";
            this.label_RestoreUBK.SecondImage = null;
            this.label_RestoreUBK.SetTransparency = false;
            this.label_RestoreUBK.Sizable = false;
            this.label_RestoreUBK.TextAlignmentLevel = Framework.UIComponent.Label.AlignmentLevel.Center;
            this.label_RestoreUBK.ThirdImage = null;
            // 
            // label_Password
            // 
            this.label_Password.AccessibleDescription = null;
            this.label_Password.AccessibleName = null;
            resources.ApplyResources(this.label_Password, "label_Password");
            this.label_Password.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.label_Password.DrawLine = false;
            this.label_Password.EllipsisWord = false;
            this.label_Password.EnabledTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
            this.label_Password.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
            this.label_Password.Image = null;
            this.label_Password.ImageCount = -1;
            this.label_Password.Name = "label_Password";
            this.label_Password.SecondImage = null;
            this.label_Password.SetTransparency = false;
            this.label_Password.Sizable = false;
            this.label_Password.TextAlignmentLevel = Framework.UIComponent.Label.AlignmentLevel.Center;
            this.label_Password.ThirdImage = null;
            // 
            // UserControl_Restore
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackgroundImage = null;
            this.Controls.Add(this.label_Password);
            this.Controls.Add(this.label_RestoreUBK);
            this.Controls.Add(this.label_RestoreApp);
            this.Controls.Add(this.label_RestoreFac);
            this.Controls.Add(this.imageButton_Password);
            this.Controls.Add(this.imageButton_RestoreUBK);
            this.Controls.Add(this.imageButton_RestoreApp);
            this.Controls.Add(this.imageButton_RestoreFac);
            this.Name = "UserControl_Restore";
            this.ResumeLayout(false);
        }

        #endregion

        private Framework.UIComponent.ImageButton imageButton_RestoreFac;
        private Framework.UIComponent.ImageButton imageButton_RestoreApp;
        private Framework.UIComponent.ImageButton imageButton_RestoreUBK;
        private Framework.UIComponent.ImageButton imageButton_Password;
        private Framework.UIComponent.Label label_RestoreFac;
        private Framework.UIComponent.Label label_RestoreApp;
        private Framework.UIComponent.Label label_RestoreUBK;
        private Framework.UIComponent.Label label_Password;
    }
}
