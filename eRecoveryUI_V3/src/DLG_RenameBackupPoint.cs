/*
 * Asks for a new backup point name, starting from the old one, and returns it through outnewName
 * with DialogResult.OK. OK is enabled only while the text passes the check the click handler
 * repeats: not blank after trimming and at most 30 characters.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Framework.UIComponent;
using Framework.Utility;

namespace eRecoveryUI_V3 {
    public partial class DLG_RenameBackupPoint : Dialog {
        /// <summary>
        /// Stays empty unless OK is accepted, so read it only after an OK result.
        /// </summary>
        public string outnewName = "";

        public DLG_RenameBackupPoint(string oldName) {
            InitializeComponent();
            InitialUIStyle();
            textBox_NewName.Text = oldName;
        }//public 

        private void InitialUIStyle() {
            // Puts OK 10 px left of Cancel on the same row. For example, Cancel at X=300 and OK 80
            // wide give OK at X=210.
            button_OK.Location = new Point(button_Cancel.Location.X - button_OK.Width - 10, button_Cancel.Location.Y);
            ApplyUIStyle();
        }//InitialUIStyle

        //Apply Style
        private void ApplyUIStyle() {
            if (Framework.Library.Enum.UIStyle.Consumer == eAPHelper.GetCurrentUITheme()) {
                label_BPName.ForeColor = label_MaxLength.ForeColor = textBox_NewName.ForeColor = Color.FromArgb(0, 0, 0);
            }
            else {
                label_BPName.ForeColor = label_MaxLength.ForeColor = textBox_NewName.ForeColor = Color.FromArgb(2, 41, 68);
            }
        }//ApplyUIStyle

        private void button_OK_Click(object sender, EventArgs e) {
            // Length is counted on the untrimmed text, so surrounding spaces count toward the 30
            // and are kept in outnewName. All-space text leaves the dialog open.
            if (textBox_NewName.Text != "" && textBox_NewName.Text.Length > 0 && textBox_NewName.Text.Trim() != "" && textBox_NewName.Text.Length > 0 && textBox_NewName.Text.Length <= 30) {
                outnewName = textBox_NewName.Text;
                DialogResult = DialogResult.OK;
            }
        }

        private void button_Cancel_Click(object sender, EventArgs e) {
            DialogResult = DialogResult.Cancel;
        }

        private void textBox_NewName_TextChanged(object sender, EventArgs e) {
            if (textBox_NewName.Text.Trim() != "" && textBox_NewName.Text.Length > 0 && textBox_NewName.Text.Length <= 30)
                button_OK.Enabled = true;
            else
                button_OK.Enabled = false;
        }
    }
}
