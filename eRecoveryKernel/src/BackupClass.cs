/*
 * Drives an external BackupMachine.exe through one registry key to make, rename, delete and list
 * backup images, and reports the outcome to a UI window. Each operation follows the same order. A
 * Start method fills an info record and writes its inputs plus a FunctionID under HKLM
 * BACKUP_MACHINE_REGISTRY. A Clear method then resets ReturnCode to 1024 so a stale result is not
 * read. Finally a Polling method launches the executable and hooks a handler on the shared
 * one-second timer; the handler reads the key back, posts to eRyUIHwnd, and either re-arms the
 * timer or unhooks itself. Size helpers estimate backup and free space in MiB, using the backup
 * point list that a completed listing leaves in PartitionBackupIfo.
 */
using System;
using System.Collections.Generic;
using Framework.Utility;
using Microsoft.Win32;
using System.Timers;
using System.IO;
using System.Management;
using Framework.Library.Enum;
using Framework.Library.Struct;
using Framework.Utility.CommonFunctions;
using eRecovery.RemoteServerInterface;
using Registry = Framework.Utility.Registry;

namespace eRecoveryKernel {
    /// <summary>
    /// Callers set the plugin object, machine path, partitions, window handle and logger through
    /// the properties before calling any Start method. The Start, polling and size methods read
    /// these fields directly. Only DestBackupPartition is checked for null, and only in
    /// GetBackupInfoStart and GetTargetPartitionSize.
    /// </summary>
    class BackupClass {
        #region Property
        /// <summary>
        /// Key whose values are written before BackupMachine.exe is launched and read back while
        /// polling: request inputs, ReturnCode, progress values and numbered point subkeys all live
        /// here.
        /// </summary>
        private const string BACKUP_MACHINE_REGISTRY = "SOFTWARE\\alririo\\Empowering Technology 3.0\\eRecovery\\BackupMachine";

        /// <summary>
        /// Together with Logger this gates StartLog; both must be set for anything to be logged.
        /// </summary>
        private bool bLog;
        private Logger Logger;
        /// <summary>
        /// Window handle that every progress, finish and failure message is posted or sent to; it
        /// stays 0 until eRyUIHwndValue is set.
        /// </summary>
        private int eRyUIHwnd;
        /// <summary>
        /// Folder holding BackupMachine.exe; it serves both as the process working directory and as
        /// the prefix of its file name.
        /// </summary>
        private String szBackupMachinePath;
        /// <summary>
        /// Used only by GetUBKChangeSize, for the System Volume Information size and the size of
        /// the existing image data.
        /// </summary>
        private IeRecoveryService eRyPluginObject;
        /// <summary>
        /// Selects the image folder, the Type value and the estimate formula. UNKNOWN makes
        /// DoBackupStart do nothing and GetEstimateBackupSize return 0.
        /// </summary>
        private BACKUP_POINT_TYPE_ENUM BackupPointTypeEnum;
        /// <summary>
        /// Source partition: its disk and partition numbers go to the registry for a backup, and
        /// its drive letter feeds every size calculation.
        /// </summary>
        private PARTITION_INFO OSPartitionInfo;
        /// <summary>
        /// Destination partition whose drive letter prefixes every erData image path.
        /// </summary>
        private PARTITION_INFO DestBackupPartition;
        private String szBackupPointName;
        private String szRenamePointName;
        /// <summary>
        /// Passed unchanged to the registry as RenamePointIndex; nDeletePointIndex likewise becomes
        /// DeletePointIndex.
        /// </summary>
        private int nRenamePointIndex;
        private int nDeletePointIndex;

        /// <summary>
        /// Per-operation records. In fields mirror what is written to the registry, and Out fields
        /// hold what the polling handlers last read back. Each handler calls Clear on its own
        /// record when it stops polling, except the listing handler, whose record keeps the point
        /// list.
        /// </summary>
        private DO_BACKUP_INFO DoBackupInfo;
        private RENAME_BACKUP_INFO RenameBackupInfo;
        private DELETE_BACKUP_INFO DeleteBackupInfo;
        /// <summary>
        /// Public so callers can read OutBackupPointInfo after a listing. GetEstimateBackupSize and
        /// GetCheckChangeSize branch on its count, so a listing must complete before those figures
        /// reflect existing points.
        /// </summary>
        public PARTITION_BACKUP_INFO PartitionBackupIfo;

        /// <summary>
        /// One timer shared by all four operations. Each Polling method adds its own Elapsed
        /// handler, and each handler removes only itself. If two operations overlapped, both
        /// handlers would run on each tick.
        /// </summary>
        private System.Timers.Timer PollingTimer;
        #endregion

        #region Public Property
        /// <summary>
        /// Set debug switch.
        /// </summary>
        public bool bLogValue {
            // This setter and LoggerValue do not log. Set both first so that the logging done by
            // the other setters is recorded.
            set { this.bLog = value; }
        }

        /// <summary>
        /// Set Logger.
        /// </summary>
        public Logger LoggerValue {
            set { this.Logger = value; }
        }

        /// <summary>
        /// Set eRyUIHwnd.
        /// </summary>
        public int eRyUIHwndValue {
            set {
                StartLog("Set eRyUIHwndValue = " + value.ToString());
                this.eRyUIHwnd = value;
            }
        }

        /// <summary>
        /// Set BackupMachinePath.
        /// </summary>
        public String BackupMachinePathValue {
            set {
                // Must be set before any Polling method runs, because it locates
                // BackupMachine.exe.
                StartLog("Set Burn Machine Install path = " + value);
                this.szBackupMachinePath = value;
            }
        }

        /// <summary>
        /// Get/Set BackupPointTypeEnum.
        /// </summary>
        public BACKUP_POINT_TYPE_ENUM BackupPointTypeEnumValue {
            get {
                StartLog("Get BackupPointTypeEnumValue = " + BackupPointTypeEnum.ToString());
                return this.BackupPointTypeEnum;
            }
            set {
                StartLog("Set BackupPointTypeEnumValue = " + value.ToString());
                this.BackupPointTypeEnum = value;
            }
        }

        /// <summary>
        /// Get/Set DestBackupPatition.
        /// </summary>
        public PARTITION_INFO DestBackupPatitionValue {
            get {
                StartLog("Get DestBackupPatitionValue");
                // The getter allows a null partition, which can only come through the setter
                // below. It logs the fields only when a partition is present.
                if (this.DestBackupPartition != null) {
                    StartLog("DestBackupPatitionValue.nDiskNumber = " + DestBackupPartition.nDiskNumber.ToString());
                    StartLog("DestBackupPatitionValue.nPartitionNumber = " + DestBackupPartition.nPartitionNumber.ToString());
                    StartLog("DestBackupPatitionValue.szDriverLetter = " + DestBackupPartition.szDriverLetter.ToString());
                }
                return this.DestBackupPartition;
            }
            set {
                StartLog("Set DestBackupPatitionValue");
                // Null is accepted here. GetBackupInfoStart and GetTargetPartitionSize check for
                // it; the other methods use DestBackupPartition directly.
                if (value != null) {
                    StartLog("nDiskNumber = " + value.nDiskNumber.ToString());
                    StartLog("nPartitionNumber = " + value.nPartitionNumber.ToString());
                    StartLog("szDriverLetter = " + value.szDriverLetter);
                }
                this.DestBackupPartition = value;
            }
        }

        /// <summary>
        /// Get UserBackupPath.
        /// </summary>
        public string UserBackupPathValue {
            // The system-snapshot type keeps its images in erUBK_SysFolder; every other type,
            // UNKNOWN included, maps to erUBK_Folder. With szDriverLetter "D:" and FULL_BACKUP the
            // result is D:\erData\erUBK_Folder\IMAGES.
            get {
                if (this.BackupPointTypeEnum == BACKUP_POINT_TYPE_ENUM.CURRENT_SYSTEM) {
                    StartLog("Get UserBackupPathValue = " + this.DestBackupPartition.szDriverLetter + "\\erData\\erUBK_SysFolder\\IMAGES");
                    return this.DestBackupPartition.szDriverLetter + "\\erData\\erUBK_SysFolder\\IMAGES";
                } else {
                    StartLog("Get UserBackupPathValue = " + this.DestBackupPartition.szDriverLetter + "\\erData\\erUBK_Folder\\IMAGES");
                    return this.DestBackupPartition.szDriverLetter + "\\erData\\erUBK_Folder\\IMAGES";
                }
            }
        }

        /// <summary>
        /// Set BackupPointName.
        /// </summary>
        public String szBackupPointNameValue {
            set {
                StartLog("Set szBackupPointNameValue = " + value);
                this.szBackupPointName = value;
            }
        }

        /// <summary>
        /// Set RenamePointName.
        /// </summary>
        public String szRenamePointNameValue {
            set {
                StartLog("Set szRenamePointNameValue = " + value);
                this.szRenamePointName = value;
            }
        }

        /// <summary>
        /// Set RenamePointIndex.
        /// </summary>
        public int nRenamePointIndexValue {
            set {
                StartLog("Set nRenamePointIndexValue = " + value.ToString());
                this.nRenamePointIndex = value;
            }
        }

        /// <summary>
        /// Set DeletePointIndex.
        /// </summary>
        public int nDeletePointIndexValue {
            set {
                StartLog("Set nDeletePointIndexValue = " + value.ToString());
                this.nDeletePointIndex = value;
            }
        }

        /// <summary>
        /// Set OSPartition.
        /// </summary>
        public PARTITION_INFO OSPartitionInfoValue {
            // The log strings are built before StartLog checks whether logging is on. Because of
            // that, a null value throws NullReferenceException here before it is assigned.
            set {
                StartLog("Set OSPartitionInfoValue");
                StartLog("nDiskNumber = " + value.nDiskNumber.ToString());
                StartLog("nPartitionNumber = " + value.nPartitionNumber.ToString());
                StartLog("szDriverLetter = " + value.szDriverLetter);
                this.OSPartitionInfo = value;
            }
        }

        /// <summary>
        /// Set eRyPluginObject.
        /// </summary>
        public IeRecoveryService eRyPluginObjectValue {
            set {
                StartLog("Set eRyPluginObjectValue");
                this.eRyPluginObject = value;
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Initialize all property and member.
        /// </summary>
        public BackupClass() {
            // Both partitions start as empty PARTITION_INFO objects rather than null. The null
            // checks elsewhere therefore only catch a null passed through DestBackupPatitionValue.
            this.bLog = false;
            this.Logger = null;
            this.eRyUIHwnd = 0;
            this.szBackupMachinePath = "";
            this.eRyPluginObject = null;
            this.BackupPointTypeEnum = BACKUP_POINT_TYPE_ENUM.UNKNOWN;
            this.OSPartitionInfo = new PARTITION_INFO();
            this.DestBackupPartition = new PARTITION_INFO();
            this.szBackupPointName = "";
            this.szRenamePointName = "";
            this.nRenamePointIndex = 0;
            this.nDeletePointIndex = 0;

            this.DoBackupInfo = new DO_BACKUP_INFO();
            this.RenameBackupInfo = new RENAME_BACKUP_INFO();
            this.DeleteBackupInfo = new DELETE_BACKUP_INFO();
            this.PartitionBackupIfo = new PARTITION_BACKUP_INFO();
            // The timer is created disabled and with no handler; a Polling method attaches one,
            // sets a 1000 ms interval and enables it.
            this.PollingTimer = new System.Timers.Timer();
        } 
        #endregion

        #region Do Backup Function
        /// <summary>
        /// Do backup start.
        /// </summary>
        /// <returns>bool</returns>
        public bool DoBackupStart() {
            // Full and current-system backups delete the existing image folder and write Type 1;
            // an incremental backup keeps the folder and writes Type 2. All three pass ImageName
            // erUBK30 and SplitSize 160, and start polling only after the registry is written.
            // Returns true for every type, including UNKNOWN, where nothing happens.
            StartLog("DoBackupStart()");
            if (this.BackupPointTypeEnum == BACKUP_POINT_TYPE_ENUM.FULL_BACKUP) {
                StartLog("BackupPointTypeEnum == BACKUP_POINT_TYPE_ENUM.FULL_BACKUP");
                //Delete user backup folder
                DeleteDirectory(DestBackupPartition.szDriverLetter + "\\erData\\erUBK_Folder\\IMAGES");
                //Write Registry
                DoBackupWriteReg(1,
                    DestBackupPartition.szDriverLetter + "\\erData\\erUBK_Folder\\IMAGES",
                    "erUBK30",
                    szBackupPointName,
                    OSPartitionInfo.nDiskNumber,
                    OSPartitionInfo.nPartitionNumber,
                    160);
                // Launch and poll only after the key holds the new request and ReturnCode has been
                // reset to 1024.
                DoBackupPolling();
            } else if (this.BackupPointTypeEnum == BACKUP_POINT_TYPE_ENUM.INCREMENTAL_BACKUP) {
                StartLog("BackupPointTypeEnum == BACKUP_POINT_TYPE_ENUM.INCREMENTAL_BACKUP");
                //Write Registry
                DoBackupWriteReg(2,
                    DestBackupPartition.szDriverLetter + "\\erData\\erUBK_Folder\\IMAGES",
                    "erUBK30",
                    szBackupPointName,
                    OSPartitionInfo.nDiskNumber,
                    OSPartitionInfo.nPartitionNumber,
                    160);
                DoBackupPolling();
            } else if (this.BackupPointTypeEnum == BACKUP_POINT_TYPE_ENUM.CURRENT_SYSTEM) {
                StartLog("BackupPointTypeEnum == BACKUP_POINT_TYPE_ENUM.CURRENT_SYSTEM");
                //Delete user backup folder
                DeleteDirectory(DestBackupPartition.szDriverLetter + "\\erData\\erUBK_SysFolder\\IMAGES");
                //Write Registry
                DoBackupWriteReg(1,
                    DestBackupPartition.szDriverLetter + "\\erData\\erUBK_SysFolder\\IMAGES",
                    "erUBK30",
                    szBackupPointName,
                    OSPartitionInfo.nDiskNumber,
                    OSPartitionInfo.nPartitionNumber,
                    160);
                DoBackupPolling();
            }
            return true;
        }

        /// <summary>
        /// Write info to registry. And set to registry clear.
        /// </summary>
        public bool DoBackupWriteReg(
            int Type,
            String ImagePath,
            String ImageName,
            String BackupPointName,
            int TargetDisk,
            int TargetPartition,
            long SplitSize) {
            // Values are written in a fixed order, and the image folder is created between Type
            // and ImagePath. If creating it throws, the key holds the new FunctionID and Type
            // alongside older path values.
            StartLog("DoBackupWriteReg()");
            StartLog("Type = " + Type.ToString());
            StartLog("ImagePath = " + ImagePath);
            StartLog("ImageName = " + ImageName);
            StartLog("BackupPointName = " + BackupPointName);
            StartLog("TargetDisk = " + TargetDisk.ToString());
            StartLog("TargetPartition = " + TargetPartition.ToString());
            StartLog("SplitSize = " + SplitSize.ToString ());

            //Setting do backup info
            DoBackupInfo.nInFunctionID = 1;
            // FunctionID 1 marks a backup request; rename, delete and listing write 2, 3 and 4.
            DoBackupInfo.nInType = Type;
            DoBackupInfo.szInImagePath = ImagePath;
            DoBackupInfo.szInImageName = ImageName;
            DoBackupInfo.szInBackupPointName = BackupPointName;
            DoBackupInfo.nInTargetDisk = TargetDisk;
            DoBackupInfo.nInTargetPartition = TargetPartition;
            DoBackupInfo.nInSplitSize = SplitSize;

            //Write do backup info
            Registry MyDoBackupRegistry = new Registry();
            // Opened writable. If OpenSubKey returns null the key is created instead, so a machine
            // without the key still gets a request written.
            RegistryKey RegKey = MyDoBackupRegistry.OpenSubKey(RegistryRoot.HKLM, BACKUP_MACHINE_REGISTRY, true);
            if (RegKey == null) {
                RegKey = MyDoBackupRegistry.CreateSubKey(RegistryRoot.HKLM, BACKUP_MACHINE_REGISTRY);
            }
            // The key is closed on every path, also when creating the image folder throws.
            using (RegKey) {
                RegKey.SetValue("FunctionID",
                    this.DoBackupInfo.nInFunctionID, RegistryValueKind.DWord);
                RegKey.SetValue("Type",
                    this.DoBackupInfo.nInType, RegistryValueKind.DWord);
                // A missing image folder is created and marked hidden, and the erData folder above
                // it is hidden too. Both attribute writes replace any other attributes with Hidden
                // alone.
                if (!Directory.Exists(DoBackupInfo.szInImagePath)) {
                    this.StartLog(DoBackupInfo.szInImagePath + " is not exist.");
                    DirectoryInfo di = Directory.CreateDirectory(DoBackupInfo.szInImagePath);
                    di.Attributes = FileAttributes.Hidden;
                    SetDirectoryToHidden(DestBackupPartition.szDriverLetter + "\\erData");
                }
                RegKey.SetValue("ImagePath", 
                    this.DoBackupInfo.szInImagePath, RegistryValueKind.String);
                RegKey.SetValue("ImageName",
                    this.DoBackupInfo.szInImageName, RegistryValueKind.String);
                RegKey.SetValue("BackupPointName",
                    this.DoBackupInfo.szInBackupPointName, RegistryValueKind.String);
                RegKey.SetValue("TargetDisk",
                    this.DoBackupInfo.nInTargetDisk, RegistryValueKind.DWord);
                RegKey.SetValue("TargetPartition",
                    this.DoBackupInfo.nInTargetPartition + 1, RegistryValueKind.DWord);
                RegKey.SetValue("SplitSize",
                    this.DoBackupInfo.nInSplitSize, RegistryValueKind.DWord);

                //Cltear registry
                DoBackupClear(RegKey);
                RegKey.Close();
            }
            return true;
        }

        /// <summary>
        /// Do backup polling start.
        /// </summary>
        public void DoBackupPolling() {
            // The process is started before the timer is armed, so the first poll runs about one
            // second later. Each call adds another Elapsed handler to the shared timer.
            StartLog("DoBackupPolling()");
            //Execute backup machine
            ProcessParam BackpuMachineParam = new ProcessParam();
            BackpuMachineParam.WorkingDirectory = szBackupMachinePath;
            BackpuMachineParam.FileName = szBackupMachinePath + "\\BackupMachine.exe";
            ProcessCtrl MyProcessCtrl = new ProcessCtrl();
            MyProcessCtrl.ExecuteProcess(ProcessRunType.Create, BackpuMachineParam);

            //Polling event
            this.PollingTimer.Elapsed += new ElapsedEventHandler(DoBackupOnPollingEvent);
            this.PollingTimer.Interval = 1000;
            this.PollingTimer.Enabled = true;
        }

        /// <summary>
        /// Backup machine clear function.
        /// </summary>
        public bool DoBackupClear(RegistryKey RegKey) {
            // Works on the caller's open writable key and does not close it; DoBackupWriteReg
            // closes it afterwards. 1024 is the value every polling handler treats as still
            // running.
            StartLog("DoBackupClear()");
            StartLog("RegKey = " + RegKey.ToString());
            RegKey.SetValue("CallBackRemainTime",
                0, RegistryValueKind.DWord);
            RegKey.SetValue("CallBackElapsedTime",
                0, RegistryValueKind.DWord);
            RegKey.SetValue("CallBackProgress",
                0, RegistryValueKind.DWord);
            RegKey.SetValue("ReturnCode",
                1024, RegistryValueKind.DWord);
            return true;
        }

        /// <summary>
        /// Poll do backup status to UI.
        /// </summary>
        private void DoBackupOnPollingEvent(Object source, ElapsedEventArgs e) {
            // Runs on a timer thread once a second. The timer is disabled first so a slow registry
            // read cannot overlap the next tick, and it is re-enabled only on the keep-polling
            // path.
            StartLog("DoBackupOnPollingEvent()");
            PollingTimer.Enabled = false;
            Object RegObject;
            //read registry callback info
            StartLog("MyDoBackupRegistry == null");
            Registry MyDoBackupRegistry = new Registry();
            // Opened read-only; the key is expected to exist because DoBackupWriteReg created or
            // opened it before the process started.
            RegistryKey RegKey = MyDoBackupRegistry.OpenSubKey(
                RegistryRoot.HKLM, BACKUP_MACHINE_REGISTRY, false);
            //Remain time
            RegObject = RegKey.GetValue("CallBackRemainTime");
            if (RegObject != null) {
                DoBackupInfo.nOutCallBackRemainTime = Convert.ToInt32(RegObject);
                StartLog("DoBackupInfo.nOutCallBackRemainTime = " + DoBackupInfo.nOutCallBackRemainTime.ToString());
                eRyImport.PostMessage(eRyUIHwnd, eRyMsg.BACKUP_MSG, eRyMsg.WP_BACKUP_REMAINTIME,
                DoBackupInfo.nOutCallBackRemainTime);
            }
            //Elapsed time
            RegObject = RegKey.GetValue("CallBackElapsedTime");
            if (RegObject != null) {
                DoBackupInfo.nOutCallBackElapsedTime = Convert.ToInt32(RegObject);
                StartLog("DoBackupInfo.nOutCallBackElapsedTime = " + DoBackupInfo.nOutCallBackElapsedTime.ToString());
                eRyImport.PostMessage(eRyUIHwnd, eRyMsg.BACKUP_MSG, eRyMsg.WP_BAKCUP_ELAPSETIME,
                DoBackupInfo.nOutCallBackElapsedTime);
            }
            //Progress
            RegObject = RegKey.GetValue("CallBackProgress");
            if (RegObject != null) {
                DoBackupInfo.nOutCallBackProgress = Convert.ToInt32(RegObject);
                StartLog("DoBackupInfo.nOutCallBackProgress = " + DoBackupInfo.nOutCallBackProgress.ToString());
                eRyImport.PostMessage(eRyUIHwnd, eRyMsg.BACKUP_MSG, eRyMsg.WP_BACKUP_PROGRESS,
                DoBackupInfo.nOutCallBackProgress);
            }
            //Return code
            RegObject = RegKey.GetValue("ReturnCode");
            // If ReturnCode is absent, nOutReturnCode keeps whatever the record held before, and
            // the branch below uses that value.
            if (RegObject != null) {
                DoBackupInfo.nOutReturnCode = Convert.ToInt32(RegObject);
                StartLog("DoBackupInfo.nOutReturnCode = " + DoBackupInfo.nOutReturnCode.ToString());
            }
            RegKey.Close();

            // 0 ends the operation with a finish message, and 1 or 1024 keeps polling. Any other
            // code is posted to the UI as the failure lParam and also ends polling. A fresh
            // delegate can remove the handler because delegates compare equal by target and
            // method.
            if (DoBackupInfo.nOutReturnCode == 0) {
                StartLog("DoBackupInfo.nOutReturnCode = 0. Do backup finish.");
                eRyImport.PostMessage(eRyUIHwnd, eRyMsg.BACKUP_MSG, eRyMsg.WP_BACKUP_FINISH, 0);
                PollingTimer.Elapsed -= new ElapsedEventHandler(DoBackupOnPollingEvent);
                // Clear runs only when polling stops, so Out values persist between ticks.
                DoBackupInfo.Clear();
                return;
            } else if (DoBackupInfo.nOutReturnCode == 1 ||
                DoBackupInfo.nOutReturnCode == 1024) {
                StartLog("Keep polling. DoBackupInfo.nOutReturnCode = " + DoBackupInfo.nOutReturnCode.ToString());
                PollingTimer.Enabled = true;
                return;
            } else {
                //Inform UI Do backup fail
                StartLog("Backup fail. DoBackupInfo.nOutReturnCode = " + DoBackupInfo.nOutReturnCode.ToString());
                eRyImport.PostMessage(eRyUIHwnd, eRyMsg.BACKUP_MSG, eRyMsg.WP_BACKUP_FAIL,
                    DoBackupInfo.nOutReturnCode);
                PollingTimer.Elapsed -= new ElapsedEventHandler(DoBackupOnPollingEvent);
                DoBackupInfo.Clear();
                return;
            }
        }
        #endregion

        #region Rename Function
        /// <summary>
        /// Start Rename function and return function result to plugin.
        /// </summary>
        public bool RenameBackupStart() {
            // Renames always target erUBK_Folder, never the system-snapshot folder. Like the other
            // Start methods, this returns true whatever BackupMachine.exe later reports.
            StartLog("RenameBackupStart()");
            //Writer registry
            RenameBackupWriteReg(DestBackupPartition.szDriverLetter + "\\erData\\erUBK_Folder\\IMAGES",
                    "erUBK30", szRenamePointName, nRenamePointIndex);
            RenameBackupPolling();
            return true;
        }

        /// <summary>
        /// Write info to registry. And set to registry clear.
        /// </summary>
        public bool RenameBackupWriteReg(
            String ImagePath,
            String ImageName,
            String RenamePointName,
            int RenamePointIndex ){
            // Writes FunctionID 2 with the path, image name, new point name and index, then resets
            // ReturnCode. Values left in the key by earlier requests, such as Type or TargetDisk,
            // are not removed.
            StartLog("RenameBackupWriteReg()");
            StartLog("ImagePath = " + ImagePath);
            StartLog("ImageName = " + ImageName);
            StartLog("RenamePointName = " + RenamePointName);
            StartLog("RenamePointIndex = " + RenamePointIndex.ToString());

            //Setting rename backup info
            RenameBackupInfo.nInFunctionID = 2;
            RenameBackupInfo.szInImagePath = ImagePath;
            RenameBackupInfo.szInImageName = ImageName;
            RenameBackupInfo.szInRenamePointName = RenamePointName;
            RenameBackupInfo.nInRenamePointIndex = RenamePointIndex;

            //Write rename info
            Registry MyRenameBackupRegistry = new Registry();
            RegistryKey RegKey = MyRenameBackupRegistry.OpenSubKey(RegistryRoot.HKLM, BACKUP_MACHINE_REGISTRY, true);
            if (RegKey == null) {
                StartLog("MyRenameBackupRegistry == null");
                RegKey = MyRenameBackupRegistry.CreateSubKey(RegistryRoot.HKLM, BACKUP_MACHINE_REGISTRY);
            }
            RegKey.SetValue("FunctionID",
                this.RenameBackupInfo.nInFunctionID, RegistryValueKind.DWord);
            RegKey.SetValue("ImagePath",
                this.RenameBackupInfo.szInImagePath, RegistryValueKind.String);
            RegKey.SetValue("ImageName",
                this.RenameBackupInfo.szInImageName, RegistryValueKind.String);
            RegKey.SetValue("RenamePointName",
                this.RenameBackupInfo.szInRenamePointName, RegistryValueKind.String);
            RegKey.SetValue("RenamePointIndex",
                this.RenameBackupInfo.nInRenamePointIndex, RegistryValueKind.DWord);
            //Clear rename info
            RenameBackupClear(RegKey);
            RegKey.Close();

            return true;
        }

        /// <summary>
        /// Rename polling start.
        /// </summary>
        public void RenameBackupPolling() {
            // Same launch-then-poll sequence as DoBackupPolling, with the rename handler attached.
            StartLog("RenameBackupPolling()");
            //Execute backup machine
            ProcessParam BMParam = new ProcessParam();
            BMParam.WorkingDirectory = szBackupMachinePath;
            BMParam.FileName = szBackupMachinePath + "\\BackupMachine.exe";
            ProcessCtrl MyProcessCtrl = new ProcessCtrl();
            MyProcessCtrl.ExecuteProcess(ProcessRunType.Create, BMParam);

            //Polling event
            this.PollingTimer.Elapsed += new ElapsedEventHandler(RenameBackupOnPollingEvent);
            this.PollingTimer.Interval = 1000;
            this.PollingTimer.Enabled = true;
        }

        /// <summary>
        /// Rename clear function.
        /// </summary>
        public bool RenameBackupClear(RegistryKey RegKey) {
            // Only ReturnCode is reset, because the rename handler reads no progress values.
            StartLog("RenameBackupClear()");
            StartLog("RegKey = " + RegKey.ToString());
            RegKey.SetValue("ReturnCode",
                1024, RegistryValueKind.DWord);
            return true;
        }

        /// <summary>
        /// Polling rename function.
        /// </summary>
        private void RenameBackupOnPollingEvent(Object source, ElapsedEventArgs e) {
            // Only ReturnCode is read. 0 and 1 are posted to the UI as finished and processing;
            // 1024 and unknown codes post nothing.
            StartLog("RenameBackupOnPollingEvent()");
            PollingTimer.Enabled = false;
            Object RegObject;
            //Read registry
            Registry MyRenameBackupRegistry = new Registry();
            RegistryKey RegKey = MyRenameBackupRegistry.OpenSubKey(
                RegistryRoot.HKLM, BACKUP_MACHINE_REGISTRY, false);
            RegObject = RegKey.GetValue("ReturnCode");
            if (RegObject != null) {
                RenameBackupInfo.nOutReturnCode = Convert.ToInt32(RegObject);
                StartLog("RenameBackupInfo.nOutReturnCode = " + RenameBackupInfo.nOutReturnCode.ToString());
                if (RenameBackupInfo.nOutReturnCode == 0) {
                    StartLog("RenameBackupInfo.nOutReturnCode == 0");
                    eRyImport.PostMessage(eRyUIHwnd, eRyMsg.BACKUP_MSG, eRyMsg.WP_RENAME_STATUS, eRyMsg.LP_RENAME_FINISH);
                } else if (RenameBackupInfo.nOutReturnCode == 1) {
                    StartLog("RenameBackupInfo.nOutReturnCode == 1");
                    eRyImport.PostMessage(eRyUIHwnd, eRyMsg.BACKUP_MSG, eRyMsg.WP_RENAME_STATUS, eRyMsg.LP_RENAME_PROCESSING);
                }
            }
            RegKey.Close();
            // 1 and 1024 keep polling. Any code other than 0, 1 or 1024 stops polling without a UI
            // message, since renames post no failure.
            if (RenameBackupInfo.nOutReturnCode == 0) {
                StartLog("RenameBackupInfo.nOutReturnCode == 0");
                PollingTimer.Elapsed -= new ElapsedEventHandler(RenameBackupOnPollingEvent);
                RenameBackupInfo.Clear();
                return;
            } else if (RenameBackupInfo.nOutReturnCode == 1 ||
                RenameBackupInfo.nOutReturnCode == 1024) {
                StartLog("Keep polling. RenameBackupInfo.nOutReturnCode = " + RenameBackupInfo.nOutReturnCode.ToString());
                PollingTimer.Enabled = true;
                return;
            } else {
                StartLog("Rename fail. RenameBackupInfo.nOutReturnCode = " + RenameBackupInfo.nOutReturnCode.ToString());
                PollingTimer.Elapsed -= new ElapsedEventHandler(RenameBackupOnPollingEvent);
                RenameBackupInfo.Clear();
                return;
            }
        }
        #endregion

        #region Delete Function
        /// <summary>
        /// Start delete function and return function result to plugin.
        /// </summary>
        public bool DeleteBackupStart() {
            // Deletes by index from erUBK_Folder, using nDeletePointIndex as set by the caller;
            // returns true regardless of the outcome.
            StartLog("DeleteBackupStart()");
            //Write registry
            DeleteBackupWriteReg(DestBackupPartition.szDriverLetter + "\\erData\\erUBK_Folder\\IMAGES", nDeletePointIndex);
            DeleteBackupPolling();
            return true;
        }

        /// <summary>
        /// Write info to registry. And set to registry clear.
        /// </summary>
        public bool DeleteBackupWriteReg(
            String ImagePath,
            int DeletePointIndex) {
            // Writes FunctionID 3 with only the path and index; DeleteBackupClear then resets both
            // the delete status and ReturnCode.
            StartLog("DeleteBackupWriteReg()");
            StartLog("ImagePath = " + ImagePath);
            StartLog("DeletePointIndex = " + DeletePointIndex.ToString());

            //Setting delete backup info
            DeleteBackupInfo.nInFunctionID = 3;
            DeleteBackupInfo.szInImagePath = ImagePath;
            DeleteBackupInfo.nInDeletePointIndex = DeletePointIndex;

            //Write delete info
            Registry MyDeleteBackupRegistry = new Registry();
            RegistryKey RegKey = MyDeleteBackupRegistry.OpenSubKey(RegistryRoot.HKLM, BACKUP_MACHINE_REGISTRY, true);
            if (RegKey == null) {
                StartLog("MyDeleteBackupRegistry == null");
                RegKey = MyDeleteBackupRegistry.CreateSubKey(RegistryRoot.HKLM, BACKUP_MACHINE_REGISTRY);
            }
            RegKey.SetValue("FunctionID", 
                this.DeleteBackupInfo.nInFunctionID, RegistryValueKind.DWord);
            RegKey.SetValue("ImagePath",
                this.DeleteBackupInfo.szInImagePath, RegistryValueKind.String);
            RegKey.SetValue("DeletePointIndex",
                this.DeleteBackupInfo.nInDeletePointIndex, RegistryValueKind.DWord);
            //Clear delete info
            DeleteBackupClear(RegKey);
            RegKey.Close();
            return true;
        }

        /// <summary>
        /// Delete polling start.
        /// </summary>
        public void DeleteBackupPolling() {
            // Same launch-then-poll sequence as the other operations, with the delete handler
            // attached.
            StartLog("DeleteBackupPolling()");
            //Execute backup machine
            ProcessParam BMParam = new ProcessParam();
            BMParam.WorkingDirectory = szBackupMachinePath;
            BMParam.FileName = szBackupMachinePath + "\\BackupMachine.exe";
            ProcessCtrl MyProcessCtrl = new ProcessCtrl();
            MyProcessCtrl.ExecuteProcess(ProcessRunType.Create, BMParam);

            //Polling event
            this.PollingTimer.Elapsed += new ElapsedEventHandler(DeleteBackupOnPollingEvent);
            this.PollingTimer.Interval = 1000;
            this.PollingTimer.Enabled = true;
        }

        /// <summary>
        /// Delete clear function.
        /// </summary>
        public bool DeleteBackupClear(RegistryKey RegKey) {
            // CallBackDeleteStatus is reset to 0 so the handler does not pick up the status of an
            // earlier delete.
            StartLog("DeleteBackupClear()");
            StartLog("RegKey = " + RegKey.ToString());
            //Clear
            RegKey.SetValue("CallBackDeleteStatus",
                0, RegistryValueKind.DWord);
            RegKey.SetValue("ReturnCode",
                1024, RegistryValueKind.DWord);
            return true;
        }

        /// <summary>
        /// Polling delete function.
        /// </summary>
        private void DeleteBackupOnPollingEvent(Object source, ElapsedEventArgs e) {
            // Unlike the backup and rename handlers, only 1024 counts as still running here. A
            // ReturnCode of 1 posts the delete-fail message and stops polling.
            PollingTimer.Enabled = false;
            StartLog("DeleteBackupOnPollingEvent()");
            Object RegObject;
            //Read registry
            Registry MyDeleteBackupRegistry = new Registry();
            RegistryKey RegKey = MyDeleteBackupRegistry.OpenSubKey(
                RegistryRoot.HKLM, BACKUP_MACHINE_REGISTRY, false);
            //Return Code
            RegObject = RegKey.GetValue("ReturnCode");
            if (RegObject != null) {
                StartLog("RegObject != null");
                this.DeleteBackupInfo.nOutReturnCode = Convert.ToInt32(RegObject);
                // 0 posts finished, and 1024 posts processing on every tick. Every other code
                // posts the fail message with lParam 0.
                if (this.DeleteBackupInfo.nOutReturnCode == 0) {
                    StartLog("this.DeleteBackupInfo.nOutReturnCode == 0");
                    eRyImport.PostMessage(eRyUIHwnd, eRyMsg.BACKUP_MSG, eRyMsg.WP_DELETE_STATUS, eRyMsg.LP_DELETE_FINISH);
                } else {
                    StartLog("this.DeleteBackupInfo.nOutReturnCode != 0");
                    if(this.DeleteBackupInfo.nOutReturnCode == 1024){
                        StartLog("DeleteBackupInfo.nOutReturnCode == eRyConstants.BACKUP_MACHINE_RETURNCODE_INITIAL");
                        eRyImport.PostMessage(eRyUIHwnd, eRyMsg.BACKUP_MSG, eRyMsg.WP_DELETE_STATUS, eRyMsg.LP_DELETE_PROCESSING);
                    } else {
                        StartLog("DeleteBackupInfo.nOutReturnCode != eRyConstants.BACKUP_MACHINE_RETURNCODE_INITIAL");
                        eRyImport.PostMessage(eRyUIHwnd, eRyMsg.BACKUP_MSG, eRyMsg.WP_BACKUP_DELETE_FAIL, 0);
                    }
                }
            }
            //Status
            RegObject = RegKey.GetValue("CallBackDeleteStatus");
            // The status is stored in the record but neither sent to the UI nor used to decide
            // whether polling continues.
            if (RegObject != null) {
                StartLog("RegObject != null");
                this.DeleteBackupInfo.nOutCallBackDeleteStatus = Convert.ToInt32(RegObject);
            }
            RegKey.Close();

            // A missing ReturnCode leaves the previous value in the record, and that value decides
            // whether polling continues.
            if (this.DeleteBackupInfo.nOutReturnCode == 0) {
                StartLog("this.DeleteBackupInfo.nOutReturnCode == 0");
                PollingTimer.Elapsed -= new ElapsedEventHandler(DeleteBackupOnPollingEvent);
                DeleteBackupInfo.Clear();
                return;
            } else if (this.DeleteBackupInfo.nOutReturnCode == 1024){
                StartLog("DeleteBackupInfo.nOutReturnCode == eRyConstants.BACKUP_MACHINE_RETURNCODE_INITIAL");
                PollingTimer.Enabled = true;
                return;
            } else {
                StartLog("DeleteBackupInfo.nOutReturnCode = " + DeleteBackupInfo.nOutReturnCode.ToString());
                PollingTimer.Elapsed -= new ElapsedEventHandler(DeleteBackupOnPollingEvent);
                DeleteBackupInfo.Clear();
                return;
            }
        }
        #endregion

        #region Get Backup Info
        /// <summary>
        /// Get backup info start.
        /// </summary>
        /// <returns>bool</returns>
        public bool GetBackupInfoStart() {
            // Launches a listing only when erUBK_Folder\IMAGES directly holds at least one file.
            // Otherwise, or with a null destination, it sends an empty string under
            // WP_BACKUPPOINT_INFO, the same text BackupPointInfoToMessageString produces for zero
            // points. Returns false only for the null destination.
            StartLog("GetBackupInfoStart()");
            BaseFunctionClass MyBaseFunctionClass = new BaseFunctionClass();

            if (this.DestBackupPartition != null) {
                if (IsUserBackupExist(this.DestBackupPartition.szDriverLetter + "\\erData\\erUBK_Folder\\IMAGES")) {
                    StartLog("User backup exist. " + this.DestBackupPartition.szDriverLetter + "\\erData\\erUBK_Folder\\IMAGES");
                    GetBackupInfoWriteReg(this.DestBackupPartition.szDriverLetter + "\\erData\\erUBK_Folder\\IMAGES");
                    GetBackupInfoPolling();
                } else {
                    StartLog("User bakcup is not exist. " + this.DestBackupPartition.szDriverLetter + "\\erData\\erUBK_Folder\\IMAGES");
                    MyBaseFunctionClass.SendMessageString(eRyUIHwnd,
                        eRyMsg.WP_BACKUPPOINT_INFO,
                        "");
                }
                return true;
            } else {
                MyBaseFunctionClass.SendMessageString(eRyUIHwnd,
                        eRyMsg.WP_BACKUPPOINT_INFO,
                        "");
                return false;
            }
        }

        /// <summary>
        /// True only when the folder exists and directly contains at least one file. GetFiles lists
        /// only the top level, so files inside subfolders do not count. The loop exits on its first
        /// item, so it acts as a non-empty test.
        /// </summary>
        public bool IsUserBackupExist(String szImagePath) {
            this.StartLog("IsUserBackupExist()");
            this.StartLog("szImagePath = " + szImagePath);

            if (!Directory.Exists(szImagePath)) {
                this.StartLog("Directory is not exist. " + szImagePath);
                return false;
            } else {
                this.StartLog("Directory is exist. " + szImagePath);
                DirectoryInfo di = new DirectoryInfo(szImagePath);
                FileInfo[] MyFileInfo = di.GetFiles();
                bool bIsBackupExist = false;
                foreach (FileInfo mFileInfo in MyFileInfo) {
                    bIsBackupExist = true;
                    break;
                }

                if (bIsBackupExist) {
                    return true;
                } else {
                    return false;
                }
            }
        }

        /// <summary>
        /// Write info to registry. And set to registry clear.
        /// </summary>
        /// <param name="ImagePath">Image path of the user backup.</param>
        public bool GetBackupInfoWriteReg(String ImagePath) {
            // Writes FunctionID 4 with the image path and the fixed image name erUBK30.
            StartLog("GetBackupInfoWriteReg()");
            StartLog("ImagePath = " + ImagePath);
            
            //Setting dao backup info
            PartitionBackupIfo.nInFunctionID = 4;
            PartitionBackupIfo.szInImagePath = ImagePath;
            PartitionBackupIfo.szInImageName = "erUBK30";

            //Write do backup info
            Registry MyDoBackupRegistry = new Registry();
            RegistryKey RegKey = MyDoBackupRegistry.OpenSubKey(RegistryRoot.HKLM, BACKUP_MACHINE_REGISTRY, true);
            if (RegKey == null) {
                RegKey = MyDoBackupRegistry.CreateSubKey(RegistryRoot.HKLM, BACKUP_MACHINE_REGISTRY);
            }
            RegKey.SetValue("FunctionID",
                this.PartitionBackupIfo.nInFunctionID, RegistryValueKind.DWord);
            RegKey.SetValue("ImagePath", 
                this.PartitionBackupIfo.szInImagePath, RegistryValueKind.String);
            RegKey.SetValue("ImageName",
                this.PartitionBackupIfo.szInImageName, RegistryValueKind.String);

            //Cltear registry
            GetBackupInfoClear(RegKey);
            RegKey.Close();
            return true;
        }

        /// <summary>
        /// Get backup info polling start.
        /// </summary>
        public void GetBackupInfoPolling() {
            StartLog("GetBackupInfoPolling()");
            //Execute backup machine
            ProcessParam BMParam = new ProcessParam();
            BMParam.WorkingDirectory = szBackupMachinePath;
            BMParam.FileName = szBackupMachinePath + "\\BackupMachine.exe";
            ProcessCtrl MyProcessCtrl = new ProcessCtrl();
            MyProcessCtrl.ExecuteProcess(ProcessRunType.Create, BMParam);

            //Polling event
            this.PollingTimer.Elapsed += new ElapsedEventHandler(GetBackupInfoOnPollingEvent);
            this.PollingTimer.Interval = 1000;
            this.PollingTimer.Enabled = true;
        }

        /// <summary>
        /// Backup machine clear function.
        /// </summary>
        public bool GetBackupInfoClear(RegistryKey RegKey) {
            // Resets ReturnCode, then deletes the numbered point subkeys 0, 1, 2 and so on left by
            // an earlier listing. The loop stops at the first index whose DeleteSubKeyTree throws,
            // as it does for a missing subkey. With subkeys 0, 1 and 2 it deletes three and stops
            // at 3; with 0 and 2 it stops at 1 and leaves 2.
            StartLog("GetBackupInfoClear()");
            StartLog("RegKey = " + RegKey.ToString());
            RegKey.SetValue("ReturnCode",
                1024, RegistryValueKind.DWord);

            //Clear last nane and time registry subkey
            int i = 0;
            while(true) {
                try{
                    StartLog("DeleteSubKeyTree(). i = " + i.ToString());
                    RegKey.DeleteSubKeyTree(i.ToString());
                } catch {
                    break;
                }
                i++;
            }
            return true;
        }

		/// <summary>
		/// Only ReturnCode is polled. On 0 it rebuilds OutBackupPointInfo from the numbered subkeys
		/// and sends it to the UI as one string. On 1024 it keeps polling; on any other code it
		/// stops without sending anything.
		/// </summary>
		private void GetBackupInfoOnPollingEvent(Object source, ElapsedEventArgs e){
			StartLog("GetBackupInfoOnPollingEvent");
			PollingTimer.Enabled = false;
			Object RegObject;
            int i = 0;
			Registry BackupInfoRegistry = new Registry();

			RegistryKey RegKey = BackupInfoRegistry.OpenSubKey(RegistryRoot.HKLM, BACKUP_MACHINE_REGISTRY, false);
			RegObject = RegKey.GetValue("ReturnCode");
			// If ReturnCode is absent, the value from the previous tick or listing decides the
			// branch.
			if(RegObject != null){
				StartLog("RegObject != null");
				this.PartitionBackupIfo.nOutReturnCode = Convert.ToInt32(RegObject);
			}
			RegKey.Close();
			if(this.PartitionBackupIfo.nOutReturnCode == 0){
				StartLog("PartitionBackupIfo.nOutReturnCode == 0");
				// The handler is unhooked and the timer is not re-enabled, so this branch runs
				// once per listing.
				PollingTimer.Elapsed -= new ElapsedEventHandler(GetBackupInfoOnPollingEvent);
				string szTempName="";
				string szTempTime="";
				int iTempSize=0;
                // The old list is emptied so the result holds only this listing's points.
                if(this.PartitionBackupIfo.OutBackupPointInfo.Count != 0){
                    this.PartitionBackupIfo.OutBackupPointInfo.Clear();
                }

				// Reads subkeys 0, 1, 2 in order and stops at the first that cannot be opened or
				// at any exception. Name, Time and Size live outside the loop, so a subkey missing
				// one of them reuses the previous point's value. The first point falls back to an
				// empty string or 0.
				while(true){
					try{
						BackupInfoRegistry = new Registry();
						StartLog(" i = " + i.ToString());
						RegKey = BackupInfoRegistry.OpenSubKey(RegistryRoot.HKLM, 
							BACKUP_MACHINE_REGISTRY + "\\" + i.ToString(),
							false);

						if (RegKey != null) {
							//Backkup point name
							RegObject = RegKey.GetValue("Name");
							if (RegObject != null) {
								szTempName =  RegObject.ToString();
								StartLog("szTempName = " + szTempName);
							}
							//Backup point time
							RegObject = RegKey.GetValue("Time");
							if (RegObject != null) {
								szTempTime = RegObject.ToString();
								StartLog("szTempTime = " + szTempTime);
							}
							//Backup point size
							RegObject = RegKey.GetValue("Size");
							if (RegObject != null) {
								iTempSize = Convert.ToInt32(RegObject);
								StartLog("nTempSize = " + iTempSize.ToString());
							}
							// One entry per subkey found, in index order, so the list order
							// matches the subkey numbering.
							this.PartitionBackupIfo.OutBackupPointInfo.Add(new BACKUP_POINT_INFO(szTempName, szTempTime, iTempSize));
							RegKey.Close();
						} else {
							break;
						}
					}catch{
						break;
					}
					i++;
				}

				BaseFunctionClass eRyBaseFunction = new BaseFunctionClass();
				// The UI receives every point in a single string, even when no subkey was found
				// and the string is empty.
				eRyBaseFunction.SendMessageString(eRyUIHwnd, eRyMsg.WP_BACKUPPOINT_INFO,
                    BackupPointInfoToMessageString(this.PartitionBackupIfo.OutBackupPointInfo));

			}else if(this.PartitionBackupIfo.nOutReturnCode == 1024){
				StartLog("PartitionBackupIfo.nOutReturnCode == eRyConstants.BACKUP_MACHINE_RETURNCODE_INITIAL");
				PollingTimer.Enabled=true;
			}else{
				StartLog("Polling backup info done");
				PollingTimer.Elapsed -= new ElapsedEventHandler(GetBackupInfoOnPollingEvent);
			}
			
		}

        /// <summary>
        /// Joins a point's fields with _&amp;E!_ and separates points with _&amp;S#_, with no
        /// trailing separator. For (A, T1, 10) and (B, T2, 20) the result is
        /// A_&amp;E!_T1_&amp;E!_10_&amp;S#_B_&amp;E!_T2_&amp;E!_20. An empty list gives an empty
        /// string.
        /// </summary>
        private string BackupPointInfoToMessageString(List<BACKUP_POINT_INFO> BPIList) {
            StartLog("BackupPointInfoToMessageString()");
            StartLog("BPIList count = " + BPIList.Count.ToString());

            string szMessageString = "";
            for (int i = 0; i < BPIList.Count; i++) {
                if (i > 0) {
                    szMessageString = szMessageString + "_&S#_";
                }
                szMessageString = szMessageString + BPIList[i].szName + "_&E!_";
                szMessageString = szMessageString + BPIList[i].szTime + "_&E!_";
                szMessageString += BPIList[i].nSize.ToString();
            }
            StartLog("szMessageString = " + szMessageString);

            return szMessageString;
        }

        /// <summary>
        /// bat第>f更改D录O[藏傩
        /// </summary>
        /// <param name="Path">需要O[藏的路</param>
        private bool SetDirectoryToHidden(String Path) {
            // Assigns Hidden as the whole attribute set, so any other attribute the folder had,
            // such as ReadOnly, is dropped.
            StartLog("SetDirectoryToHidden()");
            StartLog("Path = " + Path);
            DirectoryInfo MyDirectoryInfo = new DirectoryInfo(Path);
            MyDirectoryInfo.Attributes = FileAttributes.Hidden;
            return true;
        }

        /// <summary>
        /// 31A透默JTargetPartition
        /// </summary>
        public int GetEstimateBackupSize() {
            // Returns MiB. A current-system backup, and a full backup with no known points, use
            // the used space on the OS partition minus pagefile.sys and hiberfil.sys. A full
            // backup over existing points uses the existing erUBK_Folder size plus the absolute
            // change size; an incremental backup uses the change size alone. UNKNOWN gives 0.
            this.StartLog("GetEstimateBackupSize()");
            long nEstBackupSize = 0;
            BaseFunctionClass MyBaseFunctionClass = new BaseFunctionClass();

            if (this.BackupPointTypeEnum == BACKUP_POINT_TYPE_ENUM.FULL_BACKUP) {
                StartLog("BackupPointTypeEnum == BACKUP_POINT_TYPE_ENUM.FULL_BACKUP");
                if (PartitionBackupIfo.OutBackupPointInfo.Count < 1) {
                    StartLog("PartitionBackupIfo.OutBackupPointInfo.Count < 1");
                    long nDiskFreeSize = 0;
                    long nDiskToatalSize = 0;
                    long nDiskTotalFreeSize = 0;
                    MyBaseFunctionClass.GetDiskSize(OSPartitionInfo.szDriverLetter, ref nDiskFreeSize, ref nDiskToatalSize, ref nDiskTotalFreeSize);
                    StartLog("OSPartitionInfo.szDriverLetter: " + OSPartitionInfo.szDriverLetter.ToString());
                    StartLog("nDiskFreeSize: " + nDiskFreeSize.ToString());
                    StartLog("nDiskToatalSize: " + nDiskToatalSize.ToString());
                    StartLog("nDiskTotalFreeSize: " + nDiskTotalFreeSize.ToString());
                    // Example: 100 GiB total with 40 GiB in the third GetDiskSize value, a 4 GiB
                    // pagefile and a 2 GiB hiberfil give 54 GiB, returned as 55296 MiB.
                    nEstBackupSize = nDiskToatalSize - nDiskTotalFreeSize -
                        MyBaseFunctionClass.GetFileSize(OSPartitionInfo.szDriverLetter + "\\pagefile.sys") -
                        MyBaseFunctionClass.GetFileSize(OSPartitionInfo.szDriverLetter + "\\hiberfil.sys");
                    StartLog("nEstBackupSize: " + nEstBackupSize.ToString());
                } else {
                    StartLog("PartitionBackupIfo.OutBackupPointInfo.Count >= 1");
                    long nOldBackupSize = 0;
                    nOldBackupSize = MyBaseFunctionClass.GetFolderSize(
                        DestBackupPartition.szDriverLetter + "\\erData\\erUBK_Folder");
                    long nBackupChangeSize = GetUBKChangeSize(OSPartitionInfo.szDriverLetter,
                        DestBackupPartition.szDriverLetter);
                    nEstBackupSize = nOldBackupSize + Math.Abs(nBackupChangeSize);
                }
            } else if (this.BackupPointTypeEnum == BACKUP_POINT_TYPE_ENUM.INCREMENTAL_BACKUP) {
                StartLog("BackupPointTypeEnum == BACKUP_POINT_TYPE_ENUM.INCREMENTAL_BACKUP");
                long nBackupChangeSize = 0;
                nBackupChangeSize = GetUBKChangeSize(OSPartitionInfo.szDriverLetter,
                    DestBackupPartition.szDriverLetter);
                nEstBackupSize = Math.Abs(nBackupChangeSize);
            } else if (this.BackupPointTypeEnum == BACKUP_POINT_TYPE_ENUM.CURRENT_SYSTEM) {
                StartLog("BackupPointTypeEnum == BACKUP_POINT_TYPE_ENUM.CURRENT_SYSTEM");
                long nDiskFreeSize = 0;
                long nDiskToatalSize = 0;
                long nDiskTotalFreeSize = 0;
                MyBaseFunctionClass.GetDiskSize(OSPartitionInfo.szDriverLetter, ref nDiskFreeSize, ref nDiskToatalSize, ref nDiskTotalFreeSize);
                nEstBackupSize = nDiskToatalSize - nDiskTotalFreeSize -
                        MyBaseFunctionClass.GetFileSize(OSPartitionInfo.szDriverLetter + "\\pagefile.sys") -
                        MyBaseFunctionClass.GetFileSize(OSPartitionInfo.szDriverLetter + "\\hiberfil.sys");
            }
            
            // Integer division truncates to whole MiB of 1048576 bytes, so 1,572,863 bytes becomes
            // 1. Convert.ToInt32 throws OverflowException if the quotient exceeds Int32.MaxValue.
            nEstBackupSize = nEstBackupSize / 1048576;
            StartLog("nEstBackupSize = " + nEstBackupSize.ToString());
            StartLog("nEstBackupSize: " + nEstBackupSize.ToString());
            return Convert.ToInt32(nEstBackupSize);
        }

        /// <summary>
        /// Get the change size between the source partition and the existing user backup.
        /// </summary>
        public long GetUBKChangeSize(String SourcePartitionDr, String DestPartitionDr) {
            // Returns, in bytes, how far the source partition's relevant data differs from the
            // data already in the destination image folder. Used space excludes pagefile.sys,
            // hiberfil.sys, System Volume Information and three recycle-bin folder names. Example:
            // 60 GB used, 4 GB pagefile, 2 GB hiberfil, 1 GB System Volume Information, 1 GB
            // recycle bins and 50 GB of image data give 2 GB. The result is negative when the
            // image data is larger, which is why callers apply Math.Abs. eRyPluginObject must be
            // set beforehand.
            StartLog("GetUBKChangeSize()");
            StartLog("SourcePartitionDr = " + SourcePartitionDr);
            StartLog("DestPartitionDr = " + DestPartitionDr);

            //Source partition utm backup additional size
            //Dest partition image path   
            string DestPartitionDrImagePath = DestPartitionDr + "\\erData\\erUBK_Folder\\IMAGES\\";
            //Source partition 空硬碟空g
            long nSPDiskFreeSize = 0;
            //Source partition 硬碟空g
            long nSPDiskTotalSize = 0;
            //Source partition 空硬碟可用空g
            long nSPDiskTotalFreeSize = 0;
            //Source partition system volume information size
            long nSPSVolumeInfoSize = 0;
            //Source partition utm backup change size
            long nSPBackupChangeSize = 0;
            //Dest partition utm backup actual size
            long nDPBackupActuralSize = 0;

            BaseFunctionClass MyBaseFunctionClass = new BaseFunctionClass();
            MyBaseFunctionClass.GetDiskSize(SourcePartitionDr, ref nSPDiskFreeSize, 
                ref nSPDiskTotalSize, ref nSPDiskTotalFreeSize);
            // System Volume Information is measured through the plugin only when the folder
            // exists; otherwise it counts as 0.
            if (Directory.Exists(SourcePartitionDr + "\\System Volume Information")) {
                StartLog("Directory is exists. " + SourcePartitionDr + "\\System Volume Information");
                nSPSVolumeInfoSize = eRyPluginObject.GetFolderSize(SourcePartitionDr + "\\System Volume Information");
            } else {
                StartLog("Directory is not exists. " + SourcePartitionDr + "\\System Volume Information");
                nSPSVolumeInfoSize = 0;
            }

            nSPBackupChangeSize = nSPDiskTotalSize - nSPDiskTotalFreeSize -
                        MyBaseFunctionClass.GetFileSize(SourcePartitionDr + "\\pagefile.sys") -
                        MyBaseFunctionClass.GetFileSize(SourcePartitionDr + "\\hiberfil.sys") -
                        nSPSVolumeInfoSize -
                        MyBaseFunctionClass.GetFolderSize(SourcePartitionDr + "\\$Recycle.Bin") -
                        MyBaseFunctionClass.GetFolderSize(SourcePartitionDr + "\\RECYCLER") -
                        MyBaseFunctionClass.GetFolderSize(SourcePartitionDr + "\\Recycled");
            // This image path ends with a backslash, unlike the paths written to the registry.
            nDPBackupActuralSize = eRyPluginObject.GetUBKDataSize(DestPartitionDrImagePath, "erUBK30");

            long nActualChangeSize = nSPBackupChangeSize - nDPBackupActuralSize;
            StartLog("UBK change size = " + nActualChangeSize.ToString());
            return nActualChangeSize;
        }

        /// <summary>
        /// 用於取得硬碟中剩沼卸argetPartition的可用空g
        /// </summary>
        public int GetTargetPartitionSize() {
            // Returns free space on the destination partition in whole MiB, taken from the third
            // GetDiskSize value. A null destination gives 0.
            StartLog("GetTargetPartitionSize()");
            //Tatget partition 空硬碟空g
            long nDPDiskFreeSize = 0;
            //Target partition 硬碟空g
            long nDPDiskTotalSize = 0;
            //Target partition 空硬碟可用空g
            long nDPDiskTotalFreeSize = 0;
            if (this.DestBackupPartition == null) {
                StartLog("DestBackupPartition == null");
                return 0;
            }
            BaseFunctionClass MyBaseFunctionClass = new BaseFunctionClass();
            MyBaseFunctionClass.GetDiskSize(DestBackupPartition.szDriverLetter, 
                ref nDPDiskFreeSize, ref nDPDiskTotalSize, ref nDPDiskTotalFreeSize);

            return Convert.ToInt32(nDPDiskTotalFreeSize / 1048576);
        }

        /// <summary>
        /// E查系y中ΛB的磁POMy全fダ或增量fダ的th可用M行c化y算
        /// </summary>
        public int GetCheckChangeSize() {
            // Returns 0 until a listing has filled OutBackupPointInfo. With at least one point it
            // returns the absolute change size in whole MiB; for example, -3,145,728 bytes gives
            // 3.
            StartLog("GetCheckChangeSize()");
            long nBackupChangeSize = 0;
            if (PartitionBackupIfo.OutBackupPointInfo.Count >= 1) {
                StartLog("PartitionBackupIfo.OutBackupPointInfo.Count >= 1");
                nBackupChangeSize = GetUBKChangeSize(OSPartitionInfo.szDriverLetter,
                                DestBackupPartition.szDriverLetter);
                nBackupChangeSize = Math.Abs(nBackupChangeSize);
            }
            return Convert.ToInt32(nBackupChangeSize / 1048576);
        }

        /// <summary>
        /// Delete一白癫軗d目
        /// </summary>
        public bool DeleteDirectory(String szPath) {
            // Deletes the folder and everything under it. A missing folder counts as success; any
            // exception returns false.
            try {
                if (Directory.Exists(szPath)) {
                    Directory.Delete(szPath, true);
                }
            } catch {
                return false;
            }
            return true;
        }
        #endregion

        #region Log
        /// <summary>
        /// Callers build each message before this check, so the string arguments are evaluated even
        /// when logging is off. Messages go out at Debug level.
        /// </summary>
        private void StartLog(string LogString) {
            if (bLog && Logger != null) {
                Logger.DoLog(LogSeverityLevel.Debug, LogString, true);
            }
        } 
        #endregion
    }
}
