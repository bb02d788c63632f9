/*
 * Starts the program in one of two ways. With no arguments it enables visual styles, takes a named
 * mutex to keep a single instance, and runs the eRecoveryKernel form. With the argument i it
 * instead works out disc counts. It takes the partition SystemConfigClass reports in
 * OSPartitionInfoValue and maps its NT device path to a free drive letter. It then runs the
 * BurnFactoryClass CD and DVD counts against that letter, removes the mapping, and runs the
 * BurnAppClass counts. Registry values supply the install folder and brand, and eRyImport wrappers
 * supply the drive, timer and profile calls.
 */
using System;
using System.Windows.Forms;

using System.Threading;
using Microsoft.Win32;
using System.IO;
using Framework.Utility;
using Registry = Microsoft.Win32.Registry;

namespace eRecoveryKernel
{
    static class Program
    {
        /// <summary>
        /// Kept in a static field so the mutex object stays referenced, and owned, for the life of
        /// the process.
        /// </summary>
        private static Mutex SingleInstanceMutex;

        /// <summary>
        /// Incremented by MyPerformanceLog so each log entry gets its own key.
        /// </summary>
        public static int TestCount;
        private static PLATFORM_BRAND PlatformBrandEnum;
        /// <summary>
        /// 應用程式的主要進入點。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {

            // When arguments are given the window is never shown, and a first argument other than
            // i ends the run without doing any work.
            if (args.Length == 0)
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                if (CheckSingleInstance())
                {
                    PlatformBrandEnum = GetBrand();
                    // Both branches start the same form.
                    if (PlatformBrandEnum == PLATFORM_BRAND.ALRIRIO)
                    {
                        Application.Run(new eRecoveryKernel());
                    }
                    else
                    {

                        Application.Run(new eRecoveryKernel());

                    }                    
                }
            }
            else
            {
                PlatformBrandEnum = GetBrand();

                // Compared ordinally and without case, so "I" also matches.
                if (String.Compare(args[0], "i", StringComparison.OrdinalIgnoreCase) == 0)
                {                    
                    
                    if (PlatformBrandEnum == PLATFORM_BRAND.ALRIRIO)
                    {
                        // No Logger is supplied, and the log flag is off for both burn objects.
                        Logger LoggerValue = null;
                        bool bLogValue = false;

                        string szHiddenDriverLetter = "";
                        PARTITION_INFO AllInImage = new PARTITION_INFO();
                        String szHiddenPath = "";

                        int PartitionNumber = 1;                        
                        SystemConfigClass objSys = new SystemConfigClass(false, "");
                        objSys.UpdatePartitionInfo();
                        AllInImage = objSys.OSPartitionInfoValue;
                        // Subtracting and then adding 1 leaves the number unchanged, so partition
                        // 3 on disk 1 gives \Device\Harddisk1\Partition3.
                        PartitionNumber = AllInImage.nPartitionNumber - 1 + 1;

                        // In this branch only a negative partition number takes the disk 0,
                        // partition 1 fallback.
                        if (PartitionNumber >= 0)
                        {
                            szHiddenPath = "\\Device\\Harddisk" + AllInImage.nDiskNumber.ToString() + "\\Partition" + PartitionNumber.ToString();
                        }
                        else
                        {
                            szHiddenPath = "\\Device\\Harddisk0\\Partition1";
                        }


                        BurnFactoryClass BSys = new BurnFactoryClass();

                        BSys.LoggerValue = LoggerValue;
                        BSys.bLogValue = bLogValue;

                        BurnAppClass BApp = new BurnAppClass();

                        BApp.LoggerValue = LoggerValue;
                        BApp.bLogValue = bLogValue;

                        string szeRyInstallPath = "";
                        // The return value is not checked; with no Framework key the path stays
                        // empty.
                        InitInstallPath(ref szeRyInstallPath);
                        // Mounting must come before the CD/DVD counts, which use the letter passed
                        // in through HiddenDriverLetter. If the mount fails, the letter is left
                        // empty and no factory count runs.
                        MountHiddenPartition(ref szHiddenDriverLetter, szHiddenPath);
                        

                        BSys.HiddenDriverLetter = szHiddenDriverLetter;
                        BSys.InstallPath = szeRyInstallPath;

                        // Any old eRyInfo.dat is removed before the counts run. A failed delete is
                        // swallowed and the counts go on.
                        if (System.IO.File.Exists(szeRyInstallPath + "\\eRyInfo.dat"))
                        {
                            try
                            {
                                File.Delete(szeRyInstallPath + "\\eRyInfo.dat");

                            }
                            catch
                            { }


                        }
                        BSys.CalculateCDNeed();
                        BSys.CalculateDVDNeed();



                        // Removal follows the factory counts, which need the letter. The
                        // application counts run after it, and BApp is never given a drive letter.
                        UnMountHiddenPartition(szHiddenDriverLetter, szHiddenPath);

                        BApp.InstallPath = szeRyInstallPath;
                        BApp.CalculateCDNeed();
                        BApp.CalculateDVDNeed();
                    }
                    else
                    {
                        Logger LoggerValue = null;
                        bool bLogValue = false;

                        string szHiddenDriverLetter = "";
                        PARTITION_INFO AllInImage = new PARTITION_INFO();
                        String szHiddenPath = "";

                        int PartitionNumber = 1;
                        SystemConfigClass objSys = new SystemConfigClass(false, "");
                        objSys.UpdatePartitionInfo();
                        AllInImage = objSys.OSPartitionInfoValue;
                        PartitionNumber = AllInImage.nPartitionNumber - 1 + 1;

                        // A partition number below 1, such as the 0 the default constructor sets,
                        // falls back to disk 0, partition 1.
                        if (PartitionNumber >= 1)
                        {
                            szHiddenPath = "\\Device\\Harddisk" + AllInImage.nDiskNumber.ToString() + "\\Partition" + PartitionNumber.ToString();
                        }
                        else
                        {
                            szHiddenPath = "\\Device\\Harddisk0\\Partition1";
                        }


                        BurnFactoryClass BSys = new BurnFactoryClass();

                        BSys.LoggerValue = LoggerValue;
                        BSys.bLogValue = bLogValue;

                        BurnAppClass BApp = new BurnAppClass();

                        BApp.LoggerValue = LoggerValue;
                        BApp.bLogValue = bLogValue;

                        string szeRyInstallPath = "";
                        InitInstallPath(ref szeRyInstallPath);
                        // On failure the letter is left empty and no factory count runs.
                        MountHiddenPartition(ref szHiddenDriverLetter, szHiddenPath);


                        BSys.HiddenDriverLetter = szHiddenDriverLetter;
                        BSys.InstallPath = szeRyInstallPath;

                        if (System.IO.File.Exists(szeRyInstallPath + "\\eRyInfo.dat"))
                        {
                            try
                            {
                                File.Delete(szeRyInstallPath + "\\eRyInfo.dat");

                            }
                            catch
                            { }


                        }
                        BSys.CalculateCDNeed();
                        BSys.CalculateDVDNeed();



                        // Same order as the other branch: the mapping is removed after the factory
                        // counts and before the application counts.
                        UnMountHiddenPartition(szHiddenDriverLetter, szHiddenPath);

                        BApp.InstallPath = szeRyInstallPath;
                        BApp.CalculateCDNeed();
                        BApp.CalculateDVDNeed();
                    }
                }
            }

        }     

        private static bool CheckSingleInstance()
        {
            bool CreateNew;
            // The first argument asks for initial ownership. CreateNew comes back false when the
            // name already exists, and in that case this process does not own the mutex.
            SingleInstanceMutex = new Mutex(true, "49C0D794-8E42-4e24-9415-A506CEA9A50A", out CreateNew);
            // Mono keeps a named mutex inside its process, so a running engine's window counts too.
            if (CreateNew == false || eRyImport.FindWindow(null, "eRecovery Main") != 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns true only when the Kernel value reads as the number 1. A missing key or value
        /// gives false, and text that is not a number makes Convert.ToInt32 throw.
        /// </summary>
        private static bool GetLogStatus()
        {
            RegistryKey regKey = Registry.LocalMachine.OpenSubKey("Software\\alririo\\Empowering Technology 3.0\\Log\\eRecovery", false);

            if (regKey != null)
            {
                Object Value = regKey.GetValue("Kernel");

                if (Value != null)
                {
                    if (Convert.ToInt32(Value.ToString()) == 1)
                    {
                        
                        return true;
                    }
                    else
                    {
                        return false;
                    }


                }

                              
            }

            return false;
        }
        private static void MyPerformanceLog(long StartCounter, long EndCounter, string LogString)
        {
            TestCount++;
            long Frequency = 0;
            double TimeDuration = 0;
            eRyImport.QueryPerformanceFrequency(ref Frequency);


            // Counter ticks are divided by ticks per second: start 1000 and end 4000 at frequency
            // 1000 give 3 seconds. A frequency left at 0 yields Infinity, or NaN for equal
            // counters, instead of an exception.
            TimeDuration = (EndCounter - StartCounter) * 1.0 / Frequency;

            LogString = LogString + ", Time duration = " + TimeDuration.ToString() + " seconds.";

            // Each call writes under a new key numbered by TestCount, so earlier entries are kept
            // rather than overwritten.
            eRyImport.WritePrivateProfileString("eRecovery", TestCount.ToString(), LogString, "C:\\Alririo\\Log.ini");

        }
        /// <summary>
        /// Picks the first free letter from D: upward and maps the NT device path to it, trying up
        /// to five times one second apart. Returns false, with an empty letter, when no letter is
        /// free or every try fails.
        /// </summary>
        private static bool MountHiddenPartition(ref string szHiddenDriverLetter, String szHiddenPath)
        {
            uint dwLogicalDrives = eRyImport.GetLogicalDrives();
            char DriverLetter = 'D';
            int i = 3;
            int MountCnt = 0;
            bool Check = false;
            // Bit i of the mask is paired with letter 'A' + i, starting at D. With A, C, D and E
            // in use, the loop passes bits 3 and 4 and stops at bit 5, giving F:.
            for (i = 3; i < 26; i++)
            {
                if (((dwLogicalDrives >> i) & 1) == 0)
                {
                    szHiddenDriverLetter=DriverLetter.ToString();

                    break;

                }
                DriverLetter++;
            }
            szHiddenDriverLetter = szHiddenDriverLetter + ":";

            // When no free bit was found, the letter holds ":" alone at this point, so it is reset
            // to empty.
            if (i == 26)
            {

                szHiddenDriverLetter = "";
                return false;
            }
            else
            {


                // The wait also follows the fifth failed try, so a mount that never succeeds costs
                // about five seconds.
                do
                {
                    Check = eRyImport.DefineDosDevice(1u, szHiddenDriverLetter, szHiddenPath);



                    if (Check == false)
                    {


                        Thread.Sleep(1000);



                    }
                    MountCnt++;

                }
                while (Check == false && MountCnt < 5);
                // A letter that did not reach the partition is not handed on.
                if (Check == false) szHiddenDriverLetter = "";
                return Check;


            }


        }

        /// <summary>
        /// Skips the call and returns false when no letter was mounted. Otherwise it calls with
        /// flag 7u for the same letter and path up to five times and stops at the first success;
        /// success on the third try costs two one-second waits.
        /// </summary>
        private static bool UnMountHiddenPartition(String szHiddenDriverLetter, String szHiddenPath)
        {
            int UnMountCnt = 0;
            bool Check = false;
            if (szHiddenDriverLetter.Length>0)
            {
                
                do
                {

                    Check = eRyImport.DefineDosDevice(7u, szHiddenDriverLetter, szHiddenPath);
                    if (Check == true)
                    {
                        break;
                    }
                    Thread.Sleep(1000);
                    UnMountCnt++;

                }
                while (Check == false && UnMountCnt < 5);
            }
            return Check;
        }
        /// <summary>
        /// Builds BaseFolder plus \eRecovery from the Framework key, or a fixed default folder when
        /// the value is missing, and then returns true. With no key it returns false and leaves the
        /// ref value as it was.
        /// </summary>
        private static bool InitInstallPath(ref string szeRyInstallPath)
        {
            RegistryKey regKey = Registry.LocalMachine.OpenSubKey("Software\\alririo\\Empowering Technology 3.0\\Framework", false);

            if (regKey != null)
            {
                Object Value = regKey.GetValue("BaseFolder");

                if (Value != null)
                {
                    szeRyInstallPath = Value.ToString() + "\\eRecovery";


                }
                else
                {
                    szeRyInstallPath = "C:\\Program Files\\Alririo\\Empowering Technology\\eRecovery";
                }
                regKey.Close();

                return true;
            }

            return false;
        }

        /// <summary>
        /// Every path through this method returns ALRIRIO, whatever the registry holds.
        /// </summary>
        private static PLATFORM_BRAND GetBrand()
        {

            string szBrand = "";
            Object Value;
            // The using block closes the key on every exit, including the early return inside it.
            using (RegistryKey regKey = Registry.LocalMachine.OpenSubKey("Software\\alririo\\Empowering Technology 3.0\\Framework", false))
            {
                if (regKey != null)
                {
                    Value = regKey.GetValue("Brand");
                    if (Value != null)
                    {
                        szBrand = Value.ToString();
                        if (szBrand.Length > 0 && String.Compare(szBrand, "ALRIRIO", StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            return PLATFORM_BRAND.ALRIRIO;
                        }
                    }
                }
            }

            return PLATFORM_BRAND.ALRIRIO;
        }
    }
}
