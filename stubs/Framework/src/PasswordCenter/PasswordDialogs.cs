// Stand-in for the maker's UI framework: Framework.PasswordCenter.Dialog, the two password
// dialogs over the PasswordFunctions store.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Framework.PasswordCenter.Dialog
{
    /// <summary>
    /// Common layout: labelled password boxes, a message line, OK and Cancel.
    /// </summary>
    public class PasswordForm : Form
    {
        protected readonly System.Windows.Forms.Label label_Message = new System.Windows.Forms.Label();
        protected readonly System.Windows.Forms.Button button_OK = new System.Windows.Forms.Button();
        protected readonly System.Windows.Forms.Button button_Cancel = new System.Windows.Forms.Button();
        protected readonly PasswordFunctions objPassword = new PasswordFunctions();
        private int nTop = 16;

        protected PasswordForm(string szTitle)
        {
            Text = szTitle;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(360, 100);
            button_OK.Name = "button_OK";
            button_OK.Text = "OK";
            button_OK.Click += new EventHandler(button_OK_Click);
            button_Cancel.Name = "button_Cancel";
            button_Cancel.Text = "Cancel";
            button_Cancel.DialogResult = DialogResult.Cancel;
            AcceptButton = button_OK;
            CancelButton = button_Cancel;
        }

        protected System.Windows.Forms.TextBox AddPasswordBox(string szName, string szLabel)
        {
            System.Windows.Forms.Label objLabel = new System.Windows.Forms.Label();
            objLabel.Text = szLabel;
            objLabel.Bounds = new Rectangle(16, nTop + 3, 140, 20);
            System.Windows.Forms.TextBox objBox = new System.Windows.Forms.TextBox();
            objBox.Name = szName;
            objBox.UseSystemPasswordChar = true;
            objBox.Bounds = new Rectangle(160, nTop, 184, 22);
            Controls.Add(objLabel);
            Controls.Add(objBox);
            nTop += 32;
            return objBox;
        }

        protected void AddControl(Control objControl, int nHeight)
        {
            objControl.Bounds = new Rectangle(16, nTop, 328, nHeight);
            Controls.Add(objControl);
            nTop += nHeight + 8;
        }

        /// <summary>
        /// Message line and buttons go last.
        /// </summary>
        protected void FinishLayout()
        {
            label_Message.Name = "label_Message";
            label_Message.ForeColor = Color.Red;
            AddControl(label_Message, 20);
            button_OK.Bounds = new Rectangle(188, nTop, 75, 26);
            button_Cancel.Bounds = new Rectangle(269, nTop, 75, 26);
            Controls.Add(button_OK);
            Controls.Add(button_Cancel);
            ClientSize = new Size(360, nTop + 40);
        }

        protected virtual void button_OK_Click(object sender, EventArgs e)
        {
        }
    }

    /// <summary>
    /// Asks for the password; DialogResult becomes OK only when the typed password is right.
    /// </summary>
    public class CheckPassword : PasswordForm
    {
        private readonly System.Windows.Forms.TextBox textBox_Password;

        public CheckPassword() : base("Password")
        {
            textBox_Password = AddPasswordBox("textBox_Password", "Password:");
            FinishLayout();
        }

        protected override void button_OK_Click(object sender, EventArgs e)
        {
            if (objPassword.IsPasswordRight(textBox_Password.Text))
            {
                DialogResult = DialogResult.OK;
                return;
            }
            label_Message.Text = "The password is incorrect.";
            textBox_Password.Text = "";
            textBox_Password.Focus();
        }
    }

    /// <summary>
    /// Sets a first password (SettingPassword) or changes it (ChangePassword, which asks for the
    /// old one). With bShowOption the dialog also offers whether eRecovery asks for the password.
    /// Enabled is false when the operation cannot run: setting while a password exists, changing
    /// while none exists, or a password store that cannot be written.
    /// </summary>
    public class PasswordSetupDialog : PasswordForm
    {
        private readonly PasswordOperation eOperation;
        private readonly System.Windows.Forms.TextBox textBox_OldPassword;
        private readonly System.Windows.Forms.TextBox textBox_NewPassword;
        private readonly System.Windows.Forms.TextBox textBox_ConfirmPassword;
        private readonly System.Windows.Forms.CheckBox checkBox_NeedPassword;

        public PasswordSetupDialog(PasswordOperation Operation, bool bShowOption)
            : base(Operation == PasswordOperation.ChangePassword ? "Change Password" : "Set Password")
        {
            eOperation = Operation;
            if (Operation == PasswordOperation.ChangePassword)
            {
                textBox_OldPassword = AddPasswordBox("textBox_OldPassword", "Old password:");
            }
            textBox_NewPassword = AddPasswordBox("textBox_NewPassword", "New password:");
            textBox_ConfirmPassword = AddPasswordBox("textBox_ConfirmPassword", "Confirm password:");
            if (bShowOption)
            {
                checkBox_NeedPassword = new System.Windows.Forms.CheckBox();
                checkBox_NeedPassword.Name = "checkBox_NeedPassword";
                checkBox_NeedPassword.Text = "Ask for the password before a restore";
                checkBox_NeedPassword.Checked = PasswordFunctions.eRNeedPassword() == eRNeedPassword.YES;
                AddControl(checkBox_NeedPassword, 22);
            }
            FinishLayout();

            bool bExisted = objPassword.PasswordExisted();
            Enabled = (Operation == PasswordOperation.ChangePassword) == bExisted && CanWriteStore();
        }

        private static bool CanWriteStore()
        {
            try
            {
                using (Microsoft.Win32.RegistryKey Key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(PasswordFunctions.PASSWORD_KEY))
                {
                    return Key != null;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        protected override void button_OK_Click(object sender, EventArgs e)
        {
            if (eOperation == PasswordOperation.ChangePassword && !objPassword.IsPasswordRight(textBox_OldPassword.Text))
            {
                label_Message.Text = "The old password is incorrect.";
                return;
            }
            if (textBox_NewPassword.Text.Length == 0)
            {
                label_Message.Text = "Enter a new password.";
                return;
            }
            if (textBox_NewPassword.Text != textBox_ConfirmPassword.Text)
            {
                label_Message.Text = "The passwords do not match.";
                return;
            }
            objPassword.SetPassword(textBox_NewPassword.Text);
            if (checkBox_NeedPassword != null)
            {
                PasswordFunctions.SetNeedPassword(checkBox_NeedPassword.Checked);
            }
            DialogResult = DialogResult.OK;
        }
    }
}
