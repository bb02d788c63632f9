using System;
using System.Drawing;
using System.Windows.Forms;
using Framework.UIComponent;
using Framework.Library.Enum;
using Framework.Utility;

namespace eRecoveryUI_V3
{
    /// <summary>
    /// Tells the user that the computer runs on battery (the engine answered DC to 60005); the
    /// caller goes on after OK.
    /// </summary>
    public partial class Dlg_ACNotice : Dialog
    {
        public Dlg_ACNotice()
        {
            InitializeComponent();
            InitialUIStyle();
        }

        private void InitialUIStyle()
        {
            ApplyUIStyle();
        }

        private void ApplyUIStyle()
        {
            if (eAPHelper.GetCurrentUITheme() == UIStyle.Consumer)
            {
                label_ACNotice.ForeColor = Color.FromArgb(0, 0, 0);
            }
            else
            {
                label_ACNotice.ForeColor = Color.FromArgb(2, 41, 68);
            }
            pictureBox1.Image = DPIGraphicResource.InfoIconWarning;
        }

        private void button_OK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }
    }
}
