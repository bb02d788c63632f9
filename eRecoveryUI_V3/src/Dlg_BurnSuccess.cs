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
    /// Shown when the engine reports the whole burn finished (60218 gives 1): how many discs were
    /// burned (the engine's 60217 reply) and the name they carry.
    /// </summary>
    public partial class Dlg_BurnSuccess : Dialog
    {
        public Dlg_BurnSuccess(int DiscNum, BURN_FUNC_ENUM BurnFuncEnum)
        {
            InitializeComponent();
            InitialUIStyle();

            // Each "%s" is replaced in turn: the disc count, then the disc label twice.
            string szText = MyTextResource.Burn_Success;
            string[] szValues = new string[] { DiscNum.ToString(), GetDiscLabel(BurnFuncEnum), GetDiscLabel(BurnFuncEnum) };
            foreach (string szValue in szValues)
            {
                int Index = szText.IndexOf(eRyConstants.NUMBER_TOKEN);
                if (Index != -1)
                {
                    szText = szText.Remove(Index, eRyConstants.NUMBER_TOKEN.Length).Insert(Index, szValue);
                }
            }
            label_BurnSuccess.Text = szText;
        }

        /// <summary>
        /// The volume label the engine gives the discs of each burn kind, without its number.
        /// </summary>
        public static string GetDiscLabel(BURN_FUNC_ENUM BurnFuncEnum)
        {
            if (BurnFuncEnum == BURN_FUNC_ENUM.FACTORY || BurnFuncEnum == BURN_FUNC_ENUM.LAUNCH_FACTORY)
            {
                return eRyConstants.DISC_LABEL_FAC;
            }
            else if (BurnFuncEnum == BURN_FUNC_ENUM.APPLICATION)
            {
                return eRyConstants.DISC_LABEL_APP;
            }
            return eRyConstants.DISC_LABEL_UBK;
        }

        private void InitialUIStyle()
        {
            ApplyUIStyle();
        }

        private void ApplyUIStyle()
        {
            if (eAPHelper.GetCurrentUITheme() == UIStyle.Consumer)
            {
                label_BurnSuccess.ForeColor = Color.FromArgb(0, 0, 0);
            }
            else
            {
                label_BurnSuccess.ForeColor = Color.FromArgb(2, 41, 68);
            }
            pictureBox1.Image = DPIGraphicResource.InfoIconCheck;
        }

        private void button_OK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }
    }
}
