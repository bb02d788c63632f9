using System;
using System.Windows.Forms;
using Framework.UIComponent;

namespace eRecoveryUI_V3
{
    /// <summary>
    /// Asks the engine about the disc in the drive chosen for the burn and waits for the answer:
    /// bIsBurnable when a blank writable disc is in, bIsSupport false for a disc of a kind that
    /// cannot be used at all.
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

            // The engine answers to the registered handle with 1528/60209 and an LP_DISC_* value.
            eRyImport.PostMessage(eRyMainHwnd, 1524, 60003, this.Handle.ToInt32());
            // 60209 = WP_BURN_DISCINFO
            eRyImport.PostMessage(eRyMainHwnd, 1528, 60209, 0);
        }

        protected override void WndProc(ref Message msg)
        {
            switch (msg.Msg)
            {
                case 1528:
                    this.ProcessBurnMsg(msg.WParam.ToInt32(), msg.LParam.ToInt32());
                    break;
            }
            base.WndProc(ref msg);
        }

        private void ProcessBurnMsg(int WParamValue, int LParamValue)
        {
            // lParam: 1 UNBLANK, 2 UNREAD, 3 UNBURNABLE, 4 UNKNOWN, 5 ACCEPT, 6 UNSUPPORT (LP_DISC_*)
            if (WParamValue == 60209)
            {
                bIsBurnable = (LParamValue == 5);
                bIsSupport = (LParamValue != 6);
                bClose = true;
                DialogResult = DialogResult.OK;
            }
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
