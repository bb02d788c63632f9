/*
 * Reads disk partitions, drive letters, volume labels, BitLocker protection and optical drives
 * from WMI and keeps them in lists for callers. UpdatePartitionInfo joins four queries: a
 * partition-to-letter map, a letter-to-label map and the protected letters are built first, then
 * each partition is looked up in them. The list is sorted by disk and partition, then the OS
 * partition is found by SystemDrive and the hidden partition as the one just before it.
 * IsBitLockerDisk only reads what UpdatePartitionInfo left, so it must run after it. Query turns a
 * WMI ManagementException into an empty result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Management;

namespace eRecoveryKernel
{
    /****************************************************************************
     * class SystemConfigClass，從 WMI 取得系統的 Partition、光碟機與 BitLocker 資訊。
    *****************************************************************************/
    public class SystemConfigClass
    {
        #region Private Resource

        /// <summary>
        /// 紀錄是否要做 Log 的旗標
        /// </summary>
        private bool bLog;

        /// <summary>
        /// Log 檔的路徑
        /// </summary>
        private string szLogPath;

        /// <summary>
        /// 所有硬碟的 Partition，依 Disk、Partition 順序
        /// </summary>
        private List<PARTITION_INFO> PartitionInfoList;

        /// <summary>
        /// OS (Windows) 所在的 Partition
        /// </summary>
        private PARTITION_INFO OSPartitionInfo;

        /// <summary>
        /// OS Partition 前面的 Hidden Partition
        /// </summary>
        private PARTITION_INFO HiddenPartitionInfo;

        /// <summary>
        /// 所有的光碟機
        /// </summary>
        private List<SYSTEM_ODD_INFO> ODDInfoList;
        #endregion

        #region Public Method

        public SystemConfigClass(bool bLog, string szLogPath)
        {
            this.bLog = bLog;
            this.szLogPath = szLogPath;
            PartitionInfoList = new List<PARTITION_INFO>();
            OSPartitionInfo = new PARTITION_INFO();
            HiddenPartitionInfo = null;
            ODDInfoList = new List<SYSTEM_ODD_INFO>();
        }

        /// <summary>
        /// 所有的 Partition；nPartitionNumber 是 WMI 的 Index (由 0 開始)
        /// </summary>
        public List<PARTITION_INFO> PartitionInfoListValue
        {
            get
            {
                return PartitionInfoList;
            }
        }

        /// <summary>
        /// OS 所在的 Partition；找不到時是 UNKNOWN 狀態的空 PARTITION_INFO
        /// </summary>
        public PARTITION_INFO OSPartitionInfoValue
        {
            get
            {
                return OSPartitionInfo;
            }
        }

        /// <summary>
        /// 緊接在 OS Partition 前面、沒有磁碟代號的 Partition；沒有時為 null
        /// </summary>
        public PARTITION_INFO HiddenPartitionInfoValue
        {
            get
            {
                return HiddenPartitionInfo;
            }
        }

        /// <summary>
        /// 所有的光碟機；nODDid 依 WMI 的順序由 0 開始，即燒錄元件的光碟機編號
        /// </summary>
        public List<SYSTEM_ODD_INFO> ODDInfoListValue
        {
            get
            {
                return ODDInfoList;
            }
        }

        /// <summary>
        /// 重新讀取所有 Partition 的資訊
        /// </summary>
        public void UpdatePartitionInfo()
        {
            StartLog("SystemConfigClass: UpdatePartitionInfo()");

            Dictionary<string, string> LetterOfPartition = new Dictionary<string, string>();
            // Case-insensitive, so a letter taken from the partition map finds its label even if
            // WMI reports it in a different case.
            Dictionary<string, string> LabelOfLetter = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            List<string> BitLockerLetters = new List<string>();

            // Partition -> 磁碟代號，例如 "Disk #0, Partition #1" -> "C:"
            foreach (ManagementObject obj in Query("root\\cimv2", "Win32_LogicalDiskToPartition"))
            {
                // Both sides are WMI object paths, so only the quoted key is kept; the key must
                // match Win32_DiskPartition.DeviceID for the lookup below to succeed.
                LetterOfPartition[GetKeyOfPath(obj["Antecedent"])] = GetKeyOfPath(obj["Dependent"]);
            }

            foreach (ManagementObject obj in Query("root\\cimv2", "Win32_LogicalDisk"))
            {
                // A volume without a label reports null here, which is stored as an empty string.
                LabelOfLetter[obj["DeviceID"].ToString()] = (obj["VolumeName"] == null) ? "" : obj["VolumeName"].ToString();
            }

            // ProtectionStatus 1 = 保護中
            foreach (ManagementObject obj in Query("root\\CIMV2\\Security\\MicrosoftVolumeEncryption", "Win32_EncryptableVolume"))
            {
                // Convert.ToInt32 turns a null ProtectionStatus into 0, so such a volume counts as
                // unprotected.
                if (obj["DriveLetter"] != null && Convert.ToInt32(obj["ProtectionStatus"]) == 1)
                {
                    // Stored in upper case because the Contains check below upper-cases the letter
                    // before comparing.
                    BitLockerLetters.Add(obj["DriveLetter"].ToString().ToUpper());
                }
            }

            PartitionInfoList.Clear();
            foreach (ManagementObject obj in Query("root\\cimv2", "Win32_DiskPartition"))
            {
                string szLetter = "";
                string szLabel = "";
                // Stays HIDDEN only when the partition has no logical disk, i.e. no drive letter.
                PARTITION_STATUS_ENUM Status = PARTITION_STATUS_ENUM.HIDDEN;

                if (LetterOfPartition.TryGetValue(obj["DeviceID"].ToString(), out szLetter))
                {
                    // TryGetValue leaves szLabel null when the letter has no entry, which the ??
                    // below turns into "".
                    LabelOfLetter.TryGetValue(szLetter, out szLabel);
                    Status = BitLockerLetters.Contains(szLetter.ToUpper()) ? PARTITION_STATUS_ENUM.BITLOCKER : PARTITION_STATUS_ENUM.NORMAL;
                }
                else
                {
                    // A failed TryGetValue sets szLetter to null; it is reset so the stored letter
                    // is empty, not null.
                    szLetter = "";
                }

                PartitionInfoList.Add(new PARTITION_INFO(obj["DiskIndex"].ToString(), obj["Index"].ToString(), szLetter, szLabel ?? "", Status));
            }

            // WMI gives no fixed order; the hidden-partition search and the list users rely on
            // disk, then partition order.
            PartitionInfoList.Sort(delegate(PARTITION_INFO x, PARTITION_INFO y)
            {
                return (x.nDiskNumber != y.nDiskNumber) ? x.nDiskNumber.CompareTo(y.nDiskNumber) : x.nPartitionNumber.CompareTo(y.nPartitionNumber);
            });

            // OS Partition 是 Windows 所在的磁碟 (SystemDrive，預設 C:)
            string szSystemDrive = Environment.GetEnvironmentVariable("SystemDrive");
            // The environment variable may be missing; C: is then assumed.
            if (String.IsNullOrEmpty(szSystemDrive))
            {
                szSystemDrive = "C:";
            }

            // Reset before searching, so a previous result never survives a refresh that finds no
            // OS partition.
            OSPartitionInfo = new PARTITION_INFO();
            HiddenPartitionInfo = null;
            foreach (PARTITION_INFO Info in PartitionInfoList)
            {
                if (String.Compare(Info.szDriverLetter, szSystemDrive, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    OSPartitionInfo = Info;
                }
            }

            foreach (PARTITION_INFO Info in PartitionInfoList)
            {
                // For example, OS on Disk 0, Partition 2 selects Disk 0, Partition 1 if it has no
                // letter. The UNKNOWN check stops a match against the empty OSPartitionInfo when
                // SystemDrive matched nothing.
                if (Info.nDiskNumber == OSPartitionInfo.nDiskNumber && Info.nPartitionNumber == OSPartitionInfo.nPartitionNumber - 1 &&
                    Info.nPartitionStatus == PARTITION_STATUS_ENUM.HIDDEN && OSPartitionInfo.nPartitionStatus != PARTITION_STATUS_ENUM.UNKNOWN)
                {
                    HiddenPartitionInfo = Info;
                }
            }

            StartLog("OS Partition = Disk " + OSPartitionInfo.nDiskNumber.ToString() + ", Partition " + OSPartitionInfo.nPartitionNumber.ToString() + ", " + PartitionInfoList.Count.ToString() + " partitions");
        }

        /// <summary>
        /// OS 所在的硬碟是否有 BitLocker 保護的 Partition (先呼叫 UpdatePartitionInfo)
        /// </summary>
        public bool IsBitLockerDisk()
        {
            foreach (PARTITION_INFO Info in PartitionInfoList)
            {
                // Any protected partition on the same disk counts, not only the OS partition
                // itself.
                if (Info.nDiskNumber == OSPartitionInfo.nDiskNumber && Info.nPartitionStatus == PARTITION_STATUS_ENUM.BITLOCKER)
                {
                    StartLog("SystemConfigClass: IsBitLockerDisk() = true");
                    return true;
                }
            }

            StartLog("SystemConfigClass: IsBitLockerDisk() = false");
            return false;
        }

        /// <summary>
        /// 重新讀取所有光碟機的資訊
        /// </summary>
        public void UpdateODDInfo()
        {
            StartLog("SystemConfigClass: UpdateODDInfo()");

            ODDInfoList.Clear();
            foreach (ManagementObject obj in Query("root\\cimv2", "Win32_CDROMDrive"))
            {
                // Capabilities 4 = 可以寫入 (燒錄機)
                bool bIsBurnDevice = false;
                // Capabilities is a uint16 array; the as-cast yields null when WMI has no value,
                // leaving the drive marked as not a burner.
                UInt16[] Capabilities = obj["Capabilities"] as UInt16[];
                if (Capabilities != null)
                {
                    bIsBurnDevice = Array.IndexOf(Capabilities, (UInt16)4) >= 0;
                }

                // The id is the count before adding, so drives get 0, 1, 2 in WMI order; the log
                // line below uses Count - 1 for the same id.
                ODDInfoList.Add(new SYSTEM_ODD_INFO(ODDInfoList.Count, Convert.ToString(obj["Name"]), Convert.ToString(obj["Description"]), Convert.ToString(obj["Drive"]), bIsBurnDevice));
                StartLog("ODD " + (ODDInfoList.Count - 1).ToString() + " = " + Convert.ToString(obj["Drive"]) + ", burner = " + bIsBurnDevice.ToString());
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// 取得一個 WMI 類別的所有物件；命名空間不存在 (例如沒有 BitLocker) 時傳回空的集合
        /// </summary>
        private List<ManagementObject> Query(string szScope, string szClass)
        {
            List<ManagementObject> Result = new List<ManagementObject>();
            try
            {
                // Only the searcher is disposed; the collected objects stay usable by the caller.
                using (ManagementObjectSearcher Searcher = new ManagementObjectSearcher(szScope, "SELECT * FROM " + szClass))
                {
                    foreach (ManagementObject obj in Searcher.Get())
                    {
                        Result.Add(obj);
                    }
                }
            }
            catch (ManagementException e)
            {
                // Only WMI errors are caught; any other exception still reaches the caller.
                StartLog("WMI " + szClass + ": " + e.Message);
            }
            return Result;
        }

        /// <summary>
        /// 從 WMI 物件路徑取出 key 的值，例如 \\PC\root\cimv2:Win32_LogicalDisk.DeviceID="C:" -> C:
        /// </summary>
        private string GetKeyOfPath(object ObjectPath)
        {
            string szPath = Convert.ToString(ObjectPath);
            int nStart = szPath.IndexOf('"');
            // Takes the text after the first quote and drops trailing quotes:
            // Win32_DiskPartition.DeviceID="Disk #0, Partition #1" gives Disk #0, Partition #1. A
            // path without quotes is returned unchanged.
            return (nStart < 0) ? szPath : szPath.Substring(nStart + 1).TrimEnd('"');
        }

        /// <summary>
        /// 寫一行 Log 到 szLogPath
        /// </summary>
        private void StartLog(string LogString)
        {
            // Nothing is written when logging is off or no path is set.
            if (bLog && szLogPath.Length > 0)
            {
                // Each line starts with the current time in the culture's general date/time
                // format.
                File.AppendAllText(szLogPath, DateTime.Now.ToString("G") + " " + LogString + Environment.NewLine);
            }
        }
        #endregion
    }
}
