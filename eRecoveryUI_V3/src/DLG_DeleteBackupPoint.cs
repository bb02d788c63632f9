using System;
using System.Drawing;
using System.Windows.Forms;
using Framework.UIComponent;
using Framework.Library.Enum;
using Framework.Utility;

namespace eRecoveryUI_V3
{
    /// <summary>
    /// Asks before Wizard_ManageUserBackup deletes the selected backup point: Yes deletes, No keeps it.
    /// </summary>
    public partial class DLG_DeleteBackupPoint : Dialog
    {
        public DLG_DeleteBackupPoint()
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
            // The Consumer theme uses black text. Other themes use dark blue.
            if (eAPHelper.GetCurrentUITheme() == UIStyle.Consumer)
            {
                label_DeleteBackupPoint.ForeColor = Color.FromArgb(0, 0, 0);
            }
            else
            {
                label_DeleteBackupPoint.ForeColor = Color.FromArgb(2, 41, 68);
            }
            pictureBox1.Image = DPIGraphicResource.InfoIconQuestion;
        }

        /// <summary>
        /// Setting DialogResult ends ShowDialog. The caller deletes only when the result is Yes.
        /// </summary>
        private void button_Yes_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Yes;
        }

        /// <summary>
        /// The form keeps its control box, so closing from the title bar returns Cancel, not No.
        /// </summary>
        private void button_No_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.No;
        }
    }
}
