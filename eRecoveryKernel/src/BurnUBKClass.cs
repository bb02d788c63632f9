/*
 * Splits the image files of a user backup across one or more optical discs, writes a Restore.dat
 * describing each disc, and hands each disc's files to eRyImport for burning. Callers first set
 * the paths, drive letter, drive id, free disc size, backup type and plugin object through the
 * setters. InitialToBeBurnDataList then builds a sorted node list from the backup folder. Each
 * PrepareThisBurnDataList call advances the disc number, packs the next run of nodes with
 * CalculateNodeToBurn, writes Restore.dat and loads that disc's file list; StartBurn then burns
 * it, and IsBurnProcessFinish tells whether the last node has been placed. CalculateCDNeed and
 * CalculateDVDNeed run the same packing on a separate list to count discs in advance.
 * ToBeBurnDataList and ThisBurnDiscInfo carry the node range from one disc to the next, and Clear
 * resets them before a new plan.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Management;
using System.Windows.Forms;
using eRecovery.RemoteServerInterface;

namespace eRecoveryKernel
{
    /// <summary>
    /// This is a burn UBK management class
    /// </summary>
    class BurnUBKClass : BurnClass
    {

        /// <summary>Data is prepared to be burned in one disc</summary>
        private List<BURN_DATA> ToBeBurnDataList;
        /// <summary>userbackup path</summary>
        private string szUBKPath;
        /// <summary>eRecovery plugin object</summary>
        private IeRecoveryService eRyPluginObject;
        /// <summary>User backup type</summary>
        private BURN_UBK_TYPE BurnUbkType;

        /// <summary>
        /// Initializes the burn data list and the user backup settings.
        /// </summary>
        public BurnUBKClass()
        {
            // The list starts empty and the type starts as UNKNOWN; while szUBKPath stays empty,
            // InitialImageDataList adds no nodes and returns 0.
            ToBeBurnDataList = new List<BURN_DATA>();
            szUBKPath = "";
            eRyPluginObject = null;
            BurnUbkType = BURN_UBK_TYPE.UNKNOWN;
        }

        #region External API

        /// <summary>
        /// Activataes the Log to be written
        /// </summary>
        public Boolean Log
        {
            set
            {
                this.bLog = value;
            }
        }
        /// <summary>
        /// Setup the location of Log
        /// </summary>
        public String LogPath
        {
            set
            {
               this.szLogPath = value;
            }
        }

        /// <summary>
        /// Get or set the user backup path
        /// </summary>
        public string UserBackupPath
        {
            get
            {
                this.StartLog("BurnUBKClass: Get UserBackupPath = " + szUBKPath);
                return szUBKPath;
            }
            set
            {
                this.StartLog("BurnUBKClass: Set UserBackupPath = " + value);
                // GetImageFileList keeps only the first two characters of this path as the root it
                // strips from destinations, so "E:\Backup\UBK" yields "E:". A value shorter than
                // two characters makes that Remove call throw.
                szUBKPath = value;
            }
        }
        /// <summary>
        /// Initial eRecovery Installation Path
        /// </summary>
        public string InstallPath     
        {
            set 
            {
                this.StartLog("BurnUBKClass: Set installPath = " + value);
                // The install folder locates eRyInfo.dat, read by GetAlririoBootISOFileSize and
                // written by WriteToeRyInfo, and eRyTestLog.dat, written by
                // PrepareThisBurnDataList when logging is on.
                szeRyInstallPath = value; 
            }
        }

        /// <summary>
        /// Initial ODD ID
        /// </summary>
        public int ODDid
        {
            set 
            {
                this.StartLog("BurnUBKClass: Set ODDid = " + value.ToString());
                // Stored in the base field that StartBurn passes to BM_BurnDisc as the drive to
                // burn with.
                nODDid = value; 
            }
        }

        /// <summary>
        /// Initial Veryfy option
        /// </summary>
        public Boolean Verify
        {
            set 
            {
                this.StartLog("BurnUBKClass: Set Verify = " + value.ToString());
                // Kept on ThisBurnDiscInfo and passed unchanged to BM_BurnDisc for every disc.
                ThisBurnDiscInfo.bVerify = value;
            }
        }
        /// <summary>
        /// Initial Hidden Driver Latter
        /// </summary>
        public string HiddenDriverLetter
        {
            get 
            {
                this.StartLog("BurnUBKClass: Get HiddenDriverLetter = " + szHiddenDriverLetter);
                return szHiddenDriverLetter; 
            }
            set 
            {
                this.StartLog("BurnUBKClass: Set HiddenDriverLetter = " + value);
                // Paths are built by appending text such as "\Restore.dat" directly, so the value
                // is expected without a trailing backslash: "Q:" gives "Q:\Restore.dat". An empty
                // value makes SetRestoreDat and InitialToolDataList do nothing.
                szHiddenDriverLetter = value; 
            }
        }

        public int eRyKnlHwnd
        {
            set 
            {
                this.StartLog("BurnUBKClass: Set eRyKnlHwnd = " + value.ToString());
                // Passed as the first argument of BM_BurnDisc in StartBurn.
                eRyKernelHwnd = value;
            }
        }

        public long ThisBurnDiscSize
        {
            set 
            {
                this.StartLog("BurnUBKClass:  Set ThisBurnDiscSize = " + value.ToString());
                // PrepareThisBurnDataList packs only up to 95% of this free size, and on disc 1 it
                // also subtracts the boot ISO size.
                ThisBurnDiscMediaInfo.nDisc_Free_Size = value;
            }
        }

        public Boolean bBurnDataListEstablished
        {
            get
            {
                // True once InitialToBeBurnDataList (or a CalculateNodeToBurn split) has put at
                // least one node in the working list; an empty backup folder leaves it false.
                if (ToBeBurnDataList.Count == 0)
                {
                    this.StartLog("BurnUBKClass: Get bBurnDataListEstablished  = false");
                    return false;
                }
                else
                {
                    this.StartLog("BurnUBKClass: Get bBurnDataListEstablished  = true");
                    return true;
                }
            }
        }

        public IeRecoveryService eRyPluginObjectValue
        {
            set
            {
                // If this is never set, SetRestoreDat writes nothing and returns false.
                eRyPluginObject = value;
            }
        }

        public BURN_UBK_TYPE BurnUbkTypeValue
        {
            set
            {
                this.StartLog("BurnUBKClass: set BurnUbkTypeValue = " + value.ToString());
                // CURRENT_SYSTEM gives every image the same fixed destination folder in
                // GetImageFileList; any other value derives the destination from the source path.
                BurnUbkType = value;
            }
        }

        public Boolean SetRestoreDat(string eRecovery_Source,
                                     string Action_DirectRestore,
                                     string DiscType_IsUser,
                                     string TotalDisc_DiscNumber,
                                     string DiscKind_DiscKind,
                                     string ToolDisc_ToolDiscEnd,
                                     string ImageDisc_ImageDiscEnd,
                                     string PatchDisc_PatchDiscEnd,
                                     string PatchDisc_Exist)
        {
            // Writes nine section/key/value entries to Restore.dat at the root of the hidden drive
            // through the plugin's AdminWritePrivateProfileString. The argument names follow the
            // pattern Section_Key, so Action_DirectRestore lands in section "Action" under key
            // "DirectRestore".
            this.StartLog("BurnUBKClass:  SetRestoreDat()");
            this.StartLog("eRecovery_Source = " + eRecovery_Source);
            this.StartLog("Action_DirectRestore = " + Action_DirectRestore);
            this.StartLog("DiscType_IsUser = " + DiscType_IsUser);
            this.StartLog("TotalDisc_DiscNumber = " + TotalDisc_DiscNumber);
            this.StartLog("DiscKind_DiscKind = " + DiscKind_DiscKind);
            this.StartLog("ToolDisc_ToolDiscEnd = " + ToolDisc_ToolDiscEnd);
            this.StartLog("ImageDisc_ImageDiscEnd = " + ImageDisc_ImageDiscEnd);
            this.StartLog("PatchDisc_PatchDiscEnd = " + PatchDisc_PatchDiscEnd);
            this.StartLog("PatchDisc_Exist = " + PatchDisc_Exist);

            string szRestoreDat;
            // The path is built before the precondition check, but it is only used inside the
            // guarded block.
            szRestoreDat = szHiddenDriverLetter + @"\Restore.dat";

            // Both a drive letter and a plugin object are required; without either, nothing is
            // written and the result is false.
            if (szHiddenDriverLetter.Length != 0 && eRyPluginObject != null)
            {
                // Writes stop at the first failure and return false, so the keys written before it
                // stay in the file and later keys keep their old values.
                if (!eRyPluginObject.AdminWritePrivateProfileString("eRecovery", "Source", eRecovery_Source, szRestoreDat))
                {
                    return false;
                }
                if (!eRyPluginObject.AdminWritePrivateProfileString("Action", "DirectRestore", Action_DirectRestore, szRestoreDat))
                {
                    return false;
                }
                if (!eRyPluginObject.AdminWritePrivateProfileString("DiscType", "IsUser", DiscType_IsUser, szRestoreDat))
                {
                    return false;
                }
                if (!eRyPluginObject.AdminWritePrivateProfileString("TotalDisc", "DiscNumber", TotalDisc_DiscNumber, szRestoreDat))
                {
                    return false;
                }
                if (!eRyPluginObject.AdminWritePrivateProfileString("DiscKind", "DiscKind", DiscKind_DiscKind, szRestoreDat))
                {
                    return false;
                }
                if (!eRyPluginObject.AdminWritePrivateProfileString("ToolDisc", "ToolDiscEnd", ToolDisc_ToolDiscEnd, szRestoreDat))
                {
                    return false;
                }
                if (!eRyPluginObject.AdminWritePrivateProfileString("ImageDisc", "ImageDiscEnd", ImageDisc_ImageDiscEnd, szRestoreDat))
                {
                    return false;
                }
                if (!eRyPluginObject.AdminWritePrivateProfileString("PatchDisc", "PatchDiscEnd", PatchDisc_PatchDiscEnd, szRestoreDat))
                {
                    return false;
                }
                if (!eRyPluginObject.AdminWritePrivateProfileString("PatchDisc", "Exist", PatchDisc_Exist, szRestoreDat))
                {
                    return false;
                }

                return true;
            }

            return false;
        }
        /// <summary>
        /// initialize all variables
        /// </summary>
        public void Clear()
        {
            // Resets both the fields of this class and the base fields that planning and burning
            // use. The plugin object, the log flag and the log path are left as they are, so they
            // survive a Clear.
            this.StartLog("Clear()");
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
           
            if (ToBeBurnDataList.Count != 0)
            {
                ToBeBurnDataList.Clear();
            }

            szUBKPath = "";

            // With UNKNOWN, GetImageFileList derives destinations from source paths until
            // BurnUbkTypeValue is set again.
            BurnUbkType = BURN_UBK_TYPE.UNKNOWN;
        }

        public override Boolean InitialToBeBurnDataList()
        {
            this.StartLog("BurnUBKClass: InitialToBeBurnDataList()");

            // Nodes are appended to whatever the list already holds, so calling this a second time
            // without Clear lists each image twice.
            lBurnSourceSize = InitialImageDataList(ref ToBeBurnDataList);
            // Nothing has been burned yet, so the elapsed size starts at the full source size;
            // CalcalateElaspedSize later overwrites it.
            lElapsedSize = lBurnSourceSize;

            // Returns true even when no image was found; bBurnDataListEstablished is the way to
            // tell whether the list has any nodes.
            return true;
        }
        /// <summary>
        /// Preparing the file list of the next disc to be burned
        /// </summary>
        /// <returns></returns>
        public override Boolean PrepareThisBurnDataList()
        {
            this.StartLog("BurnUBKClass: PrepareThisBurnDataList()");
            long NodeSize = 0;

            // Each call moves to the next disc, so the first call after a reset prepares disc 1.
            ThisBurnDiscInfo.nThisBurnDiscNumber += 1;

            // Keeps the previous disc's last node before CalculateNodeToBurn moves the end.
            nPreDiscEndNodeNum = ThisBurnDiscInfo.nEndNodeNumber;

            // From disc 2 onward, packing resumes at the node after the previous disc's end. If
            // disc 1 ended at node 7, disc 2 starts with start = 8 and end = 8. Disc 1 keeps the
            // start and end values it already had.
            if (ThisBurnDiscInfo.nThisBurnDiscNumber != 1)
            {
                ThisBurnDiscInfo.nStartNodeNumber = ThisBurnDiscInfo.nEndNodeNumber + 1;
                ThisBurnDiscInfo.nEndNodeNumber += 1;
            }

            long lMaxBurnSize;
            long lThisBurnMaxSize;
            long lBootgrmAndIso;

            // Only 95% of the free space is used for data, with the fraction truncated:
            // 4,700,000,000 free bytes give 4,465,000,000.
            lMaxBurnSize = (long)(ThisBurnDiscMediaInfo.nDisc_Free_Size * 0.95);

            // Disc 1 also carries the boot ISO, so its size comes off the data budget.
            // lMaxBurnSize stays the full figure, because CalculateNodeToBurn uses it to decide
            // whether a single file is too large for any disc.
            if (ThisBurnDiscInfo.nThisBurnDiscNumber == 1)
            {
                lBootgrmAndIso = GetAlririoBootISOFileSize();
                lThisBurnMaxSize = lMaxBurnSize - lBootgrmAndIso;
            }
            else
            {
                lThisBurnMaxSize = lMaxBurnSize;
            }
            // Cleared so that the flags CalculateNodeToBurn ORs in describe only this disc.
            ThisBurnDiscInfo.nDiscKind = DISC_KIND_ENUM.UNKNOWN;

            // Advances nEndNodeNumber to the last node taken and fills NodeSize with the bytes
            // taken. It also raises the tool and image disc counters the first time each kind
            // appears on this disc. The Boolean result is not used here; IsBurnProcessFinish
            // compares the end node with the list size instead.
            CalculateNodeToBurn(ref ToBeBurnDataList, ref ThisBurnDiscInfo.nEndNodeNumber, 
                                ref NodeSize, lMaxBurnSize, lThisBurnMaxSize, 
                                ThisBurnDiscInfo.nThisBurnDiscNumber,
                                ref ThisBurnDiscInfo.nToolDiscNumber, 
                                ref ThisBurnDiscInfo.nImageDiscNumber,
                                ref ThisBurnDiscInfo.nDiscKind);

            // The third disc, for example, is labelled "MyBackup3".
            ThisBurnDiscInfo.szBurnDiscLabel = "MyBackup" + ThisBurnDiscInfo.nThisBurnDiscNumber;
            ThisBurnDiscInfo.lThisBurnDataSize = NodeSize;

            string szIsToolDiscEnd;
            // Disc 1 is always marked TOOL_DISC and writes "1" as ToolDiscEnd; every later disc
            // writes "1024". This is the same choice that IsToolDiscEnd makes.
            if (ThisBurnDiscInfo.nThisBurnDiscNumber == 1)
            {
                szIsToolDiscEnd = "1";
                ThisBurnDiscInfo.nDiscKind = (ThisBurnDiscInfo.nDiscKind | DISC_KIND_ENUM.TOOL_DISC);
            }
            else
            {
                szIsToolDiscEnd = "1024";
            }
            
            // Yields "1" when this disc closes the run of image nodes, "0" when the next node is
            // still an image, and "1024" when the disc holds no image node.
            string szIsImageDiscEnd = IsImageDiscEnd(ToBeBurnDataList, ThisBurnDiscInfo.nEndNodeNumber, ThisBurnDiscInfo.nDiscKind);
            string szIsPatchDiscEnd = "1024";
            string szPatchDiscExist = "1024";

            // Restore.dat gets the fixed source "UBK_Info", DirectRestore "No" and IsUser "1",
            // plus this disc's number and kind flags as an integer. A failed write is not checked,
            // so preparation goes on.
            SetRestoreDat("UBK_Info","No", "1", ThisBurnDiscInfo.nThisBurnDiscNumber.ToString(), Convert.ToInt32(ThisBurnDiscInfo.nDiscKind).ToString(), szIsToolDiscEnd, szIsImageDiscEnd, szIsPatchDiscEnd, szPatchDiscExist);

            if (bLog)
            {
                // Node details go to eRyTestLog.dat in the install folder, in sections such as
                // "FD_Disc2_Node8" for node 8 on disc 2.
                LogListNodeToFile(ToBeBurnDataList, ThisBurnDiscInfo.nStartNodeNumber, ThisBurnDiscInfo.nEndNodeNumber, "FD_Disc" + ThisBurnDiscInfo.nThisBurnDiscNumber.ToString(), szeRyInstallPath + @"\eRyTestLog.dat");
            }

            // BM_ClearFileList runs before any file of this disc is added, so nodes of the
            // previous disc are not carried over.
            eRyImport.BM_ClearFileList();

            // The Restore.dat just written is always added first, at the disc root "\".
            eRyImport.AddFileToFileList(true, szHiddenDriverLetter + @"\Restore.dat", "\\");

            // RCD files are added only when this disc holds image data.
            if ((ThisBurnDiscInfo.nDiscKind & DISC_KIND_ENUM.IMAGE_DISC) == DISC_KIND_ENUM.IMAGE_DISC)
            {
                // The first image disc takes RCD.DAT as it is, and only if it exists on the hidden
                // drive.
                if (ThisBurnDiscInfo.nImageDiscNumber == 1)
                {
                    if (File.Exists(szHiddenDriverLetter + @"\RCD.DAT"))
                    {
                        eRyImport.AddFileToFileList(true, szHiddenDriverLetter + @"\RCD.DAT", "\\");
                    }
                }
                else
                {
                    // Later image discs need a numbered copy named after the nKindDiscNumber of
                    // the disc's first node. If that node was placed on the second image disc, the
                    // file looked for is RCD2.DAT on the hidden drive.
                    if (!File.Exists(szHiddenDriverLetter + @"\RCD" + ToBeBurnDataList[ThisBurnDiscInfo.nStartNodeNumber].nKindDiscNumber +  @".DAT"))
                    {

                        // When the numbered file is missing, RCD.DAT is copied to the fixed C:
                        // recovery folder under that numbered name. With overwrite set to false,
                        // an existing copy there makes File.Copy throw; that exception is caught
                        // and logged, and the existing copy is used below.
                        try
                        {
                            File.Copy(szHiddenDriverLetter + @"\RCD.DAT", @"C:\Alririo\Preload\Alririo\Recovery\RCD" + ToBeBurnDataList[ThisBurnDiscInfo.nStartNodeNumber].nKindDiscNumber +  @".DAT", false);
                        }
                        catch
                        {
                            this.StartLog("FileCopy Exception: " + szHiddenDriverLetter + @"\RCD.DAT");
                        }

                        // Adds the copy only if it is actually there after the attempt, so a
                        // failed copy just leaves the RCD file off this disc.
                        if (File.Exists(@"C:\Alririo\Preload\Alririo\Recovery\RCD" + ToBeBurnDataList[ThisBurnDiscInfo.nStartNodeNumber].nKindDiscNumber +  @".DAT"))
                        {
                            eRyImport.AddFileToFileList(true, @"C:\Alririo\Preload\Alririo\Recovery\RCD" + ToBeBurnDataList[ThisBurnDiscInfo.nStartNodeNumber].nKindDiscNumber +  @".DAT", "\\");
                        }
                    }
                    else
                    {
                        // A numbered file that already exists on the hidden drive is used
                        // directly, and nothing is copied.
                        eRyImport.AddFileToFileList(true, szHiddenDriverLetter + @"\RCD" + ToBeBurnDataList[ThisBurnDiscInfo.nStartNodeNumber].nKindDiscNumber + @".DAT", "\\");
                    }

                }
            }

            // The range is inclusive on both ends. If CalculateNodeToBurn left the end one below
            // the start (the first node did not fit), this loop adds no node.
            for (int i = ThisBurnDiscInfo.nStartNodeNumber; i<= ThisBurnDiscInfo.nEndNodeNumber; i++)
            {
                eRyImport.AddFileToFileList(ToBeBurnDataList[i].bIsFile, ToBeBurnDataList[i].szSourcePath, ToBeBurnDataList[i].szDestinationPath);
            }

            // Always returns true, whatever happened with Restore.dat or the RCD files.
            return true;
        }

      
        /// <summary>
        /// Calculate the demanded number of CD to be burned
        /// </summary>
        /// <returns>the number of CD</returns>
        public override int CalculateCDNeed()
        {
            this.StartLog("BurnUBKClass: CalculateCDNeed()");
            // Counting starts at one, so an empty backup still reports one disc, with a total size
            // of 0.
            int nCDNeed = 1;
            long lTotalBurnSize = 0; //total size
            int nEndNode = 0;
            int nToolDiscNumber = 0;
            int nImageDiscNumber = 0;
            long lThisBurnMaxSize = 0;
            // Fixed per-disc capacity used for the CD count. Unlike PrepareThisBurnDataList, no
            // 95% factor is applied to it.
            long lMaxBurnSize = 700110540;
            long lThisBurnDataSize = 0;

            // A separate list is used, so ToBeBurnDataList and ThisBurnDiscInfo are not touched by
            // the estimate.
            List<BURN_DATA> TotalBurnDataList = new List<BURN_DATA>();

            InitialImageDataList(ref TotalBurnDataList);

            DISC_KIND_ENUM disckind = DISC_KIND_ENUM.UNKNOWN;

            while (TotalBurnDataList.Count != 0)
            {
                //Set free size of Disc = free size of Disc - AlririoBoot.iso, if scan CD needed
                if(nCDNeed == 1)
                {
                    // Disc 1 loses the boot ISO size from its budget, and the ISO size is counted
                    // once in the total. With a capacity of 700,110,540 and a 100,000,000-byte
                    // ISO, disc 1 has 600,110,540 bytes for data.
                    lThisBurnMaxSize = lMaxBurnSize - GetAlririoBootISOFileSize();
                    lTotalBurnSize += GetAlririoBootISOFileSize();
                }
                else
                {
                     lThisBurnMaxSize = lMaxBurnSize;
                }
                //Calculate Node to be burn, if result is true, last Node had insert to this disc
                if (!CalculateNodeToBurn(ref TotalBurnDataList, ref nEndNode, ref lThisBurnDataSize, lMaxBurnSize, lThisBurnMaxSize, nCDNeed,
                    ref nToolDiscNumber, ref nImageDiscNumber, ref disckind))
                {
                    lTotalBurnSize += lThisBurnDataSize;
                    // The end node is left on the last node taken, so it is moved one past it to
                    // start the next disc.
                    nEndNode++;

                    lThisBurnDataSize = 0;
                    nCDNeed++;
                }
                else
                {
                    lTotalBurnSize += lThisBurnDataSize;
                    break;
                }
            }
            // lBurnSourceSize here includes the boot ISO once, while InitialToBeBurnDataList sets
            // it to the image bytes alone; whichever of the two runs last sets the value
            // GetEstimateBurnSize reports.
            this.nCDNeed = nCDNeed;
            this.lBurnSourceSize = lTotalBurnSize;
            return nCDNeed;
        }

        /// <summary>
        /// Calculate the demanded number of DVD that ISO file will be burn in
        /// </summary>
        /// <returns>the number of DVD</returns>
        public override int CalculateDVDNeed()
        {
            this.StartLog("BurnUBKClass: CalculateDVDNeed()");
            int nDVDNeed = 1;
            int nEndNode=0;
            int nToolDiscNumber = 0;
            int nImageDiscNumber = 0;
            DISC_KIND_ENUM disckind = DISC_KIND_ENUM.UNKNOWN;

            long lMaxBurnSize;
            long lThisBurnMaxSize = 0;
            // Fixed per-disc capacity used for the DVD count. Unlike CalculateCDNeed, no total
            // size is gathered here, so lBurnSourceSize is left unchanged.
            lMaxBurnSize = 4471953817;

            List<BURN_DATA> TotalBurnDataList = new List<BURN_DATA>();

            InitialImageDataList(ref TotalBurnDataList);
            long lThisBurnDataSize = 0;
            while (TotalBurnDataList.Count != 0)
            {
                //Set free size of Disc = free size of Disc - AlririoBoot.iso, if scan CD needed
                if(nDVDNeed == 1)
                {
                    lThisBurnMaxSize = lMaxBurnSize - GetAlririoBootISOFileSize();
                }
                else
                {
                     lThisBurnMaxSize = lMaxBurnSize;
                }
                //Calculate Node to be burn, if result is true, last Node had insert to this disc
                if (CalculateNodeToBurn(ref TotalBurnDataList, ref nEndNode, ref lThisBurnDataSize, lMaxBurnSize, lThisBurnMaxSize, nDVDNeed,
                    ref nToolDiscNumber, ref nImageDiscNumber, ref disckind))
                {
                    break;
                }
                else
                {
                    nEndNode++;

                    lThisBurnDataSize = 0;
                    nDVDNeed++;
                }
            }
            this.nDVDNeed = nDVDNeed;  
            return nDVDNeed;
        }


        /// <summary>
        /// Get estimated size of burn disc
        /// </summary>
        /// <returns></returns>
        public int GetEstimateBurnSize()
        {
            this.StartLog("BurnUBKClass: GetEstimateBurnSize()");
            // Two integer divisions give whole mebibytes with the rest dropped: 1,200,000,000
            // bytes become 1,171,875 KiB and then 1144.
            return Convert.ToInt32(lBurnSourceSize / 1024 / 1024);
        }


        /// <summary>
        /// Get the Size that will be Burn to CD/DVD
        /// </summary>
        /// <returns>Size (in byte)</returns>
        public override long CalculateSizeToBurn()
        {
            this.StartLog("BurnUBKClass: CalculateSizeToBurn()");

            // Returns the NodeSize stored by the most recent PrepareThisBurnDataList, which is 0
            // until that has run.
            return this.ThisBurnDiscInfo.lThisBurnDataSize;
        }

        public override long CalcalateElaspedSize()
        {
            this.StartLog("BurnUBKClass: CalcalateElaspedSize()");
            // Subtracts only the current disc's data from the total. For example, a total of
            // 1,200,000,000 with 700,000,000 on this disc gives 500,000,000.
            lElapsedSize = lBurnSourceSize - this.ThisBurnDiscInfo.lThisBurnDataSize;

            return lElapsedSize;
        }

        public override Boolean StartBurn()
        {
            this.StartLog("BurnUBKClass: StartBurn()");
            // Disc 1 passes true and the AlririoBoot.iso path from the hidden drive; later discs
            // pass false and an empty path. BM_BurnDisc's result is not read, and the method
            // returns true.
            if(ThisBurnDiscInfo.nThisBurnDiscNumber == 1)
            {
                this.StartLog("this.ThisBurnDiscInfo.nThisBurnDiscNumber == 1");
                eRyImport.BM_BurnDisc(eRyKernelHwnd, nODDid, true, szHiddenDriverLetter + @"\AlririoBoot.iso", ThisBurnDiscInfo.szBurnDiscLabel, ThisBurnDiscInfo.bVerify, true);
            }
            else
            {
                this.StartLog("this.ThisBurnDiscInfo.nThisBurnDiscNumber != 1");
                eRyImport.BM_BurnDisc(eRyKernelHwnd, nODDid, false, "", ThisBurnDiscInfo.szBurnDiscLabel, ThisBurnDiscInfo.bVerify, true);
            }

            return true;
        }       

        public void StartFakeBurn()
        {
            this.StartLog("BurnUBKClass: StartFakeBurn()");
            // Only BM_ClearFileList is called; BM_BurnDisc is not.
            eRyImport.BM_ClearFileList();
        }

        public override Boolean IsBurnProcessFinish()
        {
            this.StartLog("BurnUBKClass: IsBurnProcessFinish()");
            // True once the end node has reached the last index. On an empty list Count - 1 is -1,
            // so any end node of zero or more reports finished.
            if (ThisBurnDiscInfo.nEndNodeNumber >= ToBeBurnDataList.Count - 1)
            {
                return true;
            }

            return false;
        }
        #endregion External API

        #region Internal API Support

        /// <summary>
        /// Get all files and folders existing in the D2D partition root folder
        /// </summary>
        /// <param name="szFolder">the D2D path</param>
        /// <param name="RecursiveLevel">the current recursive level number</param>
        /// <param name="BurnDataList">class for burn data list</param>
        /// <returns></returns>
        private long GetHiddenPartitionRootFileInfo(string szFolder, int RecursiveLevel, ref List<BURN_DATA> BurnDataList)
        {
            this.StartLog("BurnUBKClass: GetHiddenPartitionRootFileInfo()");
            this.StartLog("szFolder = " + szFolder);
            this.StartLog("RecursiveLevel = " + RecursiveLevel.ToString());
            this.StartLog("BurnDataList count = " + BurnDataList.Count.ToString());

            // The level rises on entry, so the first call with 0 treats the drive root as level 1
            // and its direct subfolders as level 2. Deeper levels are walked only to add up sizes.
            RecursiveLevel++;
            // "Q:" becomes "Q:\", so files at the root have full names such as "Q:\BOOTMGR", which
            // match the comparisons below.
            szFolder += @"\";

            long TotalSize = 0;
            long Result;
            string DestinationPath;

            // Any path containing "System Volume Information" (case-sensitive here) and any path
            // that does not exist add nothing and return 0.
            if (szFolder.IndexOf("System Volume Information") == -1 && Directory.Exists(szFolder))
            {
                DirectoryInfo rootDir = new DirectoryInfo(szFolder);
                FileInfo[] fileInfo = rootDir.GetFiles();

                for (int j = 0; j < fileInfo.Length; j++)
                {
                    // Every file counts toward the returned size except BOOTMGR, AlririoBoot.iso
                    // and D2D\SystemCD.dat, compared without regard to case.
                    if (string.Compare(fileInfo[j].FullName, szHiddenDriverLetter + @"\BOOTMGR", StringComparison.OrdinalIgnoreCase) != 0 &&
                        string.Compare(fileInfo[j].FullName, szHiddenDriverLetter + @"\AlririoBoot.iso", StringComparison.OrdinalIgnoreCase) != 0 &&
                        string.Compare(fileInfo[j].FullName, szHiddenDriverLetter + @"\D2D\SystemCD.dat", StringComparison.OrdinalIgnoreCase) != 0)
                    {
                        TotalSize += fileInfo[j].Length;
                    }

                    // Root-level files other than BOOTMGR and AlririoBoot.iso become file nodes of
                    // kind TOOL_DISC.
                    if (RecursiveLevel == 1 && string.Compare(fileInfo[j].FullName, szHiddenDriverLetter + @"\BOOTMGR", StringComparison.OrdinalIgnoreCase) != 0 &&
                        string.Compare(fileInfo[j].FullName, szHiddenDriverLetter + @"\AlririoBoot.iso", StringComparison.OrdinalIgnoreCase) != 0)
                    {
                        DestinationPath = ParseSourceFileToDestination(fileInfo[j].FullName, szHiddenDriverLetter, fileInfo[j].Name);
                        BurnDataList.Add(new BURN_DATA(
                                                       true,
                                                       fileInfo[j].Length,
                                                       fileInfo[j].FullName,
                                                       DestinationPath,
                                                       0, 0,
                                                       DISC_KIND_ENUM.TOOL_DISC,
                                                       0
                                                      )
                                        );
                    }
                    else if (RecursiveLevel == 2 && fileInfo[j].FullName.IndexOf(szHiddenDriverLetter + @"\D2D") !=-1 &&
                             string.Compare(fileInfo[j].FullName, szHiddenDriverLetter + @"\D2D\SystemCD.dat", StringComparison.OrdinalIgnoreCase) != 0)
                    {
                        DestinationPath = ParseSourceFileToDestination(fileInfo[j].FullName, szHiddenDriverLetter, fileInfo[j].Name);

                        BurnDataList.Add(new BURN_DATA(
                                                       true,
                                                       fileInfo[j].Length,
                                                       fileInfo[j].FullName,
                                                       DestinationPath,
                                                       0, 0,
                                                       DISC_KIND_ENUM.TOOL_DISC,
                                                       0
                                                       )
                                        );
                    }
                }

                string[] dirs = Directory.GetDirectories(szFolder);

                foreach (string dir in dirs)
                {
                    // Skips D2D\IMAGES, D2D\PATCH, BOOT, EFI, SOURCES and System Volume
                    // Information entirely, so they are neither listed nor counted.
                    if (string.Compare(dir, szHiddenDriverLetter + @"\D2D\IMAGES", StringComparison.OrdinalIgnoreCase) != 0 &&
                        string.Compare(dir, szHiddenDriverLetter + @"\D2D\PATCH", StringComparison.OrdinalIgnoreCase) != 0 &&
                        string.Compare(dir, szHiddenDriverLetter + @"\BOOT", StringComparison.OrdinalIgnoreCase) != 0 &&
                        string.Compare(dir, szHiddenDriverLetter + @"\EFI", StringComparison.OrdinalIgnoreCase) != 0 &&
                        string.Compare(dir, szHiddenDriverLetter + @"\SOURCES", StringComparison.OrdinalIgnoreCase) != 0 &&
                        string.Compare(dir, szHiddenDriverLetter + @"\System Volume Information", StringComparison.OrdinalIgnoreCase) != 0)
                    {
                        // The returned size covers all counted files below this folder at any
                        // depth, and it becomes the folder node's size.
                        Result = GetHiddenPartitionRootFileInfo(dir, RecursiveLevel, ref BurnDataList);

                        // A root folder other than D2D becomes one folder node. D2D itself gets no
                        // node, since its files and subfolders are listed separately.
                        if (RecursiveLevel == 1 && dir.IndexOf(szHiddenDriverLetter + @"\System Volume Information", StringComparison.OrdinalIgnoreCase) == -1 &&
                            dir.IndexOf(szHiddenDriverLetter + @"\D2D", StringComparison.OrdinalIgnoreCase) == -1)
                        {
                                DestinationPath = ParseSourceFolderToDestination(dir, szHiddenDriverLetter);

                                BurnDataList.Add(new BURN_DATA(
                                                            false,
                                                            Result,
                                                            dir,
                                                            DestinationPath,
                                                            0, 0,
                                                            DISC_KIND_ENUM.TOOL_DISC,
                                                            0
                                                            ));
                        }
                        else if (RecursiveLevel == 2 && dir.IndexOf(szHiddenDriverLetter + @"\D2D", StringComparison.OrdinalIgnoreCase) != -1)
                        {
                            DestinationPath = ParseSourceFolderToDestination(dir, szHiddenDriverLetter);

                            BurnDataList.Add(new BURN_DATA(
                                                        false,
                                                        Result,
                                                        dir,
                                                        DestinationPath,
                                                        0, 0,
                                                        DISC_KIND_ENUM.TOOL_DISC,
                                                        0
                                                        ));
                        }
                        TotalSize += Result;
                    }
                }
            }

            return TotalSize;
        }


        /// <summary>
        /// Get User backup IMAGES files
        /// </summary>
        /// <param name="szUBKPath">the userbackup path</param>
        /// <param name="BurnDataList">class for burn data list</param>
        /// <returns></returns>
        private long GetImageFileList(BURN_UBK_TYPE BurnUbkType, string szUBKPath, ref List<BURN_DATA> BurnDataList)
        {
            this.StartLog("BurnUBKClass: GetImageFileList()");
            this.StartLog("BurnUbkType = " + BurnUbkType.ToString());
            this.StartLog("szUBKPath = " + szUBKPath);
            this.StartLog("BurnDataList count = " + BurnDataList.Count.ToString());

            // Only the files directly in the backup folder are listed; subfolders are neither
            // listed nor counted.
            string szTargetPath = szUBKPath;
            // Keeps the first two characters: "E:\Backup\UBK" gives "E:", which is passed as the
            // root to strip when deriving destinations.
            string szRemoveUbkSubfolder = szUBKPath.Remove(2, szUBKPath.Length - 2);
            string DestinationPath;
            long TotalSize = 0;

            if (Directory.Exists(szTargetPath))
            {
                DirectoryInfo rootDir = new DirectoryInfo(szTargetPath);
                FileInfo[] fileInfo = rootDir.GetFiles();

                for (int j = 0; j < fileInfo.Length; j++)
                {
                    TotalSize += fileInfo[j].Length;
                    if (BurnUbkType != BURN_UBK_TYPE.CURRENT_SYSTEM)
                    {
                        DestinationPath = ParseSourceFileToDestination(szTargetPath + "\\" + fileInfo[j].Name, szRemoveUbkSubfolder, fileInfo[j].Name);
                    }
                    else
                    {
                        // For the current system, every image goes to the same disc folder,
                        // whatever its source path.
                        DestinationPath = @"\erData\erUBK_Folder\IMAGES";
                    }
                    BurnDataList.Add(new BURN_DATA(
                                                    true,
                                                    fileInfo[j].Length,
                                                    fileInfo[j].FullName,
                                                    DestinationPath,
                                                    0, 0,
                                                    DISC_KIND_ENUM.IMAGE_DISC,
                                                    0));
                }
                // Returns the total bytes of the listed files, or 0 when the folder does not
                // exist.
                return TotalSize;
            }

            return 0;
        }


        private Boolean SetWSIDSINodeFront(ref List<BURN_DATA> BurnDataList, int FrontIndex)
        {
            this.StartLog("BurnUBKClass: SetWSIDSINodeFront()");
            this.StartLog("BurnDataList count = " + BurnDataList.Count.ToString());
            this.StartLog("FrontIndex = " + FrontIndex.ToString());

            // Each node whose source path contains ".wsi" or ".dsi" is moved to FrontIndex, and
            // the nodes in between shift down by one. FrontIndex never advances, so a later match
            // ends up ahead of an earlier one. With FrontIndex 0 and matches at 3 and 5, the node
            // from 5 ends at 0 and the node from 3 at 1. Returns false in every case.
            for (int i = FrontIndex; i < BurnDataList.Count; i++)
            {
                if (BurnDataList[i].szSourcePath.IndexOf(".wsi", StringComparison.OrdinalIgnoreCase) != -1 ||
                    BurnDataList[i].szSourcePath.IndexOf(".dsi", StringComparison.CurrentCultureIgnoreCase) != -1)
                {
                    // The copy keeps size, source and destination but is forced to a file node of
                    // kind IMAGE_DISC, with its disc numbers and running size reset to 0.
                    BurnDataList.Insert(FrontIndex, new BURN_DATA(
                                                                true,
                                                                BurnDataList[i].nSize,
                                                                BurnDataList[i].szSourcePath,
                                                                BurnDataList[i].szDestinationPath,
                                                                0,0,
                                                                DISC_KIND_ENUM.IMAGE_DISC,
                                                                0));
                    // After the insert, the original sits one place further on, at i + 1; removing
                    // it leaves the next unchecked node at i + 1, which the loop visits next.
                    BurnDataList.RemoveAt(i + 1); //remove i++ Node
                }
            }
            return false;                      
        }
            
        /// <summary>
        /// Write the information of BurnDataList to log file
        /// </summary>
        /// <param name="BurnDataList">BurnDataList</param>
        /// <param name="AppName">The name of Application will be stored in the file</param>
        /// <returns></returns>
        private Boolean LogListNodeToFile(List<BURN_DATA> BurnDataList, string AppName)
        {
            this.StartLog("BurnUBKClass: LogListNodeToFile()");
            this.StartLog("BurnDataList count = " + BurnDataList.Count.ToString());
            this.StartLog("AppName = " + AppName);

            // Writes every node to the log file set through LogPath, in sections named AppName
            // plus the node index, such as "Disc0" and "Disc1". It stops with false at the first
            // failed write.
            string szOutPath = szLogPath;

            for (int i = 0; i < BurnDataList.Count; i++)
            {
                if (!eRyImport.WritePrivateProfileString(AppName + i.ToString(), "IsFile",
                    BurnDataList[i].bIsFile.ToString(), szOutPath))
                {
                    return false;
                }
                if (!eRyImport.WritePrivateProfileString(AppName + i.ToString(), "Size",
                    BurnDataList[i].nSize.ToString(), szOutPath))
                {
                    return false;
                }
                if (!eRyImport.WritePrivateProfileString(AppName + i.ToString(), "SourcePath",
                    BurnDataList[i].szSourcePath, szOutPath))
                {
                    return false;
                }
                if (!eRyImport.WritePrivateProfileString(AppName + i.ToString(), "TotalDiscNumber",
                    BurnDataList[i].nTotalDiscNumber.ToString(), szOutPath))
                {
                    return false;
                }
                if (!eRyImport.WritePrivateProfileString(AppName + i.ToString(), "DiscTotalSize",
                    BurnDataList[i].nDiscTotalSize.ToString(), szOutPath))
                {
                    return false;
                }

                // After each node's keys, a line holding a single space is appended to the same
                // file.
                using (StreamWriter w = File.AppendText(szOutPath))
                {
                    w.WriteLine(" ");
                    w.Close();
                }
            }
            return true;
        }

        /// <summary>
        /// Write the information of BurnDataList to log file
        /// </summary>
        /// <param name="BurnDataList">BurnDataList</param>
        /// <param name="AppName">The name of Application will be stored in the file</param>
        /// <returns></returns>
        private Boolean LogListNodeToFile(List<BURN_DATA> BurnDataList, int nLogStartNode,int nLogEndNode, string AppName, string szLogPath)
        {
            this.StartLog("BurnUBKClass: LogListNodeToFile()");
            this.StartLog("BurnDataList count = " + BurnDataList.Count);
            this.StartLog("nLogStartNode = " + nLogStartNode.ToString());
            this.StartLog("nLogEndNode = " + nLogEndNode.ToString());
            this.StartLog("AppName = " + AppName);
            this.StartLog("szLogPath = " + szLogPath);

            string szTmp;

            // Only the nodes from start to end, inclusive, are written, into sections such as
            // "FD_Disc2_Node8", with DestinationPath as an extra key. The szLogPath parameter, not
            // the field of the same name, is the target file.
            for (int i = nLogStartNode; i <= nLogEndNode; i++)
            {
                szTmp = AppName + "_Node" + i.ToString();

                if (!eRyImport.WritePrivateProfileString(szTmp, "IsFile",
                    BurnDataList[i].bIsFile.ToString(), szLogPath))
                {
                    return false;
                }
                if (!eRyImport.WritePrivateProfileString(szTmp, "Size",
                    BurnDataList[i].nSize.ToString(), szLogPath))
                {
                    return false;
                }
                if (!eRyImport.WritePrivateProfileString(szTmp, "SourcePath",
                    BurnDataList[i].szSourcePath, szLogPath))
                {
                    return false;
                }
                if (!eRyImport.WritePrivateProfileString(szTmp, "DestinationPath",
                    BurnDataList[i].szDestinationPath, szLogPath))
                {
                    return false;
                }
                if (!eRyImport.WritePrivateProfileString(szTmp, "TotalDiscNumber",
                    BurnDataList[i].nTotalDiscNumber.ToString(), szLogPath))
                {
                    return false;
                }
                if (!eRyImport.WritePrivateProfileString(szTmp, "DiscTotalSize",
                    BurnDataList[i].nDiscTotalSize.ToString(), szLogPath))
                {
                    return false;
                }
                using (StreamWriter w = File.AppendText(szLogPath))
                {
                    w.WriteLine(" ");
                    w.Close();
                }
            }
            return true;
        }



        /// <summary>
        /// Spreading the Folder for demanded disc numbers
        /// </summary>
        /// <param name="BurnDataList"></param>
        /// <param name="NodeNumber"></param>
        /// <param name="BurnDiscSize"></param>
        /// <returns></returns>
        private Boolean SpreadListNode(ref List<BURN_DATA> BurnDataList, int NodeNumber, long BurnDiscSize)
        {
            this.StartLog("BurnUBKClass: SpreadListNode()");
            this.StartLog("BurnDataList count = " + BurnDataList.Count.ToString());
            this.StartLog("NodeNumber = " + NodeNumber.ToString());
            this.StartLog("BurnDiscSize = " + BurnDiscSize.ToString());
            // Replaces the folder node at NodeNumber with the folder's direct files, followed by
            // its direct subfolders, all inserted at that position. If folder node 5 holds files
            // f1 and f2 and subfolder s1, then f1 lands at 5, f2 at 6 and s1 at 7. Each new node
            // inherits the folder's disc kind.
            int j = 0;   //file offset
            int k = 0;   //folder offset
            long lSourceSize;
            string DestinationPath;
            string szProcessingFolder;
            DISC_KIND_ENUM DiscKind;
            BaseFunctionClass cFolderSizeTest = new BaseFunctionClass();
            
            lSourceSize = 0;
            szProcessingFolder = BurnDataList[NodeNumber].szSourcePath;
            DiscKind = BurnDataList[NodeNumber].nDiscKind;
            // The folder node is removed before anything else and is not restored on failure.
            BurnDataList.RemoveAt(NodeNumber);
            // Decremented so that NodeNumber + j, with j first equal to 1, lands on the slot the
            // folder node vacated.
            NodeNumber--;

            if (Directory.Exists(szProcessingFolder))
            {
                DirectoryInfo di = new DirectoryInfo(szProcessingFolder);
                FileInfo[] fi = di.GetFiles();

                foreach (FileInfo Afile in fi)
                {
                    // A file not smaller than BurnDiscSize ends the split with false. The files
                    // inserted before it stay in the list.
                    if (Afile.Length < BurnDiscSize)
                    {
                        j++;
                        DestinationPath = ParseSourceFileToDestination(Afile.FullName, szHiddenDriverLetter, Afile.Name);

                        BurnDataList.Insert(NodeNumber + j,
                            new BURN_DATA(
                                                           true,
                                                           Afile.Length,
                                                           Afile.FullName,
                                                           DestinationPath,
                                                           0, 0,
                                                           DiscKind,
                                                           0)
                            );
                    }
                    else
                    {
                        //Write the log to file
                        if (bLog)
                        {
                            // The offending file path is written under section "Error", key
                            // "FileSize", in the log file.
                            eRyImport.WritePrivateProfileString("Error", "FileSize", Afile.FullName,
                                szLogPath);
                        }
                        return false;
                    }
                }

                string[] dirs = Directory.GetDirectories(szProcessingFolder);

                foreach (string dir in dirs)
                {
                    // A subfolder stays a single node, sized by GetFolderSize; it is split in turn
                    // only if CalculateNodeToBurn later reaches it without room for it.
                    lSourceSize = cFolderSizeTest.GetFolderSize(dir);
                    k++;
                    DestinationPath = ParseSourceFolderToDestination(dir, szHiddenDriverLetter);

                    BurnDataList.Insert(NodeNumber + j + k,
                        new BURN_DATA(
                                                  false,
                                                  lSourceSize,
                                                  dir,
                                                  DestinationPath,
                                                  0, 0,
                                                  DiscKind,
                                                  0)
                        );
                }

                return true;
            }
            else
            {
                // A folder that no longer exists returns false, with its node already gone from
                // the list.
                return false;
            }
        }

        /// <summary>
        /// Insert the flag to indicate that UBK had been burned
        /// </summary>
        /// <param name="AppName"></param>
        /// <param name="KeyName"></param>
        /// <param name="WriteString"></param>
        /// <returns></returns>
        private Boolean WriteToeRyInfo(string AppName, string KeyName, string WriteString)
        {
            this.StartLog("BurnUBKClass: WriteToeRyInfo()");
            this.StartLog("AppName = " + AppName);
            this.StartLog("KeyName = " + KeyName);
            this.StartLog("WriteString = " + WriteString);

            // Writes a single key to eRyInfo.dat in the install folder and reports whether that
            // write succeeded. GetAlririoBootISOFileSize reads the same file.
            string INIfilepath = szeRyInstallPath + @"\eRyInfo.dat";

            if (!eRyImport.WritePrivateProfileString(AppName, KeyName,
                WriteString, INIfilepath))
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// Default distribution of Tool.iso into disc needed
        /// </summary>
        /// <param name="BurnDataList"></param>
        /// <returns></returns>
        private long InitialToolDataList(ref List<BURN_DATA> BurnDataList)
        {
            this.StartLog("BurnUBKClass: InitialToolDataList()");
            this.StartLog("BurnDataList count = " + BurnDataList.Count.ToString());

            int RecursiveLevel;

            // Walks the hidden partition from its root, starting at level 0. Without a drive
            // letter it adds nothing and returns 0.
            if (szHiddenDriverLetter.Length != 0)
            {
                RecursiveLevel = 0;
                return GetHiddenPartitionRootFileInfo(szHiddenDriverLetter, RecursiveLevel, ref BurnDataList);
            }

            return 0;
        }

        /// <summary>
        /// Default distribution of User backup IMAGES files into disc needed
        /// </summary>
        /// <param name="BurnDataList">BurnDataList</param>
        /// <returns>Calculate & search file or folder</returns>
        private long InitialImageDataList(ref List<BURN_DATA> BurnDataList)
        {
            this.StartLog("BurnUBKClass: InitialImageDataList()");
            this.StartLog("BurnDataList count = " + BurnDataList.Count.ToString());

            long Result;

            // Without a backup path, the list is left as it is and 0 is returned.
            if (szUBKPath.Length != 0)
            {
                // The return value is the image size only and does not include the sort.
                Result = GetImageFileList(BurnUbkType, szUBKPath, ref BurnDataList);

                // Sorting uses the SortDataList comparer and applies to every node in the list,
                // including any added before this call; the returned size is the same before and
                // after the sort.
                if (BurnDataList.Count != 0)
                {
                    SortDataList tmpSortDataListClass = new SortDataList();

                    BurnDataList.Sort(tmpSortDataListClass);
                }

                return Result;
            }

            return 0;
        }

        /// <summary>
        /// Get the file size of AlririoBoot.iso
        /// </summary>
        /// <returns>the file size</returns>
        private long GetAlririoBootISOFileSize()
        {
            this.StartLog("BurnUBKClass: GetAlririoBootISOFileSize()");

            long nFileSize = 0;

            // The 64-character buffer caps the value read from eRyInfo.dat.
            StringBuilder value = new StringBuilder(64);
            // A size stored in eRyInfo.dat is used as is, without looking at the file.
            eRyImport.GetPrivateProfileString("eRecovery_Info", "AlririoBootISOSize", "", value, (uint)value.Capacity, szeRyInstallPath + @"\eRyInfo.dat");
            
            if (value.Length != 0)
            {
                nFileSize = Convert.ToInt64(value.ToString());
            }
            else if (File.Exists(szHiddenDriverLetter + @"\AlririoBoot.iso"))
            {
                try
                {
                    FileInfo fileinfo = new FileInfo(szHiddenDriverLetter + @"\AlririoBoot.iso");
                    nFileSize = fileinfo.Length;
                }
                catch
                {
                    nFileSize = 0;
                }
            }
            else
            {
                return 0;
            }

            return nFileSize;
        }

        /// <summary>
        /// Decide which nodes of the list fit on the current disc
        /// </summary>
        /// <param name="BurnDataList"></param>
        /// <param name="EndNodeNumber"></param>
        /// <param name="Sum"></param>
        /// <param name="DiscSize"></param>
        /// <param name="RemainingDiscSize"></param>
        /// <param name="ThisBurnDiscNumber"></param>
        /// <param name="ToolDiscNumber"></param>
        /// <param name="ImageDiscNumber"></param>
        /// <param name="DiscKind"></param>
        /// <returns></returns>
        private Boolean CalculateNodeToBurn
            (ref List<BURN_DATA> BurnDataList, ref int EndNodeNumber, ref long Sum, long DiscSize, long RemainingDiscSize, 
            int ThisBurnDiscNumber, ref int ToolDiscNumber, ref int ImageDiscNumber, ref DISC_KIND_ENUM DiscKind)
        {
            this.StartLog("BurnUBKClass: CalculateNodeToBurn()");
            this.StartLog("BurnDataList Coount = " + BurnDataList.Count.ToString());
            this.StartLog("EndNodeNumber = " + EndNodeNumber.ToString());
            this.StartLog("Sum = " + Sum.ToString());
            this.StartLog("DiscSize = " + DiscSize.ToString());
            this.StartLog("RemainingDiscSize = " + RemainingDiscSize.ToString());
            this.StartLog("ThisBurnDiscNumber = " + ThisBurnDiscNumber.ToString());
            this.StartLog("ToolDiscNumber = " + ToolDiscNumber.ToString());
            this.StartLog("ImageDiscNumber = " + ImageDiscNumber.ToString());
            this.StartLog("DiscKind = " + DiscKind.ToString());

            // These flags live for a single call, so each kind counter rises at most once per
            // disc. A disc holding both tool and image nodes raises both counters once.
            Boolean bToolDiscNumberAddYet = false;
            Boolean bImageDiscNumberAddYet = false;
            // The start index marks the first node of this disc, the only node that may be taken
            // although it is too large for the disc.
            int StartNodeNumber = EndNodeNumber;

            // Greedy packing from EndNodeNumber: nodes are added while the running Sum still fits
            // RemainingDiscSize. A file at least as large as the whole disc is taken only as the
            // first node of a disc, so it gets a disc of its own. On a full list EndNodeNumber is
            // left on the last node taken, never one past it, so it stays a valid index.
            while (EndNodeNumber < BurnDataList.Count)
            {
                if (Sum + BurnDataList[EndNodeNumber].nSize <= RemainingDiscSize ||
                    (EndNodeNumber == StartNodeNumber && BurnDataList[EndNodeNumber].bIsFile && BurnDataList[EndNodeNumber].nSize >= DiscSize))
                {
                    // Nodes of any other kind are still summed and numbered, but they set no flag
                    // and raise no counter.
                    switch (BurnDataList[EndNodeNumber].nDiscKind)
                    {
                        case DISC_KIND_ENUM.TOOL_DISC:
                            if (!bToolDiscNumberAddYet)
                            {
                                bToolDiscNumberAddYet = true;
                                DiscKind = DiscKind | DISC_KIND_ENUM.TOOL_DISC;
                                ToolDiscNumber++;
                            }

                            // nKindDiscNumber records which tool or image disc holds the node.
                            // PrepareThisBurnDataList reads it from a disc's first node to name
                            // the numbered RCD file.
                            BurnDataList[EndNodeNumber].nKindDiscNumber = ToolDiscNumber;
                            break;
                        case DISC_KIND_ENUM.IMAGE_DISC:
                            if (!bImageDiscNumberAddYet)
                            {
                                bImageDiscNumberAddYet = true;
                                DiscKind = DiscKind | DISC_KIND_ENUM.IMAGE_DISC;
                                ImageDiscNumber++;
                            }

                            BurnDataList[EndNodeNumber].nKindDiscNumber = ImageDiscNumber;
                            break;
                    }

                    Sum += BurnDataList[EndNodeNumber].nSize;
                    BurnDataList[EndNodeNumber].nTotalDiscNumber = ThisBurnDiscNumber;
                    // The node's nDiscTotalSize holds the running total on its disc up to and
                    // including itself. For nodes of 400M and 300M on one disc, that is 400M and
                    // then 700M.
                    BurnDataList[EndNodeNumber].nDiscTotalSize = Sum;
                    
                    EndNodeNumber++;

                    if (EndNodeNumber == BurnDataList.Count)
                    {
                        EndNodeNumber--;
                        break;
                    }
                }
                else
                {
                    // A folder that does not fit is split in place, and the loop examines the same
                    // index again, which now holds the folder's first file. If the split fails,
                    // false is returned with EndNodeNumber on that index.
                    if (!BurnDataList[EndNodeNumber].bIsFile)
                    {
                        if (!SpreadListNode(ref BurnDataList, EndNodeNumber, DiscSize))
                        {
                            return false;
                        }                        
                    }
                    else
                    {
                        // A file that would fit an empty disc but not the space left ends this
                        // disc. The end goes back to the last node taken, or to one below the
                        // start if none was taken, so the next disc begins with this file.
                        if (BurnDataList[EndNodeNumber].nSize < DiscSize)
                        {
                            EndNodeNumber--;
                            break;
                        }
                        else
                        {
                            // A file at least as large as the whole disc is logged and ends this
                            // disc too; the next disc takes it on its own.
                            LogError("Single file size > disc size," + BurnDataList[EndNodeNumber].szSourcePath,
                                BurnDataList[EndNodeNumber].nSize.ToString());

                            EndNodeNumber--;
                            break;
                        }
                    }
                }
            }

            // True only when the last index has been taken. In any other case, including a failed
            // split, the result is false.
            if (EndNodeNumber == BurnDataList.Count - 1)
            {
                return true;
            }

            return false;
        }


        /// <summary>
        /// Detemining the Tool disc end or not
        /// </summary>
        /// <param name="TotalDiscNumber"></param>
        /// <returns></returns>
        private string IsToolDiscEnd(int TotalDiscNumber)
        {
            this.StartLog("BurnUBKClass: IsToolDiscEnd()");
            this.StartLog("TotalDiscNumber = " + TotalDiscNumber.ToString());

            // Only disc 1 is reported as a tool disc end, as "1"; every other disc gets "1024".
            if (TotalDiscNumber == 1)
            {
                return "1";
            }
            else
            {
                return "1024";
            }
        }

        /// <summary>
        /// Detemining the Image disc end or not
        /// </summary>
        /// <param name="BurnDataList"></param>
        /// <param name="EndNodeNumber"></param>
        /// <param name="DiscKind"></param>
        /// <returns></returns>
        private string IsImageDiscEnd(List<BURN_DATA> BurnDataList, int EndNodeNumber, DISC_KIND_ENUM DiscKind)
        {
            this.StartLog("BurnUBKClass: IsImageDiscEnd()");
            this.StartLog("BurnDataList count = " + BurnDataList.Count.ToString());
            this.StartLog("EndNodeNumber = " + EndNodeNumber.ToString());
            this.StartLog("DiscKind = " + DiscKind.ToString());

            // Discs with no image node get "1024".
            if ((DiscKind & DISC_KIND_ENUM.IMAGE_DISC) == DISC_KIND_ENUM.IMAGE_DISC)
            {
                // A disc flagged as both image and patch always reports "1".
                if ((DiscKind & DISC_KIND_ENUM.PATCH_DISC) == DISC_KIND_ENUM.PATCH_DISC)
                {
                    return "1";
                }
                else
                {
                    // A disc whose end is the last node of the list closes the image run.
                    if (EndNodeNumber == BurnDataList.Count - 1)
                    {
                        return "1";
                    }

                    // The comparison is exact, so a next node whose kind carries other flags
                    // besides IMAGE_DISC counts as non-image. For example, an end at node 4 gives
                    // "0" only if node 5 is exactly IMAGE_DISC; otherwise it gives "1".
                    if (BurnDataList[EndNodeNumber + 1].nDiscKind == DISC_KIND_ENUM.IMAGE_DISC)
                    {
                        return "0";
                    }
                    else
                    {
                        return "1";
                    }
                }
            }
            else
            {
                return "1024";
            }
        }


        #endregion Internal API Support
    }
}
