using System;
using System.Drawing;
using System.Windows.Forms;
using Framework.UIComponent;
using Framework.Library.Enum;
using Framework.Utility;

namespace eRecoveryUI_V3
{
    /// <summary>
    /// Shown by Wizard_BackupProgress when the engine reports the backup finished (60105): the name
    /// of the new backup point.
    /// </summary>
    public partial class DLG_Backup_Success : Dialog
    {
        public DLG_Backup_Success(string BackupPointName)
        {
            InitializeComponent();
            InitialUIStyle();

            // The text's "%s" is the name the user gave the backup point.
            int Index = label_BackupSuccess.Text.IndexOf(eRyConstants.NUMBER_TOKEN);
            if (Index != -1)
            {
                label_BackupSuccess.Text = label_BackupSuccess.Text.Remove(Index, eRyConstants.NUMBER_TOKEN.Length).Insert(Index, BackupPointName);
            }
        }

        private void InitialUIStyle()
        {
            ApplyUIStyle();
        }

        private void ApplyUIStyle()
        {
            if (eAPHelper.GetCurrentUITheme() == UIStyle.Consumer)
            {
                label_BackupSuccess.ForeColor = Color.FromArgb(0, 0, 0);
            }
            else
            {
                label_BackupSuccess.ForeColor = Color.FromArgb(2, 41, 68);
            }
            pictureBox1.Image = DPIGraphicResource.InfoIconCheck;
        }

        private void button_OK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }
    }
}
