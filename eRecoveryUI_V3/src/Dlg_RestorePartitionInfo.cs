using System;
using System.Drawing;
using System.Windows.Forms;
using Framework.UIComponent;
using Framework.Library.Enum;
using Framework.Utility;

namespace eRecoveryUI_V3
{
    /// <summary>
    /// Shows the partition a restore writes back, as the engine reports it, before the restore
    /// request is sent. OK goes on, Cancel stops.
    /// </summary>
    public partial class Dlg_RestorePartitionInfo : Dialog
    {
        /// <summary>
        /// Message ids and codes of the engine (eRyMsg); they must match what it handles.
        /// </summary>
        private const int WM_COPYDATA = 74;                         // eRyMsg.WM_COPYDATA
        private const int WM_ERECOVERY = 1524;                      // eRyMsg.SYSTEMINFO_MSG
        private const int REGISTER_HANDLE = 60003;                  // eRyMsg.WP_REGISTERHANDLE
        private const int GET_RESTORE_PARTITIONINFO = 60010;        // eRyMsg.WP_GET_RESTORE_PARTITIONINFO
        private const int RESTORE_PARTITION_DETAIL = 60805;         // eRyMsg.WP_RESTORE_PARTITION_DETAIL
        private const string TOKEN_ELEMENT = "_&E!_";

        int eRyMainHwnd;

        public Dlg_RestorePartitionInfo(int Hwnd)
        {
            InitializeComponent();
            InitialUIStyle();
            eRyMainHwnd = Hwnd;
            // The engine answers to the window registered last, so this dialog registers itself
            // first; the details come back as WM_COPYDATA while the dialog is shown.
            eRyImport.PostMessage(eRyMainHwnd, WM_ERECOVERY, REGISTER_HANDLE, (int)this.Handle);
            eRyImport.PostMessage(eRyMainHwnd, WM_ERECOVERY, GET_RESTORE_PARTITIONINFO, 0);
        }

        private void InitialUIStyle()
        {
            // OK sits 10 px left of Cancel on the same row.
            button_OK.Location = new Point(button_Cancel.Location.X - button_OK.Width - 10, button_Cancel.Location.Y);
            ApplyUIStyle();
        }

        private void ApplyUIStyle()
        {
            if (eAPHelper.GetCurrentUITheme() == UIStyle.Consumer)
            {
                label_Desp.ForeColor = label_PartitionInfo.ForeColor = Color.FromArgb(0, 0, 0);
            }
            else
            {
                label_Desp.ForeColor = label_PartitionInfo.ForeColor = Color.FromArgb(2, 41, 68);
            }
            pictureBox1.Image = DPIGraphicResource.InfoIconInfo;
        }

        protected override void WndProc(ref Message msg)
        {
            if (msg.Msg == WM_COPYDATA && msg.WParam.ToInt32() == RESTORE_PARTITION_DETAIL)
            {
                ShowPartitionDetail(new BaseFunction().ConvertMsgToString(msg.LParam));
            }
            base.WndProc(ref msg);
        }

        /// <summary>
        /// The detail is disk_&amp;E!_partition (0-based)_&amp;E!_letter_&amp;E!_label_&amp;E!_status. OK is
        /// enabled only once a whole detail has arrived.
        /// </summary>
        private void ShowPartitionDetail(string szDetail)
        {
            string[] aryField = szDetail.Split(new string[] { TOKEN_ELEMENT }, StringSplitOptions.None);
            if (aryField.Length < 5)
            {
                return;
            }
            int nPartition;
            int.TryParse(aryField[1], out nPartition);
            label_PartitionInfo.Text = "Drive " + aryField[2] + " (" + aryField[3] + ")\n" + "Disk " + aryField[0] + ", partition " + (nPartition + 1).ToString();
            button_OK.Enabled = true;
        }

        private void button_OK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        private void button_Cancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
    }
}
