using System;
using System.Drawing;
using System.Windows.Forms;
using Framework.UIComponent;
using Framework.Utility;
using eRecoveryUI_V3.TextResource;

namespace eRecoveryUI_V3
{
    /// <summary>
    /// Last page before a user backup starts: reminds the user to close the other programs and keep
    /// the computer and the destination on. Next returns OK (start the backup), Previous returns No
    /// (back to the name page), Cancel returns Cancel (no backup).
    /// </summary>
    public partial class Wizard_Reminder : FormEx
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="eRyMainHwnd">the engine window; the page sends it nothing</param>
        /// <param name="ParentLocation"></param>
        /// <param name="ParentSize"></param>
        public Wizard_Reminder(int eRyMainHwnd, Point ParentLocation, Size ParentSize)
        {
            InitializeComponent();
            InitialUIStyle(ParentLocation, ParentSize);
        }

        private void InitialUIStyle(Point ParentLocation, Size ParentSize)
        {
            //Set form location
            this.Location = new Point(ParentLocation.X + ParentSize.Width / 2 - this.Width / 2, ParentLocation.Y + ParentSize.Height / 2 - this.Height / 2);
            base.AppImage = DPIGraphicResource.IconMakeBackup;
            base.AppTextImage = null;
            base.AppText = MyTextResource.Make_Backup_Image;
            ApplyUIStyle();
        }

        private void ApplyUIStyle()
        {
            if (eAPHelper.GetCurrentUITheme() == Framework.Library.Enum.UIStyle.Consumer)
            {
                this.labReminder.ForeColor = this.labReminderTitle.ForeColor = Color.FromArgb(0, 0, 0);
            }
            else
            {
                this.labReminder.ForeColor = this.labReminderTitle.ForeColor = Color.FromArgb(2, 41, 68);
            }
            this.pictureBox1.Image = DPIGraphicResource.InfoIconInfo;
        }

        #region Event Handle
        private void button_Prev_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.No;
        }

        private void button_Next_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        private void button_Cancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
        #endregion
    }
}
