using System;
using System.Drawing;
using System.Windows.Forms;
using Framework.UIComponent;
using Framework.Library.Enum;
using Framework.Utility;

namespace eRecoveryUI_V3
{
    /// <summary>
    /// Shown when the disc in the chosen drive is of a kind the burner cannot write (a double-layer DVD). OK checks the drive again, Cancel asks whether to abort.
    /// </summary>
    public partial class Dlg_DiscUnSupport : Dialog
    {
        public Dlg_DiscUnSupport()
        {
            InitializeComponent();
            InitialUIStyle();
        }

        private void InitialUIStyle()
        {
            button_OK.Location = new Point(button_Cancel.Location.X - button_OK.Width - 10, button_Cancel.Location.Y);
            ApplyUIStyle();
        }

        private void ApplyUIStyle()
        {
            if (eAPHelper.GetCurrentUITheme() == UIStyle.Consumer)
            {
                label_DiscUnSupport.ForeColor = Color.FromArgb(0, 0, 0);
            }
            else
            {
                label_DiscUnSupport.ForeColor = Color.FromArgb(2, 41, 68);
            }
            pictureBox1.Image = DPIGraphicResource.InfoIconWarning;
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
