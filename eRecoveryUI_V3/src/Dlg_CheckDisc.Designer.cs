namespace eRecoveryUI_V3
{
    partial class Dlg_CheckDisc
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Dlg_CheckDisc));
            this.label_Check = new Framework.UIComponent.Label();
            this.searchBar1 = new Framework.UIComponent.SearchBar();
            this.SuspendLayout();
            // 
            // label_Check
            // 
            this.label_Check.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.label_Check.DrawLine = false;
            this.label_Check.EllipsisWord = false;
            this.label_Check.EnabledTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
            resources.ApplyResources(this.label_Check, "label_Check");
            this.label_Check.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
            this.label_Check.Name = "label_Check";
            this.label_Check.TextAlignmentLevel = Framework.UIComponent.Label.AlignmentLevel.Normal;
            // 
            // searchBar1
            // 
            this.searchBar1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            resources.ApplyResources(this.searchBar1, "searchBar1");
            this.searchBar1.Maximum = 100;
            this.searchBar1.Name = "searchBar1";
            this.searchBar1.Step = 5;
            this.searchBar1.UpdateInterval = 35;
            // 
            // Dlg_CheckDisc
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.Controls.Add(this.searchBar1);
            this.Controls.Add(this.label_Check);
            this.Name = "Dlg_CheckDisc";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Dlg_CheckDisc_FormClosing);
            this.Shown += new System.EventHandler(this.Dlg_CheckDisc_Shown);
            this.ResumeLayout(false);

        }

        #endregion

        private Framework.UIComponent.Label label_Check;
        private Framework.UIComponent.SearchBar searchBar1;
    }
}
