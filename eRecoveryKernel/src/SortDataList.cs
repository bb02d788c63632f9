/*
 * Supplies an IComparer that orders burn nodes by the number read from the last three characters
 * of each source path.
 */
using System;
using System.Collections.Generic;

namespace eRecoveryKernel
{
    public class SortDataList : IComparer<BURN_DATA>
    {
        public SortDataList()
        {
        }
        // use Compare to sort source files by the number in the last three characters of the path
        public int Compare(BURN_DATA x, BURN_DATA y)
        {
            int ImageX = 0, ImageY = 0;

            // A path ending in .012 gives 12. A suffix that is not a number counts as 0, so such
            // nodes sort before one ending in 001.
            ImageX = ImageSubFileNameToInt(ParseImageFileNameToSubFileName(x.szSourcePath));
            ImageY = ImageSubFileNameToInt(ParseImageFileNameToSubFileName(y.szSourcePath));

            int result = ImageX.CompareTo(ImageY);
            if (result != 0) return result;
            return ImageX.CompareTo(ImageY);
        }
        //convert subfile name to int use
        public int ImageSubFileNameToInt(string SubFileName)
        {
            int temp = 0;

            try
            {
                temp = Convert.ToInt32(SubFileName);
            }
            catch
            {
                // A suffix that cannot be parsed becomes 0 instead of throwing.
                return 0;
            }
            return temp;
        }

        //parse sourcepath to subfilename
        public string ParseImageFileNameToSubFileName(string ImageFileName)
        {
            string SubImageFileName;

            // Paths of three characters or fewer are used whole.
            if (ImageFileName.Length > 3)
            {
                SubImageFileName = ImageFileName.Remove(0, ImageFileName.Length - 3);
            }
            else
            {
                return ImageFileName;
            }



            return SubImageFileName;
        }

    }
}
