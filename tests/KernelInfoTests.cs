using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace eRecovery.Tests
{
    // Job E1: `eRecoveryMain i` (run under mono as a child on a copy of the sample machine) mounts the
    // hidden partition, writes the factory and application disc counts to <install>\eRyInfo.dat and
    // releases the letter again.
    public class KernelInfoTests : IDisposable
    {
        private readonly string szTemp = Path.Combine(Path.GetTempPath(), "kernelinfo-" + Guid.NewGuid().ToString("N"));
        private readonly string szRepo;
        private readonly string szMachine;

        public KernelInfoTests()
        {
            szRepo = Path.GetDirectoryName(new Uri(typeof(KernelInfoTests).Assembly.CodeBase).LocalPath);
            while (!File.Exists(Path.Combine(szRepo, "eRecovery.sln")))
                szRepo = Path.GetDirectoryName(szRepo);
            szMachine = Path.Combine(szTemp, "machine");
            Directory.CreateDirectory(szTemp);
            // the copy gets its own install folder and registry (stubs/run links the sample's to bin/)
            using (Process p = Process.Start("sh", "-c 'cp -a \"$0\" \"$1\" && rm -rf \"$1/.registry\" \"$1/Harddisk0/Partition2/Program Files\"' \"" +
                                                   Path.Combine(szRepo, "stubs", "machine") + "\" \"" + szMachine + "\""))
                p.WaitForExit();
            Directory.CreateDirectory(InstallPath);
            string szKey = Path.Combine(szTemp, "registry", "LocalMachine/software/alririo/empowering technology 3.0/framework");
            Directory.CreateDirectory(szKey);
            File.WriteAllText(Path.Combine(szKey, "values.xml"), "<values>\n<value name=\"BaseFolder\"\ntype=\"string\">C:\\Program Files\\Alririo\\Empowering Technology</value>\n</values>\n");
        }

        public void Dispose()
        {
            Directory.Delete(szTemp, true);
        }

        private string InstallPath { get { return Path.Combine(szMachine, "C/Program Files/Alririo/Empowering Technology/eRecovery"); } }

        // Sets a file of the machine copy to nLength bytes (sparse), creating it if needed.
        private void SetSize(string szPath, long nLength)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(szMachine, szPath)));
            using (FileStream fs = new FileStream(Path.Combine(szMachine, szPath), FileMode.OpenOrCreate))
                fs.SetLength(nLength);
        }

        // Runs `eRecoveryMain i`; returns eRyInfo.dat as "Section/Key" -> value.
        private Dictionary<string, string> RunInfo()
        {
            string[] Before = Directory.GetFileSystemEntries(szMachine).OrderBy(s => s).ToArray();
            ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + Path.Combine(szRepo, "bin", "eRecoveryMain.exe") + "\" i") { UseShellExecute = false, WorkingDirectory = szTemp };
            psi.EnvironmentVariables["WINHOST_ROOT"] = szMachine;
            psi.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(szTemp, "registry");
            psi.EnvironmentVariables["LD_PRELOAD"] = Path.Combine(szRepo, "bin", "libwinpath.so");
            using (Process p = Process.Start(psi))
            {
                Assert.True(p.WaitForExit(120000));
                Assert.Equal(0, p.ExitCode);
            }
            // the hidden partition's letter is gone again
            Assert.Equal(Before, Directory.GetFileSystemEntries(szMachine).OrderBy(s => s).ToArray());

            Dictionary<string, string> Values = new Dictionary<string, string>();
            string szSection = "";
            foreach (string szLine in File.ReadAllLines(Path.Combine(InstallPath, "eRyInfo.dat")))
            {
                if (szLine.StartsWith("["))
                    szSection = szLine.Trim('[', ']', '\r');
                else if (szLine.Contains("="))
                    Values[szSection + "/" + szLine.Split('=')[0]] = szLine.Split('=')[1].TrimEnd('\r');
            }
            return Values;
        }

        [Fact]
        public void InfoRunCountsDiscsFromTheFileSizes()
        {
            Dictionary<string, string> Small = RunInfo();
            Assert.Equal("1", Small["FD_Disc/CD_Need"]);
            Assert.Equal("1", Small["FD_Disc/DVD_Need"]);
            Assert.Equal("1", Small["App_Disc/CD_Need"]);
            Assert.Equal("1", Small["App_Disc/DVD_Need"]);
            Assert.Equal("8192", Small["eRecovery_Info/AlririoBootISOSize"]);

            // eight factory images of 650 MB: one a CD, six a DVD; two 400 MB applications: two CDs
            for (int i = 1; i <= 8; i++)
                SetSize("Harddisk0/Partition1/D2D/IMAGES/Factory.00" + i, 650L << 20);
            SetSize("Harddisk0/Partition2/ALRIRIO/Preload/AutoRun/APP/Office/Data.cab", 400L << 20);
            SetSize("Harddisk0/Partition2/ALRIRIO/Preload/AutoRun/DRV/LAN/Data.cab", 400L << 20);

            // the run deletes the stored counts first, so they are computed again
            Dictionary<string, string> Large = RunInfo();
            Assert.Equal("8", Large["FD_Disc/CD_Need"]);
            Assert.Equal("2", Large["FD_Disc/DVD_Need"]);
            Assert.Equal("2", Large["App_Disc/CD_Need"]);
            Assert.Equal("1", Large["App_Disc/DVD_Need"]);
            Assert.True(long.Parse(Large["eRecovery_Info/FactorySize"]) > 8 * (650L << 20));
            Assert.True(long.Parse(Large["eRecovery_Info/ApplicationSize"]) > 800L << 20);
        }

        [Fact]
        public void BootImageTakesItsSpaceOnTheFirstDisc()
        {
            // a hidden partition holding only the boot image and one image file that fills a CD
            // without the boot image, but not with it
            Directory.Delete(Path.Combine(szMachine, "Harddisk0/Partition1"), true);
            SetSize("Harddisk0/Partition1/AlririoBoot.iso", 1L << 20);
            SetSize("Harddisk0/Partition1/D2D/IMAGES/Factory.001", 700110540 - (1L << 20) + 1);

            Dictionary<string, string> Values = RunInfo();
            Assert.Equal("2", Values["FD_Disc/CD_Need"]);
            Assert.Equal("1", Values["FD_Disc/DVD_Need"]);
            Assert.Equal((1L << 20).ToString(), Values["eRecovery_Info/AlririoBootISOSize"]);
            Assert.Equal("700110541", Values["eRecovery_Info/FactorySize"]);
        }

        [Fact]
        public void NoHiddenPartitionStoresNoFactoryCount_ApplicationLargerThanACdTakesOneOfItsOwn()
        {
            // the hidden partition is gone, folder and machine.ini section
            Directory.Delete(Path.Combine(szMachine, "Harddisk0/Partition1"), true);
            string szIni = File.ReadAllText(Path.Combine(szMachine, "machine.ini"));
            int nStart = szIni.IndexOf("[Harddisk0\\Partition1]");
            File.WriteAllText(Path.Combine(szMachine, "machine.ini"), szIni.Remove(nStart, szIni.IndexOf("[Harddisk0\\Partition2]") - nStart));
            // an 800 MB application beside a small one, no drivers
            Directory.Delete(Path.Combine(szMachine, "Harddisk0/Partition2/ALRIRIO/Preload/AutoRun/DRV"), true);
            SetSize("Harddisk0/Partition2/ALRIRIO/Preload/AutoRun/APP/Office/Data.cab", 800L << 20);

            Dictionary<string, string> Values = RunInfo();
            Assert.DoesNotContain(Values.Keys, k => k.StartsWith("FD_Disc/") || k == "eRecovery_Info/FactorySize");
            Assert.Equal("2", Values["App_Disc/CD_Need"]);
            Assert.Equal("1", Values["App_Disc/DVD_Need"]);
            Assert.True(long.Parse(Values["eRecovery_Info/ApplicationSize"]) > 800L << 20);
        }
    }
}
