using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using Kernel = eRecoveryKernel;
using Ui = eRecoveryUI_V3;

// Every test switches the process-wide WINHOST_ROOT and the engines share one X display and title.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace eRecovery.Tests
{
    /// <summary>
    /// The Windows the parts run on (issue 3), through their own classes: window messages between
    /// the UI and the engine process, INI files on C:, the hidden partition's letter, disk sizes and
    /// the admin check. Runs under stubs/run on a copy of the sample machine.
    /// </summary>
    public class WindowsStandInTests : IDisposable
    {
        private readonly string szMachine = Path.Combine(Path.GetTempPath(), "standin_" + Guid.NewGuid().ToString("N"));
        private readonly string szOldRoot = Environment.GetEnvironmentVariable("WINHOST_ROOT");
        private readonly string szRepo = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../.."));

        public WindowsStandInTests()
        {
            Process.Start("cp", "-a \"" + szRepo + "/stubs/machine\" \"" + szMachine + "\"").WaitForExit();
            Environment.SetEnvironmentVariable("WINHOST_ROOT", szMachine);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("WINHOST_ROOT", szOldRoot);
            Process.Start("rm", "-rf \"" + szMachine + "\"").WaitForExit();
        }

        /// <summary>The UI side: keeps what the engine sends or posts to it.</summary>
        private class UiWindow : Form
        {
            public string szOddInfo;
            public int nKernelStatus = -1;

            protected override void WndProc(ref Message m)
            {
                if (m.Msg == Kernel.eRyMsg.WM_COPYDATA && m.WParam.ToInt32() == Kernel.eRyMsg.WP_ODD_INFO)
                    szOddInfo = new Ui.BaseFunction().ConvertMsgToString(m.LParam);
                else if (m.Msg == Kernel.eRyMsg.OTHER_MSG && m.WParam.ToInt32() == Kernel.eRyMsg.WP_KERNELSTATUS)
                    nKernelStatus = m.LParam.ToInt32();
                base.WndProc(ref m);
            }
        }

        private static bool PumpUntil(Func<bool> bDone, int nSeconds)
        {
            for (DateTime end = DateTime.Now.AddSeconds(nSeconds); !bDone() && DateTime.Now < end; Thread.Sleep(50))
                Application.DoEvents();
            return bDone();
        }

        [Fact]
        public void UiAndEngineProcessesExchangeMessages()
        {
            StringBuilder sbEngineErr = new StringBuilder();
            ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + szRepo + "/bin/eRecoveryMain.exe\"") { UseShellExecute = false, RedirectStandardError = true };
            Exception failure = null;
            using (Process engine = Process.Start(psi))
            {
                engine.ErrorDataReceived += (s, e) => { lock (sbEngineErr) sbEngineErr.AppendLine(e.Data); };
                engine.BeginErrorReadLine();
                Thread ui = new Thread(() =>
                {
                    try
                    {
                        UiWindow form = new UiWindow { Text = "Stand-in UI" };
                        form.Show();
                        int hwnd = 0;
                        Assert.True(PumpUntil(() => (hwnd = Ui.eRyImport.FindWindow(null, "eRecovery Main")) != 0 && Ui.eRyImport.SendMessage(
                            hwnd, Kernel.eRyMsg.OTHER_MSG, Kernel.eRyMsg.WP_KERNELSTATUS, 0).ToInt32() == Kernel.eRyMsg.LP_KERNEL_READY, 60), "engine not ready");

                        // answered through m.Result: the sample machine is on AC power
                        Assert.Equal(1, Ui.eRyImport.SendMessage(hwnd, Kernel.eRyMsg.SYSTEMINFO_MSG, Kernel.eRyMsg.WP_SYSTEM_POWERSTATUS, 0).ToInt32());

                        Ui.eRyImport.PostMessage(hwnd, Kernel.eRyMsg.SYSTEMINFO_MSG, Kernel.eRyMsg.WP_REGISTERHANDLE, form.Handle.ToInt32());
                        new Ui.BaseFunction().SendMessageString(hwnd, Kernel.eRyMsg.WP_BACKUP_POINTNAME, "Before the update");
                        // WM_COPYDATA back from the engine's BaseFunctionClass, and a posted reply
                        Ui.eRyImport.PostMessage(hwnd, Kernel.eRyMsg.SYSTEMINFO_MSG, Kernel.eRyMsg.WP_GET_ODDINFO, 0);
                        Ui.eRyImport.PostMessage(hwnd, Kernel.eRyMsg.OTHER_MSG, Kernel.eRyMsg.WP_KERNELSTATUS, 0);
                        Assert.True(PumpUntil(() => form.szOddInfo != null && form.nKernelStatus != -1, 30), "no reply from the engine " + form.szOddInfo + " " + form.nKernelStatus);
                        Assert.Equal(Kernel.eRyMsg.LP_KERNEL_READY, form.nKernelStatus);
                        Assert.StartsWith("0_&E!_ALRIRIO DVD-RW DRIVE_&E!_", form.szOddInfo);
                        Assert.EndsWith("_&E!_E:_&E!_1", form.szOddInfo);

                        Ui.eRyImport.PostMessage(hwnd, Kernel.eRyMsg.WM_CLOSE, 0, 0);
                        form.Close();
                    }
                    catch (Exception e)
                    {
                        failure = e;
                    }
                });
                ui.SetApartmentState(ApartmentState.STA);
                ui.Start();
                bool bJoined = ui.Join(TimeSpan.FromSeconds(120));
                if (!engine.WaitForExit(20000))
                    engine.Kill();
                Assert.True(bJoined, "UI thread hung");
            }
            if (failure != null)
                throw new Exception("message exchange failed; engine said: " + sbEngineErr, failure);
            Assert.DoesNotContain("message " + Kernel.eRyMsg.WM_COPYDATA + "/", sbEngineErr.ToString());   // the name was read
        }

        [Fact]
        public void IniValuesWrittenToCLandInTheMachineAndReadBackLikeWindows()
        {
            string szIni = @"C:\Alririo\StandIn.ini";
            StringBuilder sb = new StringBuilder(260);
            Assert.True(Kernel.eRyImport.WritePrivateProfileString("eRecovery_Info", "ApplicationSize", "1234", szIni));
            Assert.True(Kernel.eRyImport.WritePrivateProfileString("App_Disc", "CD_Need", "2", szIni));
            Assert.True(Kernel.eRyImport.WritePrivateProfileString("eRecovery_Info", "ApplicationSize", "5678", szIni));
            Assert.True(Kernel.eRyImport.WritePrivateProfileString("App_Disc", "DVD_Need", "1", szIni));
            Assert.Equal("[eRecovery_Info]\r\nApplicationSize=5678\r\n[App_Disc]\r\nCD_Need=2\r\nDVD_Need=1\r\n",
                         File.ReadAllText(Path.Combine(szMachine, "Harddisk0/Partition2/ALRIRIO/StandIn.ini")));

            Assert.Equal(4, Kernel.eRyImport.GetPrivateProfileString("ERECOVERY_INFO", "applicationsize", "", sb, (uint)sb.Capacity, szIni));
            Assert.Equal("5678", sb.ToString());
            Kernel.eRyImport.GetPrivateProfileString("eRecovery_Info", "ApplicationSize", "", sb, 3, szIni);
            Assert.Equal("56", sb.ToString());                                  // cut to the buffer, with its NUL

            Assert.True(Kernel.eRyImport.WritePrivateProfileString("App_Disc", "CD_Need", null, szIni));
            Kernel.eRyImport.GetPrivateProfileString("App_Disc", "CD_Need", "xfail", sb, (uint)sb.Capacity, szIni);
            Assert.Equal("xfail", sb.ToString());
            Assert.True(Kernel.eRyImport.WritePrivateProfileString("eRecovery_Info", null, null, szIni));
            Assert.Equal("[App_Disc]\r\nDVD_Need=1\r\n", File.ReadAllText(Path.Combine(szMachine, "C/ALRIRIO/StandIn.ini")));
            Assert.False(Kernel.eRyImport.WritePrivateProfileString("A", "B", "C", @"C:\NoSuchFolder\x.ini"));
        }

        [Fact]
        public void HiddenPartitionGetsAFreeLetterAndOnlyItsOwnUnmountReleasesIt()
        {
            string szHidden = @"\Device\Harddisk0\Partition1";
            File.WriteAllText(Path.Combine(szMachine, "Harddisk0/Partition1/standin.txt"), "x");
            Assert.Equal(0x1Cu, Kernel.eRyImport.GetLogicalDrives());          // C, D, E
            Assert.False(Kernel.eRyImport.DefineDosDevice(1u, "D:", szHidden));     // letter in use
            Assert.False(Kernel.eRyImport.DefineDosDevice(1u, "F:", @"\Device\Harddisk0\Partition9"));
            Assert.True(Kernel.eRyImport.DefineDosDevice(1u, "F:", szHidden));
            Assert.Equal(0x3Cu, Kernel.eRyImport.GetLogicalDrives());
            Assert.True(File.Exists(@"F:\standin.txt"));

            Assert.False(Kernel.eRyImport.DefineDosDevice(7u, "F:", @"\Device\Harddisk0\Partition2"));
            Assert.True(Kernel.eRyImport.DefineDosDevice(7u, "F:", szHidden));
            Assert.Equal(0x1Cu, Kernel.eRyImport.GetLogicalDrives());
            Assert.False(File.Exists(@"F:\standin.txt"));
        }

        [Fact]
        public void DiskSizeIsThePartitionSizeLessWhatItHolds()
        {
            Kernel.BaseFunctionClass Base = new Kernel.BaseFunctionClass();
            long nFree = 0, nTotal = 0, nTotalFree = 0, nFree2 = 0;
            Base.GetDiskSize(@"D:\", ref nFree, ref nTotal, ref nTotalFree);
            Assert.Equal(51200L << 20, nTotal);                                 // machine.ini SizeMB
            File.WriteAllBytes(@"D:\standin.bin", new byte[12345]);
            Base.GetDiskSize(@"D:\", ref nFree2, ref nTotal, ref nTotalFree);
            Assert.Equal(nFree - 12345, nFree2);
            Assert.Equal(nFree2, nTotalFree);

            Base.GetDiskSize(@"E:\", ref nFree, ref nTotal, ref nTotalFree);
            Assert.Equal(4480L << 20, nTotal);                                  // the blank DVD
            Base.GetDiskSize(@"Z:\", ref nFree, ref nTotal, ref nTotalFree);
            Assert.Equal(0, nTotal + nFree + nTotalFree);                      // no such drive
        }

        [Fact]
        public void AdminCheckAnswersFromTheRealUser()
        {
            Process id = Process.Start(new ProcessStartInfo("id", "-Gn") { UseShellExecute = false, RedirectStandardOutput = true });
            string szGroups = " " + id.StandardOutput.ReadToEnd().Trim() + " ";
            bool bAdmin = Environment.UserName == "root" || szGroups.Contains(" sudo ") || szGroups.Contains(" admin ") || szGroups.Contains(" wheel ");
            Assert.Equal(bAdmin, new Ui.BaseFunction().IsAdmin);
        }
    }
}
