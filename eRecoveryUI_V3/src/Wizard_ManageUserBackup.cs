/*
 * Shows the backup points stored on a chosen drive and lets the user delete or rename one, talking
 * to the main program only through window messages. The constructor sends this window's handle to
 * the main program and asks it for partition data. The reply arrives as WM_COPYDATA and is parsed
 * into ALL_Drive, whose order matches the combo box entries. Picking a drive sends its disk and
 * partition numbers and a history request, and the returned list is parsed into AllUBKHistory and
 * the list view. Delete and rename send the packed drive id first, then the row index kept in
 * nIndex, then the command.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Framework.UIComponent;
using Framework.Utility;
using eRecoveryUI_V3.TextResource;
using Framework.Library.Enum;

namespace eRecoveryUI_V3
{
    /// <summary>
    /// UI to manage user backup image
    /// </summary>
    public partial class Wizard_ManageUserBackup : FormEx
    {
        /// <summary>
        /// handle of main program
        /// </summary>
        private int eRyMainHwndHandle;
        /// <summary>
        /// save all physical drives data
        /// </summary>
        private List<ERY_HDD_INFO> All_HDD_Drive;
        /// <summary>
        /// all backup histories in selected drive
        /// </summary>
        private List<ERY_UBKHistoryItem> AllUBKHistory;
        /// <summary>
        /// save all drives data
        /// </summary>
        private List<ERY_Drive> ALL_Drive;
        /// <summary>
        /// UI for deleting backup point
        /// </summary>
        private DLG_DelBKWait DelBKWait;
        /// <summary>
        /// make sure the ui is opend from burnassistant
        /// </summary>
        public bool bIsHDD;
        /// <summary>
        /// location of the parent form
        /// </summary>
        private Point ParentFormLocation;
        /// <summary>
        /// size of the parent form
        /// </summary>
        private Size ParentFormSize;
        /// <summary>
        /// Shared by every instance and overwritten by each InitialUIStyle call; when it reads
        /// D120, the list columns are widened.
        /// </summary>
        static public DPISetting dpiSetting = DPISetting.D96;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="eRyMainHwnd">handle of main program</param>
        public Wizard_ManageUserBackup(int eRyMainHwnd, Point ParentLocation, Size ParntSize)
        {
            // Runs first because the steps after it touch designer controls and this.Handle, and
            // reading Handle creates the window handle if it does not exist yet.
            InitializeComponent();
            ParentFormLocation = ParentLocation;
            ParentFormSize = ParntSize;
            //save the handle value of eRecoveryMain
            eRyMainHwndHandle = eRyMainHwnd;
            //notify eRecovery Main my handle, so that it can send message to me
            eRyImport.PostMessage(eRyMainHwndHandle, (uint)IMsg.eRyWM_SYSTEM_INFO_MSG, (int)SystemInfoMsg.MSG_MY_WND_HANDLE_LPARAM, (int)this.Handle);

            // Each list starts out empty, so WndProc, ProcessUBKHistory and ProcessHDDInfo can
            // clear and fill them before any drive data has arrived.
            ALL_Drive = new List<ERY_Drive>();
            ALL_Drive.Clear();
            All_HDD_Drive = new List<ERY_HDD_INFO>();
            All_HDD_Drive.Clear();
            AllUBKHistory = new List<ERY_UBKHistoryItem>();
            AllUBKHistory.Clear();
            // Runs before any data request, so the list view and buttons stay disabled until a
            // history reply fills the list.
            InitialUIStyle(ParentLocation, ParntSize);
            // PostMessage only queues the request, so the drive list appears later, when the reply
            // reaches WndProc and goes to ProcessHDDInfo.
            LoadDeviceInfo();
        }//Wizard_ManageUserBackup
        /// <summary>
        /// Override default method
        /// </summary>
        /// <param name="msg">windows messages</param>
        protected override void WndProc(ref System.Windows.Forms.Message msg)
        {
            // Routes the main program's messages to their handlers, then passes every message,
            // handled or not, to the base class.
            switch (msg.Msg)
            {
                // For WM_COPYDATA the code compares WParam with a message id to decide which
                // parser gets LParam; any other WParam value is ignored here.
                case (int)Framework.Utility.IMsg.WM_COPYDATA:
                    // Partition data arrives in reply to the LoadDeviceInfo request.
                    if (msg.WParam.ToInt32() == (int)BackupMsg.MSG_PARTITION_DRIVE_INFO_UNICODE_STR_LPARAM)
                    {
                        ProcessHDDInfo(msg.WParam, msg.LParam);
                    }
                    else if (msg.WParam.ToInt32() == (int)BackupMsg.MSG_UBK_HISTORY_INFO_UNICODE_STR_LPARAM)
                    {
                        // History data arrives in reply to the request posted by
                        // GetUserBackupHistory.
                        ProcessUBKHistory(msg.WParam, msg.LParam);
                    }
                    break;
                // The handler reads both words as Int32, so only their low 32 bits matter.
                case (int)Framework.Utility.IMsg.eRyWM_SYSTEM_INFO_MSG:
                    ProcessSystemInfoMsg(msg.WParam.ToInt32(), msg.LParam.ToInt32());
                    break;
                // Results of history and delete requests arrive here and can close the wait dialog
                // shown by button_Delete_Click.
                case (int)Framework.Utility.IMsg.eRyWM_BACKUP_MSG:
                    ProcessBackupMessage(msg.WParam.ToInt32(), msg.LParam.ToInt32());
                    break;
            }//switch

            // Runs for every message, including the ones handled above, so the form keeps its
            // normal message processing.
            base.WndProc(ref msg);
        }// WndProc

        /// <summary>
        /// process messages about NB information  from eRecovery Main
        /// </summary>
        /// <param name="WParamValue">WPARAM</param>
        /// <param name="LParamValue">LPARAM</param>
        private void ProcessSystemInfoMsg(Int32 WParamValue, Int32 LParamValue)
        {
            // Replies to an AC-on notice by sending the "ack my handle" code, and to an AC-off
            // notice by sending "ack no handle". Any other code gets no reply.
            if (WParamValue == (int)SystemInfoMsg.MSG_AC_POWER_ON_LPARAM)
            {
                eRyImport.PostMessage(eRyMainHwndHandle, (uint)IMsg.eRyWM_SYSTEM_INFO_MSG, (int)SystemInfoMsg.MSG_ACK_MY_WND_HANDLE_LPARAM, 0);
            }// AC on
            else if (WParamValue == (int)SystemInfoMsg.MSG_AC_POWER_OFF_LPARAM)
            {
                eRyImport.PostMessage(eRyMainHwndHandle, (uint)IMsg.eRyWM_SYSTEM_INFO_MSG, (int)SystemInfoMsg.MSG_ACK_NO_WND_HANDLE_LPARAM, 0);
            }// AC off

            return;
        }//ProcessSystemInfoMsg

        /// <summary>
        /// process messages about backup from eRecovery Main
        /// </summary>
        /// <param name="WParamValue">WPARAM</param>
        /// <param name="LParamValue">LPARAM</param>
        private void ProcessBackupMessage(Int32 WParamValue, Int32 LParamValue)
        {
            // WParam names the event and LParam carries a success or fail code. Both delete cases
            // close DelBKWait when it is set and then ask again for the history of the selected
            // drive.
            switch (WParamValue)
            {
                // A fail result here asks again for the history, and a success result does
                // nothing.
                case (int)BackupMsg.MSG_NO_USER_BACKUP:
                    if (LParamValue == (int)ResultMsg.MSG_RESULT_SUCCESS)
                    {
                        DoNothing();
                    }
                    else if (LParamValue == (int)ResultMsg.MSG_RESULT_FAIL)
                    {
                        GetUserBackupHistory();
                    }
                    break;
                // Only a success result closes the wait dialog and reloads the list. A fail result
                // leaves the dialog open.
                case (int)BackupMsg.MSG_DEL_OLD_UBK_FAIL:
                    if (LParamValue == (int)ResultMsg.MSG_RESULT_FAIL)
                    {
                        DoNothing();
                    }
                    else if (LParamValue == (int)ResultMsg.MSG_RESULT_SUCCESS)
                    {
                        // DelBKWait is null until the first delete, so this check keeps a result
                        // that arrives with no wait dialog from causing a null dereference.
                        if (DelBKWait != null)
                        {
                            // bClose is set before Close on the same dialog object that
                            // button_Delete_Click created.
                            DelBKWait.bClose = true;
                            DelBKWait.Close();
                        }
                        GetUserBackupHistory();
                    }
                    break;
                // Closes the wait dialog and reloads the history whatever LParam holds.
                case (int)BackupMsg.MSG_DEL_UBK_FAIL:
                    if (DelBKWait != null)
                    {
                        DelBKWait.bClose = true;
                        DelBKWait.Close();
                    }
                    GetUserBackupHistory();
                    break;
            }
        }//ProcessBackupMessage
        /// <summary>
        /// do nothing
        /// </summary>
        private void DoNothing()
        {
        }
        /// <summary>
        /// process user backup history message
        /// </summary>
        /// <param name="WParam">WPARAM</param>
        /// <param name="LParam">LPARAM</param>
        private void ProcessUBKHistory(IntPtr WParam, IntPtr LParam)
        {
            // Every reply replaces the old history completely. An empty string leaves the list
            // empty and the buttons as they were, and GetUserBackupHistory has already disabled
            // them before it asked.
            string strInfo = "";
            BaseFunction baseFunc = new BaseFunction();
            //source comes from itself
            strInfo = baseFunc.ConvertMsgToString(LParam);
            //clear the previous data
            AllUBKHistory.Clear();
            listView_BackupHistory.Items.Clear();
            //if no volume
            if (strInfo != "")
            {
                //information
                listView_BackupHistory.Enabled = true;
                // Counts the records parsed so far. The first record is typed full and every later
                // one fast.
                Int32 nSeg = 0;
                while (strInfo != "")
                {
                    ERY_UBKHistoryItem OneUBKHistory = new ERY_UBKHistoryItem();
                    string strItemInfo = "";
                    // Records are split on "_&S#_" and fields on "_&E!_". Example:
                    // "Img1_&E!_D1_&E!_2048_&S#_Img2_&E!_D2_&E!_512" gives two records, Img1
                    // (full, 2048) and Img2 (fast, 512).
                    if (strInfo.Contains("_&S#_"))
                    {//seperate every item				
                        strItemInfo = strInfo.Substring(0, strInfo.IndexOf("_&S#_"));
                    }//if
                    else
                    {
                        strItemInfo = strInfo;
                    }//else
                    // Holds the record's length before the field loop eats strItemInfo. The outer
                    // loop uses it to find where the next record starts.
                    Int32 nLength = strItemInfo.Length;
                    Int32 nComponent = 0;
                    // Each pass removes one field and its separator. When no separator is left,
                    // the whole remaining text is the last field and the loop ends.
                    while (strItemInfo != "")
                    {
                        string strComponent = "";
                        if (strItemInfo.Contains("_&E!_"))
                        {
                            strComponent = strItemInfo.Substring(0, strItemInfo.IndexOf("_&E!_"));
                        }//if
                        else
                        {
                            strComponent = strItemInfo;
                        }//else
                        // Field order is name, date, size. Fields after the third are counted but
                        // not stored.
                        switch (nComponent)
                        {	//different data
                            case 0:	//Name
                                OneUBKHistory.strName = strComponent;
                                break;
                            case 1:	//BkDate
                                OneUBKHistory.strDate = strComponent;
                                break;
                            case 2: //BkSize
                                // A size field that is not an integer makes int.Parse throw, and
                                // the throw leaves this method before the list view is filled.
                                OneUBKHistory.nSize = int.Parse(strComponent);
                                break;
                        }//switch data
                        //next item
                        nComponent++;

                        // Points just past the first field separator. For "Img1_&E!_D1_&E!_2048"
                        // nStart is 4+5=9, which leaves "D1_&E!_2048".
                        Int32 nStart = 0;
                        if (strItemInfo.IndexOf("_&E!_") != -1)
                        {
                            nStart = strItemInfo.IndexOf("_&E!_") + "_&E!_".Length;
                        }//if
                        else
                        {
                            nStart = 0;
                        }//else
                        // nEnd is the count of characters after the separator, so
                        // Substring(nStart, nEnd) keeps the rest of the record.
                        Int32 nEnd = strItemInfo.Length - nStart;
                        // When the field is the whole remaining text, there is no separator left
                        // and this was the last field.
                        if (strComponent != strItemInfo)
                        {
                            strItemInfo = strItemInfo.Substring(nStart, nEnd);
                        }//if
                        else
                        {
                            strItemInfo = "";
                        }//else

                    }//while every
                    //Fast or Full
                    if (nSeg == 0)
                    {
                        // Only the order in the reply sets the type: index 0 is full and the rest
                        // are fast.
                        OneUBKHistory.nType = (int)BKType.TYPE_FULL;
                    }//if first one is full
                    else
                    {
                        OneUBKHistory.nType = (int)BKType.TYPE_FAST;
                    }//else

                    AllUBKHistory.Add(OneUBKHistory);
                    //next one
                    Int32 nItemHeadPos = nLength + "_&S#_".Length;
                    // Uses the length saved before parsing. For the example, the first record is
                    // 20 long, so the next one starts at 25 and 45-20-5=20 characters remain.
                    Int32 nRemainLength = strInfo.Length - nLength - "_&S#_".Length;
                    // Zero or less means this was the last record, including a record followed by
                    // a trailing "_&S#_".
                    if (nRemainLength > 0)
                    {
                        strInfo = strInfo.Substring(nItemHeadPos, nRemainLength);
                    }//if
                    else
                    {
                        strInfo = "";
                    }//else

                    // Counted per record, so the full-versus-fast choice above depends on the
                    // position in the reply.
                    nSeg++;
                }//while
                //all items have been read and store them in nAllUBKHistory

                listView_BackupHistory.Items.Clear();
                // Buttons are enabled only when at least one record was parsed.
                if (AllUBKHistory.Count > 0)
                {
                    listView_BackupHistory.Enabled = true;
                    button_Delete.Enabled = true;
                    button_Rename.Enabled = true;
                    button_BurnDisc.Enabled = true;
                    foreach (ERY_UBKHistoryItem OneUBKInfo in AllUBKHistory)
                    {

                        Framework.UIComponent.ListViewItem OneListViewItem = new Framework.UIComponent.ListViewItem(OneUBKInfo.strName);
                        OneListViewItem.SubItems.Add(OneUBKInfo.strDate);
                        // Divides the size by 1024 and shows two decimals, so a size of 2048 shows
                        // as "2.00GB" and 512 shows as "0.50GB".
                        double nGBSize = OneUBKInfo.nSize / 1024.0;
                        OneListViewItem.SubItems.Add(nGBSize.ToString("0.00") + "GB");
                        //check the type
                        if (OneUBKInfo.nType == (int)BKType.TYPE_FULL)
                        {//full backup
                            OneListViewItem.SubItems.Add(MyTextResource.UBK_FULL);
                        }
                        else if (OneUBKInfo.nType == (int)BKType.TYPE_FAST)
                        {//fast backup
                            OneListViewItem.SubItems.Add(MyTextResource.UBK_FAST);
                        }
                        listView_BackupHistory.Items.Add(OneListViewItem);
                    }//foreach all UBK items
                    // Selecting the first row raises ItemSelectionChanged, which sets nIndex to 0
                    // so delete and rename have a target without a click.
                    listView_BackupHistory.Items[0].Selected = true;
                }//if
            }//if
        }//ProcessUBKHistory

        /// <summary>
        /// process device information from engn server
        /// </summary>
        /// <param name="WParam">WPARAM</param>
        /// <param name="LParam">LPARAM</param>
        private void ProcessHDDInfo(IntPtr WParam, IntPtr LParam)
        {
            // Rebuilds both drive lists from the reply. Each record holds disk number, partition
            // number, drive letter, label and status, in that order.
            string strInfo = "";
            BaseFunction baseFunc = new BaseFunction();
            //source comes from itself
            strInfo = baseFunc.ConvertMsgToString(LParam);
            // Clearing both lists first means an empty reply leaves the combo box empty after
            // ShowAllDrive.
            All_HDD_Drive.Clear();
            ALL_Drive.Clear();
            if (strInfo != "")
            {
                while (strInfo != "")
                {
                    ERY_HDD_INFO Info = new ERY_HDD_INFO();
                    string strItemInfo = "";
                    if (strInfo.Contains("_&S#_"))
                    {//seperate every item				
                        strItemInfo = strInfo.Substring(0, strInfo.IndexOf("_&S#_"));
                    }//if
                    else
                    {
                        strItemInfo = strInfo;
                    }//else
                    Int32 nLength = strItemInfo.Length;
                    Int32 nComponent = 0;
                    while (strItemInfo != "")
                    {
                        string strComponent = "";
                        if (strItemInfo.Contains("_&E!_"))
                        {
                            strComponent = strItemInfo.Substring(0, strItemInfo.IndexOf("_&E!_"));
                        }//if
                        else
                        {
                            strComponent = strItemInfo;
                        }//else
                        // A disk, partition or status field that is not an integer makes int.Parse
                        // throw, and the drive lists then stay partly filled.
                        switch (nComponent)
                        {	//push into different structure
                            case 0:	//disk number
                                Info.nDiskNumber = int.Parse(strComponent);
                                break;
                            case 1:	//partition number
                                Info.nPartitionNumber = int.Parse(strComponent);
                                break;
                            case 2:	//drive letter
                                Info.strDriveLetter = strComponent;
                                break;
                            case 3: // drive label
                                Info.strDriveLabel = strComponent;
                                break;
                            case 4: // drive status
                                Info.nStatus = int.Parse(strComponent);
                                break;
                        }//switch data
                        //next item
                        nComponent++;

                        Int32 nStart = 0;
                        if (strItemInfo.IndexOf("_&E!_") != -1)
                        {
                            nStart = strItemInfo.IndexOf("_&E!_") + "_&E!_".Length;
                        }//if
                        else
                        {
                            nStart = 0;
                        }//else
                        Int32 nEnd = strItemInfo.Length - nStart;
                        if (strComponent != strItemInfo)
                        {
                            strItemInfo = strItemInfo.Substring(nStart, nEnd);
                        }//if
                        else
                        {
                            strItemInfo = "";
                        }//else

                    }//while every
                    // Every parsed partition is kept here before filtering. Only ALL_Drive is
                    // shown and indexed by the combo box.
                    All_HDD_Drive.Add(Info);
                    //next one
                    Int32 nItemHeadPos = nLength + "_&S#_".Length;
                    Int32 nRemainLength = strInfo.Length - nLength - "_&S#_".Length;
                    if (nRemainLength > 0)
                    {
                        strInfo = strInfo.Substring(nItemHeadPos, nRemainLength);
                    }//if
                    else
                    {
                        strInfo = "";
                    }//else
                }//while
            }//if
            // Keeps only partitions whose status is not STATUS_DATA and marks each one as a
            // hard-disk entry that is not a burn device, with optical id -1.
            foreach (ERY_HDD_INFO OneDriveInfo in All_HDD_Drive)
            {
                // Leaving out STATUS_DATA partitions keeps them out of the combo box, and so out
                // of history, delete and rename requests.
                if (OneDriveInfo.nStatus != (int)DRIVE_STATUS.STATUS_DATA)
                {
                    ERY_Drive OneDrive = new ERY_Drive();
                    OneDrive.strDriveName = OneDriveInfo.strDriveLabel;
                    OneDrive.strDriveLetter = OneDriveInfo.strDriveLetter;
                    OneDrive.nDiskNumber = OneDriveInfo.nDiskNumber;
                    OneDrive.nPartitionNumber = OneDriveInfo.nPartitionNumber;
                    OneDrive.bIsHDD = true;
                    OneDrive.nODDid = -1;
                    OneDrive.bIsBurnDevice = false;
                    ALL_Drive.Add(OneDrive);
                }//if
            }//foreach
            // Built after ALL_Drive is complete, because the combo box index is used as an index
            // into ALL_Drive.
            ShowAllDrive();
        }

        /// <summary>
        /// show all drive information on combobox
        /// </summary>
        private void ShowAllDrive()
        {
            // Starts at -1 and is pre-incremented, so entries are inserted at 0, 1, 2 … in the
            // same order as ALL_Drive.
            int nCount = -1;
            comboBox_Backup.Items.Clear();
            foreach (ERY_Drive OneDrive in ALL_Drive)
            {
                Framework.UIComponent.Utility.ImageItem OneItem = new Framework.UIComponent.Utility.ImageItem(OneDrive.strDriveName + " (" + OneDrive.strDriveLetter + ")", DPIGraphicResource.DataDrive);
                // Each entry's text is the label with the letter in parentheses. For a drive
                // labelled "Data" with letter "D:", the entry reads "Data (D:)".
                comboBox_Backup.Items.Insert(++nCount, OneItem);

            }//foreach
            comboBox_Backup.Refresh();
            // Selecting index 0 raises SelectedIndexChanged, which requests the first drive's
            // history without any user action.
            if (comboBox_Backup.Items.Count >= 1)
            {
                comboBox_Backup.SelectedIndex = 0;
            }
        }
        /// <summary>
        /// initial ui style
        /// </summary>
        /// <param name="ParentLocation">UI's parent form location</param>
        /// <param name="ParentSize">UI's parent form size</param>
        private void InitialUIStyle(Point ParentLocation, Size ParentSize)
        {
            //window position
            Location = new Point(ParentLocation.X + ParentSize.Width / 2 - this.Width / 2, ParentLocation.Y + ParentSize.Height / 2 - this.Height / 2);
            //icon
            AppImage = DPIGraphicResource.IconMakeBackup;
            AppTextImage = null;
            //string
            AppText = MyTextResource.MANAGE_UBK;
            // Matches the single image given to each combo box entry in ShowAllDrive.
            comboBox_Backup.ImageCount = 1;
            this.colHeader_Name.Text = MyTextResource.BackupMain_Name;
            this.colHeader_Time.Text = MyTextResource.BackupMain_Time;
            this.colHeader_Size.Text = MyTextResource.BackupMain_Size;
            this.colHeader_Type.Text = MyTextResource.BackupMain_Type;
            // Everything stays disabled until ProcessUBKHistory receives at least one record.
            listView_BackupHistory.Enabled = false;
            button_Delete.Enabled = false;
            button_Rename.Enabled = false;
            button_BurnDisc.Enabled = false;
            //position adjust
            button_BurnDisc.Location = new Point((listView_BackupHistory.Location.X + listView_BackupHistory.Width) - button_BurnDisc.Width, button_BurnDisc.Location.Y);
            // Rename and Delete are then placed leftward, each 10 pixels from the button to its
            // right, on Burn Disc's row.
            button_Rename.Location = new Point(button_BurnDisc.Location.X - button_Rename.Width - 10, button_BurnDisc.Location.Y);
            button_Delete.Location = new Point(button_Rename.Location.X - button_Delete.Width - 10, button_Rename.Location.Y);

            // Reads the current DPI setting into the shared static field.
            dpiSetting = eAPHelper.GetDPISetting();
            if (dpiSetting == Framework.Library.Enum.DPISetting.D120)
            {
                // At D120 each column width is scaled by 1.25 and truncated, so 100 becomes 125
                // and 90 becomes 112.
                listView_BackupHistory.Columns[0].Width = (int)(listView_BackupHistory.Columns[0].Width * 1.25);
                listView_BackupHistory.Columns[1].Width = (int)(listView_BackupHistory.Columns[1].Width * 1.25);
                listView_BackupHistory.Columns[2].Width = (int)(listView_BackupHistory.Columns[2].Width * 1.25);
                listView_BackupHistory.Columns[3].Width = (int)(listView_BackupHistory.Columns[3].Width * 1.25);

            }

            //apply ui style
            ApplyUIStyle();
        }
        /// <summary>
        /// apply ui style
        /// </summary>
        private void ApplyUIStyle()
        {
            //color
            if (eAPHelper.GetCurrentUITheme() == UIStyle.Consumer)
            {
                // The Consumer theme uses black label text, and any other theme uses the dark blue
                // the designer sets.
                this.labBackPoint.ForeColor = this.labDest.ForeColor = Color.FromArgb(0, 0, 0);
            }//if
            else
            {
                this.labBackPoint.ForeColor = this.labDest.ForeColor = Color.FromArgb(2, 41, 68);
            }//else
        }//ApplyUIStyle
        /// <summary>
        /// let main program load device information
        /// </summary>
        private void LoadDeviceInfo()
        {
            // Asks the main program for partition data. The reply comes back as WM_COPYDATA, and
            // WndProc passes it to ProcessHDDInfo.
            eRyImport.PostMessage(eRyMainHwndHandle, (uint)IMsg.eRyWM_SYSTEM_INFO_MSG, (int)SystemInfoMsg.MSG_HDD_PARTITION_DATA_UNICODE_STR_LPARAM, 0);
        }
        /// <summary>
        /// select one available drive for user
        /// </summary>
        /// <param name="sender">any object</param>
        /// <param name="e">any event argument</param>
        private void comboBox_Backup_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Runs for each selection change, including the one ShowAllDrive makes after loading
            // drives.
            GetUserBackupHistory();
        }
        /// <summary>
        /// get user backup history of selected drive
        /// </summary>
        private void GetUserBackupHistory()
        {
            // Everything is disabled until a reply arrives, so nothing acts on the previous
            // drive's list meanwhile.
            listView_BackupHistory.Enabled = false;
            button_Delete.Enabled = false;
            button_Rename.Enabled = false;
            button_BurnDisc.Enabled = false;
            // The combo box index is used directly as an array index, which depends on the box and
            // ALL_Drive keeping the same order.
            ERY_Drive[] Items = ALL_Drive.ToArray();
            // Index -1 means nothing is selected, and then no request is sent.
            if ((comboBox_Backup.SelectedIndex >= 0) && (Items[comboBox_Backup.SelectedIndex].bIsHDD == true))
            {
                BaseFunction baseFun = new BaseFunction();
                // For a locked drive the user sees a notice, the list is cleared and no request is
                // sent, so the buttons stay disabled.
                if (baseFun.IsLocked(Items[comboBox_Backup.SelectedIndex].strDriveLetter))
                {
                    Dlg_DeviceNotAvailable Dialog = new Dlg_DeviceNotAvailable();
                    Dialog.ShowDialog(this);
                    listView_BackupHistory.Items.Clear();
                    return;
                }
                // Packs the disk number into the upper 16 bits and the partition into the lower
                // 16. Disk 1, partition 3 gives 65536+3 = 65539.
                Int32 MsgValue = Items[comboBox_Backup.SelectedIndex].nDiskNumber * 65536 + Items[comboBox_Backup.SelectedIndex].nPartitionNumber;
                // The destination id is posted before the history request so that the request
                // applies to this drive.
                eRyImport.PostMessage(eRyMainHwndHandle, (uint)IMsg.eRyWM_BACKUP_MSG, (int)BackupMsg.MSG_SET_DEST_ID_LPARAM, MsgValue);
                eRyImport.PostMessage(eRyMainHwndHandle, (uint)IMsg.eRyWM_BACKUP_MSG, (int)BackupMsg.MSG_GET_UBK_HISTORY_LPARAM, 0);
            }//if
        }//GetUserBackupHistory
        /// <summary>
        /// respond to button delete click event
        /// </summary>
        /// <param name="sender">any object</param>
        /// <param name="e">any event argument</param>
        private void button_Delete_Click(object sender, EventArgs e)
        {
            // Needs both a selected drive and a selected row. The row actually sent is nIndex, the
            // last selected index.
            if ((comboBox_Backup.SelectedIndex >= 0) && (listView_BackupHistory.SelectedItems.Count > 0))
            {
                //two ways
                DLG_DeleteBackupPoint DelBackup = new DLG_DeleteBackupPoint();
                // Only a Yes result goes on to delete anything.
                DelBackup.ShowDialog(this);
                if (DelBackup.DialogResult == System.Windows.Forms.DialogResult.Yes)
                {
                    ERY_Drive[] Items = ALL_Drive.ToArray();

                    Int32 MsgValue = Items[comboBox_Backup.SelectedIndex].nDiskNumber * 65536 + Items[comboBox_Backup.SelectedIndex].nPartitionNumber;
                    eRyImport.PostMessage(eRyMainHwndHandle, (uint)IMsg.eRyWM_BACKUP_MSG, (int)BackupMsg.MSG_SET_DEST_ID_LPARAM, MsgValue);
                    
                    // Order matters: destination, then the row index, then the delete command.
                    eRyImport.PostMessage(eRyMainHwndHandle, (uint)IMsg.eRyWM_BACKUP_MSG, (int)BackupMsg.MSG_DEL_UBK_INDEX_LPARAM, nIndex);
                    eRyImport.PostMessage(eRyMainHwndHandle, (uint)IMsg.eRyWM_BACKUP_MSG, (int)BackupMsg.MSG_DEL_UBK_LPARAM, 0);
                    // Action 17 (SPI_SETSCREENSAVEACTIVE) with 0 turns the screen saver off while
                    // deletion runs. ES_SYSTEM_REQUIRED with ES_CONTINUOUS keeps the system from
                    // sleeping until cleared.
                    eRyImport.SystemParametersInfo(17, 0, 0, 0);   // SPI_SETSCREENSAVEACTIVE
                    eRyImport.SetThreadExecutionState(eRyImport.EXECUTION_STATE.ES_SYSTEM_REQUIRED | eRyImport.EXECUTION_STATE.ES_CONTINUOUS);
                    // Kept in a field so that ProcessBackupMessage can close it when the main
                    // program reports the result.
                    DelBKWait = new DLG_DelBKWait();
                    DelBKWait.bClose = false;
                    // Blocks here while the modal loop keeps dispatching messages. WndProc can
                    // therefore process the result and close this dialog, and that close ends the
                    // wait.
                    DelBKWait.ShowDialog(this);
                    // Once the wait dialog has closed, the screen saver is turned back on with
                    // value 1.
                    eRyImport.SystemParametersInfo(17, 1, 0, 0);   // SPI_SETSCREENSAVEACTIVE
                    eRyImport.SetThreadExecutionState(eRyImport.EXECUTION_STATE.ES_CONTINUOUS);   // 系統恢復正常, 恢復系統update
                }//if
            }//if
        }//button_Delete_Click
        /// <summary>
        /// respond to button rename click event
        /// </summary>
        /// <param name="sender">any object</param>
        /// <param name="e">any event argument</param>
        private void button_Rename_Click(object sender, EventArgs e)
        {
            // The old name comes from the first column of the selected row and is shown to the
            // rename dialog.
            string strOldName = "";
            string strNewName = "";
            if ((comboBox_Backup.SelectedIndex >= 0) && (listView_BackupHistory.SelectedItems.Count > 0))
            {
                ERY_Drive[] Items = ALL_Drive.ToArray();

                strOldName = listView_BackupHistory.SelectedItems[0].SubItems[0].Text;

                DLG_RenameBackupPoint Rename = new DLG_RenameBackupPoint(strOldName);
                Rename.ShowDialog(this);
                // Only OK supplies a new name, and Cancel returns without sending anything.
                if (Rename.DialogResult == System.Windows.Forms.DialogResult.OK)
                {
                    strNewName = Rename.outnewName;
                }
                else if (Rename.DialogResult == System.Windows.Forms.DialogResult.Cancel)
                {
                    //cancel
                    return;
                }
                // Same disk and partition packing as the delete and history requests, and it is
                // sent first so the rename applies to this drive.
                Int32 MsgValue = Items[comboBox_Backup.SelectedIndex].nDiskNumber * 65536 + Items[comboBox_Backup.SelectedIndex].nPartitionNumber;
                eRyImport.PostMessage(eRyMainHwndHandle, (uint)IMsg.eRyWM_BACKUP_MSG, (int)BackupMsg.MSG_SET_DEST_ID_LPARAM, MsgValue);

                //Send name 
                BaseFunction baseFunc = new BaseFunction();
                
                // The new name goes as a string message before the index and the rename command.
                baseFunc.SendMessageString(eRyMainHwndHandle, (int)BackupMsg.MSG_SET_NEW_NAME_UNICODE_STR_LPARAM, strNewName);
                eRyImport.PostMessage(eRyMainHwndHandle, (uint)IMsg.eRyWM_BACKUP_MSG, (int)BackupMsg.MSG_RENAME_UBK_INDEX_LPARAM, nIndex);
                eRyImport.PostMessage(eRyMainHwndHandle, (uint)IMsg.eRyWM_BACKUP_MSG, (int)BackupMsg.MSG_RENAME_UBK_LPARAM, 0);
                
            }//if
        }//button_Rename_Click
        /// <summary>
        /// respond to button burn disc click event
        /// </summary>
        /// <param name="sender">any object</param>
        /// <param name="e">any event argument</param>
        private void button_BurnDisc_Click(object sender, EventArgs e)
        {
            // Sets this form's DialogResult to Yes, which closes a form shown with ShowDialog and
            // gives the caller Yes.
            this.DialogResult = System.Windows.Forms.DialogResult.Yes;
        }//button_BurnDisc_Click

        /// <summary>
        /// Holds the index of the most recently selected row and starts at -1. Delete and rename
        /// send it as the target backup point.
        /// </summary>
        int nIndex = -1;
        /// <summary>
        /// respond to item select event
        /// </summary>
        /// <param name="sender">any oject</param>
        /// <param name="e">any event argument</param>
        private void listView_BackupHistory_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            // Deselection events leave nIndex unchanged, so only a newly selected row updates it.
            if (e.IsSelected)
            {
                nIndex = e.ItemIndex;
            }
        }
    }//class Wizard_ManageUserBackup
}//namespace eRecoveryUI_V3
