/*
 * Each test copies the sample machine to a temporary folder, points WINHOST_ROOT at it and sets
 * ServiceUrl to a free loopback port. StartKernel creates the engine form and a Receiver on a
 * background STA thread that runs a message loop, then hands the engine the Receiver's handle.
 * Send returns the engine's reply directly; Post returns at once, and its answer arrives at the
 * Receiver as a post or a WM_COPYDATA string that WaitPost and WaitString poll for. Dispose closes
 * both windows on their own thread, restores ServiceUrl and WINHOST_ROOT and deletes the copy.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using eRecoveryKernel;
using Microsoft.Win32;
using Xunit;
using KernelForm = eRecoveryKernel.eRecoveryKernel;

// Every test switches the process-wide WINHOST_ROOT and the engines share one X display and title.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace eRecovery.Tests
{
    /// <summary>
    /// Engine job E2: the "eRecovery Main" window, created here on its own UI thread, answers the UI's
    /// requests through its WndProc (SendMessage/PostMessage of libuser32, as the UI calls them) on a
    /// copy of the sample machine; a window of the test is the registered UI window that gets the posts
    /// and WM_COPYDATA strings. Needs the stubs/run environment (libwinpath, libuser32, DISPLAY).
    /// </summary>
    public class KernelWindowTests : IDisposable
    {
        private const string ERECOVERY_KEY = "SOFTWARE\\alririo\\Empowering Technology 3.0\\eRecovery";
        /// <summary>
        /// Expected drive record, fields joined by "_&amp;E!_"; each test appends the final flag it
        /// expects.
        /// </summary>
        private const string ODD = "0_&E!_ALRIRIO DVD-RW DRIVE_&E!_DVD+-RW burner_&E!_E:_&E!_";

        /// <summary>
        /// The same libuser32 entry points the UI calls, with window handles passed as int.
        /// </summary>
        [DllImport("libuser32.so")] private static extern int FindWindow(string szClass, string szTitle);
        [DllImport("libuser32.so")] private static extern int SendMessage(int hWnd, int nMsg, int wParam, IntPtr lParam);
        [DllImport("libuser32.so")] private static extern int PostMessage(int hWnd, int nMsg, int wParam, int lParam);

        private readonly string szMachine = Path.Combine(Path.GetTempPath(), "kwin_" + Guid.NewGuid().ToString("N"));
        private readonly string szOldRoot = Environment.GetEnvironmentVariable("WINHOST_ROOT");
        /// <summary>
        /// Chosen once per test instance, before the constructor writes it to the registry.
        /// </summary>
        private readonly int nServicePort = FreePort();
        private readonly object OldServiceUrl;
        private KernelForm Kernel;
        private Receiver UI;
        private int hKernel;

        /// <summary>
        /// The UI side: records every posted 1524-1531 message as "msg/wParam/lParam" and every
        /// WM_COPYDATA string by its wParam.
        /// </summary>
        private class Receiver : Form
        {
            /// <summary>
            /// Posts is also the lock for Strings, because the UI thread writes both while the test
            /// thread reads them.
            /// </summary>
            public readonly List<string> Posts = new List<string>();
            public readonly Dictionary<int, string> Strings = new Dictionary<int, string>();

            protected override void WndProc(ref Message m)
            {
                lock (Posts)
                {
                    // 74 is WM_COPYDATA; a later string with the same wParam overwrites an earlier
                    // one still stored.
                    if (m.Msg == 74)
                        Strings[m.WParam.ToInt32()] = new BaseFunctionClass().ReceiveMessageString(m.LParam);
                    else if (m.Msg >= 1524 && m.Msg <= 1531)
                        Posts.Add(m.Msg + "/" + m.WParam + "/" + m.LParam);
                }
                base.WndProc(ref m);
            }
        }

        /// <summary>
        /// The copy keeps each test's changes to files and machine.ini away from the sample and
        /// from other tests.
        /// </summary>
        public KernelWindowTests()
        {
            string szSample = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../stubs/machine"));
            Process.Start("cp", "-a " + szSample + " " + szMachine).WaitForExit();
            // counts that runs on the sample machine stored in its install folder are not taken over
            File.Delete(szMachine + "/C/Program Files/Alririo/Empowering Technology/eRecovery/eRyInfo.dat");
            // Process-wide, which is why the assembly disables parallel tests.
            Environment.SetEnvironmentVariable("WINHOST_ROOT", szMachine);
            using (RegistryKey Key = Registry.LocalMachine.CreateSubKey(ERECOVERY_KEY))
            {
                OldServiceUrl = Key.GetValue("ServiceUrl");
                // The service started in the factory restore test reads this same value, so engine
                // and service meet on nServicePort.
                Key.SetValue("ServiceUrl", "tcp://localhost:" + nServicePort + "/eRecoveryService");
            }
        }

        private void StartKernel()
        {
            // Set only after both handles exist, so hKernel and UI are valid before the first
            // Send.
            ManualResetEvent Ready = new ManualResetEvent(false);
            Thread UIThread = new Thread(() =>
            {
                Kernel = new KernelForm();
                UI = new Receiver();
                hKernel = Kernel.Handle.ToInt32();
                // Forces the Receiver's handle to be created on this thread before the engine is
                // told about it.
                UI.Handle.ToInt32();
                Ready.Set();
                // Runs without a main form until Application.ExitThread in Dispose ends the loop.
                Application.Run();
            });
            UIThread.SetApartmentState(ApartmentState.STA);
            // A background thread cannot keep the test process alive if its loop never ends.
            UIThread.IsBackground = true;
            UIThread.Start();
            Assert.True(Ready.WaitOne(60000));
            Send(1524, 60003, UI.Handle.ToInt32());
        }

        public void Dispose()
        {
            // UI is null when StartKernel never ran; Invoke closes the forms on the thread that
            // owns them, and the close test may already have disposed Kernel.
            if (UI != null)
                UI.Invoke((Action)(() => { if (!Kernel.IsDisposed) Kernel.Close(); UI.Close(); Application.ExitThread(); }));
            using (RegistryKey Key = Registry.LocalMachine.CreateSubKey(ERECOVERY_KEY))
            {
                // Deleted when there was no value before, so the registry ends as it was found.
                if (OldServiceUrl == null) Key.DeleteValue("ServiceUrl", false);
                else Key.SetValue("ServiceUrl", OldServiceUrl);
            }
            Environment.SetEnvironmentVariable("WINHOST_ROOT", szOldRoot);
            Directory.Delete(szMachine, true);
        }

        #region Helpers
        private int Send(int nMsg, int wParam, int lParam = 0)
        {
            // The return value is the engine's reply to the message.
            return SendMessage(hKernel, nMsg, wParam, (IntPtr)lParam);
        }

        private void Post(int nMsg, int wParam, int lParam = 0)
        {
            // PostMessage returns 0 when the post failed, which fails the test at once.
            Assert.NotEqual(0, PostMessage(hKernel, nMsg, wParam, lParam));
        }

        private static void WaitFor(Func<bool> Condition, string szWhat)
        {
            // Polls at most 200 times with 100 ms between checks, about 20 s, and checks once more
            // for the assertion.
            for (int i = 0; i < 200 && !Condition(); i++) Thread.Sleep(100);
            Assert.True(Condition(), "timed out waiting for " + szWhat);
        }

        private void WaitPost(string szPost)
        {
            WaitFor(() => { lock (UI.Posts) return UI.Posts.Contains(szPost); }, szPost);
        }

        private string WaitString(int wParam)
        {
            string szString = null;
            // The string is removed after it is read, so a later wait on the same wParam, as in
            // the drive list test, needs a new string.
            WaitFor(() => { lock (UI.Posts) return UI.Strings.TryGetValue(wParam, out szString); }, "WM_COPYDATA " + wParam);
            lock (UI.Posts) UI.Strings.Remove(wParam);
            return szString;
        }

        private void SetMachine(string szSection, string szKey, string szValue)
        {
            string szIni = File.ReadAllText(szMachine + "/machine.ini");
            int nSection = szIni.IndexOf("[" + szSection + "]");
            // Replaces the first "Key=" found after the section header, up to but not including
            // the line break. With "[System]\nACLineStatus=1\n" and "0" the line becomes
            // "ACLineStatus=0\n". The key must occur after the section, or IndexOf returns -1 and
            // Substring throws.
            int nStart = szIni.IndexOf(szKey + "=", nSection), nEnd = szIni.IndexOf('\n', nStart);
            File.WriteAllText(szMachine + "/machine.ini", szIni.Substring(0, nStart) + szKey + "=" + szValue + szIni.Substring(nEnd));
        }

        private static void Sparse(string szPath, long nSize)
        {
            // SetLength gives the file its size without writing data, so large sizes cost no disk
            // space.
            using (FileStream Stream = File.Create(szPath)) Stream.SetLength(nSize);
        }

        private static int FreePort()
        {
            // Port 0 lets the system choose a free port; the listener is stopped so the port is
            // free for the service.
            TcpListener Listener = new TcpListener(IPAddress.Loopback, 0);
            Listener.Start();
            int nPort = ((IPEndPoint)Listener.LocalEndpoint).Port;
            Listener.Stop();
            return nPort;
        }
        #endregion

        [Fact]
        public void KernelStatus_FoundByTitle_ReadyByReplyAndByPost()
        {
            StartKernel();
            // The engine is found by its title alone, as FindWindow is called with a null class.
            Assert.Equal(hKernel, FindWindow(null, "eRecovery Main"));
            Assert.Equal(1, Send(1531, 61200));
            // The same request, when posted instead of sent, is answered by a post to the Receiver
            // carrying the reply 1.
            Post(1531, 61200);
            WaitPost("1531/61200/1");
        }

        [Theory]
        [InlineData("1", 1)]
        [InlineData("0", 0)]
        public void PowerStatus_IsOneOnACZeroOnBattery(string szACLine, int nExpected)
        {
            SetMachine("System", "ACLineStatus", szACLine);
            StartKernel();
            Assert.Equal(nExpected, Send(1524, 60005));
        }

        [Theory]
        [InlineData("0", 0)]
        [InlineData("1", 1)]
        public void BitLocker_ReportsTheOSDisk(string szBitLocker, int nExpected)
        {
            SetMachine("Harddisk0\\Partition3", "BitLocker", szBitLocker);
            StartKernel();
            Assert.Equal(nExpected, Send(1524, 60018));
        }

        [Fact]
        public void D2DStatus_NeedsTheFactoryImageOnTheHiddenPartition()
        {
            StartKernel();
            Assert.Equal(1, Send(1524, 60020));
            foreach (string szFile in Directory.GetFiles(szMachine + "/Harddisk0/Partition1/D2D/IMAGES")) File.Delete(szFile);
            // Removing the images turns the reply from 1 to 0.
            Assert.Equal(0, Send(1524, 60020));
            // the letter lent to the hidden partition for the check is given back
            Assert.False(File.Exists(szMachine + "/F") || Directory.Exists(szMachine + "/F"));
        }

        [Fact]
        public void DriveList_RecordsOfEveryOpticalDrive_FlaggedByBurner()
        {
            StartKernel();
            Post(1524, 60008);
            Assert.Equal(ODD + "1", WaitString(60701));
            // After Burner is set to 0, the refresh request's record ends in 0 instead of 1.
            SetMachine("CdRom0", "Burner", "0");
            Post(1524, 60016);
            Assert.Equal(ODD + "0", WaitString(60701));
        }

        [Fact]
        public void PartitionList_OnlyLetteredDataPartitions()
        {
            StartKernel();
            Post(1524, 60009);
            // disk 0, partition index 2 (D:); the OS partition C: and the hidden one are left out
            Assert.Equal("0_&E!_2_&E!_D:_&E!_DATA_&E!_1", WaitString(60804));
        }

        [Fact]
        public void Settings_VerifyAndBurnWarningGoToTheRegistry()
        {
            StartKernel();
            // Posted, so the values reach the registry later; the wait polls for Verify 0 and
            // BurnWarning 2.
            Post(1524, 60012, 0);
            Post(1524, 60013, 2);
            WaitFor(() =>
            {
                using (RegistryKey Key = Registry.LocalMachine.OpenSubKey(ERECOVERY_KEY))
                    return Equals(Key.GetValue("Verify"), 0) && Equals(Key.GetValue("BurnWarning"), 2);
            }, "Verify=0, BurnWarning=2");
        }

        [Fact]
        public void BackupSizes_EstimateOfTheOSPartitionAndFreeSizeOfTheDestination()
        {
            Sparse(szMachine + "/C/big.dat", 5L << 20);
            Sparse(szMachine + "/C/pagefile.sys", 2L << 20);
            StartKernel();
            // lParam is built as high * 65536 + low, here 0 and 2.
            Send(1525, 60121, 0 * 65536 + 2);
            Send(1525, 60107, 1);
            long nDUsed = 0;
            foreach (string szFile in Directory.GetFiles(szMachine + "/D/", "*", SearchOption.AllDirectories)) nDUsed += new FileInfo(szFile).Length;
            // OS used space less pagefile.sys (5 MB and a few small files); D: 51200 MB less its files
            Assert.Equal(5, Send(1525, 60119));
            // D: is 51200 MB less the bytes of its files, shifted right by 20 to whole megabytes,
            // truncated: files of 3 MB and 100 bytes give 51196.
            Assert.Equal((int)(((51200L << 20) - nDUsed) >> 20), Send(1525, 60120));
        }

        [Fact]
        public void BurnCounts_FactoryDiscsFromTheHiddenPartition_DiscCheckAndProgressRelay()
        {
            // Two sparse 500 MB images are added to the hidden partition's image folder.
            Sparse(szMachine + "/Harddisk0/Partition1/D2D/IMAGES/Factory.004", 500L << 20);
            Sparse(szMachine + "/Harddisk0/Partition1/D2D/IMAGES/Factory.005", 500L << 20);
            StartKernel();
            Send(1528, 60201, 1);
            Assert.Equal(2, Send(1528, 60221));
            Assert.Equal(1, Send(1528, 60222));
            Assert.Equal(1000, Send(1528, 60223));
            // The counts needed the hidden partition mounted, and the letter is gone again
            // afterwards.
            Assert.False(File.Exists(szMachine + "/F") || Directory.Exists(szMachine + "/F"));

            Assert.Equal(5, Send(1528, 60209));          // LP_DISC_ACCEPT: blank DVD
            SetMachine("CdRom0", "Disc", "Written");
            Assert.Equal(1, Send(1528, 60209));          // LP_DISC_UNBLANK
            // Posted to the engine as the burn manager does; the engine passes it on to the
            // Receiver unchanged.
            Post(1526, 60500, 40);                        // from the burn manager
            WaitPost("1526/60500/40");
        }

        [Fact]
        public void SoftwareDisc_CheckedAgainstAutorunIni_ExtractedFromTheHiddenPartition()
        {
            string szCab = szMachine + "/C/ALRIRIO/Preload/AutoRun/APP/Office/Data.cab";
            StartKernel();
            Assert.Equal(2, Send(1524, 60021));
            File.Delete(szCab);
            // Deleting Data.cab turns the reply from 2 to 1, and the engine then posts 60022 with
            // 1 to the UI.
            Assert.Equal(1, Send(1524, 60021));
            WaitPost("1524/60022/1");
            Post(1524, 60019, 1);
            WaitPost("1524/60019/2");
            // After the extraction the file is back with 3072 bytes and the check answers 2 again.
            Assert.Equal(3072, new FileInfo(szCab).Length);
            Assert.Equal(2, Send(1524, 60021));
        }

        [Fact]
        public void FactoryRestore_BootsTheHiddenPartitionThroughTheServiceAndWritesRestoreDat()
        {
            // The service executable lies in bin/ beside the test binaries.
            string szService = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../bin/eRecoveryService.exe"));
            using (Process Service = Process.Start(new ProcessStartInfo("mono", "\"" + szService + "\"") { UseShellExecute = false }))
            {
                try
                {
                    // Polls until a TCP connection to the port succeeds, that is until the
                    // service's channel listens.
                    WaitFor(() => { try { new TcpClient("127.0.0.1", nServicePort).Close(); return true; } catch (SocketException) { return false; } }, "service");
                    StartKernel();
                    Post(1527, 60303);
                    WaitFor(() => File.Exists(szMachine + "/Harddisk0/Partition1/Restore.dat") && File.Exists(szMachine + "/boot.ini"), "restore");
                    // The wait checks only that the files exist, so a short pause lets the writes
                    // finish before they are read.
                    Thread.Sleep(500);
                    Assert.Contains("ActivePartition=\\Device\\Harddisk0\\Partition1", File.ReadAllText(szMachine + "/boot.ini"));
                    Assert.Contains("Source=FD_Info", File.ReadAllText(szMachine + "/Harddisk0/Partition1/Restore.dat"));
                }
                finally
                {
                    // The service sleeps forever after it starts, so it has to be killed.
                    Service.Kill();
                }
            }
        }

        [Fact]
        public void Close_ReleasesTheHiddenPartitionAndEndsTheWindow()
        {
            StartKernel();
            Send(1528, 60201, 1);
            Post(1528, 60224, 1);
            WaitFor(() => Directory.Exists(szMachine + "/F/D2D"), "hidden partition on F:");
            // 16 is WM_CLOSE, posted so the engine closes as it would for any close request.
            Post(16, 0);
            WaitFor(() => Kernel.IsDisposed, "closed window");
            Assert.False(Directory.Exists(szMachine + "/F"));
            // Once closed, FindWindow no longer returns the old handle.
            Assert.NotEqual(hKernel, FindWindow(null, "eRecovery Main"));
        }
    }
}
