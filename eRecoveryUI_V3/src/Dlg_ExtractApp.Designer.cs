using Framework.UIComponent;

namespace eRecoveryUI_V3
{
    partial class Dlg_ExtractApp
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Dlg_ExtractApp));
            this.label_Extract = new Framework.UIComponent.Label();
            this.searchBar1 = new Framework.UIComponent.SearchBar();
            this.SuspendLayout();
            // 
            // label_Extract
            // 
            this.label_Extract.AccessibleDescription = null;
            this.label_Extract.AccessibleName = null;
            resources.ApplyResources(this.label_Extract, "label_Extract");
            this.label_Extract.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.label_Extract.DrawLine = false;
            this.label_Extract.EllipsisWord = false;
            this.label_Extract.EnabledTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
            this.label_Extract.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
            this.label_Extract.Image = null;
            this.label_Extract.ImageCount = -1;
            this.label_Extract.Name = "label_Extract";
            this.label_Extract.SecondImage = null;
            this.label_Extract.SetTransparency = false;
            this.label_Extract.Sizable = false;
            this.label_Extract.TextAlignmentLevel = Framework.UIComponent.Label.AlignmentLevel.Normal;
            this.label_Extract.ThirdImage = null;
            // 
            // searchBar1
            // 
            this.searchBar1.AccessibleDescription = null;
            this.searchBar1.AccessibleName = null;
            resources.ApplyResources(this.searchBar1, "searchBar1");
            this.searchBar1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.searchBar1.BackgroundImage = null;
            this.searchBar1.BorderColor = System.Drawing.Color.Empty;
            this.searchBar1.Font = null;
            this.searchBar1.Maximum = 100;
            this.searchBar1.Name = "searchBar1";
            this.searchBar1.Percentage = 0;
            this.searchBar1.Reverse = false;
            this.searchBar1.Step = 5;
            this.searchBar1.UpdateInterval = 35;
            this.searchBar1.Value = 0;
            // 
            // Dlg_ExtractApp
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackgroundImage = null;
            this.Controls.Add(this.label_Extract);
            this.Controls.Add(this.searchBar1);
            this.MinimizeBox = false;
            this.Name = "Dlg_ExtractApp";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Dlg_ExtractApp_FormClosing);
            this.ResumeLayout(false);

        }
        private Label label_Extract;
        private SearchBar searchBar1;

        #endregion

    }

}
