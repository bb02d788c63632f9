using System;
using System.Drawing;
using System.Windows.Forms;
using Framework.UIComponent;
using Framework.Library.Enum;
using Framework.Utility;

namespace eRecoveryUI_V3
{
    /// <summary>
    /// Asked before a restore (factory default or user backup): OK goes on to the partition
    /// information, Cancel leaves the system as it is.
    /// </summary>
    public partial class Dlg_ConfirmRestore : Dialog
    {
        public Dlg_ConfirmRestore()
        {
            InitializeComponent();
            InitialUIStyle();
        }

        private void InitialUIStyle()
        {
            // OK sits 10 px left of Cancel on the same row.
            button_OK.Location = new Point(button_Cancel.Location.X - button_OK.Width - 10, button_Cancel.Location.Y);
            ApplyUIStyle();
        }

        private void ApplyUIStyle()
        {
            if (eAPHelper.GetCurrentUITheme() == UIStyle.Consumer)
            {
                label_Confirm.ForeColor = Color.FromArgb(0, 0, 0);
            }
            else
            {
                label_Confirm.ForeColor = Color.FromArgb(2, 41, 68);
            }
            pictureBox1.Image = DPIGraphicResource.InfoIconQuestion;
        }

        private void button_OK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        private void button_Cancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
    }
}
