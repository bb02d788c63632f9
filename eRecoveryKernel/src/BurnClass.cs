using System;
using System.Collections.Generic;
using Framework.Utility;
using System.IO;

namespace eRecoveryKernel
{
    /****************************************************************************
     * class BurnClass，此類別為 BD or CD 管理工作的 Base Class。
    *****************************************************************************/
    class BurnClass
    {
        #region Protected Resource

        /// <summary>
        /// 紀錄是否要做 Logger 的旗標
        /// </summary>
        protected bool bLog;

        /// <summary>
        /// Logger 物件
        /// </summary>
        protected Logger Logger;

        /// <summary>
        /// Log 檔的路徑
        /// </summary>
        protected string szLogPath;

        /// <summary>
        /// eRecovery 安裝目錄的路徑
        /// </summary>
        protected string szeRyInstallPath;

        /// <summary>
        /// eRecovery Kernel 所使用的 Dialog 之 Handle
        /// </summary>
        protected Int32 eRyKernelHwnd;

        /// <summary>
        /// 主系統所使用的 CD or BD Driver
        /// </summary>
        protected Int32 nODDid;

        /// <summary>
        /// Hidden Parition 所代表的的路徑
        /// </summary>
        protected string szHiddenDriverLetter;

        /// <summary>
        /// 要燒錄資料的總大小
        /// </summary>
        protected long lBurnSourceSize;

        /// <summary>
        /// 已燒錄資料的大小
        /// </summary>
        protected long lElapsedSize;

        /// <summary>
        /// 需要的 DVD 片數
        /// </summary>
        protected Int32 nDVDNeed;

        /// <summary>
        /// 需要的 CD 片數
        /// </summary>
        protected Int32 nCDNeed;

        /// <summary>
        /// 紀錄上一片 Disc 的結束 Node
        /// </summary>
        protected Int32 nPreDiscEndNodeNum;

        /// <summary>
        /// 這一個 BD or CD 要寫入的資訊
        /// </summary>
        protected BURN_DISC_INFO ThisBurnDiscInfo;

        /// <summary>
        /// 取得 BD o CD 相關資訊
        /// </summary>
        protected DISC_MEDIA_INFO ThisBurnDiscMediaInfo;
        #endregion

        #region Public Method

        public BurnClass()
        {
            // Unlike RestoreClass, logging is on by default here, so StartLog writes as soon as a
            // Logger is set and LogError writes to szLogPath immediately.
            bLog = true;
            szLogPath = "";
            szeRyInstallPath = "";
            eRyKernelHwnd = 0;
            nODDid = 0;
            szHiddenDriverLetter = "";
            lBurnSourceSize = 0;
            lElapsedSize = 0;
            nDVDNeed = 0;
            nCDNeed = 0;
            nPreDiscEndNodeNum = 0;
            ThisBurnDiscInfo = new BURN_DISC_INFO();
            ThisBurnDiscMediaInfo = new DISC_MEDIA_INFO();
        }

        /// <summary>
        /// 設定是否記錄 Log
        /// </summary>
        /// <param name="value">true 為記錄；false 為不記錄</param>
        public bool bLogValue
        {
            set
            {
                bLog = value;
            }
        }

        /// <summary>
        /// 紀錄 CDManager 或是 DVDManager 的類別實例化之物件
        /// </summary>
        public Logger LoggerValue
        {
            set
            {
                Logger = value;
            }
        }


        /// <summary>
        /// 這片 Disc 的號碼
        /// </summary>
        public Int32 BurnedDiscNumberValue
        {
            get
            {
                // This getter logs on every read.
                StartLog("BurnClass: Get BurnedDiscNumberValue = " + ThisBurnDiscInfo.nThisBurnDiscNumber.ToString());

                return ThisBurnDiscInfo.nThisBurnDiscNumber;
            }
        }

        /// <summary>
        /// 初始化燒錄元件
        /// </summary>
        public bool BurnInit()
        {
            StartLog("BurnClass: BurnInit()");
            // Every burn-manager call treats DISC_BM_SUCCEEDED as the only success code; any other
            // value is returned as false without being passed on.
            if (eRyImport.BM_Init() == (int)DISC_BURN_MANAGER_ERROR_CODE_ENUM.DISC_BM_SUCCEEDED)
            {
                StartLog("BurnClass: eRyImport.BM_Init() == 0");
                return true;
            }

            StartLog("BurnClass: eRyImport.BM_Init() != 0");
            return false;
        }

        /// <summary>
        /// 呼叫釋放出燒錄元件
        /// </summary>
        /// <returns>是否成功</returns>
        public bool BurnClose()
        {
            StartLog("BurnClass: BurnClose()");
            if (eRyImport.BM_DeInit() == (int)DISC_BURN_MANAGER_ERROR_CODE_ENUM.DISC_BM_SUCCEEDED)
            {
                StartLog("BurnClass: eRyImport.BM_DeInit() == 0");
                return true;
            }

            StartLog("BurnClass: eRyImport.BM_DeInit() != 0");
            return false;
        }

        /// <summary>
        /// 退出 CD or DVD ROM 的光碟
        /// </summary>
        /// <returns>是否成功</returns>
        public bool EjectODD()
        {
            StartLog("BurnClass: EjectODD()");

            if (eRyImport.BM_EjectODD(nODDid) == (int)DISC_BURN_MANAGER_ERROR_CODE_ENUM.DISC_BM_SUCCEEDED)
            {
                StartLog("BurnClass: BM_EjectODD(this.nODDid) == 0");
                return true;
            }

            StartLog("BurnClass: BM_EjectODD(this.nODDid) != 0");
            return false;
        }

        /// <summary>
        /// 鎖住 CD or DVD ROM 的光碟，使視窗關閉時不要退片出來
        /// </summary>
        /// <param name="LockODD">要鎖住 or 不鎖住</param>
        /// <returns></returns>
        public bool LockODD(bool LockODD)
        {
            StartLog("BurnClass: LockODD() = " + LockODD.ToString());
            return eRyImport.BM_LockODD(nODDid, LockODD);

        }

        /// <summary>
        /// 取得 Disc 的一些資訊
        /// </summary>
        /// <returns></returns>
        public Int32 GetDiscInfo()
        {
            // The checks run in order: not blank, then DVD-R DL, then unburnable. A disc that
            // fails more than one check reports only the first. ThisBurnDiscMediaInfo is updated
            // only when all checks pass, so after a failure it keeps the values from the last good
            // disc.
            eRyImport.DISC_MEDIA_INFO       TempInfo = new eRyImport.DISC_MEDIA_INFO();

            StartLog("BurnClass: GetDiscInfo()");

            if (eRyImport.BM_GetDiscInfo(nODDid, ref TempInfo) == (int)DISC_BURN_MANAGER_ERROR_CODE_ENUM.DISC_BM_SUCCEEDED)
            {
                StartLog("BurnClass: eRyImport.BM_GetDiscInfo() == 0");
                if (!TempInfo.bBlankDisc)
                {
                    StartLog("BurnClass: DISC_ERROR_NOT_BLANK");
                    return (int)DISC_ERROR_CODE_ENUM.DISC_ERROR_NOT_BLANK;         //不是 CD before format or CD after erase
                }

                if (TempInfo.nDiscType == (int)DISC_TYPE_ENUM.DVD_DL)
                {
                    StartLog("BurnClass: DISC type = DVD-R DL");
                    // This code is a literal with no matching enum member, so callers must compare
                    // against 4100 directly.
                    return 4100;          //不能支援 DVD - R DL
                }

                if (!TempInfo.bBurnable)
                {
                    StartLog("BurnClass: DISC_ERROR_UNBURNABLE");
                    return (int)DISC_ERROR_CODE_ENUM.DISC_ERROR_UNBURNABLE;          //不能肴的 CD
                }

                ThisBurnDiscMediaInfo.nDisc_Total_Size = TempInfo.nTotalDiscSpace;
                ThisBurnDiscMediaInfo.nDisc_Free_Size = TempInfo.nAvailableDiscSpace;
                ThisBurnDiscMediaInfo.bBurnable = TempInfo.bBurnable;
                // Callers must treat only this code as meaning that the disc sizes were refreshed.
                return (int)DISC_ERROR_CODE_ENUM.COPY_TO_CD_SUCCESS;          //正常的 NERO ERROR CODE
            }
            StartLog("BurnClass: DISC_ERROR_GET_DISC_MEDIA");
            return (int)DISC_ERROR_CODE_ENUM.DISC_ERROR_GET_DISC_MEDIA;            //NERO 元件不正常
        }


        /// <summary>
        /// 紀錄 Disc 燒錄的資訊
        /// </summary>
        /// <param name="szKeyName">Key 名稱</param>
        /// <param name="szLog">Log 內容</param>
        /// <returns></returns>
        public bool LogError(string szKeyName, string szLog)
        {
            StartLog("BurnClass:  LogError()");
            StartLog("szKeyName = " + szKeyName);
            StartLog("szLog = " + szLog);

            if (bLog)                                   //如果要記錄 Log
            {
                DateTime DTime = System.DateTime.Now;
                // The section name is the invariant "G" timestamp plus milliseconds, for example
                // "01/02/2024 13:05:07.42", so each call normally opens a new INI section. Two
                // calls in the same millisecond share a section, and the later one overwrites a
                // repeated key.
                string DDate = DTime.ToString("G", System.Globalization.DateTimeFormatInfo.InvariantInfo);
                DDate = DDate + "." + DTime.Millisecond;

                eRyImport.WritePrivateProfileString(DDate, szKeyName, szLog, szLogPath);
            }

            // This always returns true, even when logging is off or the write fails.
            return true;
        }

        /// <summary>
        /// 初始化這次要燒錄哪些資料
        /// </summary>
        /// <returns></returns>
        public virtual bool InitialToBeBurnDataList()
        {
            // These virtual members are defaults meant to be overridden; the base returns false or
            // 0, so calling them without an override reports failure or zero.
            return false;
        }

        /// <summary>
        /// 決定這次要燒的資料有哪些
        /// </summary>
        /// <returns></returns>
        public virtual bool PrepareThisBurnDataList()
        {
            return false;
        }

        /// <summary>
        /// 準備要燒錄的 CD 需要幾片
        /// </summary>
        /// <returns>CD 幾片</returns>
        public virtual Int32 CalculateCDNeed()
        {
            return 0;
        }

        /// <summary>
        /// 準備要燒錄的 DVD 需要幾片
        /// </summary>
        /// <returns>DVD 幾片</returns>
        public virtual Int32 CalculateDVDNeed()
        {
            return 0;
        }

        /// <summary>
        /// 讀中間檔，決定這次要一次燒幾片
        /// </summary>
        /// <returns>CD 幾片</returns>
        public virtual Int32 ReadCDNeed()
        {
            return 0;
        }

        /// <summary>
        /// 讀中間檔，決定這次要一次燒幾片
        /// </summary>
        /// <returns>DVD 幾片</returns>
        public virtual Int32 ReadDVDNeed()
        {
            return 0;
        }

        /// <summary>
        /// 計算這次要燒錄的資料大小
        /// </summary>
        /// <returns>總共要燒錄的資料大小</returns>
        public virtual long CalculateSizeToBurn()
        {
            return 0;
        }

        /// <summary>
        /// 計算燒錄了多少資料
        /// </summary>
        /// <returns>已經燒錄的資料大小</returns>
        public virtual long CalcalateElaspedSize()
        {
            return 0;
        }

        /// <summary>
        /// 起始燒錄工作
        /// </summary>
        /// <returns>是否成功</returns>
        public virtual bool StartBurn()
        {
            return false;
        }

        /// <summary>
        /// 決定燒錄工作是否完成了
        /// </summary>
        /// <returns>是or否完成了</returns>
        public virtual bool IsBurnProcessFinish()
        {
            return false;
        }


        /// <summary>
        /// 開始記錄 Log
        /// </summary>
        /// <param name="LogString">要記錄的 Log 內容</param>
        public void StartLog(string LogString)
        {
            if (bLog && Logger != null)
                Logger.DoLog(Framework.Library.Enum.LogSeverityLevel.INFO , LogString, true);
        }

        /// <summary>
        /// 從 Source Path 傳送一個檔名到 destination
        /// </summary>
        /// <param name="SourcePath">Source Path</param>
        /// <param name="FrontString">前面要清楚的字串</param>
        /// <param name="RearString">後面要清楚的字串</param>
        /// <returns>清廖過後的字串</returns>
        protected string ParseSourceFileToDestination(string SourcePath, string FrontString, string RearString)
        {
            StartLog("BurnClass: ParseSourceFileToDestination()");
            StartLog("SourcePath = " + SourcePath);
            StartLog("FrontString = " + FrontString);
            StartLog("RearString = " + RearString);
            // Only the first occurrence of each string is removed. If FrontString or RearString is
            // absent, IndexOf returns -1 and Remove throws. RearString is searched after the front
            // part is removed, for example "D:\img\a.wim" with "D:\" and ".wim" gives "img\a".
            Int32 FrontIndex = SourcePath.IndexOf(FrontString);
            string Destination = SourcePath.Remove(FrontIndex, FrontString.Length);
            Int32 RearIndex = Destination.IndexOf(RearString);
            Destination = Destination.Remove(RearIndex, RearString.Length);
            return Destination;
        }

        /// <summary>
        /// 從 Source Path 傳送一個目錄到 destination
        /// </summary>
        /// <param name="SourcePath">Source Path</param>
        /// <param name="FrontString">前面要清楚的字串</param>
        /// <returns>清廖過後的字串</returns>
        protected string ParseSourceFolderToDestination(string SourcePath, string FrontString)
        {
            StartLog("BurnClass: ParseSourceFolderToDestination()");
            StartLog("SourcePath = " + SourcePath);
            StartLog("FrontString = " + FrontString);
            // This throws if FrontString is absent. After the front part is removed, everything
            // after the last backslash is dropped but the backslash is kept, so "D:\img\sub\a.wim"
            // with "D:\" gives "img\sub\". With no backslash the string is returned unchanged.
            Int32 FrontIndex = SourcePath.IndexOf(FrontString);
            string Destination = SourcePath.Remove(FrontIndex, FrontString.Length);
            for (Int32 RearIndex = Destination.Length - 1; RearIndex >= 0; RearIndex--)
            {
                if (string.Compare(Destination, RearIndex, "\\", 0, 1) == 0)
                {
                    FrontIndex = RearIndex;
                    Destination = Destination.Remove(FrontIndex + 1, Destination.Length - 1 - RearIndex);
                    break;
                }
            }

            return Destination;

        }

        /// <summary>
        /// 退回回上一片 Disc 的資訊
        /// </summary>
        public void SetBurnPreviousDisc()
        {
            StartLog("BurnClass: SetBurnPreviousDisc()");

            // The kind counters are stepped back first, while nDiscKind still describes the disc
            // being undone. Only the end node is restored, from nPreDiscEndNodeNum, and the start
            // node is left as it is.
            SetPreviousDiscKindNumber(ThisBurnDiscInfo.nStartNodeNumber, ThisBurnDiscInfo.nEndNodeNumber);

            ThisBurnDiscInfo.nEndNodeNumber = nPreDiscEndNodeNum;//退回上一片 DVD 的最後一個 node
            // The disc number never goes below zero.
            if (ThisBurnDiscInfo.nThisBurnDiscNumber != 0)
                ThisBurnDiscInfo.nThisBurnDiscNumber--;//Disc 號碼減一
        }

        /// <summary>
        /// 退回上一片燒錄光碟的資料種類
        /// </summary>
        /// <param name="StartNodeNumber">CD Manager 開始處理的 Node 編號</param>
        /// <param name="EndNodeNumber">CD Manager 結束處理的 Node 編號</param>
        private void SetPreviousDiscKindNumber(Int32 StartNodeNumber, Int32 EndNodeNumber)
        {
            //檢查現在的 disc 包含什麼資料
            if ((ThisBurnDiscInfo.nDiscKind & DISC_KIND_ENUM.TOOL_DISC) == DISC_KIND_ENUM.TOOL_DISC)
            {
                // Each flag set in the nDiscKind bitmask lowers its own counter, so a disc holding
                // both tool and image data lowers both. Counters never go below zero.
                if (ThisBurnDiscInfo.nToolDiscNumber >= 1)
                    ThisBurnDiscInfo.nToolDiscNumber--;
            }

            if ((ThisBurnDiscInfo.nDiscKind & DISC_KIND_ENUM.IMAGE_DISC) == DISC_KIND_ENUM.IMAGE_DISC)
            {
                if (ThisBurnDiscInfo.nImageDiscNumber >= 1)
                    ThisBurnDiscInfo.nImageDiscNumber--;
            }

            if ((ThisBurnDiscInfo.nDiscKind & DISC_KIND_ENUM.PATCH_DISC) == DISC_KIND_ENUM.PATCH_DISC)
            {
                if (ThisBurnDiscInfo.nPatchDiscNumber >= 1)
                    ThisBurnDiscInfo.nPatchDiscNumber--;
            }
        }
        #endregion
    }
}
