/*
 * A dialog that posts its own window handle to a main window and later disposes itself when that
 * window sends back message 1524 with wParam 60019 and lParam 2. Until then, user attempts to
 * close it are cancelled unless bClose is true or the build is a test UI version. The label colour
 * follows the current UI theme.
 */
using System.Windows.Forms;
using System.Drawing;
using Framework.UIComponent;
using Framework.Utility;

namespace eRecoveryUI_V3
{
    public partial class Dlg_ExtractApp : Dialog
    {
        private int eRyMainHwnd;
        public bool bClose;

        public Dlg_ExtractApp()
        {
            InitializeComponent();
            InitialUIStyle();
            bClose = false;
        }

        /// <summary>
        /// Reading this.Handle creates the window handle if needed. The handle is then posted with
        /// wParam 60003, followed by wParam 60019 with lParam 1.
        /// </summary>
        public Dlg_ExtractApp(int Hwnd)
        {
            InitializeComponent();
            InitialUIStyle();

            bClose = false;
            this.eRyMainHwnd = Hwnd;

            eRyImport.PostMessage(eRyMainHwnd, 1524, 60003, this.Handle.ToInt32());
            eRyImport.PostMessage(eRyMainHwnd, 1524, 60019, 1);
        }

        private void InitialUIStyle()
        {
            ApplyUIStyle();
        }
        private void ApplyUIStyle()
        {
            if (eAPHelper.GetCurrentUITheme() == Framework.Library.Enum.UIStyle.Consumer)
            {
                label_Extract.ForeColor = Color.FromArgb(0, 0, 0);
                return;
            }
            else
            {
                label_Extract.ForeColor = Color.FromArgb(2, 41, 68);
                return;
            }
        }

        /// <summary>
        /// OnClosing is raised whether or not the close was cancelled.
        /// </summary>
        private void Dlg_ExtractApp_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!BaseFunction.IsTestUIVersion())
            {
                if (bClose == false)
                    e.Cancel = true;
                else
                    e.Cancel = false;
            }
            OnClosing(e);
        }

        protected override void WndProc(ref Message msg)
        {
            switch (msg.Msg)
            {
                case 1524:
                    this.ProcessSystemInfoMsg(msg.WParam.ToInt32(), msg.LParam.ToInt32());
                    break;

            }
            // Message 1524 is still passed on to default processing after it is handled.
            base.WndProc(ref msg);
        }

        private void ProcessSystemInfoMsg(int WParamValue, int LParamValue)
        {

            // Any other wParam/lParam pair is ignored.
            if ((WParamValue == 60019) && (LParamValue == 2))
            {
                this.Dispose();
            }
        }
    }
}
