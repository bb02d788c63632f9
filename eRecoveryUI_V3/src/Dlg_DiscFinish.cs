/*
 * Builds the prompt shown between discs: the constructor fills the Disc_Finish text's number
 * tokens with the label plus the finished and next disc numbers, then sets the theme colour and
 * icon. The buttons only set DialogResult for the caller to read.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Framework.UIComponent;
using Framework.Library.Enum;
using Framework.Utility;
using eRecoveryUI_V3.TextResource;

namespace eRecoveryUI_V3
{
    /// <summary>
    /// Shown after each disc while more are needed: names the disc just burned (the engine's 60217
    /// reply) and asks for a blank disc for the next one. OK goes on to the next disc, Cancel
    /// stops the burn.
    /// </summary>
    public partial class Dlg_DiscFinish : Dialog
    {
        public Dlg_DiscFinish(int DiscNum, BURN_FUNC_ENUM BurnFuncEnum)
        {
            InitializeComponent();
            InitialUIStyle();

            string szLabel = Dlg_BurnSuccess.GetDiscLabel(BurnFuncEnum);
            string szText = MyTextResource.Disc_Finish;
            // For DiscNum 2 the values are label+"2" then label+"3"; each pass replaces the first
            // token still left, so they fill the tokens in order.
            string[] szValues = new string[] { szLabel + DiscNum.ToString(), szLabel + (DiscNum + 1).ToString() };
            foreach (string szValue in szValues)
            {
                int Index = szText.IndexOf(eRyConstants.NUMBER_TOKEN);
                // A text with fewer than two tokens drops the unused values, and any extra tokens
                // stay as they are.
                if (Index != -1)
                {
                    szText = szText.Remove(Index, eRyConstants.NUMBER_TOKEN.Length).Insert(Index, szValue);
                }
            }
            label_DiscFinish.Text = szText;
        }

        private void InitialUIStyle()
        {
            // Keeps OK 10 px left of Cancel on Cancel's row, whatever width the resources gave it.
            button_OK.Location = new Point(button_Cancel.Location.X - button_OK.Width - 10, button_Cancel.Location.Y);
            ApplyUIStyle();
        }

        private void ApplyUIStyle()
        {
            if (eAPHelper.GetCurrentUITheme() == UIStyle.Consumer)
            {
                label_DiscFinish.ForeColor = Color.FromArgb(0, 0, 0);
            }
            else
            {
                label_DiscFinish.ForeColor = Color.FromArgb(2, 41, 68);
            }
            pictureBox1.Image = DPIGraphicResource.InfoIconInfo;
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
