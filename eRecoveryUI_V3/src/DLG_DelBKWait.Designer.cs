namespace eRecoveryUI_V3
{
    partial class DLG_DelBKWait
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DLG_DelBKWait));
            this.label_DelBKWait = new Framework.UIComponent.Label();
            this.searchBar1 = new Framework.UIComponent.SearchBar();
            this.SuspendLayout();
            // 
            // label_DelBKWait
            // 
            this.label_DelBKWait.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.label_DelBKWait.DrawLine = false;
            this.label_DelBKWait.EllipsisWord = false;
            this.label_DelBKWait.EnabledTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
            resources.ApplyResources(this.label_DelBKWait, "label_DelBKWait");
            this.label_DelBKWait.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
            this.label_DelBKWait.Name = "label_DelBKWait";
            this.label_DelBKWait.TextAlignmentLevel = Framework.UIComponent.Label.AlignmentLevel.Normal;
            // 
            // searchBar1
            // 
            resources.ApplyResources(this.searchBar1, "searchBar1");
            this.searchBar1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.searchBar1.Maximum = 100;
            this.searchBar1.Name = "searchBar1";
            this.searchBar1.Step = 5;
            this.searchBar1.UpdateInterval = 35;
            // 
            // DLG_DelBKWait
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.ControlBox = false;
            this.Controls.Add(this.searchBar1);
            this.Controls.Add(this.label_DelBKWait);
            this.Name = "DLG_DelBKWait";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DLG_DelBKWait_FormClosing);
            this.ResumeLayout(false);

        }

        #endregion

        private Framework.UIComponent.Label label_DelBKWait;
        private Framework.UIComponent.SearchBar searchBar1;
    }
}
