/*
 * Holds one partition's disk number, partition number, drive letter, label and
 * PARTITION_STATUS_ENUM status. A second constructor parses the numbers from strings and falls
 * back to placeholder values when a number will not parse.
 */
using System;

namespace eRecoveryKernel
{
    /// <summary>
    /// Members run from NORMAL = 1 through BITLOCKER = 6, so an enum field left unassigned holds 0,
    /// which matches no member.
    /// </summary>
    public enum PARTITION_STATUS_ENUM
    {
        NORMAL = 1,
        HIDDEN,
        EXTENDED,
        UNKNOWN,
        RAW,
        BITLOCKER
    }
    

    public class PARTITION_INFO
    {
        public Int32 nDiskNumber;
        public Int32 nPartitionNumber;
        public String szDriverLetter;
        public string szPartitionLable;
        public PARTITION_STATUS_ENUM nPartitionStatus;

        public PARTITION_INFO()
        {
            nDiskNumber = 0;
            nPartitionNumber = 0;
            szDriverLetter = "?";
            szPartitionLable = "";
            nPartitionStatus = PARTITION_STATUS_ENUM.UNKNOWN;

        }

        public PARTITION_INFO(string DiskNumber,string PartitionNumber,string DrLetter,string PartitionLable,PARTITION_STATUS_ENUM PartitionStatus)
        {
            // Convert.ToInt32 turns a null string into 0 but throws on non-numeric text such as
            // "x1". The catch then resets both numbers and the letter, while the label and status
            // are never assigned and stay null and 0.
            try
            {
                nDiskNumber = Convert.ToInt32(DiskNumber);
                nPartitionNumber = Convert.ToInt32(PartitionNumber);
                szDriverLetter = DrLetter;
                szPartitionLable = PartitionLable;
                nPartitionStatus = PartitionStatus;
            }
            catch
            {
                nDiskNumber = 0;
                nPartitionNumber = 0;
                szDriverLetter = "?";
            }
        }

        
    }
}
