using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using eRecoveryUI_V3;
using Xunit;

namespace eRecovery.Tests
{
    /// <summary>
    /// UI jobs U2 and U3: the burn classes (BurnFactoryClass, BurnAppClass) with the burner
    /// stand-in, driven disc by disc as the engine's prepare (6021x/0) and start (6021x/1) requests
    /// do, on a copy of the sample machine whose discs hold 1 MB, so that the data takes two discs
    /// (a window of the test receives the burner's 1526 messages); and the UI's disc check against
    /// the engine window. Runs under stubs/run.
    /// </summary>
    public class BurnJobTests : IDisposable
    {
        private readonly string szMachine = Path.Combine(Path.GetTempPath(), "burn_" + Guid.NewGuid().ToString("N"));
        private readonly string szOldRoot = Environment.GetEnvironmentVariable("WINHOST_ROOT");

        public BurnJobTests()
        {
            string szSample = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../stubs/machine"));
            Process.Start("cp", "-a " + szSample + " " + szMachine).WaitForExit();
            Environment.SetEnvironmentVariable("WINHOST_ROOT", szMachine);
            File.WriteAllText(szMachine + "/machine.ini", File.ReadAllText(szMachine + "/machine.ini").Replace("CapacityMB=4480", "CapacityMB=1"));
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("WINHOST_ROOT", szOldRoot);
            Directory.Delete(szMachine, true);
        }

        /// <summary>Receives what the burner posts to the engine's window.</summary>
        private class BurnWindow : Form
        {
            public readonly List<KeyValuePair<int, int>> Messages = new List<KeyValuePair<int, int>>();
            protected override void WndProc(ref Message m)
            {
                if (m.Msg == 1526)
                    Messages.Add(new KeyValuePair<int, int>(m.WParam.ToInt32(), m.LParam.ToInt32()));
                base.WndProc(ref m);
            }
        }

        private static object Call(object Target, string szMethod)
        {
            return Target.GetType().GetMethod(szMethod, Type.EmptyTypes).Invoke(Target, null);
        }

        private static void Set(object Target, string szProperty, object Value)
        {
            Target.GetType().GetProperty(szProperty).SetValue(Target, Value);
        }

        /// <summary>Runs Body on an STA thread (windows and their messages need one).</summary>
        private static void OnUiThread(Action Body, int nSeconds)
        {
            Exception failure = null;
            Thread ui = new Thread(() =>
            {
                try { Body(); }
                catch (Exception e) { failure = e; }
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            Assert.True(ui.Join(TimeSpan.FromSeconds(nSeconds)), "UI thread hung");
            if (failure != null)
                throw new Exception("UI thread failed", failure);
        }

        private void SetSize(string szFile, long nLength)
        {
            using (FileStream fs = new FileStream(szMachine + "/" + szFile, FileMode.Open))
                fs.SetLength(nLength);
        }

        /// <summary>
        /// Burns with verify until the class reports the flow finished; after each disc the drive is
        /// ejected, which puts the next blank disc in. Returns the 1526 messages of each disc.
        /// </summary>
        private List<List<KeyValuePair<int, int>>> BurnAll(string szClass, string szHidden)
        {
            var Discs = new List<List<KeyValuePair<int, int>>>();
            OnUiThread(() =>
            {
                object Burn = Activator.CreateInstance(typeof(global::eRecoveryKernel.PARTITION_INFO).Assembly.GetType("eRecoveryKernel." + szClass));
                Set(Burn, "bLogValue", false);
                Set(Burn, "InstallPath", @"C:\Program Files\Alririo\Empowering Technology\eRecovery");
                Set(Burn, "HiddenDriverLetter", szHidden);
                Set(Burn, "ODDid", 0);
                Set(Burn, "Verify", true);
                Assert.True((bool)Call(Burn, "BurnInit"));
                Assert.True((bool)Call(Burn, "InitialToBeBurnDataList"));
                do
                {
                    using (BurnWindow Window = new BurnWindow())
                    {
                        Set(Burn, "eRyKnlHwnd", Window.Handle.ToInt32());
                        Assert.Equal(0, (int)Call(Burn, "GetDiscInfo"));          // COPY_TO_CD_SUCCESS
                        Call(Burn, "PrepareThisBurnDataList");
                        Call(Burn, "StartBurn");
                        DateTime End = DateTime.Now.AddSeconds(60);
                        while (!Window.Messages.Any(m => m.Key == 60504 || m.Key == 60503 || m.Key == 60511) && DateTime.Now < End)
                        {
                            Application.DoEvents();
                            Thread.Sleep(20);
                        }
                        Discs.Add(Window.Messages);
                    }
                    Assert.True((bool)Call(Burn, "EjectODD"));
                }
                while (!(bool)Call(Burn, "IsBurnProcessFinish") && Discs.Count < 5);
                Assert.True((bool)Call(Burn, "BurnClose"));
            }, 200);

            // every disc: burn and verify run to 100 % and the burner reports it finished
            foreach (var Messages in Discs)
            {
                Assert.Contains(new KeyValuePair<int, int>(60500, 100), Messages);
                Assert.Contains(new KeyValuePair<int, int>(60510, 100), Messages);
                Assert.Equal(60504, Messages.Last().Key);
            }
            return Discs;
        }

        /// <summary>Files of a burned disc folder, as paths on the disc.</summary>
        private string[] DiscFiles(string szLabel)
        {
            string szDisc = szMachine + "/CdRom0/" + szLabel;
            return Directory.GetFiles(szDisc, "*", SearchOption.AllDirectories).Select(s => s.Substring(szDisc.Length).Replace("//", "/")).ToArray();
        }

        [Fact]
        public void FactoryDiscsShareTheHiddenPartitionAndTheFirstBoots()
        {
            // the hidden partition mounted on F:, as the engine's 60224 does
            Process.Start("ln", "-s Harddisk0/Partition1 " + szMachine + "/F").WaitForExit();
            foreach (string szImage in new[] { "Factory.001", "Factory.002", "Factory.003" })
                SetSize("Harddisk0/Partition1/D2D/IMAGES/" + szImage, 400 << 10);

            Assert.Equal(2, BurnAll("BurnFactoryClass", "F:").Count);

            string[] Disc1 = DiscFiles("Recovery1"), Disc2 = DiscFiles("Recovery2");
            string[] Images = Directory.GetFiles(szMachine + "/Harddisk0/Partition1/D2D/IMAGES").Select(s => "/D2D/IMAGES/" + Path.GetFileName(s)).ToArray();
            Assert.Equal(Images.OrderBy(s => s), Disc1.Concat(Disc2).Where(s => s.StartsWith("/D2D/IMAGES/")).OrderBy(s => s));
            Assert.Contains("/D2D/D2DRestore.ini", Disc1);
            Assert.Contains("/RCD.DAT", Disc1);
            Assert.Contains("/RCD2.DAT", Disc2);
            Assert.Contains("Bootable=1", File.ReadAllLines(szMachine + "/CdRom0/Recovery1.ini"));
            Assert.Contains("Bootable=0", File.ReadAllLines(szMachine + "/CdRom0/Recovery2.ini"));
            Assert.Contains("DiscNumber=2", File.ReadAllLines(szMachine + "/CdRom0/Recovery2/Restore.dat"));
        }

        [Fact]
        public void ApplicationDiscsEachCarryTheAutorun()
        {
            SetSize("Harddisk0/Partition2/ALRIRIO/Preload/AutoRun/APP/Office/Data.cab", 600 << 10);
            SetSize("Harddisk0/Partition2/ALRIRIO/Preload/AutoRun/DRV/LAN/Data.cab", 600 << 10);

            Assert.Equal(2, BurnAll("BurnAppClass", "").Count);

            string[] Disc1 = DiscFiles("AppDrv1"), Disc2 = DiscFiles("AppDrv2");
            foreach (string[] Disc in new[] { Disc1, Disc2 })
            {
                Assert.Contains("/Autorun.inf", Disc);
                Assert.Contains("/AutorunX/AutorunX.exe", Disc);
            }
            string[] Apps = Directory.GetFiles(szMachine + "/C/ALRIRIO/Preload/AutoRun", "*", SearchOption.AllDirectories)
                .Select(s => s.Substring((szMachine + "/C/ALRIRIO/Preload/AutoRun").Length)).Where(s => s.StartsWith("/APP/") || s.StartsWith("/DRV/")).ToArray();
            Assert.Equal(Apps.OrderBy(s => s), Disc1.Concat(Disc2).Where(s => s.StartsWith("/APP/") || s.StartsWith("/DRV/")).OrderBy(s => s));
        }

        [Fact]
        public void WrittenDiscBringsTheBlankDiscReminderUntilEjected()
        {
            File.WriteAllText(szMachine + "/machine.ini", File.ReadAllText(szMachine + "/machine.ini").Replace("Disc=Blank", "Disc=Written"));
            OnUiThread(() =>
            {
                using (Form Kernel = new global::eRecoveryKernel.eRecoveryKernel())
                {
                    int hwnd = Kernel.Handle.ToInt32();
                    eRyImport.SendMessage(hwnd, 1528, 60201, 1);           // WP_BURN_FACTORY, as BurnFlow

                    // BurnFlow's test: not burnable but supported shows Dlg_BlankDiscRemind
                    Dlg_CheckDisc Check = new Dlg_CheckDisc(hwnd);
                    Check.ShowDialog();
                    Assert.False(Check.bIsBurnable);
                    Assert.True(Check.bIsSupport);

                    // BurnFlow ejects before the reminder: the next disc is blank
                    eRyImport.PostMessage(hwnd, 1528, 60219, 0);          // WP_EJECT_ODD
                    DateTime End = DateTime.Now.AddSeconds(10);
                    while (!File.ReadAllText(szMachine + "/machine.ini").Contains("Disc=Blank") && DateTime.Now < End)
                        Application.DoEvents();
                    Check = new Dlg_CheckDisc(hwnd);
                    Check.ShowDialog();
                    Assert.True(Check.bIsBurnable);

                    // Abort clears the engine: no burn class answers the next check
                    eRyImport.SendMessage(hwnd, 1528, 60220, 0);           // WP_BURN_CLEAR
                    Assert.Equal(4, eRyImport.SendMessage(hwnd, 1528, 60209, 0).ToInt32());   // LP_DISC_UNKNOWN
                }
            }, 60);
        }
    }
}
