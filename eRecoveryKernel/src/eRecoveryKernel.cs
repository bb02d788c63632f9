/*
 * Runs a hidden window that acts as the recovery engine. Other processes send it window messages,
 * and WndProc routes each one by message id to a handler for system info, backup, burn, restore or
 * copied strings. The answer is either the message result or a message posted to the UI window
 * registered with WP_REGISTERHANDLE. Helpers built in the constructor keep state between messages,
 * so requests come in sequences: choose a type, partition or index first, then send names, then
 * start. The hidden partition gets a drive letter through DefineDosDevice only while a step reads
 * it, and the read-only checks remove only a letter they added themselves.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Runtime.InteropServices;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using eRecovery.RemoteServerInterface;

namespace eRecoveryKernel
{
    /// <summary>
    /// The engine window "eRecovery Main". It is never shown; the UI finds it by its title, sends
    /// it the requests of eRyMsg (SYSTEMINFO, BACKUP, BURN, RESTORE, OTHER and WM_COPYDATA strings)
    /// and gets the answers as the return value, or posted to the window it registered with
    /// WP_REGISTERHANDLE. The work is done by the kernel classes (SystemConfigClass, BackupClass,
    /// BurnFactoryClass/BurnUBKClass/BurnAppClass, RestoreClass) and the administrator service.
    /// </summary>
    public partial class eRecoveryKernel : Form
    {
        #region Private Resource

        /// <summary>
        /// Registry key under HKLM that receives the Verify and BurnWarning DWORD settings and may
        /// hold ServiceUrl for the service proxy.
        /// </summary>
        private const string ERECOVERY_REGISTRY = "SOFTWARE\\alririo\\Empowering Technology 3.0\\eRecovery";
        /// <summary>
        /// Registry key under HKLM whose BaseFolder value gives the install folder; GetInstallPath
        /// falls back to a fixed path when it is missing.
        /// </summary>
        private const string FRAMEWORK_REGISTRY = "SOFTWARE\\alririo\\Empowering Technology 3.0\\Framework";
        /// <summary>
        /// Used when the eRecovery key has no ServiceUrl string value.
        /// </summary>
        private const string DEFAULT_SERVICE_URL = "tcp://localhost:9321/eRecoveryService";
        /// <summary>
        /// Folder that ExtractSoftwareDisc unpacks into and IsNeedToExtractSoftwareDisc checks.
        /// </summary>
        private const string PRELOAD_PATH = "C:\\Alririo\\Preload";
        /// <summary>
        /// Separator between the fields of one record in the info strings sent to the UI;
        /// TOKEN_STRUCT separates whole records.
        /// </summary>
        private const string TOKEN_ELEMENT = "_&E!_";
        private const string TOKEN_STRUCT = "_&S#_";

        /// <summary>
        /// The UI window that gets the replies (WP_REGISTERHANDLE)
        /// </summary>
        private int eRyUIHwnd;

        /// <summary>
        /// Set only as the last step of the constructor and never cleared, so WP_KERNELSTATUS
        /// reports ready only after every helper exists.
        /// </summary>
        private bool bKernelReady;

        /// <summary>
        /// Framework\BaseFolder + "\eRecovery", where eRyInfo.dat and BackupMachine.exe are
        /// </summary>
        private string szeRyInstallPath;

        /// <summary>
        /// The letter the hidden partition is mounted on ("" when it is not mounted)
        /// </summary>
        private string szHiddenDriverLetter;

        /// <summary>
        /// The hidden partition, as found while it had no letter; null when there is none
        /// </summary>
        private PARTITION_INFO HiddenPartitionInfo;

        /// <summary>
        /// One remoting proxy shared by Backup, every Restore and the factory and user backup burn
        /// classes.
        /// </summary>
        private IeRecoveryService eRyPluginObject;
        /// <summary>
        /// Holds the partition and optical drive lists; they change only when UpdatePartitionInfo
        /// or UpdateODDInfo is called.
        /// </summary>
        private SystemConfigClass SystemConfig;
        /// <summary>
        /// Long-lived, so the backup type, destination, names and indices set by separate messages
        /// stay in place until a start request uses them.
        /// </summary>
        private BackupClass Backup;
        /// <summary>
        /// Moves strings between windows: SendMessageString for replies and ReceiveMessageString
        /// for WM_COPYDATA.
        /// </summary>
        private BaseFunctionClass BaseFunction;

        /// <summary>
        /// The burn class chosen by WP_BURN_FACTORY / WP_BURN_USERBACKUP / WP_BURN_APPLICATION
        /// </summary>
        private BurnClass Burn;
        #endregion

        #region Constructor

        /// <summary>
        /// The order of steps matters: the install path and proxy come before the Backup that uses
        /// them, and the partition scan comes before the OS and hidden partition values are read.
        /// </summary>
        public eRecoveryKernel()
        {
            InitializeComponent();

            eRyUIHwnd = 0;
            szHiddenDriverLetter = "";
            szeRyInstallPath = GetInstallPath();
            eRyPluginObject = GetPluginObject();
            BaseFunction = new BaseFunctionClass();

            SystemConfig = new SystemConfigClass(false, "");
            // Scans the partitions before HiddenPartitionInfo is taken, while nothing of ours has
            // mounted the hidden partition yet.
            SystemConfig.UpdatePartitionInfo();
            SystemConfig.UpdateODDInfo();
            HiddenPartitionInfo = SystemConfig.HiddenPartitionInfoValue;

            Backup = new BackupClass();
            Backup.BackupMachinePathValue = szeRyInstallPath;
            Backup.OSPartitionInfoValue = SystemConfig.OSPartitionInfoValue;
            Backup.eRyPluginObjectValue = eRyPluginObject;

            bKernelReady = true;
        }

        /// <summary>
        /// The window is never shown: its handle, and the window the UI finds by title, are made
        /// here and it stays hidden.
        /// </summary>
        protected override void SetVisibleCore(bool value)
        {
            // Any request to show the window, true or false, ends up here and is turned into
            // false.
            if (!IsHandleCreated)
            {
                CreateHandle();
            }
            base.SetVisibleCore(false);
        }
        #endregion

        #region Message Dispatch

        protected override void WndProc(ref Message m)
        {
            // Both parameters are cut to 32 bits, and window handles are exchanged as ints. For
            // example, a registered handle arrives in lParam and is stored as is.
            int nWParam = (int)m.WParam.ToInt64();
            int nLParam = (int)m.LParam.ToInt64();
            try
            {
                // Each handled message returns here with m.Result set and skips default
                // processing. Only WM_DEVICECHANGE, WM_CLOSE and unknown messages reach
                // base.WndProc. Messages that set no result answer 0.
                switch (m.Msg)
                {
                    case eRyMsg.SYSTEMINFO_MSG:
                        m.Result = (IntPtr)ProcessSystemInfoMsg(nWParam, nLParam);
                        return;
                    case eRyMsg.BACKUP_MSG:
                        m.Result = (IntPtr)ProcessBackupMsg(nWParam, nLParam);
                        return;
                    case eRyMsg.BURN_MSG:
                        m.Result = (IntPtr)ProcessBurnMsg(nWParam, nLParam);
                        return;
                    case eRyMsg.RESTORE_MSG:
                        // The restore runs inside this message, so a sender using SendMessage
                        // waits until the restore, and any reboot it starts, has run. The result
                        // stays 0.
                        ProcessRestoreMsg(nWParam);
                        return;
                    case eRyMsg.BURN_MODULE_MSG:
                        // The burn manager reports to this window; the UI's progress window gets it.
                        eRyImport.PostMessage(eRyUIHwnd, eRyMsg.BURN_MODULE_MSG, nWParam, nLParam);
                        return;
                    case eRyMsg.OTHER_MSG:
                        // Any other OTHER_MSG wParam is swallowed and answers 0.
                        if (nWParam == eRyMsg.WP_KERNELSTATUS)
                        {
                            // Answered both ways: the return value for SendMessage, and a post to
                            // the registered window for Dlg_WaitKernelReady.
                            m.Result = (IntPtr)(bKernelReady ? eRyMsg.LP_KERNEL_READY : eRyMsg.LP_KERNEL_NOTREADY);
                            if (bKernelReady && eRyUIHwnd != 0)
                            {
                                eRyImport.PostMessage(eRyUIHwnd, eRyMsg.OTHER_MSG, eRyMsg.WP_KERNELSTATUS, eRyMsg.LP_KERNEL_READY);
                            }
                        }
                        return;
                    case eRyMsg.WM_COPYDATA:
                        // The return value 1 is set even for string ids that ProcessCopyData
                        // ignores.
                        ProcessCopyData(nWParam, m.LParam);
                        m.Result = (IntPtr)1;
                        return;
                    case eRyMsg.WM_DEVICECHANGE:
                        // Only arrival and removal are forwarded; other device-change events go
                        // straight to default processing.
                        if (nWParam == eRyMsg.DBT_DEVICEARRIVAL || nWParam == eRyMsg.DBT_DEVICEREMOVECOMPLETE)
                        {
                            // The UI is only told that drives changed. It asks again with
                            // WP_GET_ODDINFO to get the new list.
                            eRyImport.PostMessage(eRyUIHwnd, eRyMsg.SYSTEMINFO_MSG, eRyMsg.WP_ODD_CHANGE, 0);
                        }
                        break;
                    case eRyMsg.WM_CLOSE:
                        // Release what the engine holds, then close; the run loop ends with the form.
                        if (Burn != null)
                        {
                            Burn.BurnClose();
                            Burn = null;
                        }
                        UnMountHiddenPartition();
                        // Falls through to base.WndProc, which carries out the close.
                        break;
                }
            }
            catch (Exception e)
            {
                // A failed request must not stop the engine (nor show a dialog); the UI gets 0.
                Console.Error.WriteLine("eRecoveryMain: message " + m.Msg + "/" + nWParam + " failed: " + e);
                return;
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// Returns the answer for SendMessage. Requests that send a string return 0, and their data
        /// goes to the registered window instead.
        /// </summary>
        private int ProcessSystemInfoMsg(int nWParam, int nLParam)
        {
            switch (nWParam)
            {
                case eRyMsg.WP_REGISTERHANDLE:
                    // The handle also goes to Backup, so backup progress is sent to the same
                    // window.
                    eRyUIHwnd = nLParam;
                    Backup.eRyUIHwndValue = nLParam;
                    break;
                case eRyMsg.WP_UNREGISTERHANDLE:
                    // A window unregisters only itself, so an unregister from an older window
                    // cannot cut off a newer one.
                    if (eRyUIHwnd == nLParam)
                    {
                        eRyUIHwnd = 0;
                        Backup.eRyUIHwndValue = 0;
                    }
                    break;
                case eRyMsg.WP_SYSTEM_POWERSTATUS:
                    eRyImport.SYSTEM_POWER_STATUS PowerStatus = new eRyImport.SYSTEM_POWER_STATUS();
                    // Only "offline" (0) is battery; online and unknown count as AC.
                    if (eRyImport.GetSystemPowerStatus(ref PowerStatus) && PowerStatus.ACLineStatus == 0)
                    {
                        return eRyMsg.LP_POWER_DC;
                    }
                    return eRyMsg.LP_POWER_AC;
                case eRyMsg.WP_GET_ODDCOUNT:
                    // The drive list is rescanned on every call, so the count includes drives that
                    // came or went since the last scan.
                    SystemConfig.UpdateODDInfo();
                    return SystemConfig.ODDInfoListValue.Count;
                case eRyMsg.WP_GET_ODDINFO:
                case eRyMsg.WP_REFRESH_ODDINFO:
                    SystemConfig.UpdateODDInfo();
                    // If no window is registered, eRyUIHwnd is 0 and the string is sent to handle
                    // 0.
                    BaseFunction.SendMessageString(eRyUIHwnd, eRyMsg.WP_ODD_INFO, ODDInfoToMessageString());
                    break;
                case eRyMsg.WP_GET_PARTITIONINFO:
                case eRyMsg.WP_REFRESH_DISK_PARTITION:
                    // Uses the local UpdatePartitionInfo so that a mounted hidden partition keeps
                    // its earlier info.
                    UpdatePartitionInfo();
                    BaseFunction.SendMessageString(eRyUIHwnd, eRyMsg.WP_PARTITON_INFO, PartitionInfoToMessageString());
                    break;
                case eRyMsg.WP_GET_RESTORE_PARTITIONINFO:
                    // The partition a restore writes back: the OS partition.
                    UpdatePartitionInfo();
                    BaseFunction.SendMessageString(eRyUIHwnd, eRyMsg.WP_RESTORE_PARTITION_DETAIL, PartitionToMessageString(SystemConfig.OSPartitionInfoValue));
                    break;
                case eRyMsg.WP_DELETE_CURRENT_SYSTEM_UBK:
                    // Relies on the destination partition chosen earlier with
                    // WP_BACKUP_SELECT_PARTITION. Any exception is caught in WndProc.
                    Backup.DeleteDirectory(Backup.DestBackupPatitionValue.szDriverLetter + "\\erData\\erUBK_SysFolder\\IMAGES");
                    break;
                case eRyMsg.WP_SET_VERIFY_REG:
                    // CreateSubKey opens the key or creates it when it is missing. The lParam is
                    // stored as is as a DWORD.
                    WriteSetting("Verify", nLParam);
                    break;
                case eRyMsg.WP_SET_BURN_WARNING_REG:
                    WriteSetting("BurnWarning", nLParam);
                    break;
                case eRyMsg.WP_GET_BITLOCKER_PARTITION_STATUS:
                    UpdatePartitionInfo();
                    // The partitions are rescanned first, so the BitLocker check sees the current
                    // layout.
                    return SystemConfig.IsBitLockerDisk() ? 1 : 0;
                case eRyMsg.WP_RESTORE_SWCD:
                    // Extraction runs synchronously. The finish notice is posted only if it
                    // returns normally, and an exception skips the post. Any other lParam is
                    // ignored.
                    if (nLParam == eRyMsg.LP_RESTORE_SWCD_START)
                    {
                        ExtractSoftwareDisc();
                        eRyImport.PostMessage(eRyUIHwnd, eRyMsg.SYSTEMINFO_MSG, eRyMsg.WP_RESTORE_SWCD, eRyMsg.LP_RESTORE_SWCD_FINISH);
                    }
                    break;
                case eRyMsg.WP_GET_D2D_STATUS:
                    // Mounts the hidden partition for the check when needed.
                    return IsFactoryImageExist() ? 1 : 0;
                case eRyMsg.WP_GET_SOFTWARE_DISC_STATUS:
                    // The status is both returned and posted, so the UI can read it either way.
                    int nStatus = IsNeedToExtractSoftwareDisc() ? eRyMsg.LP_NEED_EXTRACTION : eRyMsg.LP_NO_EXTRACTION;
                    eRyImport.PostMessage(eRyUIHwnd, eRyMsg.SYSTEMINFO_MSG, eRyMsg.WP_SOFTWARE_DISC_STATUS, nStatus);
                    return nStatus;
            }
            return 0;
        }

        /// <summary>
        /// A backup is a sequence of separate requests: type, destination partition, point name (by
        /// WM_COPYDATA), then start. Rename and delete each take an index first and then the
        /// action, and rename also takes a name.
        /// </summary>
        private int ProcessBackupMsg(int nWParam, int nLParam)
        {
            switch (nWParam)
            {
                case eRyMsg.WP_BACKUP_TYPE:
                    // Unchecked cast: any int is stored, including values that are not enum
                    // members.
                    Backup.BackupPointTypeEnumValue = (BACKUP_POINT_TYPE_ENUM)nLParam;
                    break;
                case eRyMsg.WP_BACKUP_SELECT_PARTITION:
                    // lParam = disk * 65536 + partition, the numbers of the WP_PARTITON_INFO records.
                    foreach (PARTITION_INFO Info in SystemConfig.PartitionInfoListValue)
                    {
                        // For example, lParam 65538 = 1*65536 + 2 selects disk 1, partition 2. If
                        // no partition matches, the previous destination stays.
                        if (Info.nDiskNumber == (nLParam >> 16) && Info.nPartitionNumber == (nLParam & 0xFFFF))
                        {
                            Backup.DestBackupPatitionValue = Info;
                        }
                    }
                    break;
                case eRyMsg.WP_BACKUP_START:
                    Backup.DoBackupStart();
                    break;
                case eRyMsg.WP_GET_UBKHISTORY:
                    Backup.GetBackupInfoStart();
                    break;
                case eRyMsg.WP_BACKUP_RENAME_INDEX:
                    Backup.nRenamePointIndexValue = nLParam;
                    break;
                case eRyMsg.WP_BACKUP_RENAME:
                    Backup.RenameBackupStart();
                    break;
                case eRyMsg.WP_BACKUP_DELETE_INDEX:
                    Backup.nDeletePointIndexValue = nLParam;
                    break;
                case eRyMsg.WP_BACKUP_DELETE:
                    Backup.DeleteBackupStart();
                    break;
                case eRyMsg.WP_GET_ESTIMATE_BACKUP_SIZE:
                    // The backup size answers are returned straight from BackupClass as ints.
                    return Backup.GetEstimateBackupSize();
                case eRyMsg.WP_GET_HDD_PARTITION_FREE_SIZE:
                    return Backup.GetTargetPartitionSize();
                case eRyMsg.WP_CHECK_CHANGE:
                    return Backup.GetCheckChangeSize();
            }
            return 0;
        }

        /// <summary>
        /// WP_BURN_FACTORY, WP_BURN_USERBACKUP or WP_BURN_APPLICATION must come first. Until then
        /// every other request answers 0, or LP_DISC_UNKNOWN for WP_BURN_DISCINFO.
        /// </summary>
        private int ProcessBurnMsg(int nWParam, int nLParam)
        {
            switch (nWParam)
            {
                case eRyMsg.WP_BURN_FACTORY:
                case eRyMsg.WP_BURN_USERBACKUP:
                case eRyMsg.WP_BURN_APPLICATION:
                    SelectBurnClass(nWParam, nLParam);
                    return 0;
            }

            // Every other burn request works on the class chosen above.
            if (Burn == null)
            {
                // Lets the UI treat a disc query made without a burn session as an unknown disc.
                return nWParam == eRyMsg.WP_BURN_DISCINFO ? eRyMsg.LP_DISC_UNKNOWN : 0;
            }
            // Burn is only ever set in SelectBurnClass to one of these three types, so exactly one
            // of the casts is non-null. Members that are used through these casts are set or
            // called through the concrete type.
            BurnFactoryClass Factory = Burn as BurnFactoryClass;
            BurnUBKClass UBK = Burn as BurnUBKClass;
            BurnAppClass App = Burn as BurnAppClass;
            int nSize;

            switch (nWParam)
            {
                case eRyMsg.WP_CD_NEED:
                case eRyMsg.WP_DVD_NEED:
                case eRyMsg.WP_ESTIMATE_BURN_SIZE:
                    // The factory and user backup counts read the hidden partition: it is mounted
                    // for the count when the UI has not mounted it yet.
                    bool bMounted = szHiddenDriverLetter.Length == 0 && App == null && MountHiddenPartition();
                    // Passes on the new letter, or "" if mounting failed, before counting.
                    SetBurnHiddenDriverLetter(Factory, UBK, App);
                    if (nWParam == eRyMsg.WP_CD_NEED)
                        nSize = Burn.CalculateCDNeed();
                    else if (nWParam == eRyMsg.WP_DVD_NEED)
                        nSize = Burn.CalculateDVDNeed();
                    else
                        nSize = (Factory != null) ? Factory.GetEstimateBurnSize() : (UBK != null) ? UBK.GetEstimateBurnSize() : App.GetEstimateBurnSize();
                    if (bMounted)
                    {
                        UnMountHiddenPartition();
                        // Sends the now empty letter to the burn class so it does not keep a
                        // letter that no longer exists.
                        SetBurnHiddenDriverLetter(Factory, UBK, App);
                    }
                    return nSize;
                case eRyMsg.WP_BURN_DRIVEID:
                    if (Factory != null) Factory.ODDid = nLParam;
                    if (UBK != null) UBK.ODDid = nLParam;
                    if (App != null) App.ODDid = nLParam;
                    break;
                case eRyMsg.WP_SET_VERIFY:
                    if (Factory != null) Factory.Verify = (nLParam == eRyMsg.LP_VERIFY_ENABLE);
                    if (UBK != null) UBK.Verify = (nLParam == eRyMsg.LP_VERIFY_ENABLE);
                    if (App != null) App.Verify = (nLParam == eRyMsg.LP_VERIFY_ENABLE);
                    break;
                case eRyMsg.WP_ODD_CONTROL:
                    // LP_ODD_LOCK locks the drive, and any other lParam unlocks it.
                    Burn.LockODD(nLParam == eRyMsg.LP_ODD_LOCK);
                    break;
                case eRyMsg.WP_MOUNT_CONTROL:
                    // After a mount or unmount by the UI, the burn class gets the current letter,
                    // or "" if the mount failed.
                    if (nLParam == eRyMsg.LP_MOUNT)
                        MountHiddenPartition();
                    else
                        UnMountHiddenPartition();
                    SetBurnHiddenDriverLetter(Factory, UBK, App);
                    break;
                case eRyMsg.WP_BURN_FACTORY_START:
                case eRyMsg.WP_BURN_APPLICATION_START:
                case eRyMsg.WP_BURN_USERBACKUP_START:
                    // The three start ids act the same way on whichever burn class is selected.
                    // Any lParam other than the three listed does nothing.
                    if (nLParam == eRyMsg.LP_BURN_PREPARE_DATA)
                    {
                        // The full list of data to burn is built only once per session, and later
                        // discs reuse it. GetDiscInfo reads the inserted disc before this disc's
                        // part of the list is prepared.
                        bool bEstablished = (Factory != null) ? Factory.bBurnDataListEstablished : (UBK != null) ? UBK.bBurnDataListEstablished : App.bBurnDataListEstablished;
                        if (!bEstablished)
                        {
                            Burn.InitialToBeBurnDataList();
                        }
                        Burn.GetDiscInfo();
                        Burn.PrepareThisBurnDataList();
                    }
                    else if (nLParam == eRyMsg.LP_BURN_START)
                    {
                        Burn.StartBurn();
                    }
                    else if (nLParam == eRyMsg.LP_BURN_FAKE_START)
                    {
                        if (Factory != null) Factory.StartFakeBurn();
                        if (UBK != null) UBK.StartFakeBurn();
                        if (App != null) App.StartFakeBurn();
                    }
                    break;
                case eRyMsg.WP_GET_BURNED_DISC_NUM:
                    return Burn.BurnedDiscNumberValue;
                case eRyMsg.WP_GET_BURN_FLOW_STATUS:
                    return Burn.IsBurnProcessFinish() ? eRyMsg.LP_BURN_FLOW_FINISH : eRyMsg.LP_BURN_FLOW_PROCEEDING;
                case eRyMsg.WP_EJECT_ODD:
                    Burn.EjectODD();
                    break;
                case eRyMsg.WP_BURN_PREVIOUS_DISC:
                    Burn.SetBurnPreviousDisc();
                    break;
                case eRyMsg.WP_BURN_DISCINFO:
                    // The raw disc result is translated by DiscInfoToLParam.
                    return DiscInfoToLParam(Burn.GetDiscInfo());
                case eRyMsg.WP_BURN_CLEAR:
                    if (Factory != null) Factory.Clear();
                    if (UBK != null) UBK.Clear();
                    if (App != null) App.Clear();
                    // Ends the session. Later burn requests answer as if nothing was selected
                    // until a new burn type request arrives.
                    Burn.BurnClose();
                    Burn = null;
                    UnMountHiddenPartition();
                    break;
            }
            return 0;
        }

        private void ProcessRestoreMsg(int nWParam)
        {
            if (nWParam != eRyMsg.WP_RESTORE_FACTORY && nWParam != eRyMsg.WP_RESTORE_USERBACKUP)
            {
                return;
            }
            // A new RestoreClass is made for each request, and nothing of it is kept afterwards.
            RestoreClass Restore = new RestoreClass();
            Restore.eRyPluginObjectValue = eRyPluginObject;
            Restore.D2DRestoreTypeValue = (nWParam == eRyMsg.WP_RESTORE_FACTORY) ? D2D_RESTORE_TYPE_ENUM.FACTORY_DEFAULT : D2D_RESTORE_TYPE_ENUM.USER_BACKUP;
            // With no hidden partition, or no letter free to mount it, the request ends without
            // any notice. The result stays 0.
            if (HiddenPartitionInfo == null || !MountHiddenPartition())
            {
                return;
            }
            Restore.HiddenPartitionInfoValue = HiddenPartitionInfo;
            // Restore.dat goes to the root of the hidden partition, through its drive letter.
            Restore.HiddenPartitionPathValue = szHiddenDriverLetter;
            bool bRestore = Restore.D2DRestore();
            // The hidden partition is unmounted whether or not the restore succeeded, and before
            // any reboot.
            UnMountHiddenPartition();
            if (bRestore)
            {
                Restore.D2DReboot();
            }
        }

        /// <summary>
        /// Only the two name ids are read. Each name is stored for a later start or rename request,
        /// and the latest name sent replaces the earlier one.
        /// </summary>
        private void ProcessCopyData(int nWParam, IntPtr LParam)
        {
            if (nWParam == eRyMsg.WP_BACKUP_POINTNAME)
            {
                Backup.szBackupPointNameValue = BaseFunction.ReceiveMessageString(LParam);
            }
            else if (nWParam == eRyMsg.WP_RENAME_POINTNAME)
            {
                Backup.szRenamePointNameValue = BaseFunction.ReceiveMessageString(LParam);
            }
        }
        #endregion

        #region Burn Support

        private void SelectBurnClass(int nWParam, int nLParam)
        {
            // The old session is closed before a new one replaces it, so only one burn class is
            // active at a time.
            if (Burn != null)
            {
                Burn.BurnClose();
            }
            if (nWParam == eRyMsg.WP_BURN_FACTORY)
            {
                BurnFactoryClass Factory = new BurnFactoryClass();
                // LP_BURN_FACTORY_HALF selects DISC_IMAGE_PATCH. Any other lParam selects
                // DISC_TOOL_IMAGE_PATCH.
                Factory.BurnFactoryTypeValue = (nLParam == eRyMsg.LP_BURN_FACTORY_HALF) ? BURN_FACTORY_TYPE.DISC_IMAGE_PATCH : BURN_FACTORY_TYPE.DISC_TOOL_IMAGE_PATCH;
                Factory.eRyPluginObjectValue = eRyPluginObject;
                Factory.InstallPath = szeRyInstallPath;
                // The engine's own handle goes to the burn class so its BURN_MODULE_MSG reports
                // come here and are passed on to the UI.
                Factory.eRyKnlHwnd = Handle.ToInt32();
                Burn = Factory;
            }
            else if (nWParam == eRyMsg.WP_BURN_USERBACKUP)
            {
                // The UI sends the same request for a user backup and the current system: the type
                // of the backup chosen in BackupClass tells them apart.
                BurnUBKClass UBK = new BurnUBKClass();
                // Takes the backup path and type that BackupClass holds right now, so the backup
                // must be chosen before this request.
                UBK.UserBackupPath = Backup.UserBackupPathValue;
                UBK.BurnUbkTypeValue = (Backup.BackupPointTypeEnumValue == BACKUP_POINT_TYPE_ENUM.CURRENT_SYSTEM) ? BURN_UBK_TYPE.CURRENT_SYSTEM : BURN_UBK_TYPE.USER_BACKUP;
                UBK.eRyPluginObjectValue = eRyPluginObject;
                UBK.InstallPath = szeRyInstallPath;
                UBK.eRyKnlHwnd = Handle.ToInt32();
                Burn = UBK;
            }
            else
            {
                BurnAppClass App = new BurnAppClass();
                App.InstallPath = szeRyInstallPath;
                App.eRyKnlHwnd = Handle.ToInt32();
                Burn = App;
            }
            // No log path is set, so the burn classes must not log (their default is on).
            Burn.bLogValue = false;
            // Gives the letter that exists when the session is selected. Mount requests and size
            // counts later send it again.
            SetBurnHiddenDriverLetter(Burn as BurnFactoryClass, Burn as BurnUBKClass, Burn as BurnAppClass);
            // Initialised only after every property above has been set.
            Burn.BurnInit();
        }

        /// <summary>
        /// Each burn type has its own HiddenDriverLetter, so the value is set through whichever
        /// argument is not null.
        /// </summary>
        private void SetBurnHiddenDriverLetter(BurnFactoryClass Factory, BurnUBKClass UBK, BurnAppClass App)
        {
            if (Factory != null) Factory.HiddenDriverLetter = szHiddenDriverLetter;
            if (UBK != null) UBK.HiddenDriverLetter = szHiddenDriverLetter;
            if (App != null) App.HiddenDriverLetter = szHiddenDriverLetter;
        }

        /// <summary>
        /// BurnClass.GetDiscInfo result as the LP_DISC_* answer of WP_BURN_DISCINFO
        /// </summary>
        private static int DiscInfoToLParam(int nDiscInfo)
        {
            // Any result code not listed, including unknown ones, answers LP_DISC_UNKNOWN.
            switch (nDiscInfo)
            {
                case (int)DISC_ERROR_CODE_ENUM.COPY_TO_CD_SUCCESS: return eRyMsg.LP_DISC_ACCEPT;
                case (int)DISC_ERROR_CODE_ENUM.DISC_ERROR_NOT_BLANK: return eRyMsg.LP_DISC_UNBLANK;
                case (int)DISC_ERROR_CODE_ENUM.DISC_ERROR_UNBURNABLE: return eRyMsg.LP_DISC_UNBURNABLE;
                case (int)DISC_ERROR_CODE_ENUM.DISC_ERROR_GET_DISC_MEDIA: return eRyMsg.LP_DISC_UNREAD;
                case 4100: return eRyMsg.LP_DISC_UNSUPPORT;        // DVD-R DL
            }
            return eRyMsg.LP_DISC_UNKNOWN;
        }
        #endregion

        #region Hidden Partition

        /// <summary>
        /// Gives the hidden partition the first free letter from D: up, as Program does for the
        /// disc counts. True when it has a letter.
        /// </summary>
        private bool MountHiddenPartition()
        {
            // When a letter already exists, nothing is remounted. Callers that noted there was no
            // letter beforehand still own the mount and are the ones that remove it.
            if (szHiddenDriverLetter.Length != 0)
            {
                return true;
            }
            if (HiddenPartitionInfo == null)
            {
                return false;
            }
            // Bit i of the mask is set when the letter 'A'+i is in use. For example, with A, C, D
            // and E in use, bits 0, 2, 3 and 4 are set, and the first free i from 3 up is 5,
            // giving "F:".
            uint dwLogicalDrives = eRyImport.GetLogicalDrives();
            for (int i = 3; i < 26; i++)
            {
                if (((dwLogicalDrives >> i) & 1) == 0)
                {
                    string szLetter = ((char)('A' + i)).ToString() + ":";
                    // Flag 1 (DDD_RAW_TARGET_PATH) makes the target an NT device path instead of a
                    // DOS path.
                    if (eRyImport.DefineDosDevice(1u, szLetter, HiddenPartitionPath()))
                    {
                        szHiddenDriverLetter = szLetter;
                        return true;
                    }
                    // Only the first free letter is tried. If defining it fails, the mount fails
                    // without trying later letters.
                    return false;
                }
            }
            return false;
        }

        private void UnMountHiddenPartition()
        {
            // Flag 7 adds DDD_REMOVE_DEFINITION and DDD_EXACT_MATCH_ON_REMOVE, so only our mapping
            // to this partition is removed. The letter is kept if removal fails.
            if (szHiddenDriverLetter.Length != 0 && eRyImport.DefineDosDevice(7u, szHiddenDriverLetter, HiddenPartitionPath()))
            {
                szHiddenDriverLetter = "";
            }
        }

        /// <summary>
        /// NT path of the hidden partition; the NT partition number counts from 1.
        /// </summary>
        private string HiddenPartitionPath()
        {
            // For example, disk 0, partition 1 from PARTITION_INFO gives
            // \Device\Harddisk0\Partition2.
            return "\\Device\\Harddisk" + HiddenPartitionInfo.nDiskNumber.ToString() + "\\Partition" + (HiddenPartitionInfo.nPartitionNumber + 1).ToString();
        }

        /// <summary>
        /// D2D is possible when the hidden partition holds the factory image (D2D\IMAGES).
        /// </summary>
        private bool IsFactoryImageExist()
        {
            // True when there was no letter before this call, meaning the mount below belongs to
            // this check and is removed afterwards.
            bool bMounted = szHiddenDriverLetter.Length == 0;
            if (!MountHiddenPartition())
            {
                return false;
            }
            string szImages = szHiddenDriverLetter + "\\D2D\\IMAGES";
            // GetFiles looks only at the top level, so a folder that holds nothing but subfolders
            // counts as no image.
            bool bExist = Directory.Exists(szImages) && Directory.GetFiles(szImages).Length != 0;
            if (bMounted)
            {
                UnMountHiddenPartition();
            }
            return bExist;
        }
        #endregion

        #region Software Disc

        /// <summary>
        /// The software disc (the application and driver setups of C:\Alririo\Preload\Autorun) needs
        /// extracting when Autorun.ini, its list of [n] Filename/Size, is missing or a listed file
        /// is missing or of another size.
        /// </summary>
        private bool IsNeedToExtractSoftwareDisc()
        {
            string szAutorunIni = PRELOAD_PATH + "\\Autorun.ini";
            // A missing list means extraction is needed.
            if (!File.Exists(szAutorunIni))
            {
                return true;
            }
            StringBuilder sbFile = new StringBuilder(1024);
            StringBuilder sbSize = new StringBuilder(32);
            // The sections are read as [1], [2] and so on until the first one without a Filename.
            // For example, with [1] and [2] matching and no [3], the result is false. A list
            // without [1] also gives false.
            for (int i = 1; ; i++)
            {
                eRyImport.GetPrivateProfileString(i.ToString(), "Filename", "", sbFile, (uint)sbFile.Capacity, szAutorunIni);
                if (sbFile.Length == 0)
                {
                    return false;
                }
                eRyImport.GetPrivateProfileString(i.ToString(), "Size", "", sbSize, (uint)sbSize.Capacity, szAutorunIni);
                long nSize;
                // A Size that does not parse as a number counts as a mismatch, the same as a
                // missing file or a different length.
                if (!File.Exists(sbFile.ToString()) || !long.TryParse(sbSize.ToString(), out nSize) || new FileInfo(sbFile.ToString()).Length != nSize)
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// Extracts the software disc kept on the hidden partition (D2D\SWCD.zip: Autorun.ini and
        /// the Autorun folder) into C:\Alririo\Preload, replacing what is there.
        /// </summary>
        private void ExtractSoftwareDisc()
        {
            // True when this call owns the mount, so the finally block removes only a letter it
            // added.
            bool bMounted = szHiddenDriverLetter.Length == 0;
            if (!MountHiddenPartition())
            {
                return;
            }
            // If opening or extracting fails, the finally block still unmounts. The exception then
            // reaches WndProc, and the finish notice is not posted.
            try
            {
                using (ZipArchive Archive = ZipFile.OpenRead(szHiddenDriverLetter + "\\D2D\\SWCD.zip"))
                {
                    foreach (ZipArchiveEntry Entry in Archive.Entries)
                    {
                        // Zip paths use '/'. For example, entry "Autorun/setup.exe" becomes
                        // Preload\Autorun\setup.exe, and its folder Preload\Autorun is created
                        // first.
                        string szTarget = PRELOAD_PATH + "\\" + Entry.FullName.Replace('/', '\\');
                        Directory.CreateDirectory(szTarget.Substring(0, szTarget.LastIndexOf('\\')));
                        // An empty Name marks a folder entry, which needs only the folder created
                        // above. Files are extracted with overwrite on.
                        if (Entry.Name.Length != 0)
                        {
                            Entry.ExtractToFile(szTarget, true);
                        }
                    }
                }
            }
            finally
            {
                if (bMounted)
                {
                    UnMountHiddenPartition();
                }
            }
        }
        #endregion

        #region Information Strings

        /// <summary>
        /// One record per optical drive: id, name, description, letter, 1/0 (can burn).
        /// </summary>
        private string ODDInfoToMessageString()
        {
            // A separator is added before every record but the first. An empty drive list gives
            // "".
            StringBuilder sbMessage = new StringBuilder();
            foreach (SYSTEM_ODD_INFO Info in SystemConfig.ODDInfoListValue)
            {
                if (sbMessage.Length != 0)
                {
                    sbMessage.Append(TOKEN_STRUCT);
                }
                sbMessage.Append(Info.nODDid.ToString() + TOKEN_ELEMENT + Info.szODDName + TOKEN_ELEMENT + Info.szODDDescription + TOKEN_ELEMENT
                    + Info.szODDDriverLetter + TOKEN_ELEMENT + (Info.bIsBurnDevice ? "1" : "0"));
            }
            return sbMessage.ToString();
        }

        /// <summary>
        /// The partitions a user backup can go to: every partition with a letter except the OS and
        /// hidden ones.
        /// </summary>
        private string PartitionInfoToMessageString()
        {
            StringBuilder sbMessage = new StringBuilder();
            PARTITION_INFO OSInfo = SystemConfig.OSPartitionInfoValue;
            foreach (PARTITION_INFO Info in SystemConfig.PartitionInfoListValue)
            {
                // The OS and hidden partitions are also compared by disk and partition number,
                // because a mounted hidden partition has a letter and may not show HIDDEN status.
                if (Info.szDriverLetter.Length == 0 || Info.nPartitionStatus == PARTITION_STATUS_ENUM.HIDDEN || IsSamePartition(Info, OSInfo) || IsSamePartition(Info, HiddenPartitionInfo))
                {
                    continue;
                }
                if (sbMessage.Length != 0)
                {
                    sbMessage.Append(TOKEN_STRUCT);
                }
                sbMessage.Append(PartitionToMessageString(Info));
            }
            return sbMessage.ToString();
        }

        /// <summary>
        /// disk, partition (0-based), letter, label, status (PARTITION_STATUS_ENUM)
        /// </summary>
        private static string PartitionToMessageString(PARTITION_INFO Info)
        {
            // Status is sent as the enum's int value. The partition number is sent as stored,
            // without the +1 that HiddenPartitionPath adds.
            return Info.nDiskNumber.ToString() + TOKEN_ELEMENT + Info.nPartitionNumber.ToString() + TOKEN_ELEMENT + Info.szDriverLetter + TOKEN_ELEMENT
                + Info.szPartitionLable + TOKEN_ELEMENT + ((int)Info.nPartitionStatus).ToString();
        }

        private static bool IsSamePartition(PARTITION_INFO Info, PARTITION_INFO Other)
        {
            // A null Other, such as a missing hidden partition, never matches.
            return Other != null && Info.nDiskNumber == Other.nDiskNumber && Info.nPartitionNumber == Other.nPartitionNumber;
        }
        #endregion

        #region Settings

        /// <summary>
        /// Re-reads the partitions. The hidden partition is taken only while it has no letter of
        /// ours, since a mounted one no longer looks hidden.
        /// </summary>
        private void UpdatePartitionInfo()
        {
            SystemConfig.UpdatePartitionInfo();
            // While we hold a letter on the hidden partition, the info found before mounting stays
            // in use.
            if (szHiddenDriverLetter.Length == 0)
            {
                HiddenPartitionInfo = SystemConfig.HiddenPartitionInfoValue;
            }
        }

        private static void WriteSetting(string szName, int nValue)
        {
            using (RegistryKey RegKey = Registry.LocalMachine.CreateSubKey(ERECOVERY_REGISTRY))
            {
                RegKey.SetValue(szName, nValue, RegistryValueKind.DWord);
            }
        }

        /// <summary>
        /// Framework\BaseFolder + "\eRecovery", as Program finds the install folder.
        /// </summary>
        private static string GetInstallPath()
        {
            using (RegistryKey RegKey = Registry.LocalMachine.OpenSubKey(FRAMEWORK_REGISTRY, false))
            {
                // A missing key or missing BaseFolder value gives the built-in default path.
                object Value = (RegKey == null) ? null : RegKey.GetValue("BaseFolder");
                return (Value == null) ? "C:\\Program Files\\Alririo\\Empowering Technology\\eRecovery" : Value.ToString() + "\\eRecovery";
            }
        }

        /// <summary>
        /// The administrator service through .NET Remoting, at eRecovery\ServiceUrl (a URL on this
        /// machine). The proxy connects on the first call.
        /// </summary>
        private static IeRecoveryService GetPluginObject()
        {
            string szUrl = null;
            using (RegistryKey RegKey = Registry.LocalMachine.OpenSubKey(ERECOVERY_REGISTRY, false))
            {
                if (RegKey != null)
                {
                    // The "as string" cast turns a value that is not a string into null, so the
                    // default URL is used instead.
                    szUrl = RegKey.GetValue("ServiceUrl") as string;
                }
            }
            // The client channel is registered once per process. A later call finds the channel
            // named "tcp" and skips registering it again.
            if (ChannelServices.GetChannel("tcp") == null)
            {
                ChannelServices.RegisterChannel(new TcpClientChannel(), false);
            }
            // Activator.GetObject only builds the proxy. Any connection failure shows up on the
            // first call through it.
            return (IeRecoveryService)Activator.GetObject(typeof(IeRecoveryService), szUrl ?? DEFAULT_SERVICE_URL);
        }
        #endregion
    }
}
