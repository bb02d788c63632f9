/*
 * SYSTEM_ODD_INFO and BURN_DATA are plain data holders. Each has a parameterless constructor that
 * sets zeros, empty strings and false, plus DISC_KIND_ENUM.UNKNOWN for BURN_DATA, and a
 * constructor that copies every argument into the matching field.
 */
using System;

namespace eRecoveryKernel
{
    public class SYSTEM_ODD_INFO
    {
        public Int32 nODDid;
        public string szODDName;
        public string szODDDescription;
        public string szODDDriverLetter;
        public bool bIsBurnDevice;
        public SYSTEM_ODD_INFO()
        {


            nODDid = 0;
            szODDName = "";
            szODDDescription = "";
            szODDDriverLetter = "";
            bIsBurnDevice = false;

        }

        /// <summary>
        /// Arguments are stored as given, with no checks, so null strings stay null.
        /// </summary>
        public SYSTEM_ODD_INFO(Int32 ODDid,string ODDName,string ODDDescription,string ODDDriverLetter,bool IsBurnDevice)
        {
            nODDid= ODDid;
            szODDName = ODDName;
            szODDDescription = ODDDescription;
            szODDDriverLetter = ODDDriverLetter;
            bIsBurnDevice = IsBurnDevice;
        }
    }



    public class BURN_DATA
    {
        public bool bIsFile;
        /// <summary>
        /// nSize and nDiscTotalSize are Int64, so values past Int32.MaxValue (2,147,483,647) fit,
        /// while the disc counts stay Int32.
        /// </summary>
        public Int64 nSize;
        public string szSourcePath;
        public string szDestinationPath;
        public Int32 nTotalDiscNumber;
        public Int64 nDiscTotalSize;
        public DISC_KIND_ENUM nDiscKind;
        public Int32 nKindDiscNumber;




        public BURN_DATA()
        {
            bIsFile = false;
            nSize = 0;
            szSourcePath = "";
            szDestinationPath="";
            nTotalDiscNumber = 0;
            nDiscTotalSize = 0;
            nDiscKind = DISC_KIND_ENUM.UNKNOWN;
            nKindDiscNumber = 0;
        }

        /// <summary>
        /// The DiskKind argument goes into nDiscKind, and both sizes are kept as passed, negatives
        /// included.
        /// </summary>
        public BURN_DATA(bool IsFile,Int64 Size, string SourcePath, string DestinationPath, Int32 TotalDiscNumber, Int64 DiscTotalSize, DISC_KIND_ENUM DiskKind, Int32 KindDiscNumber)
        {
            bIsFile = IsFile;
            nSize = Size;
            szSourcePath = SourcePath;
            szDestinationPath = DestinationPath;
            nTotalDiscNumber =TotalDiscNumber;
            nDiscTotalSize = DiscTotalSize;
            nDiscKind = DiskKind;
            nKindDiscNumber = KindDiscNumber;
        }




    }
}
