using System;
using System.Windows.Forms;
using Framework.UIComponent;

namespace eRecoveryUI_V3
{
    /// <summary>
    /// Asks the engine about the disc in the drive chosen for the burn while it shows that the disc
    /// is being checked: bIsBurnable when a blank writable disc is in, bIsSupport false for a disc
    /// of a kind that cannot be used at all.
    /// </summary>
    public partial class Dlg_CheckDisc : Dialog
    {
        private int eRyMainHwnd;
        private bool bClose;
        public bool bIsBurnable;
        public bool bIsSupport;

        public Dlg_CheckDisc(int Hwnd)
        {
            InitializeComponent();

            bClose = false;
            bIsBurnable = false;
            bIsSupport = true;
            this.eRyMainHwnd = Hwnd;
        }

        /// <summary>
        /// Once the dialog is on screen, the engine reads the disc; its answer to 1528/60209
        /// (WP_BURN_DISCINFO) is an LP_DISC_* value: 1 UNBLANK, 2 UNREAD, 3 UNBURNABLE, 4 UNKNOWN,
        /// 5 ACCEPT, 6 UNSUPPORT.
        /// </summary>
        private void Dlg_CheckDisc_Shown(object sender, EventArgs e)
        {
            this.Refresh();
            int nDiscInfo = eRyImport.SendMessage(eRyMainHwnd, 1528, 60209, 0).ToInt32();

            bIsBurnable = (nDiscInfo == 5);
            bIsSupport = (nDiscInfo != 6);
            bClose = true;
            DialogResult = DialogResult.OK;
        }

        private void Dlg_CheckDisc_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only the engine's answer closes the dialog.
            if (!BaseFunction.IsTestUIVersion())
            {
                e.Cancel = !bClose;
            }
        }
    }
}
