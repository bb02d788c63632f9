using System;
using System.Drawing;
using System.Windows.Forms;
using Framework.UIComponent;
using Framework.Library.Enum;
using Framework.Utility;

namespace eRecoveryUI_V3
{
    /// <summary>
    /// Shown instead of creating or restoring a user backup when the engine reports a BitLocker
    /// disk (60018): the imaging engine cannot read an encrypted partition; the caller stops after
    /// OK.
    /// </summary>
    public partial class Dlg_BitLockerShowInfo : Dialog
    {
        public Dlg_BitLockerShowInfo()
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
                label_BitLockerInfo.ForeColor = Color.FromArgb(0, 0, 0);
            }
            else
            {
                label_BitLockerInfo.ForeColor = Color.FromArgb(2, 41, 68);
            }
            pictureBox1.Image = DPIGraphicResource.InfoIconWarning;
        }

        private void button_OK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }
    }
}
