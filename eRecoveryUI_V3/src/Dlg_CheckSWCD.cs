using System;
using System.Windows.Forms;
using Framework.UIComponent;

namespace eRecoveryUI_V3
{
    /// <summary>
    /// Asks the engine whether the software CD (the driver and application files under
    /// C:\Alririo\Preload) must be extracted before it is used, and waits for the answer.
    /// </summary>
    public partial class Dlg_CheckSWCD : Dialog
    {
        private int eRyMainHwnd;
        private bool bClose;
        /// <summary>
        /// Set from the engine's answer: true when the files must be extracted first.
        /// </summary>
        public bool bNeedExtract;

        public Dlg_CheckSWCD(int Hwnd)
        {
            InitializeComponent();

            bClose = false;
            bNeedExtract = false;
            this.eRyMainHwnd = Hwnd;

            // The engine answers to the registered handle with 1524/60022 (WP_SOFTWARE_DISC_STATUS).
            eRyImport.PostMessage(eRyMainHwnd, 1524, 60003, this.Handle.ToInt32());
            // 60021 = WP_GET_SOFTWARE_DISC_STATUS
            eRyImport.PostMessage(eRyMainHwnd, 1524, 60021, 0);
        }

        protected override void WndProc(ref Message msg)
        {
            switch (msg.Msg)
            {
                case 1524:
                    this.ProcessSystemInfoMsg(msg.WParam.ToInt32(), msg.LParam.ToInt32());
                    break;
            }
            base.WndProc(ref msg);
        }

        private void ProcessSystemInfoMsg(int WParamValue, int LParamValue)
        {
            // lParam 1 = LP_NEED_EXTRACTION, 2 = LP_NO_EXTRACTION
            if (WParamValue == 60022)
            {
                bNeedExtract = (LParamValue == 1);
                bClose = true;
                DialogResult = DialogResult.OK;
            }
        }

        private void Dlg_CheckSWCD_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only the engine's answer closes the dialog.
            if (!BaseFunction.IsTestUIVersion())
            {
                e.Cancel = !bClose;
            }
        }
    }
}
