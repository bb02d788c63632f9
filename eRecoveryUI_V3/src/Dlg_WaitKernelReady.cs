/*
 * Keeps an invisible dialog open until the main window reports the kernel ready. A 200 ms timer
 * posts this dialog's handle and a status query to the main window. The reply arrives as
 * WM_ERYOTHER with KERNEL_STATUS in WParam and the status in LParam, and a status of 1 disposes
 * the timer and the dialog. Closing is always cancelled, so that reply is the only way out.
 */
using System;
using System.Windows.Forms;
using Framework.UIComponent;

namespace eRecoveryUI_V3
{
    public partial class Dlg_WaitKernelReady : Dialog
    {
        private const int WM_ERECOVERY = 1524;
        private const int WM_ERYOTHER = 1531;
        private const int REGISTER_HANDLE = 60003;
        private const int KERNEL_STATUS = 61200;
        private const int KERNEL_SUCCESS = 1;

        /// <summary>
        /// This is the window that receives the posted registration and status query. It stays 0
        /// with the parameterless constructor, which starts no timer.
        /// </summary>
        int eRyMainHwnd;
        bool bClose;
        System.Windows.Forms.Timer WaitKernelTimer;

        public Dlg_WaitKernelReady()
        {
            InitializeComponent();
        }

        public Dlg_WaitKernelReady(int Hwnd)
        {
            InitializeComponent();
            eRyMainHwnd = Hwnd;
            // Polls every 200 ms until the main window reports the kernel ready. The ticks run on
            // this thread, so the dialog's handle is created and read where its messages arrive.
            WaitKernelTimer = new System.Windows.Forms.Timer();
            WaitKernelTimer.Tick += new EventHandler(WaitKernelTimer_Elapsed);
            WaitKernelTimer.Interval = 200;
            WaitKernelTimer.Enabled = true;
        }

        protected override void WndProc(ref Message msg)
        {
            switch (msg.Msg)
            {
                case WM_ERYOTHER:
                    ProcessOtherMsg(WParamValue: (int)msg.WParam, LParamValue: (int)msg.LParam);
                    break;
            }
            base.WndProc(ref msg);
        }

        private void ProcessOtherMsg(Int32 WParamValue, Int32 LParamValue)
        {
            switch (WParamValue)
            {
                case KERNEL_STATUS:
                    CheckKernelSatus(LParamValue);
                    break;
                default:
                    break;
            }
        }

        private void CheckKernelSatus(Int32 KernelStaus)
        {
            // Any other status leaves the dialog waiting, and the next tick asks again.
            if (KernelStaus == KERNEL_SUCCESS)
            {
                bClose = true;
                WaitKernelTimer.Dispose();
                base.Dispose();
            }
        }

        private void Dlg_WaitKernelReady_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancelling here blocks both the user and Close(), so only disposal ends the dialog.
            e.Cancel = true;
            base.OnClosing(e);
        }

        private void WaitKernelTimer_Elapsed(object source, EventArgs e)
        {
            WaitKernelTimer.Enabled = false;
            // The handle is sent before the query on every tick, so the main window knows where to
            // reply.
            eRyImport.PostMessage(eRyMainHwnd, WM_ERECOVERY, REGISTER_HANDLE, (int)this.Handle);
            eRyImport.PostMessage(eRyMainHwnd, WM_ERYOTHER, KERNEL_STATUS, 0);
            WaitKernelTimer.Enabled = true;
        }

    }
}
