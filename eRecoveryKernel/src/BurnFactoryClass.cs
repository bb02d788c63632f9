using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using eRecovery.RemoteServerInterface;

namespace eRecoveryKernel
{
    /// <summary>
    /// Burns the factory default of the hidden partition to discs: the tools (root files and
    /// folders, D2D), the factory images of D2D\IMAGES and the patches of D2D\PATCH, one node per
    /// file. Disc 1 boots from AlririoBoot.iso, every disc carries Restore.dat, image discs their
    /// RCD file, and the labels are Recovery1, Recovery2, ...
    /// </summary>
    class BurnFactoryClass : BurnClass
    {
        /// <summary>Data is prepared to be burned, in disc order</summary>
        private List<BURN_DATA> ToBeBurnDataList;
        /// <summary>eRecovery plugin object</summary>
        private IeRecoveryService eRyPluginObject;
        /// <summary>Full (tool + image + patch) or half (image + patch)</summary>
        private BURN_FACTORY_TYPE BurnFactoryType;

        /// <summary>
        /// Hidden partition entries that never become nodes: the boot files (they are in
        /// AlririoBoot.iso), the files queued for each disc, and the image and patch folders that
        /// get their own kinds.
        /// </summary>
        private static readonly string[] SkipEntries = { @"\BOOTMGR", @"\AlririoBoot.iso", @"\Restore.dat", @"\BOOT", @"\EFI", @"\SOURCES",
                                                         @"\System Volume Information", @"\D2D\SystemCD.dat", @"\D2D\IMAGES", @"\D2D\PATCH" };

        public BurnFactoryClass()
        {
            ToBeBurnDataList = new List<BURN_DATA>();
            eRyPluginObject = null;
            BurnFactoryType = BURN_FACTORY_TYPE.DISC_TOOL_IMAGE_PATCH;
        }

        #region External API

        public Boolean Log
        {
            set
            {
                this.bLog = value;
            }
        }

        public String LogPath
        {
            set
            {
                this.szLogPath = value;
            }
        }

        /// <summary>
        /// Initial eRecovery Installation Path
        /// </summary>
        public string InstallPath
        {
            set
            {
                this.StartLog("BurnFactoryClass: Set InstallPath = " + value);
                szeRyInstallPath = value;
            }
        }

        public int ODDid
        {
            set
            {
                this.StartLog("BurnFactoryClass: Set ODDid = " + value.ToString());
                nODDid = value;
            }
        }

        public Boolean Verify
        {
            set
            {
                this.StartLog("BurnFactoryClass: Set Verify = " + value.ToString());
                ThisBurnDiscInfo.bVerify = value;
            }
        }

        /// <summary>
        /// The letter the hidden partition is mounted on, e.g. "F:"
        /// </summary>
        public string HiddenDriverLetter
        {
            get
            {
                this.StartLog("BurnFactoryClass: Get HiddenDriverLetter = " + szHiddenDriverLetter);
                return szHiddenDriverLetter;
            }
            set
            {
                this.StartLog("BurnFactoryClass: Set HiddenDriverLetter = " + value);
                szHiddenDriverLetter = value;
            }
        }

        public int eRyKnlHwnd
        {
            set
            {
                this.StartLog("BurnFactoryClass: Set eRyKnlHwnd = " + value.ToString());
                eRyKernelHwnd = value;
            }
        }

        public Boolean bBurnDataListEstablished
        {
            get
            {
                this.StartLog("BurnFactoryClass: Get bBurnDataListEstablished = " + (ToBeBurnDataList.Count != 0).ToString());
                return ToBeBurnDataList.Count != 0;
            }
        }

        public IeRecoveryService eRyPluginObjectValue
        {
            set
            {
                eRyPluginObject = value;
            }
        }

        /// <summary>
        /// LP_BURN_FACTORY_FULL (1) burns tools, images and patches; LP_BURN_FACTORY_HALF (2) leaves
        /// the tools out
        /// </summary>
        public BURN_FACTORY_TYPE BurnFactoryTypeValue
        {
            set
            {
                this.StartLog("BurnFactoryClass: Set BurnFactoryTypeValue = " + value.ToString());
                BurnFactoryType = value;
            }
        }

        /// <summary>
        /// initialize all variables
        /// </summary>
        public void Clear()
        {
            this.StartLog("BurnFactoryClass: Clear()");
            szeRyInstallPath = "";
            eRyKernelHwnd = 0;
            nODDid = 0;
            szHiddenDriverLetter = "";
            lBurnSourceSize = 0;
            lElapsedSize = 0;
            nDVDNeed = 0;
            nCDNeed = 0;
            nPreDiscEndNodeNum = 0;

            ThisBurnDiscInfo.Reset();
            ThisBurnDiscMediaInfo.Reset();
            ToBeBurnDataList.Clear();
            BurnFactoryType = BURN_FACTORY_TYPE.DISC_TOOL_IMAGE_PATCH;
        }

        public override Boolean InitialToBeBurnDataList()
        {
            this.StartLog("BurnFactoryClass: InitialToBeBurnDataList()");

            ToBeBurnDataList.Clear();
            lBurnSourceSize = InitialFactoryDataList(ref ToBeBurnDataList) + GetAlririoBootISOFileSize();
            lElapsedSize = lBurnSourceSize;

            return true;
        }

        /// <summary>
        /// Preparing the file list of the next disc to be burned
        /// </summary>
        public override Boolean PrepareThisBurnDataList()
        {
            this.StartLog("BurnFactoryClass: PrepareThisBurnDataList()");
            long lSum = 0;

            // Disc 1 starts at the first node, every later disc right after the previous disc's
            // last node (SetBurnPreviousDisc puts that end back for a retry).
            ThisBurnDiscInfo.nThisBurnDiscNumber += 1;
            nPreDiscEndNodeNum = ThisBurnDiscInfo.nEndNodeNumber;
            ThisBurnDiscInfo.nStartNodeNumber = (ThisBurnDiscInfo.nThisBurnDiscNumber == 1) ? 0 : ThisBurnDiscInfo.nEndNodeNumber + 1;

            // 95% of the free space, as the other burn classes plan; disc 1 also holds the boot image.
            long lMaxBurnSize = (long)(ThisBurnDiscMediaInfo.nDisc_Free_Size * 0.95);
            long lThisBurnMaxSize = lMaxBurnSize;
            if (ThisBurnDiscInfo.nThisBurnDiscNumber == 1)
            {
                lThisBurnMaxSize -= GetAlririoBootISOFileSize();
            }

            ThisBurnDiscInfo.nEndNodeNumber = CalculateNodeToBurn(ToBeBurnDataList, ThisBurnDiscInfo.nStartNodeNumber, lMaxBurnSize, lThisBurnMaxSize, ThisBurnDiscInfo.nThisBurnDiscNumber, ref lSum);
            ThisBurnDiscInfo.lThisBurnDataSize = lSum;
            ThisBurnDiscInfo.szBurnDiscLabel = "Recovery" + ThisBurnDiscInfo.nThisBurnDiscNumber;

            // Disc 1 is always a tool disc too, because it carries the boot image. Each kind on
            // this disc bumps its own counter once; SetBurnPreviousDisc takes them back.
            ThisBurnDiscInfo.nDiscKind = (ThisBurnDiscInfo.nThisBurnDiscNumber == 1) ? DISC_KIND_ENUM.TOOL_DISC : DISC_KIND_ENUM.UNKNOWN;
            for (int i = ThisBurnDiscInfo.nStartNodeNumber; i <= ThisBurnDiscInfo.nEndNodeNumber; i++)
            {
                ThisBurnDiscInfo.nDiscKind |= ToBeBurnDataList[i].nDiscKind;
            }
            if ((ThisBurnDiscInfo.nDiscKind & DISC_KIND_ENUM.TOOL_DISC) == DISC_KIND_ENUM.TOOL_DISC)
                ThisBurnDiscInfo.nToolDiscNumber++;
            if ((ThisBurnDiscInfo.nDiscKind & DISC_KIND_ENUM.IMAGE_DISC) == DISC_KIND_ENUM.IMAGE_DISC)
                ThisBurnDiscInfo.nImageDiscNumber++;
            if ((ThisBurnDiscInfo.nDiscKind & DISC_KIND_ENUM.PATCH_DISC) == DISC_KIND_ENUM.PATCH_DISC)
                ThisBurnDiscInfo.nPatchDiscNumber++;

            bool bPatchExist = ToBeBurnDataList.Exists(delegate(BURN_DATA Node) { return Node.nDiscKind == DISC_KIND_ENUM.PATCH_DISC; });

            // Restore.dat tells the restore which disc this is and whether a kind ends on it.
            WriteRestoreDat("eRecovery", "Source", "FD_Info");
            WriteRestoreDat("Action", "DirectRestore", "No");
            WriteRestoreDat("DiscType", "IsUser", "0");
            WriteRestoreDat("TotalDisc", "DiscNumber", ThisBurnDiscInfo.nThisBurnDiscNumber.ToString());
            WriteRestoreDat("DiscKind", "DiscKind", Convert.ToInt32(ThisBurnDiscInfo.nDiscKind).ToString());
            WriteRestoreDat("ToolDisc", "ToolDiscEnd", IsKindDiscEnd(DISC_KIND_ENUM.TOOL_DISC));
            WriteRestoreDat("ImageDisc", "ImageDiscEnd", IsKindDiscEnd(DISC_KIND_ENUM.IMAGE_DISC));
            WriteRestoreDat("PatchDisc", "PatchDiscEnd", IsKindDiscEnd(DISC_KIND_ENUM.PATCH_DISC));
            WriteRestoreDat("PatchDisc", "Exist", bPatchExist ? "1" : "0");

            eRyImport.BM_ClearFileList();
            eRyImport.AddFileToFileList(true, szHiddenDriverLetter + @"\Restore.dat", "\\");

            if ((ThisBurnDiscInfo.nDiscKind & DISC_KIND_ENUM.IMAGE_DISC) == DISC_KIND_ENUM.IMAGE_DISC)
            {
                // Image disc 1 takes RCD.DAT; image disc n takes RCDn.DAT, copied from RCD.DAT
                // beside the preload files when the hidden partition has none, as BurnUBKClass does.
                string szRCD = szHiddenDriverLetter + @"\RCD.DAT";
                if (ThisBurnDiscInfo.nImageDiscNumber != 1 && !File.Exists(szHiddenDriverLetter + @"\RCD" + ThisBurnDiscInfo.nImageDiscNumber + ".DAT"))
                {
                    szRCD = @"C:\Alririo\Preload\Alririo\Recovery\RCD" + ThisBurnDiscInfo.nImageDiscNumber + ".DAT";
                    try
                    {
                        Directory.CreateDirectory(@"C:\Alririo\Preload\Alririo\Recovery");
                        File.Copy(szHiddenDriverLetter + @"\RCD.DAT", szRCD, true);
                    }
                    catch
                    {
                        this.StartLog("FileCopy Exception: " + szHiddenDriverLetter + @"\RCD.DAT");
                    }
                }
                else if (ThisBurnDiscInfo.nImageDiscNumber != 1)
                {
                    szRCD = szHiddenDriverLetter + @"\RCD" + ThisBurnDiscInfo.nImageDiscNumber + ".DAT";
                }

                if (File.Exists(szRCD))
                {
                    eRyImport.AddFileToFileList(true, szRCD, "\\");
                }
            }

            for (int i = ThisBurnDiscInfo.nStartNodeNumber; i <= ThisBurnDiscInfo.nEndNodeNumber; i++)
            {
                eRyImport.AddFileToFileList(ToBeBurnDataList[i].bIsFile, ToBeBurnDataList[i].szSourcePath, ToBeBurnDataList[i].szDestinationPath);
            }

            return true;
        }

        /// <summary>
        /// CD count: 700,110,540 bytes a disc (kept in eRyInfo.dat [FD_Disc] CD_Need)
        /// </summary>
        public override int CalculateCDNeed()
        {
            this.StartLog("BurnFactoryClass: CalculateCDNeed()");
            nCDNeed = CalculateDiscNeed("CD_Need", 700110540);
            return nCDNeed;
        }

        /// <summary>
        /// DVD count: 4,471,953,817 bytes a disc (kept in eRyInfo.dat [FD_Disc] DVD_Need)
        /// </summary>
        public override int CalculateDVDNeed()
        {
            this.StartLog("BurnFactoryClass: CalculateDVDNeed()");
            nDVDNeed = CalculateDiscNeed("DVD_Need", 4471953817);
            return nDVDNeed;
        }

        /// <summary>
        /// The CD count stored by the last calculation, 0 when there is none
        /// </summary>
        public override int ReadCDNeed()
        {
            this.StartLog("BurnFactoryClass: ReadCDNeed()");
            nCDNeed = Convert.ToInt32(ReadeRyInfo("FD_Disc", "CD_Need", "0"));
            return nCDNeed;
        }

        public override int ReadDVDNeed()
        {
            this.StartLog("BurnFactoryClass: ReadDVDNeed()");
            nDVDNeed = Convert.ToInt32(ReadeRyInfo("FD_Disc", "DVD_Need", "0"));
            return nDVDNeed;
        }

        /// <summary>
        /// Size of the factory discs in MB, from eRyInfo.dat [eRecovery_Info] FactorySize
        /// </summary>
        public int GetEstimateBurnSize()
        {
            this.StartLog("BurnFactoryClass: GetEstimateBurnSize()");
            return Convert.ToInt32(Convert.ToInt64(ReadeRyInfo("eRecovery_Info", "FactorySize", "0")) / 1048576);
        }

        public override long CalculateSizeToBurn()
        {
            this.StartLog("BurnFactoryClass: CalculateSizeToBurn()");
            return this.lBurnSourceSize;
        }

        public override long CalcalateElaspedSize()
        {
            this.StartLog("BurnFactoryClass: CalcalateElaspedSize()");
            lElapsedSize = lBurnSourceSize - this.ThisBurnDiscInfo.lThisBurnDataSize;
            return lElapsedSize;
        }

        public override Boolean StartBurn()
        {
            this.StartLog("BurnFactoryClass: StartBurn() disc " + ThisBurnDiscInfo.nThisBurnDiscNumber.ToString());
            // Only disc 1 is bootable, from the boot ISO of the hidden partition; UDF on every disc.
            if (ThisBurnDiscInfo.nThisBurnDiscNumber == 1)
            {
                eRyImport.BM_BurnDisc(eRyKernelHwnd, nODDid, true, szHiddenDriverLetter + @"\AlririoBoot.iso", ThisBurnDiscInfo.szBurnDiscLabel, ThisBurnDiscInfo.bVerify, true);
            }
            else
            {
                eRyImport.BM_BurnDisc(eRyKernelHwnd, nODDid, false, "", ThisBurnDiscInfo.szBurnDiscLabel, ThisBurnDiscInfo.bVerify, true);
            }

            return true;
        }

        //fake burn use(for debug only)
        public void StartFakeBurn()
        {
            this.StartLog("BurnFactoryClass: StartFakeBurn()");
            eRyImport.BM_ClearFileList();
        }

        public override Boolean IsBurnProcessFinish()
        {
            this.StartLog("BurnFactoryClass: IsBurnProcessFinish()");
            return ThisBurnDiscInfo.nEndNodeNumber >= ToBeBurnDataList.Count - 1;
        }
        #endregion External API

        #region Internal API Support

        /// <summary>
        /// Lists the factory data of the hidden partition in disc order: tools (full burn only),
        /// images sorted by their number, patches. Returns the total size in bytes.
        /// </summary>
        private long InitialFactoryDataList(ref List<BURN_DATA> BurnDataList)
        {
            this.StartLog("BurnFactoryClass: InitialFactoryDataList()");

            if (szHiddenDriverLetter.Length == 0)
            {
                return 0;
            }

            long lTotalSize = 0;
            if (BurnFactoryType == BURN_FACTORY_TYPE.DISC_TOOL_IMAGE_PATCH)
            {
                lTotalSize += GetFolderNodes(szHiddenDriverLetter, "\\", DISC_KIND_ENUM.TOOL_DISC, ref BurnDataList);
            }

            List<BURN_DATA> ImageDataList = new List<BURN_DATA>();
            lTotalSize += GetFolderNodes(szHiddenDriverLetter + @"\D2D\IMAGES", @"\D2D\IMAGES\", DISC_KIND_ENUM.IMAGE_DISC, ref ImageDataList);
            ImageDataList.Sort(new SortDataList());
            BurnDataList.AddRange(ImageDataList);

            lTotalSize += GetFolderNodes(szHiddenDriverLetter + @"\D2D\PATCH", @"\D2D\PATCH\", DISC_KIND_ENUM.PATCH_DISC, ref BurnDataList);

            return lTotalSize;
        }

        /// <summary>
        /// Adds one node for every file under szFolder, whose place on the disc is szDestination
        /// ("\D2D\"), leaving out SkipEntries and the root's RCD*.DAT. Returns their total size.
        /// </summary>
        private long GetFolderNodes(string szFolder, string szDestination, DISC_KIND_ENUM DiscKind, ref List<BURN_DATA> BurnDataList)
        {
            long lTotalSize = 0;

            if (!Directory.Exists(szFolder + "\\"))
            {
                return 0;
            }

            // Only the names are taken from the listing, so the paths stay in the caller's form.
            string[] Files = Directory.GetFiles(szFolder + "\\");
            string[] Dirs = Directory.GetDirectories(szFolder + "\\");
            Array.Sort(Files, StringComparer.OrdinalIgnoreCase);
            Array.Sort(Dirs, StringComparer.OrdinalIgnoreCase);

            foreach (string szFile in Files)
            {
                string szName = Path.GetFileName(szFile);
                if (IsSkipEntry(szDestination + szName) ||
                    (szDestination == "\\" && szName.StartsWith("RCD", StringComparison.OrdinalIgnoreCase) && szName.EndsWith(".DAT", StringComparison.OrdinalIgnoreCase)))
                {
                    continue;
                }

                FileInfo objFileInfo = new FileInfo(szFolder + "\\" + szName);
                BurnDataList.Add(new BURN_DATA(true, objFileInfo.Length, szFolder + "\\" + szName, szDestination, 0, 0, DiscKind, 0));
                lTotalSize += objFileInfo.Length;
            }

            foreach (string szDir in Dirs)
            {
                string szName = Path.GetFileName(szDir);
                if (!IsSkipEntry(szDestination + szName))
                {
                    lTotalSize += GetFolderNodes(szFolder + "\\" + szName, szDestination + szName + "\\", DiscKind, ref BurnDataList);
                }
            }

            return lTotalSize;
        }

        private bool IsSkipEntry(string szDiscPath)
        {
            foreach (string szSkip in SkipEntries)
            {
                if (String.Compare(szSkip, szDiscPath, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Places nodes from nStartNode on while the running sum fits lRemainingDiscSize (the disc
        /// less what it holds besides the nodes), and tags them with the disc number and the running
        /// sum. A node larger than a whole disc (lDiscSize) still takes a disc of its own, so planning
        /// always moves on. Returns the last node placed (nStartNode - 1 when none is).
        /// </summary>
        private int CalculateNodeToBurn(List<BURN_DATA> BurnDataList, int nStartNode, long lDiscSize, long lRemainingDiscSize, int nDiscNumber, ref long lSum)
        {
            int nEndNode = nStartNode;
            lSum = 0;

            while (nEndNode < BurnDataList.Count && (lSum + BurnDataList[nEndNode].nSize <= lRemainingDiscSize ||
                   (nEndNode == nStartNode && BurnDataList[nEndNode].nSize > lDiscSize)))
            {
                if (BurnDataList[nEndNode].nSize > lDiscSize)
                {
                    StartLog("Single file size > disc size, " + BurnDataList[nEndNode].szSourcePath + " = " + BurnDataList[nEndNode].nSize.ToString());
                }

                lSum += BurnDataList[nEndNode].nSize;
                BurnDataList[nEndNode].nTotalDiscNumber = nDiscNumber;
                BurnDataList[nEndNode].nDiscTotalSize = lSum;
                nEndNode++;
            }

            return nEndNode - 1;
        }

        /// <summary>
        /// Counts the discs of lDiscSize bytes the factory data needs; disc 1 also holds
        /// AlririoBoot.iso. A count stored in eRyInfo.dat [FD_Disc] wins, as for the application
        /// discs. Without a mounted hidden partition nothing is counted or stored and 0 is returned.
        /// </summary>
        private int CalculateDiscNeed(string szKeyName, long lDiscSize)
        {
            int nDiscNeed = Convert.ToInt32(ReadeRyInfo("FD_Disc", szKeyName, "0"));
            if (nDiscNeed != 0 || szHiddenDriverLetter.Length == 0)
            {
                return nDiscNeed;
            }

            List<BURN_DATA> TotalBurnDataList = new List<BURN_DATA>();
            long lTotalSize = InitialFactoryDataList(ref TotalBurnDataList);
            long lBootISOSize = GetAlririoBootISOFileSize();
            int nEndNode = -1;
            long lSum = 0;

            do
            {
                nDiscNeed++;
                nEndNode = CalculateNodeToBurn(TotalBurnDataList, nEndNode + 1, lDiscSize, (nDiscNeed == 1) ? lDiscSize - lBootISOSize : lDiscSize, nDiscNeed, ref lSum);
            }
            while (nEndNode < TotalBurnDataList.Count - 1);

            WriteToeRyInfo("FD_Disc", szKeyName, nDiscNeed.ToString());
            WriteToeRyInfo("eRecovery_Info", "FactorySize", (lTotalSize + lBootISOSize).ToString());
            WriteToeRyInfo("eRecovery_Info", "AlririoBootISOSize", lBootISOSize.ToString());

            return nDiscNeed;
        }

        /// <summary>
        /// "1" when the last node of Kind is on this disc, "0" when Kind goes on to the next disc,
        /// "1024" when this disc has none of Kind
        /// </summary>
        private string IsKindDiscEnd(DISC_KIND_ENUM Kind)
        {
            if ((ThisBurnDiscInfo.nDiscKind & Kind) != Kind)
            {
                return "1024";
            }

            for (int i = ThisBurnDiscInfo.nEndNodeNumber + 1; i < ToBeBurnDataList.Count; i++)
            {
                if (ToBeBurnDataList[i].nDiscKind == Kind)
                {
                    return "0";
                }
            }
            return "1";
        }

        private long GetAlririoBootISOFileSize()
        {
            return (szHiddenDriverLetter.Length != 0 && File.Exists(szHiddenDriverLetter + @"\AlririoBoot.iso")) ?
                new FileInfo(szHiddenDriverLetter + @"\AlririoBoot.iso").Length : 0;
        }

        /// <summary>
        /// Restore.dat of the hidden partition, written through the admin service when there is one
        /// </summary>
        private Boolean WriteRestoreDat(string AppName, string KeyName, string WriteString)
        {
            string szRestoreDat = szHiddenDriverLetter + @"\Restore.dat";

            if (eRyPluginObject != null)
            {
                return eRyPluginObject.AdminWritePrivateProfileString(AppName, KeyName, WriteString, szRestoreDat);
            }
            return eRyImport.WritePrivateProfileString(AppName, KeyName, WriteString, szRestoreDat);
        }

        private string ReadeRyInfo(string AppName, string KeyName, string Default)
        {
            StringBuilder sbValue = new StringBuilder(64);
            eRyImport.GetPrivateProfileString(AppName, KeyName, "", sbValue, (uint)sbValue.Capacity, szeRyInstallPath + @"\eRyInfo.dat");

            return (sbValue.Length != 0) ? sbValue.ToString() : Default;
        }

        private Boolean WriteToeRyInfo(string AppName, string KeyName, string WriteString)
        {
            this.StartLog("BurnFactoryClass: WriteToeRyInfo() [" + AppName + "] " + KeyName + " = " + WriteString);
            return eRyImport.WritePrivateProfileString(AppName, KeyName, WriteString, szeRyInstallPath + @"\eRyInfo.dat");
        }
        #endregion Internal API Support
    }
}
