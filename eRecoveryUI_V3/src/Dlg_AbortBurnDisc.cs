using System;
using System.Drawing;
using System.Windows.Forms;
using Framework.UIComponent;
using Framework.Library.Enum;
using Framework.Utility;

namespace eRecoveryUI_V3
{
    /// <summary>
    /// Asks whether the burn is to be given up: Yes aborts (the caller cleans the engine up), No
    /// goes back to where it was opened.
    /// </summary>
    public partial class Dlg_AbortBurnDisc : Dialog
    {
        public Dlg_AbortBurnDisc()
        {
            InitializeComponent();
            InitialUIStyle();
        }

        private void InitialUIStyle()
        {
            button_Yes.Location = new Point(button_No.Location.X - button_Yes.Width - 10, button_No.Location.Y);
            ApplyUIStyle();
        }

        private void ApplyUIStyle()
        {
            if (eAPHelper.GetCurrentUITheme() == UIStyle.Consumer)
            {
                label_Abort.ForeColor = Color.FromArgb(0, 0, 0);
            }
            else
            {
                label_Abort.ForeColor = Color.FromArgb(2, 41, 68);
            }
            pictureBox1.Image = DPIGraphicResource.InfoIconQuestion;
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
