using System;
using System.Drawing;
using System.Windows.Forms;
using Framework.UIComponent;
using Framework.Library.Enum;
using Framework.Utility;

namespace eRecoveryUI_V3
{
    /// <summary>
    /// Shown by the warning button of the Backup tab while the factory default discs have not been
    /// burned: Yes goes on to the factory burn, No leaves it.
    /// </summary>
    public partial class Dlg_BurnFacWarning : Dialog
    {
        public Dlg_BurnFacWarning()
        {
            InitializeComponent();
            InitialUIStyle();
        }

        private void InitialUIStyle()
        {
            // Yes sits 10 px left of No on the same row.
            button_Yes.Location = new Point(button_No.Location.X - button_Yes.Width - 10, button_No.Location.Y);
            ApplyUIStyle();
        }

        private void ApplyUIStyle()
        {
            if (eAPHelper.GetCurrentUITheme() == UIStyle.Consumer)
            {
                label_Warning.ForeColor = Color.FromArgb(0, 0, 0);
            }
            else
            {
                label_Warning.ForeColor = Color.FromArgb(2, 41, 68);
            }
            pictureBox1.Image = DPIGraphicResource.InfoIconWarning;
        }

        private void button_Yes_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Yes;
        }

        private void button_No_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.No;
        }
    }
}
