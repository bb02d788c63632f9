using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Threading;
using eRecoveryKernel;
using Microsoft.Win32;
using Xunit;

namespace eRecovery.Tests
{
    /// <summary>
    /// Kernel jobs 7-10 (create, list, rename, delete backup points) through the kernel's own BackupClass, which
    /// starts the BackupMachine.exe stand-in, on a copy of the sample machine. Needs libwinpath preloaded (stubs/run).
    /// </summary>
    public class BackupMachineJobTests : IDisposable
    {
        private const string KEY = "SOFTWARE\\alririo\\Empowering Technology 3.0\\eRecovery\\BackupMachine";
        private readonly string szMachine = Path.Combine(Path.GetTempPath(), "bkm_" + Guid.NewGuid().ToString("N"));
        private readonly string szOldRoot = Environment.GetEnvironmentVariable("WINHOST_ROOT");
        private string szImages { get { return szMachine + "/D/erData/erUBK_Folder/IMAGES/"; } }

        public BackupMachineJobTests()
        {
            string szSample = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../stubs/machine"));
            Process.Start("cp", "-a " + szSample + " " + szMachine).WaitForExit();
            Environment.SetEnvironmentVariable("WINHOST_ROOT", szMachine);
            File.WriteAllText(szMachine + "/C/Windows/system.ini", "[boot]\r\nshell=explorer.exe\r\n");
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("WINHOST_ROOT", szOldRoot);
            Directory.Delete(szMachine, true);
        }

        #region Driving BackupClass
        private object NewBackupClass(BACKUP_POINT_TYPE_ENUM Type)
        {
            object Backup = Activator.CreateInstance(typeof(PARTITION_INFO).Assembly.GetType("eRecoveryKernel.BackupClass"));
            Set(Backup, "BackupMachinePathValue", AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/'));
            // WMI Index numbering (0-based), as SystemConfigClass fills it: C: is Partition2, D: is Partition3.
            Set(Backup, "OSPartitionInfoValue", new PARTITION_INFO("0", "1", "C:", "OS", PARTITION_STATUS_ENUM.NORMAL));
            Set(Backup, "DestBackupPatitionValue", new PARTITION_INFO("0", "2", "D:", "DATA", PARTITION_STATUS_ENUM.NORMAL));
            Set(Backup, "BackupPointTypeEnumValue", Type);
            return Backup;
        }

        private static void Set(object Target, string szProperty, object Value)
        {
            Target.GetType().GetProperty(szProperty).SetValue(Target, Value);
        }

        /// <summary>
        /// Calls a Start method and waits until its polling has stopped; returns the engine's ReturnCode.
        /// </summary>
        private static int Run(object Backup, string szMethod)
        {
            Backup.GetType().GetMethod(szMethod).Invoke(Backup, null);
            var Timer = (System.Timers.Timer)Backup.GetType().GetField("PollingTimer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Backup);
            for (int i = 0; i < 240; i++)
            {
                Thread.Sleep(250);
                int nCode = ReturnCode();
                if (!Timer.Enabled && nCode != 1 && nCode != 1024)
                {
                    Thread.Sleep(500);
                    if (!Timer.Enabled) return nCode;
                }
            }
            throw new TimeoutException(szMethod + " did not finish");
        }

        private static int ReturnCode()
        {
            using (RegistryKey Key = Registry.LocalMachine.OpenSubKey(KEY))
            {
                return Convert.ToInt32(Key.GetValue("ReturnCode"));
            }
        }

        private void BackUp(BACKUP_POINT_TYPE_ENUM Type, string szName)
        {
            object Backup = NewBackupClass(Type);
            Set(Backup, "szBackupPointNameValue", szName);
            Assert.Equal(0, Run(Backup, "DoBackupStart"));
        }

        private List<BACKUP_POINT_INFO> ListPoints()
        {
            object Backup = NewBackupClass(BACKUP_POINT_TYPE_ENUM.UNKNOWN);
            Assert.Equal(0, Run(Backup, "GetBackupInfoStart"));
            return ((PARTITION_BACKUP_INFO)Backup.GetType().GetField("PartitionBackupIfo").GetValue(Backup)).OutBackupPointInfo;
        }

        private string[] ArchiveEntries(string szPart)
        {
            using (ZipArchive Zip = new ZipArchive(File.OpenRead(szImages + szPart), ZipArchiveMode.Read))
            {
                return Zip.Entries.Select(e => e.FullName).OrderBy(s => s).ToArray();
            }
        }
        #endregion

        [Fact]
        public void FullBackup_ArchivesTheOSPartitionAndStampsLastBackupTime()
        {
            BackUp(BACKUP_POINT_TYPE_ENUM.FULL_BACKUP, "Before update");

            // Every file of the OS partition (C: is Harddisk0\Partition2), links not followed.
            string szC = szMachine + "/Harddisk0/Partition2/";
            var Find = Process.Start(new ProcessStartInfo("find", szC + " -type f") { RedirectStandardOutput = true, UseShellExecute = false });
            string[] Files = Find.StandardOutput.ReadToEnd().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(f => f.Substring(szC.Length)).ToArray();
            Assert.Contains("Windows/system.ini", Files);
            Assert.Equal(Files.OrderBy(f => f), ArchiveEntries("erUBK30.001"));
            string[] Ini = File.ReadAllLines(szImages + "LastBackupTime.ini");
            long nNow = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            Assert.Equal("[Backup]", Ini[0]);
            Assert.InRange(long.Parse(Ini[1].Substring("LastBackup=".Length)), nNow - 120, nNow);
        }

        [Fact]
        public void List_GivesNameTimeAndSizeOfEachPointOldestFirst()
        {
            File.WriteAllBytes(szMachine + "/C/Windows/big.bin", Enumerable.Range(0, 3000000).Select(i => (byte)(i * 7919 >> 5)).ToArray());
            BackUp(BACKUP_POINT_TYPE_ENUM.FULL_BACKUP, "First");
            BackUp(BACKUP_POINT_TYPE_ENUM.INCREMENTAL_BACKUP, "Second");

            List<BACKUP_POINT_INFO> Points = ListPoints();
            Assert.Equal(new[] { "First", "Second" }, Points.Select(p => p.szName));
            DateTime dtTime = DateTime.ParseExact(Points[0].szTime, "yyyy/MM/dd HH:mm:ss", null);
            Assert.InRange(dtTime, DateTime.Now.AddMinutes(-2), DateTime.Now);
            // MiB rounded up: the compressed 3 MB file gives at least 1, an empty increment 1.
            Assert.InRange(Points[0].nSize, 1, 3);
            Assert.Equal(1, Points[1].nSize);
        }

        [Fact]
        public void Delete_RemovesThePointWithTheIncrementsOnIt_AndTheLastOneClearsLastBackupTime()
        {
            BackUp(BACKUP_POINT_TYPE_ENUM.FULL_BACKUP, "First");
            BackUp(BACKUP_POINT_TYPE_ENUM.INCREMENTAL_BACKUP, "Second");
            BackUp(BACKUP_POINT_TYPE_ENUM.INCREMENTAL_BACKUP, "Third");
            object Backup = NewBackupClass(BACKUP_POINT_TYPE_ENUM.UNKNOWN);

            Set(Backup, "nDeletePointIndexValue", 1);
            Assert.Equal(0, Run(Backup, "DeleteBackupStart"));
            Assert.Equal(new[] { "First" }, ListPoints().Select(p => p.szName));

            Set(Backup, "nDeletePointIndexValue", 0);
            Assert.Equal(0, Run(Backup, "DeleteBackupStart"));
            // An empty IMAGES folder is what makes the kernel answer "no backup" and the plug-in show "No Backup".
            Assert.Empty(Directory.GetFiles(szImages));
        }
    }
}
