/*
 * Plans how application data under a fixed source folder is split across discs and feeds each
 * disc's file list to the native burning engine. InitialToBeBurnDataList scans the folder into two
 * node lists. The necessary nodes (Autorun.inf and AutorunX) go onto every disc, while the
 * application nodes are handed out by index range. Each PrepareThisBurnDataList call moves the
 * start and end node numbers held in ThisBurnDiscInfo and fills the engine's file list, StartBurn
 * burns that list, and IsBurnProcessFinish reports when the end node reaches the last application
 * node. CalculateCDNeed and CalculateDVDNeed run the same split on temporary lists to estimate
 * disc counts and cache them in eRyInfo.dat.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Management;
using System.Security.Cryptography;


namespace eRecoveryKernel
{
    /// <summary>
    /// Most of the state used here (install path, window handle, drive id, sizes, ThisBurnDiscInfo,
    /// logging flags) is inherited from BurnClass. This class adds only the two node lists and the
    /// size reserved for the necessary nodes.
    /// </summary>
    class BurnAppClass : BurnClass // 燒錄AP資料的Class，繼承抽象類別BurnClass
    {
        // 欄位
        private List<BURN_DATA> NecessaryDataList;
        /// <summary>
        /// Holds the application nodes, one per second-level folder under the source path; each
        /// disc burns a contiguous index range of this list.
        /// </summary>
        private List<BURN_DATA> AppDataList;
        /// <summary>
        /// Byte total of the necessary nodes, taken off each disc's budget when the data needs more
        /// than one disc.
        /// </summary>
        private Int64 nNecessaryDataSize;
        private string szSourcePath;

        // methods

        public BurnAppClass()
        {
            NecessaryDataList = new List<BURN_DATA>();
            AppDataList = new List<BURN_DATA>();
            nNecessaryDataSize = 0;
            // Every scan and estimate in this class reads from this folder.
            szSourcePath = @"C:\ALRIRIO\Preload\AutoRun";          
        }

        /// <summary>
        /// Resets the inherited burn state and both lists so that InitialToBeBurnDataList can
        /// rebuild them. The scan methods append to the lists rather than replace them, so a rescan
        /// without this call would duplicate nodes.
        /// </summary>
        public void Clear()
        {
            szeRyInstallPath = "";
            eRyKernelHwnd=0;
            nODDid = 0;
            szHiddenDriverLetter = "";
            lBurnSourceSize = 0;
            lElapsedSize = 0;
            nDVDNeed = 0;
            nCDNeed = 0;
            nPreDiscEndNodeNum = 0;

            ThisBurnDiscInfo.Reset();
            ThisBurnDiscMediaInfo.Reset();

            if (NecessaryDataList.Count != 0)
            {
                this.NecessaryDataList.Clear();
            }

            if (AppDataList.Count != 0)
            {
                this.AppDataList.Clear();
            }

            nNecessaryDataSize = 0;
        }

        // Properties

        public bool Log
        {

            set
            {
                bLog = value;
            }
        }

        public string LogPath
        {

            set
            {
                szLogPath = value;
            }
        }

        public string InstallPath // 設定eRecovery的安裝路徑名稱
        {

            set
            {
                // Each setter logs its name and value through StartLog before storing it.
                StartLog("BurnAppClass: set InstallPath");
                StartLog("InstallPath = " + value);

                szeRyInstallPath = value;
            }
        }

        public int ODDid // 設定目前光碟機ID
        {

            set
            {
                StartLog("BurnAppClass: set ODDid");
                StartLog("ODDid = " + value.ToString());

                nODDid = value;
            }
        }

        public bool Verify // 設定是否執行檢驗光碟
        {
            set
            {
                StartLog("BurnAppClass: set Verify");
                StartLog("Verify = " + value.ToString());
                // StartBurn later passes this to BM_BurnDisc as the verify flag.
                ThisBurnDiscInfo.bVerify = value;
            }
        }

        public string HiddenDriverLetter // 隱藏磁碟機代號
        {

            set
            {
                StartLog("BurnAppClass: set HiddenDriverLetter");
                StartLog("HiddenDriverLetter = " + value);

                szHiddenDriverLetter = value;
            }
        }


        public bool bBurnDataListEstablished // 確認搜尋list是否建立完成
        {
            get
            {
                StartLog("BurnAppClass: get bBurnDataListEstablished");

                // Only the application list is checked, so a source folder that has necessary
                // nodes but no application folders reports false.
                if (this.AppDataList.Count != 0)
                {
                    StartLog("Get bBurnDataListEstablished == true");
                    return true;
                }
                else
                {
                    StartLog("Get bBurnDataListEstablished == false");
                    return false;
                }

            }

        }

        public int eRyKnlHwnd
        {
            set
            {
                StartLog("BurnAppClass: set eRyKnlHwnd");
                StartLog("eRyKnlHwnd = " + value.ToString());

                eRyKernelHwnd = value;
            }
        }

        // 初始化可燒的資料結構
        public override bool InitialToBeBurnDataList()
        {

            // Scans the source folder into the field lists and sets lBurnSourceSize to the sum of
            // both parts; PrepareThisBurnDataList uses that total to decide whether everything
            // fits on one disc. Returns true even when the folder is missing and both lists stay
            // empty.
            StartLog("BurnAppClass: InitialToBeBurnDataList()");

            Int64 lTempSize = 0;

            nNecessaryDataSize = GetNecessaryListNode(szSourcePath, ref NecessaryDataList);
            lTempSize = GetAppDRVListNode(szSourcePath, ref AppDataList);

            lBurnSourceSize = nNecessaryDataSize + lTempSize;


            return true;
        }

        //準備 這一次要燒錄的資料

        public override bool PrepareThisBurnDataList()
        {
            StartLog("BurnAppClass: PrepareThisBurnDataList()");

            // Bytes of the application nodes chosen for this disc; the result is stored as
            // lThisBurnDataSize.
            long SingleDiscBytes=0;

            //計算可用Disc空間
            ThisBurnDiscInfo.nThisBurnDiscNumber++; //有些demo盤會有一些空間是不能寫User Data, 所以將下request的size乘上一個係數0.95

            

            // Truncated to whole bytes; for example, 1,000,000 free bytes give a budget of
            // 950,000.
            Int64 RequestBufferSize = (Int64)(ThisBurnDiscMediaInfo.nDisc_Free_Size*0.95);
            
            Int64 ThisBurnRemainingDiscSize = RequestBufferSize; //ThisBurnRemainingDiscSize目的是要紀錄此disc不可使用的空間
            // Remembers where the previous disc ended before the node numbers move on.
            nPreDiscEndNodeNum = ThisBurnDiscInfo.nEndNodeNumber;
            // From the second disc on, the range starts right after the last node burned, and the
            // end node is moved to that same index so CalculateNodeToBurn starts scanning there.
            // The first disc uses the numbers ThisBurnDiscInfo already holds.
            if (ThisBurnDiscInfo.nThisBurnDiscNumber != 1)
            {
                ThisBurnDiscInfo.nStartNodeNumber = ThisBurnDiscInfo.nEndNodeNumber + 1;
                ThisBurnDiscInfo.nEndNodeNumber++;
            }

            //掃完全部的Node，並計算需要花多少個Disc來燒錄
            if (lBurnSourceSize <= ThisBurnRemainingDiscSize)
            {
                // Everything, necessary nodes included, fits within this budget, so all remaining
                // application nodes go on this disc and are tagged as disc 1 with their running
                // total.
                ThisBurnDiscInfo.nEndNodeNumber=AppDataList.Count-1;

                for (int k = ThisBurnDiscInfo.nStartNodeNumber; k < AppDataList.Count; k++)
                {
                    SingleDiscBytes=SingleDiscBytes + AppDataList[k].nSize;
                    AppDataList[k].nTotalDiscNumber = 1;
                    AppDataList[k].nDiscTotalSize = SingleDiscBytes;
                }
            }

            else
            {
                // When the data spans discs, the necessary size is taken off the budget first
                // because those nodes are burned on every disc. Example: a budget of 950,000 with
                // necessary nodes of 50,000 leaves 900,000 for application nodes.
                ThisBurnRemainingDiscSize = ThisBurnRemainingDiscSize - nNecessaryDataSize;
                // This advances the end node to the last node that fits within the budget. A
                // first node larger than the budget takes this disc on its own.
                this.CalculateNodeToBurn(ref AppDataList, ref ThisBurnDiscInfo.nEndNodeNumber, ref SingleDiscBytes, ThisBurnRemainingDiscSize, ThisBurnDiscInfo.nThisBurnDiscNumber);
            }
            // For example, the second disc is labelled AppDrv2.
            ThisBurnDiscInfo.szBurnDiscLabel = "AppDrv" + ThisBurnDiscInfo.nThisBurnDiscNumber;
            
            this.ThisBurnDiscInfo.lThisBurnDataSize=SingleDiscBytes;

           


            if (bLog == true)
            {
                // Logs only this disc's node range.
                this.LogListNodeToFile(AppDataList, this.ThisBurnDiscInfo.nStartNodeNumber, this.ThisBurnDiscInfo.nEndNodeNumber, "App_Disc"+this.ThisBurnDiscInfo.nThisBurnDiscNumber.ToString(), this.szeRyInstallPath + "\\eRyTestLog.dat");
            }

            // The engine's list is emptied first so it holds only this disc's nodes; StartBurn
            // burns whatever the list contains.
            eRyImport.BM_ClearFileList();
            bool bIsFile = new bool();
            // This local hides the szSourcePath field for the rest of the method.
            string szSourcePath = "";
            string szDestinationPath = "";

            // Adds application nodes from start to end inclusive, then every necessary node, so
            // each disc carries the Autorun files.
            for (int k = ThisBurnDiscInfo.nStartNodeNumber; k <= ThisBurnDiscInfo.nEndNodeNumber; k++)
            {
                bIsFile = AppDataList[k].bIsFile;
                szSourcePath = AppDataList[k].szSourcePath;
                szDestinationPath = AppDataList[k].szDestinationPath;

                eRyImport.AddFileToFileList(bIsFile, szSourcePath, szDestinationPath);
            }
            for (int i = 0; i < NecessaryDataList.Count; i++)
            {
                bIsFile = NecessaryDataList[i].bIsFile;
                szSourcePath = NecessaryDataList[i].szSourcePath;
                szDestinationPath = NecessaryDataList[i].szDestinationPath;
                eRyImport.AddFileToFileList(bIsFile, szSourcePath, szDestinationPath);
            }
            
            return true;
        }

        private void LogTest(string KeyName, string KeyValue)
        {
            DateTime dt = DateTime.Now;
            // Uses the timestamp with milliseconds and ticks as the section name, so repeated
            // calls land in separate sections of log.ini in the current directory.
            eRyImport.WritePrivateProfileString(dt.ToString() + " " + dt.Millisecond.ToString() + " " + dt.Ticks.ToString(), KeyName, KeyValue, System.Environment.CurrentDirectory + @"\log.ini");
        }

        // 計算燒錄Application需要的光碟片數 後取得
        public override int CalculateCDNeed()
        {
            StartLog("BurnAppClass: CalculateCDNeed()");

            int nCDNeed = 1; //need CD count
            Int64 nAppBCDSize = 0; //uncompress CD size

            //get nCDNeed from ini file
            System.Text.StringBuilder sbCD = new System.Text.StringBuilder(64);
            // A CD_Need value already stored in eRyInfo.dat is returned as is, so the scan below
            // runs only until a count has been written. Convert.ToInt32 throws if the stored text
            // is not a number.
            eRyImport.GetPrivateProfileString("App_Disc", "CD_Need", "", sbCD, (uint)sbCD.Capacity, this.szeRyInstallPath + "\\eRyInfo.dat");

            if (sbCD.Length != 0)
            {
                nCDNeed = Convert.ToInt32(sbCD.ToString());
                this.nCDNeed = nCDNeed;

                return nCDNeed;
            }

            Int64 lSizeDecompressedNecessary = 0; //Necessary files size
            Int64 lSizeDecompressedAPP = 0; //application size
            Int64 nEachCDRemainingSize = 0; //一片光碟片可剩餘的空間
            int nEanchCDEndNode = 0;//一片光碟片可能性的endnode
            Int64 lEachCDThreshold;



            //宣告暫存list
            List<BURN_DATA> tempnecessaryBurnDataList = new List<BURN_DATA>();
            // Temporary lists keep the estimate from touching the field lists used for the real
            // burn.
            List<BURN_DATA> tempBurnDataList = new List<BURN_DATA>();

            lSizeDecompressedNecessary = GetNecessaryListNode(szSourcePath, ref tempnecessaryBurnDataList);
            StartLog("nNecessarySize: " + lSizeDecompressedNecessary.ToString());
            StartLog("NecessaryList count: " + tempnecessaryBurnDataList.Count.ToString());
            lSizeDecompressedAPP = GetAppDRVListNode(szSourcePath, ref tempBurnDataList);
            StartLog("nAppDataSize: " + lSizeDecompressedAPP.ToString());
            StartLog("AppList: " + tempBurnDataList.Count.ToString());

            // 大小比較
            // decompressed CD threshold system need:700,110,540; 
            if (lSizeDecompressedNecessary + lSizeDecompressedAPP < 700110540)
            {
                // Below the threshold one CD is enough, and the estimated application size is just
                // the sum of both parts.
                nAppBCDSize = lSizeDecompressedNecessary + lSizeDecompressedAPP;
                nCDNeed = 1;
            }
            else
            {
                // case 1. detailed calculation needed (CD)

                lEachCDThreshold = (700110540 - lSizeDecompressedNecessary);//一片光碟可耗損的空間

                // The loop stops when CalculateNodeToBurn reaches the last node. A node larger
                // than the whole per-disc threshold takes a disc of its own.
                while (tempBurnDataList.Count != 0)
                {
                    // Each pass fills one CD from nEanchCDEndNode, using the threshold minus the
                    // necessary size as its budget, and adds that CD's application bytes plus the
                    // necessary bytes to nAppBCDSize. Example with a budget of 690,000,000 and
                    // nodes of 400, 300 and 200 million bytes: CD 1 takes 400 million and stops
                    // because adding 300 million would exceed the budget. CD 2 starts at node 1,
                    // takes 300 and 200 million, reaches the last node and ends the loop with
                    // nCDNeed = 2.
                    if (CalculateNodeToBurn(ref tempBurnDataList, ref nEanchCDEndNode, ref nEachCDRemainingSize, lEachCDThreshold, nCDNeed))
                    {
                        nAppBCDSize = nAppBCDSize + nEachCDRemainingSize + lSizeDecompressedNecessary;
                        break;
                    }
                    else
                    {
                        nAppBCDSize = nAppBCDSize + nEachCDRemainingSize + lSizeDecompressedNecessary;
                        // Steps past the last node taken and resets the running sum so the next CD
                        // starts empty.
                        nEanchCDEndNode++;
                        nEachCDRemainingSize = 0;
                        nCDNeed++;
                       
                    }
                }


                //Case解決了大於二片cd的情況
            }

            if (bLog == true)
            {
                this.LogListNodeToFile(tempBurnDataList, "APP_CD_NODE");//將暫存log record
            }

            // The stored count makes later calls return early, and ApplicationSize is what
            // GetEstimateBurnSize reads.
            this.nCDNeed = nCDNeed;
            this.WriteToeRyInfo("App_Disc", "CD_Need", nCDNeed.ToString());
            this.WriteToeRyInfo("eRecovery_Info", "ApplicationSize", nAppBCDSize.ToString());

            return nCDNeed;
        }

        // 計算燒錄Application需要的光碟片數 後取得
        public override int CalculateDVDNeed()
        {
            StartLog("BurnAppClass: CalculateDVDNeed()");

            int nDVDNeed = 1; //need DVD count

            //get nDVDNeed from ini file
            System.Text.StringBuilder sbDVD = new System.Text.StringBuilder(64);
            // Uses the same caching as CalculateCDNeed, under the DVD_Need key.
            eRyImport.GetPrivateProfileString("App_Disc", "DVD_Need", "", sbDVD, (uint)sbDVD.Capacity, this.szeRyInstallPath + "\\eRyInfo.dat");

            if (sbDVD.Length != 0)
            {
                nDVDNeed = Convert.ToInt32(sbDVD.ToString());
                this.nDVDNeed = nDVDNeed;

                return nDVDNeed;
            }

            //real size of necessaryList and burndata for cd counter
            Int64 nNecessarySize = 0; //Necessary files size
            Int64 nTotalSize = 0; //application size
            Int64 lEachDVDReminingSize = 0; //一片光碟片可剩餘的空間
            int nEachDVDNodeEnd = 0;//一片光碟片可能性的endnode
            Int64 lEachDVDThreshold;

            //宣告暫存list
            List<BURN_DATA> tempnecessaryBurnDataList = new List<BURN_DATA>();
            List<BURN_DATA> tempBurnDataList = new List<BURN_DATA>();

            nNecessarySize = GetNecessaryListNode(szSourcePath, ref tempnecessaryBurnDataList);
            nTotalSize = GetAppDRVListNode(szSourcePath, ref tempBurnDataList);

            // 大小比較
            // decompressed DVD threshold system need:4471953817; 
            if (nNecessarySize + nTotalSize < 4471953817)
            {
                nDVDNeed = 1;
            }
            else
            {


                // case 1. detailed calculation needed (DVD)
                lEachDVDThreshold = (4471953817 - nNecessarySize);//一片光碟可耗損的空間

                // Mirrors the CD loop but keeps no size total, so this method never writes
                // ApplicationSize.
                while (tempBurnDataList.Count != 0)
                {
                    if (CalculateNodeToBurn(ref tempBurnDataList, ref nEachDVDNodeEnd, ref lEachDVDReminingSize, lEachDVDThreshold, nDVDNeed))
                    {
                        break;
                    }
                    else
                    {
                        nEachDVDNodeEnd++;
                        lEachDVDReminingSize = 0;
                        nDVDNeed++;
                    }
                }

                //Case解決了大於二片DVD的情況
            }

            if (bLog == true)
            {
                this.LogListNodeToFile(tempBurnDataList, "APP_DVD_NODE");//將暫存log record
            }

            this.nDVDNeed = nDVDNeed;
            this.WriteToeRyInfo("App_Disc", "DVD_Need", nDVDNeed.ToString());

            return nDVDNeed;
        }

        // 讀取CDNeed
        public override int ReadCDNeed()
        {
            StartLog("BurnAppClass: ReadCDNeed()");

            // Returns 0 while CD_Need is not stored yet; only CalculateCDNeed computes and writes
            // it.
            int nCDNeed = 0; //need CD count

            System.Text.StringBuilder sbCD = new System.Text.StringBuilder(64);
            eRyImport.GetPrivateProfileString("App_Disc", "CD_Need", "", sbCD, (uint)sbCD.Capacity, this.szeRyInstallPath + "\\eRyInfo.dat");

            if (sbCD.Length != 0)
            {
                nCDNeed = Convert.ToInt32(sbCD.ToString());
                this.nCDNeed = nCDNeed;
            }

            return nCDNeed;
        }

        // 讀取DVDNeed
        public override int ReadDVDNeed()
        {
            StartLog("BurnAppClass: ReadDVDNeed()");

            // Returns 0 while DVD_Need is not stored yet; nothing is computed here.
            int nDVDNeed = 0; //need DVD count

            System.Text.StringBuilder sbDVD = new System.Text.StringBuilder(64);
            eRyImport.GetPrivateProfileString("App_Disc", "DVD_Need", "", sbDVD, (uint)sbDVD.Capacity, this.szeRyInstallPath + "\\eRyInfo.dat");

            if (sbDVD.Length != 0)
            {
                nDVDNeed = Convert.ToInt32(sbDVD.ToString());
                this.nDVDNeed = nDVDNeed;
            }


            return nDVDNeed;
        }

        public int GetEstimateBurnSize()//單位MB
        {
            StartLog("BurnAppClass: GetEstimateBurnSize()");
            Int64 lEstimatedSize = 0;

            System.Text.StringBuilder sbESB = new System.Text.StringBuilder(64);
            eRyImport.GetPrivateProfileString("eRecovery_Info", "ApplicationSize", "", sbESB, (uint)sbESB.Capacity, this.szeRyInstallPath + "\\eRyInfo.dat");

            if (sbESB.Length != 0)
            {
                lEstimatedSize = Convert.ToInt64(sbESB.ToString());

                // Converts the stored bytes to megabytes by integer division and drops any
                // remainder; for example, 734,003,200 bytes give 700. Returns 0 while
                // ApplicationSize is absent.
                return (Convert.ToInt32((lEstimatedSize / 1048576)));
            }

            return 0;

        }

        // 計算Burn_Size(nTotalSize)
        public override Int64 CalculateSizeToBurn()
        {
            StartLog("BurnAppClass: CalculateSizeToBurn()");

            // This is the total set by InitialToBeBurnDataList, necessary nodes included.
            return this.lBurnSourceSize;
        }

        // 計算Burned_Size
        public override Int64 CalcalateElaspedSize()
        {
            StartLog("BurnAppClass: CalcalateElaspedSize()");

            // Example: 3,000,000 source bytes with 1,000,000 chosen for the current disc give
            // 2,000,000.
            this.lElapsedSize = this.lBurnSourceSize - this.ThisBurnDiscInfo.lThisBurnDataSize;

            return this.lElapsedSize;
        }

        public override bool StartBurn() //寫光碟進行燒錄
        {
            StartLog("BurnAppClass: StartBurn()");
            
            // Burns the file list and label set by PrepareThisBurnDataList, and returns true
            // without looking at what the engine reports.
            eRyImport.BM_BurnDisc(this.eRyKernelHwnd, this.nODDid, false, "", this.ThisBurnDiscInfo.szBurnDiscLabel, this.ThisBurnDiscInfo.bVerify, true); //最後一個參數是使用UDF

            return true;
        }

        //fake burn use(for debug only)
        public void StartFakeBurn()
        {
            StartLog("BurnAppClass: StartFakeBurn()");
            // Only empties the engine's file list, so the prepared disc is dropped without being
            // burned.
            eRyImport.BM_ClearFileList();
        }

        public override bool IsBurnProcessFinish()
        {
            StartLog("BurnAppClass: IsBurnProcessFinish()");

            // True once the current disc's range ends at the last application node, so this must
            // be checked after PrepareThisBurnDataList has run for that disc.
            if (this.ThisBurnDiscInfo.nEndNodeNumber == this.AppDataList.Count - 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }



        #region Methods

        /// <summary>
        /// Adds at most two nodes, each only if it exists: the Autorun.inf file and the AutorunX
        /// folder as a whole. Returns their byte total and appends to the list without clearing it.
        /// A missing source folder adds nothing and returns 0.
        /// </summary>
        private long GetNecessaryListNode(string szFolder, ref List<BURN_DATA> BurnDataList) //傳回Burn_Size的值是實際需要燒多少byte
        {
            StartLog("BurnAppClass: GetNecessaryListNode()");
            StartLog("szFolder = " + szFolder);
            StartLog("BurnDataList count = " + BurnDataList.Count.ToString());

            Int64 lSize = 0;
            Int64 lTotalSize = 0;
            string sztempDestinationPath ="";


            BaseFunctionClass BaseFunctionObj = new BaseFunctionClass();


            if (Directory.Exists(szFolder))
            {
                if (File.Exists(szFolder + @"\Autorun.inf"))
                {
                  FileInfo objAutorun = new FileInfo(szFolder + @"\Autorun.inf");
                  lTotalSize += objAutorun.Length;

                  sztempDestinationPath = ParseSourceFileToDestination(szFolder + @"\Autorun.inf", szFolder, "Autorun.inf");

                  BurnDataList.Add(new BURN_DATA(true, objAutorun.Length, objAutorun.FullName, sztempDestinationPath, 0, 0, DISC_KIND_ENUM.APP_DISC,0));
                }

                if (Directory.Exists(szFolder + @"\AutorunX"))
                {
                    lSize = BaseFunctionObj.GetFolderSize(szFolder + @"\AutorunX");
                    sztempDestinationPath = ParseSourceFolderToDestination(szFolder + @"\AutorunX", szFolder);
                    lTotalSize += lSize;

                    BurnDataList.Add(new BURN_DATA(false, lSize, szFolder + @"\AutorunX", sztempDestinationPath, 0, 0, DISC_KIND_ENUM.APP_DISC, 0));
                }

             
            }


            return lTotalSize;
        }

        private long GetAppDRVListNode(string szFolder, ref List<BURN_DATA> BurnDataList) //傳回Burn_Size的值是實際需要燒多少byte
        {
            StartLog("BurnAppClass: GetAppDRVListNode()");
            StartLog("szFolder = " + szFolder);
            StartLog("BurnDataList count = " + BurnDataList.Count.ToString());

            Int64 lSize = 0;
            Int64 lTotalSize = 0;
            string sztempDestinationPath;
            
            BaseFunctionClass BaseFunctionObj = new BaseFunctionClass();
            

            if (Directory.Exists(szFolder))
            {

                // Forward slashes become backslashes so that the case-insensitive match against
                // the AutorunX path below compares like with like.
                string[] ApplicationDirs = Array.ConvertAll(Directory.GetDirectories(szFolder), d => d.Replace('/', '\\'));

                // Only second-level folders become nodes. Each first-level folder other than
                // AutorunX is opened, and every folder inside it is added with its recursive size,
                // so source\A\B becomes one node covering everything under B. Files lying directly
                // in the source folder or in a first-level folder are not counted.
                foreach (string AppData in ApplicationDirs)
                {
                    
                    if (string.Compare(AppData,(szFolder + @"\AutorunX"),StringComparison.OrdinalIgnoreCase)!=0)//先比對看看有沒有是autoruns folder
                    {
                    string[] subApplic = Array.ConvertAll(Directory.GetDirectories(AppData), d => d.Replace('/', '\\'));

                    
                        foreach (string subAppdata in subApplic)
                        {
                          sztempDestinationPath=ParseSourceFolderToDestination(subAppdata, szFolder);
                          lSize = BaseFunctionObj.GetFolderSize(subAppdata);//get application folder size, save in lSize
                          BurnDataList.Add(new BURN_DATA(false, lSize, subAppdata, sztempDestinationPath,   0, 0, DISC_KIND_ENUM.APP_DISC,0));
                          lTotalSize += lSize;
                        }

                    }
                 }
            }


            return lTotalSize;
        }

        private bool LogListNodeToFile(List<BURN_DATA> BurnDataList, string AppName)
        {
            StartLog("BurnAppClass: LogListNodeToFile()");
            StartLog("BurnDataList count = " + BurnDataList.Count.ToString());
            StartLog("AppName = " + AppName);

            string szFile = this.szLogPath;

            for (int i = 0; i < BurnDataList.Count; i++)
            {
                // Each node is written as an INI section named AppName plus its index, with six
                // keys. The method stops at the first write that fails and returns false, which
                // leaves the later nodes unlogged.
                if (!eRyImport.WritePrivateProfileString(AppName + Convert.ToString(i), "IsFile", Convert.ToString(BurnDataList[i].bIsFile), szFile))
                {
                    return false;
                }

                if (!eRyImport.WritePrivateProfileString(AppName + Convert.ToString(i), "Size", Convert.ToString(BurnDataList[i].nSize), szFile))
                {
                    return false;
                }

                if (!eRyImport.WritePrivateProfileString(AppName + Convert.ToString(i), "SourcePath", BurnDataList[i].szSourcePath, szFile))
                {
                    return false;
                }

                if (!eRyImport.WritePrivateProfileString(AppName + Convert.ToString(i), "DestinationPath", BurnDataList[i].szDestinationPath, szFile))
                {
                    return false;
                }

                if (!eRyImport.WritePrivateProfileString(AppName + Convert.ToString(i), "TotalDiscNumber", Convert.ToString(BurnDataList[i].nTotalDiscNumber), szFile))
                {
                    return false;
                }

                if (!eRyImport.WritePrivateProfileString(AppName + Convert.ToString(i), "DiscTotalSize", Convert.ToString(BurnDataList[i].nDiscTotalSize), szFile))
                {
                    return false;
                }


                // Appends a line holding a single space after each node's keys, to the same file.
                StreamWriter writer = File.AppendText(szFile);
                try
                {
                    writer.WriteLine(" ");
                    writer.Close();
                }
                finally
                {
                    if (writer != null)
                        writer.Dispose();
                }
            }

            return true;

        }

        private bool WriteToeRyInfo(string AppName, string KeyName, string WriteString)
        {
            StartLog("BurnAppClass: WriteToeRyInfo()");
            StartLog("AppName = " + AppName);
            StartLog("KeyName = " + KeyName);
            StartLog("WriteString = " + WriteString);

            string szeRyInfoPath = szeRyInstallPath + "\\eRyInfo.dat";
            // Returns false if the INI write fails; the callers in this class do not check the
            // result.
            if (!eRyImport.WritePrivateProfileString(AppName, KeyName, WriteString, szeRyInfoPath))
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// Adds nodes from EndNodeNumber onward while the running Sum stays within
        /// RemainingDiscSize, and tags each one with the disc number and the running total.
        /// The first node is taken even when it alone is larger than RemainingDiscSize, so that it
        /// gets a disc of its own. EndNodeNumber comes back pointing at the last node taken. The
        /// method returns true only when that node is the final node in the list.
        /// </summary>
        private bool CalculateNodeToBurn(ref List<BURN_DATA> BurnDataList, ref int EndNodeNumber, ref Int64 Sum, Int64 RemainingDiscSize, int ThisBurnDiscNumber)
        {
            StartLog("BurnAppClass: CalculateNodeToBurn()");
            StartLog("BurnDataList count = " + BurnDataList.Count.ToString());
            StartLog("EndNodeNumber = " + EndNodeNumber.ToString());
            StartLog("Sum = " + Sum.ToString());
            StartLog("RemainingDiscSize = " + RemainingDiscSize.ToString());
            StartLog("ThisBurnDiscNumber = " + ThisBurnDiscNumber.ToString());

            // Remembering the start lets the first node through even when it alone exceeds the
            // budget, so each call takes at least one node while any remain. Example: with a
            // budget of 100 and sizes 120 and 30, node 0 is taken alone (Sum 120), and the next
            // call, starting at node 1, takes 30.
            int StartNodeNumber = EndNodeNumber;
            while (EndNodeNumber < BurnDataList.Count)
            {
                if (Sum + BurnDataList[EndNodeNumber].nSize > RemainingDiscSize && EndNodeNumber != StartNodeNumber)
                {
                    break;
                }

                Sum += BurnDataList[EndNodeNumber].nSize;
                BurnDataList[EndNodeNumber].nTotalDiscNumber = ThisBurnDiscNumber;
                BurnDataList[EndNodeNumber].nDiscTotalSize = Sum;

                EndNodeNumber += 1;


            }

            // The loop leaves EndNodeNumber one past the last node taken, so it is stepped back.
            // If the loop ran off the end, it becomes Count - 1 and the method reports the list as
            // finished.
            EndNodeNumber -= 1;//退回到最後一個要被燒錄的node
            if (EndNodeNumber == BurnDataList.Count - 1)
            {
                return true;
            }

            return false;
        }

        private bool LogListNodeToFile(List<BURN_DATA> BurnDataList, int nLogStartNode, int nLogEndNode, string AppName, string szLogPath)////Log File用
        {
            StartLog("BurnAppClass: ");
            StartLog("BurnDataList count = " + BurnDataList.Count.ToString());
            StartLog("nLogStartNode = " + nLogStartNode.ToString());
            StartLog("nLogEndNode = " + nLogEndNode.ToString());
            StartLog("AppName = " + AppName);
            StartLog("szLogPath = " + szLogPath);

            // Writes the range through StartLog; szLogPath is only echoed. Both bounds are
            // inclusive and must be valid indexes.
            for (int i = nLogStartNode; i <= nLogEndNode; i++)
            {
                string record = AppName + "_Node" + Convert.ToString(i);

                StartLog(record + " IsFile = " + BurnDataList[i].bIsFile.ToString());
                StartLog(record + " Size = " + BurnDataList[i].nSize.ToString());
                StartLog(record + " SourcePath = " + BurnDataList[i].szSourcePath);
                StartLog(record + " DestinationPath = " + BurnDataList[i].szDestinationPath);
                StartLog(record + " TotalDiscNumber = " + BurnDataList[i].nTotalDiscNumber.ToString());
                StartLog(record + " DiscTotalSize = " + BurnDataList[i].nDiscTotalSize.ToString());
            }

            return true;

        }
        #endregion



 
        
    }
}
