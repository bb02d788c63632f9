using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Framework.UIComponent;
using Framework.Utility;
using eRecoveryUI_V3.TextResource;

namespace eRecoveryUI_V3
{
    /// <summary>
    /// First page of a user backup: the backup type and where it goes. The destinations are the
    /// partitions the engine lists (1524/60009, answered by WM_COPYDATA 60804) and the burners it
    /// lists (1524/60008, answered by 60701). On a partition the user picks a full backup, or an
    /// incremental one when the engine's list of backup points there (1525/60103, answered by
    /// 60601) is not empty. A burner gets the current system: it is imaged to the first partition
    /// and then burned by the caller. Next hands the engine the destination (1525/60121) and the
    /// type (1525/60107) and returns OK; Cancel returns Cancel.
    /// </summary>
    public partial class Wizard_CreateUserBackup : FormEx
    {
        ///the handle of eRecovery Main
        private int eRyMainHwndHandle;
        /// <summary>
        /// the destinations, in combo box order: partitions first, then burners
        /// </summary>
        private List<ERY_Drive> ALL_Drive;

        /// chosen backup type, valid after OK
        public BACKUP_POINT_TYPE_ENUM BackupTypeEnum;
        /// false when the destination is a burner
        public bool bIsHDD;
        /// drive letter of the destination ("D:")
        public string strDriveLetter;

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="eRyMainHwnd">handle of eRecovery Main</param>
        /// <param name="ParentLocation"></param>
        /// <param name="ParentSize"></param>
        public Wizard_CreateUserBackup(int eRyMainHwnd, Point ParentLocation, Size ParentSize)
        {
            InitializeComponent();
            eRyMainHwndHandle = eRyMainHwnd;
            ALL_Drive = new List<ERY_Drive>();
            BackupTypeEnum = BACKUP_POINT_TYPE_ENUM.UNKNOWN;
            bIsHDD = true;
            strDriveLetter = "";

            // The engine answers the window registered last (WP_REGISTERHANDLE).
            eRyImport.PostMessage(eRyMainHwndHandle, 1524, 60003, this.Handle.ToInt32());
            InitialUIStyle(ParentLocation, ParentSize);
            // WP_GET_PARTITIONINFO; the burners are asked for once the partitions are in.
            eRyImport.PostMessage(eRyMainHwndHandle, 1524, 60009, 0);
        }
        #endregion

        private void InitialUIStyle(Point ParentLocation, Size ParentSize)
        {
            //Set form location
            this.Location = new Point(ParentLocation.X + ParentSize.Width / 2 - this.Width / 2, ParentLocation.Y + ParentSize.Height / 2 - this.Height / 2);
            base.AppImage = DPIGraphicResource.IconMakeBackup;
            base.AppTextImage = null;
            base.AppText = MyTextResource.Make_User_Backup;
            comboBox_Dest.ImageCount = 1;
            ApplyUIStyle();
        }

        private void ApplyUIStyle()
        {
            if (eAPHelper.GetCurrentUITheme() == Framework.Library.Enum.UIStyle.Consumer)
            {
                this.labBackupType.ForeColor = this.labDest.ForeColor = this.radioButton_Full.ForeColor = this.radioButton_Incremental.ForeColor
                    = this.labFullDesp.ForeColor = this.labIncrementalDesp.ForeColor = Color.FromArgb(0, 0, 0);
            }
            else
            {
                this.labBackupType.ForeColor = this.labDest.ForeColor = this.radioButton_Full.ForeColor = this.radioButton_Incremental.ForeColor
                    = this.labFullDesp.ForeColor = this.labIncrementalDesp.ForeColor = Color.FromArgb(2, 41, 68);
            }
        }

        #region Engine messages
        protected override void WndProc(ref Message msg)
        {
            if (msg.Msg == WM_COPYDATA)
            {
                int nWParam = msg.WParam.ToInt32();
                if (nWParam == 60804 || nWParam == 60701 || nWParam == 60601)
                {
                    string strInfo = new BaseFunction().ConvertMsgToString(msg.LParam);
                    if (nWParam == 60804)       // WP_PARTITON_INFO
                    {
                        ProcessPartitionInfo(strInfo);
                    }
                    else if (nWParam == 60701)  // WP_ODD_INFO
                    {
                        ProcessODDInfo(strInfo);
                    }
                    else                        // WP_BACKUPPOINT_INFO
                    {
                        ProcessUBKHistory(strInfo);
                    }
                }
            }
            base.WndProc(ref msg);
        }

        /// <summary>
        /// Records "disk_&amp;E!_partition_&amp;E!_letter_&amp;E!_label_&amp;E!_status" separated by "_&amp;S#_".
        /// </summary>
        private static List<string[]> SplitRecords(string strInfo)
        {
            List<string[]> Records = new List<string[]>();
            foreach (string strItem in strInfo.Split(new string[] { eRyConstants.MESSAGE_STRUCT_TOKEN }, StringSplitOptions.RemoveEmptyEntries))
            {
                Records.Add(strItem.Split(new string[] { eRyConstants.MESSAGE_STRUCT_ELEMENT_TOKEN }, StringSplitOptions.None));
            }
            return Records;
        }

        private void ProcessPartitionInfo(string strInfo)
        {
            ALL_Drive.Clear();
            comboBox_Dest.Items.Clear();
            foreach (string[] Fields in SplitRecords(strInfo))
            {
                // The same partitions as the manage wizard lists.
                if (Fields.Length < 5 || int.Parse(Fields[4]) == (int)DRIVE_STATUS.STATUS_DATA)
                {
                    continue;
                }
                ERY_Drive OneDrive = new ERY_Drive();
                OneDrive.nDiskNumber = int.Parse(Fields[0]);
                OneDrive.nPartitionNumber = int.Parse(Fields[1]);
                OneDrive.strDriveLetter = Fields[2];
                OneDrive.strDriveName = Fields[3];
                OneDrive.bIsHDD = true;
                OneDrive.nODDid = -1;
                AddDrive(OneDrive, DPIGraphicResource.DataDrive);
            }
            if (comboBox_Dest.Items.Count >= 1)
            {
                comboBox_Dest.SelectedIndex = 0;
            }
            // WP_GET_ODDINFO
            eRyImport.PostMessage(eRyMainHwndHandle, 1524, 60008, 0);
        }

        /// <summary>
        /// Records "id_&amp;E!_name_&amp;E!_description_&amp;E!_letter_&amp;E!_1|0"; only burners are listed.
        /// </summary>
        private void ProcessODDInfo(string strInfo)
        {
            foreach (string[] Fields in SplitRecords(strInfo))
            {
                if (Fields.Length < 5 || Fields[4] != "1")
                {
                    continue;
                }
                ERY_Drive OneDrive = new ERY_Drive();
                OneDrive.nODDid = int.Parse(Fields[0]);
                OneDrive.strDriveName = Fields[2];
                OneDrive.strDriveLetter = Fields[3];
                OneDrive.bIsHDD = false;
                OneDrive.bIsBurnDevice = true;
                AddDrive(OneDrive, DPIGraphicResource.DVDDrive);
            }
            if (comboBox_Dest.SelectedIndex < 0 && comboBox_Dest.Items.Count >= 1)
            {
                comboBox_Dest.SelectedIndex = 0;
            }
        }

        private void AddDrive(ERY_Drive OneDrive, Image DriveImage)
        {
            ALL_Drive.Add(OneDrive);
            comboBox_Dest.Items.Add(new Framework.UIComponent.Utility.ImageItem(OneDrive.strDriveName + " (" + OneDrive.strDriveLetter + ")", DriveImage));
        }

        /// <summary>
        /// The backup points on the chosen partition: an incremental backup needs one to build on.
        /// </summary>
        private void ProcessUBKHistory(string strInfo)
        {
            if (comboBox_Dest.SelectedIndex < 0 || !ALL_Drive[comboBox_Dest.SelectedIndex].bIsHDD)
            {
                return;
            }
            radioButton_Incremental.Enabled = (strInfo != "");
            if (!radioButton_Incremental.Enabled)
            {
                radioButton_Full.Checked = true;
            }
            button_Next.Enabled = true;
        }

        /// <summary>
        /// WP_BACKUP_SELECT_PARTITION, lParam = disk * 65536 + partition. Posted while choosing:
        /// the choice can come from inside the engine's own SendMessage of the partition list.
        /// Next sends it again, so that it is set before the caller asks for the size estimates.
        /// </summary>
        private void SetDestination(ERY_Drive OneDrive, bool bSend)
        {
            int nDestId = OneDrive.nDiskNumber * 65536 + OneDrive.nPartitionNumber;
            if (bSend)
            {
                eRyImport.SendMessage(eRyMainHwndHandle, 1525, 60121, nDestId);
            }
            else
            {
                eRyImport.PostMessage(eRyMainHwndHandle, 1525, 60121, nDestId);
            }
        }
        #endregion

        #region Event Handle
        private void comboBox_Dest_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBox_Dest.SelectedIndex < 0)
            {
                return;
            }
            ERY_Drive OneDrive = ALL_Drive[comboBox_Dest.SelectedIndex];
            if (OneDrive.bIsHDD)
            {
                // Next waits for the partition's backup points (WP_GET_UBKHISTORY), which also
                // give the engine the count its size estimate goes by.
                button_Next.Enabled = false;
                radioButton_Full.Enabled = true;
                SetDestination(OneDrive, false);
                eRyImport.PostMessage(eRyMainHwndHandle, 1525, 60103, 0);
            }
            else
            {
                // A disc gets the current system only.
                radioButton_Full.Checked = true;
                radioButton_Full.Enabled = radioButton_Incremental.Enabled = false;
                button_Next.Enabled = true;
            }
        }

        private void button_Next_Click(object sender, EventArgs e)
        {
            if (comboBox_Dest.SelectedIndex < 0)
            {
                return;
            }
            ERY_Drive OneDrive = ALL_Drive[comboBox_Dest.SelectedIndex];
            bIsHDD = OneDrive.bIsHDD;
            strDriveLetter = OneDrive.strDriveLetter;
            if (!bIsHDD)
            {
                // The current system is imaged to the first partition, then burned.
                if (ALL_Drive[0].bIsHDD)
                {
                    SetDestination(ALL_Drive[0], true);
                }
                BackupTypeEnum = BACKUP_POINT_TYPE_ENUM.CURRENT_SYSTEM;
            }
            else
            {
                SetDestination(OneDrive, true);
                BackupTypeEnum = radioButton_Incremental.Checked ? BACKUP_POINT_TYPE_ENUM.INCREMENTAL_BACKUP : BACKUP_POINT_TYPE_ENUM.FULL_BACKUP;
            }
            // WP_BACKUP_TYPE: LP_BACKUP_FULL 1, LP_BACKUP_INCREMENTAL 2, LP_BACKUP_CURRENT_SYSTEM 3.
            eRyImport.SendMessage(eRyMainHwndHandle, 1525, 60107, (int)BackupTypeEnum);
            DialogResult = DialogResult.OK;
        }

        private void button_Cancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
        #endregion
    }
}
