using System;
using Framework.Utility;
using System.Management;
using eRecovery.RemoteServerInterface;

namespace eRecoveryKernel
{
    /****************************************************************************
     * class RestoreClass，此類別為 Restore 類別的 Base Class。
    *****************************************************************************/
    class RestoreClass
    {
        #region Protected Resource

        /// <summary>
        /// 紀錄是否要做 Logger 的旗標
        /// </summary>
        private bool bLog;

        /// <summary>
        /// Logger 物件
        /// </summary>
        private Logger Logger;

        /// <summary>
        /// 用以放還原類別的 enum 值
        /// </summary>
        private D2D_RESTORE_TYPE_ENUM D2DRestoreType;

        /// <summary>
        /// 用以放置 Hidden Partition Information 的結構
        /// </summary>
        private PARTITION_INFO HiddenPartitionInfo;

        /// <summary>
        /// C# Plugin DLL 的介面
        /// </summary>
        private IeRecoveryService eRyPluginObject;

        /// <summary>
        /// Hidden Partition 的路徑
        /// </summary>
        private string szHiddenPartitionPath;

        #endregion

        #region Public Methods

        public RestoreClass()
        {
            bLog = false;
            D2DRestoreType = D2D_RESTORE_TYPE_ENUM.UNKNOWN;
            HiddenPartitionInfo = new PARTITION_INFO();
            eRyPluginObject = null;
            szHiddenPartitionPath = "";
        }

        /// <summary>
        /// 是否儲存 Logger
        /// </summary>
        public bool bLogValue
        {
            set
            {
                bLog = value;
            }
        }

        /// <summary>
        /// Logger 物件
        /// </summary>
        public Logger LoggerValue
        {
            set
            {
                Logger = value;
            }
        }

        /// <summary>
        /// 設定 C# Plugin DLL 的介面
        /// </summary>
        public IeRecoveryService eRyPluginObjectValue
        {
            set
            {
                StartLog("RestoreClass: set eRyPluginObjectValue");
                StartLog("eRyPluginObjectValue = " + value.ToString());
                eRyPluginObject = value;
            }
        }

        /// <summary>
        /// 設定還原的類別
        /// </summary>
        public D2D_RESTORE_TYPE_ENUM D2DRestoreTypeValue
        {
            set
            {
                StartLog("RestoreClass: set D2DRestoreTypeValue");
                StartLog("D2DRestoreTypeValue = " + value.ToString());
                D2DRestoreType = value;
            }
        }

        /// <summary>
        /// 設定 Hidden Partition 的資訊
        /// </summary>
        public PARTITION_INFO HiddenPartitionInfoValue
        {
            set
            {
                StartLog("RestoreClass: HiddenPartitionInfoValue = " + value.ToString());
                HiddenPartitionInfo = value;
            }
        }

        /// <summary>
        /// 設定 Hidden Partition 的路徑
        /// </summary>
        public string HiddenPartitionPathValue
        {
            set
            {
                StartLog("RestoreClass: set HiddenPartitionPathValue");
                StartLog("HiddenPartitionPathValue = " + value);
                szHiddenPartitionPath = value;
            }
        }

        /// <summary>
        /// D2D 還原工作入口
        /// </summary>
        /// <returns>true 為成功；false 為失敗</returns>
        public bool D2DRestore()
        {
            // The disk is made the boot device before the partition is activated; if either plugin
            // call fails the method returns false before Restore.dat is written, so a failed boot
            // setup never leaves a restore file behind.
            StartLog("RestoreClass: D2DRestore()");
            // 設定開機碟為 ERD Hard Disk
            if (!eRyPluginObject.SetBootFromHDD(HiddenPartitionInfo.nDiskNumber))
                return false;

            // 設定 Hidden Partition 優先開機
            if (!SetHiddenPartitionActive(HiddenPartitionInfo.nDiskNumber, HiddenPartitionInfo.nPartitionNumber + 1))
                return false;

            // 儲存關於還原的資訊
            if (D2DRestoreType == D2D_RESTORE_TYPE_ENUM.FACTORY_DEFAULT)
            {
                // A failed write is logged and D2DRestore returns false, so the caller does not
                // restart without Restore.dat. The eight values after the source name fill the
                // Action, DiscType, TotalDisc, DiscKind, ToolDisc, ImageDisc and PatchDisc keys in
                // that order.
                if (!SetRestoreDat("FD_Info", "Yes", "1", "1024", "1024", "1024", "1024", "1024", "1024"))
                {
                    StartLog("SetRestoreDat fail.");
                    return false;
                }
            }
            else if (D2DRestoreType == D2D_RESTORE_TYPE_ENUM.USER_BACKUP)
            {
                if (!SetRestoreDat("UBK_Info", "Yes", "1", "1024", "1024", "1024", "1024", "1024", "1024"))
                {
                    StartLog("SetRestoreDat fail.");
                    return false;
                }
            }
            // UNKNOWN or any other restore type writes no Restore.dat at all, yet still reports
            // success.
            return true;
        }

        /// <summary>
        /// 設定為第 DiskNumber Disk 的某一個 Partition 為 Active Partition
        /// </summary>
        /// <param name="DiskNumber">Disk 編號</param>
        /// <param name="PartitionNumber">Partition 編號</param>
        /// <returns>true 為成功；false 為失敗</returns>
        public bool SetHiddenPartitionActive(int DiskNumber, int PartitionNumber)
        {
            StartLog("RestoreClass: SetHiddenPartitionActive()");
            StartLog("DiskNumber = " + DiskNumber.ToString());
            StartLog("PartitionNumber = " + PartitionNumber.ToString());
            // With no plugin set this reports success without changing the boot partition.
            if (eRyPluginObject != null)
            {
                if (!eRyPluginObject.SetBootFormHiddenPartition(DiskNumber, PartitionNumber))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// 紀錄還原資訊的 Restore.dat
        /// </summary>
        /// <param name="eRecovery_Source">完全備份還原或是使用者備份還原</param>
        /// <param name="Action_DirectRestore">是否直接進行還原</param>
        /// <param name="DiscType_IsUser">還原碟為完全備份還原碟或是使用者備份還原碟。（此值無使用到）</param>
        /// <param name="TotalDisc_DiscNumber">此還原碟（BD or CD）的總碟數</param>
        /// <param name="DiscKind_DiscKind">此還原碟（BD or CD）的種類</param>
        /// <param name="ToolDisc_ToolDiscEnd">此還原碟（BD or CD）的 Tool Folder 總共占了幾片</param>
        /// <param name="ImageDisc_ImageDiscEnd">此還原碟（BD or CD）的 Image Folder 總共占了幾片</param>
        /// <param name="PatchDisc_PatchDiscEnd">此還原碟（BD or CD）的 Patch Folder 總共占了幾片</param>
        /// <param name="PatchDisc_Exist">此還原碟（BD or CD）是否已產生了 Patch</param>
        /// <returns>true 為成功；false 為失敗</returns>
        public bool SetRestoreDat(string eRecovery_Source, string Action_DirectRestore, string DiscType_IsUser, string TotalDisc_DiscNumber,
            string DiscKind_DiscKind, string ToolDisc_ToolDiscEnd, string ImageDisc_ImageDiscEnd, string PatchDisc_PatchDiscEnd,
            string PatchDisc_Exist)
        {
            StartLog("RestoreClass: SetRestoreDat()");
            StartLog("eRecovery_Source = " + eRecovery_Source);
            StartLog("Action_DirectRestore = " + Action_DirectRestore);
            StartLog("DiscType_IsUser = " + DiscType_IsUser);
            StartLog("TotalDisc_DiscNumber = " + TotalDisc_DiscNumber);
            StartLog("DiscKind_DiscKind = " + DiscKind_DiscKind);
            StartLog("ToolDisc_ToolDiscEnd = " + ToolDisc_ToolDiscEnd);
            StartLog("ImageDisc_ImageDiscEnd = " + ImageDisc_ImageDiscEnd);
            StartLog("PatchDisc_PatchDiscEnd = " + PatchDisc_PatchDiscEnd);
            StartLog("PatchDisc_Exist = " + PatchDisc_Exist);
            string szRestorelDat = "";

            // The path is built by plain concatenation, so szHiddenPartitionPath must not end in a
            // backslash; while it is still empty the result is the relative name "\Restore.dat".
            szRestorelDat = szHiddenPartitionPath + "\\Restore.dat";

            // Each key goes through the plugin's administrator write; the first failing key stops
            // the sequence, so keys written earlier stay in the file.
            if (eRyPluginObject != null)
            {
                if (!eRyPluginObject.AdminWritePrivateProfileString("eRecovery", "Source", eRecovery_Source, szRestorelDat))
                    return false;

                if (!eRyPluginObject.AdminWritePrivateProfileString("Action", "DirectRestore", Action_DirectRestore, szRestorelDat))
                    return false;

                if (!eRyPluginObject.AdminWritePrivateProfileString("DiscType", "IsUser", DiscType_IsUser, szRestorelDat))
                    return false;

                if (!eRyPluginObject.AdminWritePrivateProfileString("TotalDisc", "DiscNumber", TotalDisc_DiscNumber, szRestorelDat))
                    return false;

                if (!eRyPluginObject.AdminWritePrivateProfileString("DiscKind", "DiscKind", DiscKind_DiscKind, szRestorelDat))
                    return false;

                if (!eRyPluginObject.AdminWritePrivateProfileString("ToolDisc", "ToolDiscEnd", ToolDisc_ToolDiscEnd, szRestorelDat))
                    return false;

                if (!eRyPluginObject.AdminWritePrivateProfileString("ImageDisc", "ImageDiscEnd", ImageDisc_ImageDiscEnd, szRestorelDat))
                    return false;

                if (!eRyPluginObject.AdminWritePrivateProfileString("PatchDisc", "PatchDiscEnd", PatchDisc_PatchDiscEnd, szRestorelDat))
                    return false;

                if (!eRyPluginObject.AdminWritePrivateProfileString("PatchDisc", "Exist", PatchDisc_Exist, szRestorelDat))
                    return false;
                return true;
            }
            // Unlike SetHiddenPartitionActive, a missing plugin counts as failure here.
            return false;
        }

        /// <summary>
        /// 讓系統 Reboot
        /// </summary>
        /// <returns>true 為成功；false 為失敗</returns>
        public bool D2DReboot()
        {
            StartLog("RestoreClass: D2DReboot() 1");
            ManagementClass osClass = new ManagementClass("Win32_OperatingSystem");
            osClass.Get();
            // Win32Shutdown needs the shutdown privilege, so privileges are enabled on the scope
            // before any instance method is invoked.
            osClass.Scope.Options.EnablePrivileges = true;
            ManagementBaseObject methodParams = osClass.GetMethodParameters("Win32Shutdown");
            // Win32Shutdown flag 2 requests a reboot.
            methodParams["Flags"] = "2";
            foreach (ManagementObject obj in osClass.GetInstances())
            {
                obj.InvokeMethod("Win32Shutdown", methodParams, null);
            }
            // The InvokeMethod return value is ignored, so true only means the request was sent
            // without throwing.
            return true;
        }
        #endregion

        #region Log Method

        /// <summary>
        /// 開始記錄 Log
        /// </summary>
        /// <param name="LogString">要記錄的 Log 內容</param>
        public void StartLog(string LogString)
        {
            // Logging stays off until both bLogValue is set to true and a Logger is supplied; bLog
            // starts as false in this class.
            if (bLog && Logger != null)
                Logger.DoLog(Framework.Library.Enum.LogSeverityLevel.INFO , LogString, true);
        }
        #endregion
    }
}
