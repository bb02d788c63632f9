using System;
using System.Drawing;
using System.Windows.Forms;
using Framework.UIComponent;
using Framework.Library.Enum;
using Framework.Utility;

namespace eRecoveryUI_V3
{
    /// <summary>
    /// Shown when the chosen backup partition cannot be written (BaseFunction.IsLocked): the caller
    /// asks again (create) or clears the list (manage) after OK.
    /// </summary>
    public partial class Dlg_DeviceNotAvailable : Dialog
    {
        public Dlg_DeviceNotAvailable()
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
                label_DeviceNotAvailable.ForeColor = Color.FromArgb(0, 0, 0);
            }
            else
            {
                label_DeviceNotAvailable.ForeColor = Color.FromArgb(2, 41, 68);
            }
            pictureBox1.Image = DPIGraphicResource.InfoIconWarning;
        }

        private void button_OK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }
    }
}
