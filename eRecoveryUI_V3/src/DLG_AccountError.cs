using System;
using System.Drawing;
using System.Windows.Forms;
using Framework.UIComponent;
using Framework.Library.Enum;
using Framework.Utility;

namespace eRecoveryUI_V3
{
    /// <summary>
    /// Shown instead of the password settings when the user is not an administrator.
    /// </summary>
    public partial class DLG_AccountError : Dialog
    {
        public DLG_AccountError()
        {
            InitializeComponent();
            // Runs after InitializeComponent so it overrides the ForeColor the designer set.
            ApplyUIStyle();
        }

        private void ApplyUIStyle()
        {
            if (eAPHelper.GetCurrentUITheme() == UIStyle.Consumer)
            {
                // The Consumer theme uses black. Every other theme keeps the designer's dark blue.
                label_Error.ForeColor = Color.FromArgb(0, 0, 0);
            }
            else
            {
                label_Error.ForeColor = Color.FromArgb(2, 41, 68);
            }
            // The designer assigns no image, so the icon is set here.
            pictureBox1.Image = DPIGraphicResource.InfoIconUser;
        }

        private void button_OK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }
    }
}
