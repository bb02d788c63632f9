/*
 * Plain records for partition backup work: listing the backup points of an image, making a backup,
 * renaming a point and deleting one. Each class keeps public fields, a parameterless constructor
 * that sets zeros and empty strings, and a constructor that fills the In fields from its
 * arguments. All but BACKUP_POINT_INFO also have Clear, which puts every field back to the
 * parameterless constructor's values.
 */
using System;
using System.Collections.Generic;

namespace eRecoveryKernel
{
    /*================= UBK ==================*/

    public class PARTITION_BACKUP_INFO
    {
        public Int32 nInFunctionID;
        public String szInImagePath;
        public String szInImageName;

        /// <summary>
        /// Never null after either constructor, so callers can add to it at once.
        /// </summary>
        public List<BACKUP_POINT_INFO> OutBackupPointInfo;

        public Int32 nOutReturnCode;

        public PARTITION_BACKUP_INFO()
        {
            nInFunctionID = 0;
            szInImagePath = "";
            szInImageName = "";
            OutBackupPointInfo = new List<BACKUP_POINT_INFO>();
            nOutReturnCode = 0;
        }

        /// <summary>
        /// Strings are stored as passed, so a null argument stays null rather than becoming the
        /// empty string the first constructor sets; nOutReturnCode keeps its default of 0.
        /// </summary>
        public PARTITION_BACKUP_INFO(int InFunctionID, string InImagePath, string InImageName)
        {
            nInFunctionID = InFunctionID;
            szInImagePath = InImagePath;
            szInImageName = InImageName;
            OutBackupPointInfo = new List<BACKUP_POINT_INFO>();
        }

        public void Clear()
        {

            nInFunctionID = 0;
            szInImagePath = "";
            szInImageName = "";
            // Empties the existing list in place instead of replacing it, so any other holder of
            // the same list sees it emptied too.
            OutBackupPointInfo.Clear();
            nOutReturnCode = 0;
        }

    }

    public class BACKUP_POINT_INFO
    {
        public String szName;
        public String szTime;
        /// <summary>
        /// An Int32, so a size above 2,147,483,647 does not fit here, unlike the Int64 nInSplitSize
        /// in DO_BACKUP_INFO.
        /// </summary>
        public Int32 nSize;

        public BACKUP_POINT_INFO()
        {
            szName = "";
            szTime = "";
            nSize = 0;
        }

        /// <summary>
        /// Nothing is checked: a negative Size or null strings are kept as given.
        /// </summary>
        public BACKUP_POINT_INFO(string Name, string Time,int Size)
        {
            szName = Name;
            szTime = Time;
            nSize = Size;
        }
    }



    /*A. do backup*/
    public class DO_BACKUP_INFO
    {

        public Int32 nInFunctionID;
        public Int32 nInType;
        public String szInImagePath;
        public String szInImageName;
        public String szInBackupPointName;
        public Int32 nInTargetDisk;
        public Int32 nInTargetPartition;
        public Int64 nInSplitSize;

        //out
        public Int32 nOutCallBackRemainTime;
        public Int32 nOutCallBackElapsedTime;
        public Int32 nOutCallBackProgress;
        public Int32 nOutReturnCode;
        public Int32 nOutLastBackupTime;



        public DO_BACKUP_INFO()
        {
            nInFunctionID = 0;
            nInType = 0;
            szInImagePath = "";
            szInImageName = "";
            szInBackupPointName = "";
            nInTargetDisk = 0;
            nInTargetPartition = 0;
            nInSplitSize = 0;

            nOutCallBackRemainTime = 0;
            nOutCallBackElapsedTime = 0;
            nOutCallBackProgress = 0;
            nOutReturnCode = 0; ;
            nOutLastBackupTime = 0;
        }

        /// <summary>
        /// Leaves every Out field at its field default of 0, the same as the parameterless
        /// constructor.
        /// </summary>
        public DO_BACKUP_INFO(int InFunctionID, int InType, String InImagePath, String InImageName, String InBackupPointName, Int32 InTargetDisk, Int32 InTargetPartition, Int64 InSplitSize)
        {
            nInFunctionID = InFunctionID;
            nInType = InType;
            szInImagePath = InImagePath;
            szInImageName = InImageName;
            szInBackupPointName = InBackupPointName;
            nInTargetDisk = InTargetDisk;
            nInTargetPartition = InTargetPartition;
            nInSplitSize = InSplitSize;


        }

        /// <summary>
        /// Resets the In and Out fields together, so a reused object starts like a new one.
        /// </summary>
        public void Clear()
        {
            nInFunctionID = 0;
            nInType = 0;
            szInImagePath = "";
            szInImageName = "";
            szInBackupPointName = "";
            nInTargetDisk = 0;
            nInTargetPartition = 0;
            nInSplitSize = 0;

            nOutCallBackRemainTime = 0;
            nOutCallBackElapsedTime = 0;
            nOutCallBackProgress = 0;
            nOutReturnCode = 0; ;
            nOutLastBackupTime = 0;
        }


    }



    public class RENAME_BACKUP_INFO
    {
        public Int32 nInFunctionID;
        public String szInImagePath;
        public String szInImageName;
        public String szInRenamePointName;
        public Int32 nInRenamePointIndex;

        //for output
        public Int32 nOutReturnCode;

        public RENAME_BACKUP_INFO()
        {
            nInFunctionID = 0;
            szInImagePath = "";
            szInImageName = "";
            szInRenamePointName = "";
            nInRenamePointIndex = 0;
            nOutReturnCode = 0;
        }

        /// <summary>
        /// nOutReturnCode is not set here and keeps its default of 0.
        /// </summary>
        public RENAME_BACKUP_INFO(int InFunctionID, string InImagePath, string InImageName, string InRenamePointName, int InRenamePointIndex)
        {
            nInFunctionID = InFunctionID;
            szInImagePath = InImagePath;
            szInImageName = InImageName;
            szInRenamePointName = InRenamePointName;
            nInRenamePointIndex = InRenamePointIndex;


        }

        /// <summary>
        /// Sets the same values as the parameterless constructor.
        /// </summary>
        public void Clear()
        {

            nInFunctionID = 0;
            szInImagePath = "";
            szInImageName = "";
            szInRenamePointName = "";
            nInRenamePointIndex = 0;
            nOutReturnCode = 0;
        }

    }


    public class DELETE_BACKUP_INFO
    {
        public Int32 nInFunctionID;
        public String szInImagePath;
        public Int32 nInDeletePointIndex;
        public Int32 nOutCallBackDeleteStatus;
        public Int32 nOutReturnCode;


        public DELETE_BACKUP_INFO()
        {

            nInFunctionID = 0;
            szInImagePath = "";
            nInDeletePointIndex = 0;
            nOutCallBackDeleteStatus = 0;
            nOutReturnCode = 0;
        }

        /// <summary>
        /// Unlike the other request constructors, this one also takes an Out value,
        /// nOutCallBackDeleteStatus; nOutReturnCode keeps its default of 0.
        /// </summary>
        public DELETE_BACKUP_INFO(int InFunctionID, string InImagePath, int InDeletePointIndex,int OutCallBackDeleteStatus)
        {

            nInFunctionID = InFunctionID;
            szInImagePath = InImagePath;
            nInDeletePointIndex = InDeletePointIndex;
            nOutCallBackDeleteStatus = OutCallBackDeleteStatus;
        }

        /// <summary>
        /// Clearing sets nOutCallBackDeleteStatus back to 0 as well.
        /// </summary>
        public void Clear()
        {
            nInFunctionID = 0;
            szInImagePath = "";
            nInDeletePointIndex = 0;
            nOutCallBackDeleteStatus = 0;
            nOutReturnCode = 0;
        }
    }
}
