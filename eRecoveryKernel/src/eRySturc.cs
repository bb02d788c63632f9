/*
 * BURN_DISC_INFO and DISC_MEDIA_INFO hold burn settings and media sizes as public fields. Each
 * Reset restores exactly the values its parameterless constructor sets, so a reused instance looks
 * newly built.
 */
using System;

namespace eRecoveryKernel
{
    public class BURN_DISC_INFO
    {
        public Int32 nThisBurnDiscNumber;
        public DISC_KIND_ENUM nDiscKind;
     	public Int32  nToolDiscNumber;
     	public Int32  nImageDiscNumber;
     	public Int32  nPatchDiscNumber;
     	/// <summary>
     	/// An Int64, so a data size above 2,147,483,647 fits, while the disc and node counters stay
     	/// Int32.
     	/// </summary>
     	public Int64 lThisBurnDataSize;
     	public string szBurnDiscLabel;
     	public Int32 nStartNodeNumber;
     	public Int32 nEndNodeNumber;
     	public bool  bVerify;

        public BURN_DISC_INFO()
        {
            nThisBurnDiscNumber = 0;
            nDiscKind= DISC_KIND_ENUM.UNKNOWN;
          	nToolDiscNumber = 0;
         	nImageDiscNumber = 0;
         	nPatchDiscNumber = 0;
         	lThisBurnDataSize = 0;
         	szBurnDiscLabel = "";
         	nStartNodeNumber = 0;
         	nEndNodeNumber = 0;
         	bVerify =false;
        }

        public void Reset()
        {
            nThisBurnDiscNumber = 0;
            nDiscKind = DISC_KIND_ENUM.UNKNOWN; ;
            nToolDiscNumber = 0;
            nImageDiscNumber = 0;
            nPatchDiscNumber = 0;
            lThisBurnDataSize = 0;
            szBurnDiscLabel = "";
            nStartNodeNumber = 0;
            nEndNodeNumber = 0;
            bVerify = false;
        }
          


    }

    public class DISC_MEDIA_INFO
    {
    	/// <summary>
    	/// Both sizes are Int64, and nothing ties the free size to the total size, so a free size
    	/// larger than the total is stored as given.
    	/// </summary>
    	public Int64 nDisc_Total_Size;
    	public Int64 nDisc_Free_Size;
    	public bool  bBurnable;
        public DISC_MEDIA_INFO()
        {
            nDisc_Total_Size = 0;
            nDisc_Free_Size = 0;
            bBurnable = false;
        }
        /// <summary>
        /// The Recordable argument is stored in bBurnable.
        /// </summary>
        public DISC_MEDIA_INFO(Int64 DiscTotalSize, Int64 DiscFreeSize, bool Recordable)
        {
            nDisc_Total_Size = DiscTotalSize;
            nDisc_Free_Size = DiscFreeSize;
            bBurnable = Recordable;
        }
        /// <summary>
        /// Matches the parameterless constructor: both sizes become 0 and bBurnable becomes false.
        /// </summary>
        public void Reset()
        {
            nDisc_Total_Size = 0;
            nDisc_Free_Size = 0;
            bBurnable = false;
        }

    }

}
