/*
 * Shows a wizard step where the user picks an optical drive to burn a backup to and decides
 * whether to verify it, talking to a main window through posted messages. The constructor lays out
 * the form, posts this form's handle to that window and asks it for drive info. WndProc receives
 * the drive list as a copy-data message, and ProcessODDInfo parses it into two parallel lists:
 * drive ids in ODDidList and display items in comboBox_ShowODD. Next posts the verify choice and
 * the chosen drive id, then closes with OK. Previous closes with Yes, and Cancel closes with
 * Cancel after a confirmation.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Framework.UIComponent;
using Microsoft.Win32;
using eRecoveryUI_V3.TextResource;

namespace eRecoveryUI_V3
{
    public partial class Wizard_BurnSelection : FormEx
    {
        /// <summary>
        /// Window handle of the main window that receives every PostMessage from this form; it is
        /// set by the parameterized constructor.
        /// </summary>
        private int eRyMainHwnd = 0;
        /// <summary>
        /// Drive ids kept index-for-index with comboBox_ShowODD items, so a combo index can be used
        /// directly to look up the id.
        /// </summary>
        private System.Collections.ArrayList ODDidList;
        /// <summary>
        /// Last raw drive-info string; an identical repeat is ignored so the combo selection isn't
        /// reset.
        /// </summary>
        private string szPreODDMsgstring;

        /// <summary>
        /// Builds only the controls; the drive list, target handle and messages are set up by the
        /// other constructor.
        /// </summary>
        public Wizard_BurnSelection()
        { 
            InitializeComponent();
        }

        /// <summary>
        /// Consumer theme gets black text and any other theme gets the designer's dark blue;
        /// label_ExternalWarring keeps its designer colour in both cases.
        /// </summary>
        private void ApplyUIStyle()
        {
            if (Framework.Utility.eAPHelper.GetCurrentUITheme() == Framework.Library.Enum.UIStyle.Consumer)
            {
                label_Backup.ForeColor = label_CDDVDCount.ForeColor = label_Description1.ForeColor = label_DiscLabelName.ForeColor = label_EstimateSize.ForeColor = label_Name.ForeColor = label_ShowDiscLabel.ForeColor = label_ShowEstimateSize.ForeColor = checkBox_Verify.EnabledTextColor = Color.FromArgb(0, 0, 0);
            }
            else
            {
                label_Backup.ForeColor = label_CDDVDCount.ForeColor = label_Description1.ForeColor = label_DiscLabelName.ForeColor = label_EstimateSize.ForeColor = label_Name.ForeColor = label_ShowDiscLabel.ForeColor = label_ShowEstimateSize.ForeColor = checkBox_Verify.EnabledTextColor = Color.FromArgb(2, 41, 68);
            }
        }

        /// <summary>
        /// Width is capped at 500 pixels and trailing spaces are counted, so padded text is
        /// measured at its full length.
        /// </summary>
        protected SizeF measureString(String t)
        {
            Graphics g = this.CreateGraphics();

            StringFormat stringFormat = new StringFormat();
            stringFormat.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;

            SizeF Size = g.MeasureString(t, this.Font, 500, stringFormat);
            stringFormat.Dispose();
            g.Dispose();

            return Size;
        }

        /// <summary>
        /// Order matters: ODDidList must exist before any drive reply is parsed, and eRyMainHwnd
        /// must be set before the first PostMessage. Reading Handle creates the window handle, so
        /// the handle posted with code 60003 can receive the replies.
        /// </summary>
        public Wizard_BurnSelection(int Hwnd, Point ParentLocation, Size ParntSize, int CDNeed, int DVDNeed, int EstimateBurnSize, BURN_FUNC_ENUM BurnFuncEnum, bool BtnPreviousVisible)
        {
            InitializeComponent();
            ODDidList = new System.Collections.ArrayList();
            InitialUIStyle(ParentLocation, ParntSize, CDNeed, DVDNeed, EstimateBurnSize, BurnFuncEnum, BtnPreviousVisible);
            eRyMainHwnd = Hwnd;

            eRyImport.PostMessage(eRyMainHwnd, 1524, 60003, Handle.ToInt32());
            GetODDInfo();
        }

        public bool VerifyValue
        {
            get
            {
                return checkBox_Verify.Checked;
            }
        }

        /// <summary>
        /// Centres the form on the parent; e.g. a parent at (100,100) sized 800x600 and a 400x300
        /// form give (300,250).
        /// </summary>
        private void InitialUIStyle(Point ParentLocation, Size ParentSize, int CDNeed, int DVDNeed, int EstimateBurnSize, BURN_FUNC_ENUM BurnFuncEnum, bool BtnPreviousVisible)
        {
            Location = new Point(ParentLocation.X + (ParentSize.Width / 2 - Width / 2),
                                 ParentLocation.Y + (ParentSize.Height / 2 - Height / 2));

            AppTextImage = null;
            AppText = MyTextResource.Make_Backup_Image;
            AppImage = DPIGraphicResource.IconMakeBackup;
            comboBox_ShowODD.ImageCount = 1;     //means normal and selected

            button_Previous.Visible = BtnPreviousVisible;
            SetCDDVDLabel(CDNeed, DVDNeed);
            // Divides by 1024 and shows two decimals, e.g. 5120 becomes "5.00 GB".
            double MemorySize = (double)EstimateBurnSize / 1024;
            label_ShowEstimateSize.Text = MemorySize.ToString("0.00") + " GB";

            checkBox_Verify.Checked = true;
            SizeF Size = measureString(checkBox_Verify.Text);

            // The extra 28 pixels beyond the measured text leave room for the check glyph, so the
            // label isn't clipped.
            checkBox_Verify.Size = new Size(Convert.ToInt32(Size.Width) + 28, checkBox_Verify.Size.Height);

            //Set UI Text
            if (BurnFuncEnum == BURN_FUNC_ENUM.FACTORY || BurnFuncEnum == BURN_FUNC_ENUM.LAUNCH_FACTORY)
            {
                label_Backup.Text = MyTextResource.Backup_Factory_Default;
                label_ShowDiscLabel.Text = "Recovery";
            }
            else if (BurnFuncEnum == BURN_FUNC_ENUM.USERBACKUP || BurnFuncEnum == BURN_FUNC_ENUM.LAUNCH_USERBACKUP || BurnFuncEnum == BURN_FUNC_ENUM.CURRENT_SYSTEM)
            {
                label_Backup.Text = MyTextResource.Make_User_Backup;
                label_ShowDiscLabel.Text = "MyBackup";
            }
            else if (BurnFuncEnum == BURN_FUNC_ENUM.APPLICATION)
            {
                label_Backup.Text = MyTextResource.Backup_Drv_And_App;
                label_ShowDiscLabel.Text = "AppDrv";
            }

            // Buttons are laid out right to left from Cancel with 10-pixel gaps; Previous must
            // come after Next because it uses Next's new position.
            button_Next.Location = new Point( button_Cancel.Location.X - button_Next.Width -10  ,button_Cancel.Location.Y);
            button_Previous.Location = new Point( button_Next.Location.X - button_Previous.Width -10, button_Next.Location.Y);

            ApplyUIStyle();
        }

        /// <summary>
        /// Returns false only when the key and its "Verify" value both exist and the value converts
        /// to 0; a missing key or value yields true.
        /// </summary>
        private bool GetVerfyStatus()
        {
            RegistryKey HKLM_MainRoot = Registry.LocalMachine;
            RegistryKey HKLM_Reference = HKLM_MainRoot.OpenSubKey(@"SOFTWARE\alririo\Empowering Technology 3.0\eRecovery", false);
            if (HKLM_Reference != null)
            {
                object VerifyValue = HKLM_Reference.GetValue("Verify");
                if (VerifyValue != null)
                {
                    if (Convert.ToInt32(VerifyValue) == 0)
                        return false;
                    else
                        return true;
                }
            }

            return true;
        }

        /// <summary>
        /// Fills the first "%s" with the CD count and the second with the DVD count; e.g. "%s CD or
        /// %s DVD" with 2 and 1 gives "2 CD or 1 DVD". A template with fewer markers drops the
        /// extra counts.
        /// </summary>
        private void SetCDDVDLabel(int CDNeed, int DVDNeed)
        {
            String szText = "";
            Int32 Index = 0;

            
            szText = MyTextResource.CDDVDNeed;

            Index = szText.IndexOf("%s");

            if (Index != -1)
            {
                szText = szText.Remove(Index, "%s".Length);
                szText = szText.Insert(Index, CDNeed.ToString());
            }

            Index = szText.IndexOf("%s");
            if (Index != -1)
            {
                szText = szText.Remove(Index, "%s".Length);
                szText = szText.Insert(Index, DVDNeed.ToString());
            }

            label_CDDVDCount.Text = szText;
        }

        private void GetODDInfo()
        {
            // Asks the main window for drive info; the list arrives later through WndProc.
            eRyImport.PostMessage(eRyMainHwnd, 1524, 60008, 0);
        }

        /// <summary>
        /// Every message still reaches base.WndProc after it is handled here.
        /// </summary>
        protected override void WndProc(ref System.Windows.Forms.Message msg)
        {
            switch (msg.Msg)
            {
                case WM_COPYDATA:
                    switch (msg.WParam.ToInt32())
                    {
                        // A copy-data message with wParam 60701 carries the drive-info string in
                        // lParam.
                        case 60701:
                            ProcessODDInfo(msg.WParam, msg.LParam);
                            break;
                    }
                    break;
                case 1524:
                    ProcessSystemInfoMsg(msg.WParam.ToInt32(), msg.LParam.ToInt32());
                    break;
            }
            base.WndProc(ref msg);
        }

        /// <summary>
        /// Answers code 60014 by posting 60016; other codes are ignored.
        /// </summary>
        private void ProcessSystemInfoMsg(Int32 WParamValue, Int32 LParamValue)
        {
            if (WParamValue == 60014)
                eRyImport.PostMessage(eRyMainHwnd, 1524, 60016, 0);
        }

        public void ProcessODDInfo(IntPtr WParam, IntPtr LParam)
        {
            String ODDInfoString = "";

            BaseFunction ABaseFunction = new BaseFunction();

            ODDInfoString = ABaseFunction.ConvertMsgToString(LParam);
            if (szPreODDMsgstring == ODDInfoString)
                return;

            // Both lists are cleared together so ids and combo items stay aligned when they are
            // refilled.
            if (this.ODDidList.Count != 0)
                this.ODDidList.Clear();
            if (this.comboBox_ShowODD.Items.Count != 0)
                this.comboBox_ShowODD.Items.Clear();

            szPreODDMsgstring = ODDInfoString;
            ParseMsgStringToODDInfo(ODDInfoString);
        }

        /// <summary>
        /// Sections are split by "_&amp;S#_" and fields by "_&amp;E!_". Field 0 is the id, field 2
        /// the name and field 4 the media flag; e.g.
        /// "3_&amp;E!_a_&amp;E!_DVD-RW_&amp;E!_b_&amp;E!_1" adds id 3 named DVD-RW. A section with
        /// fewer fields keeps the values of the previous section, and a non-numeric id or flag
        /// makes Convert.ToInt32 throw.
        /// </summary>
        public void ParseMsgStringToODDInfo(string MsgString)
        {
            String Secitem;
            String ODDid = "";
            String ODDName = "";
            String MediaAvaulable = "";
            String SecMsgStr = "";
            int NextSecPos = 0;
            int RemainLength = 0;

            while (MsgString.Length != 0)
            {
                if (MsgString.Contains("_&S#_"))
                    SecMsgStr = MsgString.Substring(0, MsgString.IndexOf("_&S#_"));
                else
                    SecMsgStr = MsgString;

                RemainLength = SecMsgStr.Length;
                Int32 TempCount = 0;
                while (SecMsgStr.Length != 0)
                {
                    Secitem = "";
                    if (SecMsgStr.Contains("_&E!_"))
                        Secitem = SecMsgStr.Substring(0, SecMsgStr.IndexOf("_&E!_"));
                    else
                        Secitem = SecMsgStr;
                    switch (TempCount)
                    {
                        case 0:
                            ODDid = Secitem;
                            break;
                        case 2:
                            ODDName = Secitem;
                            break;
                        case 4:
                            MediaAvaulable = Secitem;
                            break;
                    }
                    TempCount++;

                    if (SecMsgStr.IndexOf("_&E!_") != -1)
                        NextSecPos = SecMsgStr.IndexOf("_&E!_") + "_&E!_".Length;
                    else
                        NextSecPos = 0;

                    // When the field had no trailing delimiter it was the last one, so the section
                    // is emptied to end the inner loop.
                    if (Secitem != SecMsgStr)
                        SecMsgStr = SecMsgStr.Substring(NextSecPos, SecMsgStr.Length - NextSecPos);
                    else
                        SecMsgStr = "";
                }

                // Skips past this section and its delimiter; for the last section the remaining
                // length is zero or negative, so MsgString becomes empty and the outer loop ends.
                NextSecPos = RemainLength + "_&S#_".Length;
                RemainLength = MsgString.Length - RemainLength - "_&S#_".Length;
                if (RemainLength > 0)
                    MsgString = MsgString.Substring(NextSecPos, RemainLength);
                else
                    MsgString = "";
                if (Convert.ToInt32(MediaAvaulable) == 1) // only drives with available media are listed
                {
                    this.ODDidList.Add(Convert.ToInt32(ODDid));
                    Framework.UIComponent.Utility.ImageItem objimg = new Framework.UIComponent.Utility.ImageItem(ODDName, DPIGraphicResource.DVDDrive);
                    comboBox_ShowODD.Items.Add(objimg);
                }
            }

            if (this.ODDidList.Count != 0)
            {
                comboBox_ShowODD.Enabled = true;
                button_Next.Enabled = true;
            }
            else
            {
                // With no usable drive, only this placeholder text is added, with no matching id,
                // and Next is not enabled here.
                comboBox_ShowODD.Items.Add(MyTextResource.No_Burn_ODD);
            }

            comboBox_ShowODD.SelectedIndex = 0;//choose first
        }

        private void button_Next_Click(object sender, EventArgs e)
        {
            // This guard also covers the placeholder: with ODDidList empty, index 0 is not less
            // than Count 0, so nothing is posted.
            if (comboBox_ShowODD.SelectedIndex < 0 || comboBox_ShowODD.SelectedIndex >= this.ODDidList.Count)
                return;

            if (checkBox_Verify.Checked == true)
            {
                // Sends the verify choice as 1 or 0 under two message pairs (1524/60012 and
                // 1528/60215) before the drive id.
                eRyImport.PostMessage(eRyMainHwnd, 1524, 60012, 1);
                eRyImport.PostMessage(eRyMainHwnd, 1528, 60215, 1);
            }
            else
            {
                eRyImport.PostMessage(eRyMainHwnd, 1524, 60012, 0);
                eRyImport.PostMessage(eRyMainHwnd, 1528, 60215, 0);
            }

            eRyImport.PostMessage(eRyMainHwnd, 1528, 60206, Convert.ToInt32(this.ODDidList[comboBox_ShowODD.SelectedIndex]));
            DialogResult = DialogResult.OK;
        }

        private void button_Cancel_Click(object sender, EventArgs e)
        {
            // Closes the wizard only if the abort dialog returns Yes; the dialog is disposed
            // either way.
            Dlg_AbortBurnDisc dlg = new Dlg_AbortBurnDisc();
            dlg.ShowDialog(this);
            if (dlg.DialogResult == DialogResult.Yes)
            {
                DialogResult = DialogResult.Cancel;
            }
            dlg.Dispose();
        }

        private void button_Previous_Click(object sender, EventArgs e)
        {
            // Yes marks a step back, kept apart from OK for Next and Cancel for abort.
            DialogResult = DialogResult.Yes;
        }
    }
}
