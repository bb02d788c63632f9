using System.Drawing;
using System.Windows.Forms;
using Framework.UIComponent;
using Framework.Library.Enum;
using Framework.Utility;

namespace eRecoveryUI_V3
{
    /// <summary>
    /// Wait box shown while the engine deletes a backup point. It has no button and cannot be
    /// closed by the user: Wizard_ManageUserBackup sets bClose and closes it when the engine reports
    /// the delete finished (60118) or failed (60117).
    /// </summary>
    public partial class DLG_DelBKWait : Dialog
    {
        /// <summary>
        /// Closing is refused until this is set.
        /// </summary>
        public bool bClose;

        public DLG_DelBKWait()
        {
            InitializeComponent();
            InitialUIStyle();
            bClose = false;
        }

        private void InitialUIStyle()
        {
            ApplyUIStyle();
        }

        private void ApplyUIStyle()
        {
            if (eAPHelper.GetCurrentUITheme() == UIStyle.Consumer)
            {
                label_DelBKWait.ForeColor = Color.FromArgb(0, 0, 0);
            }
            else
            {
                label_DelBKWait.ForeColor = Color.FromArgb(2, 41, 68);
            }
        }

        private void DLG_DelBKWait_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Test UI builds skip the lock, as the other wait windows do.
            if (!BaseFunction.IsTestUIVersion())
            {
                e.Cancel = !bClose;
            }
        }
    }
}
