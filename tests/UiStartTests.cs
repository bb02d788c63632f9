using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using eRecoveryUI_V3;
using Xunit;

namespace eRecovery.Tests
{
    /// <summary>
    /// UI jobs U1 and U11: the main window as Program builds it starts the engine from the install
    /// folder in the registry (set by stubs/run), finds it, enables the Backup buttons, asks the D2D
    /// status for the Restore buttons, and closing the window ends the engine. Runs under stubs/run
    /// (Xvfb display, libwinpath/libuser32 preloaded) on a copy of the sample machine.
    /// </summary>
    public class UiStartTests : IDisposable
    {
        private readonly string szMachine = Path.Combine(Path.GetTempPath(), "uistart_" + Guid.NewGuid().ToString("N"));
        private readonly string szOldRoot = Environment.GetEnvironmentVariable("WINHOST_ROOT");

        public UiStartTests()
        {
            string szSample = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../stubs/machine"));
            Process.Start("cp", "-a " + szSample + " " + szMachine).WaitForExit();
            Environment.SetEnvironmentVariable("WINHOST_ROOT", szMachine);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("WINHOST_ROOT", szOldRoot);
            Directory.Delete(szMachine, true);
        }

        private static bool Enabled(Control Owner, string szButton)
        {
            return ((Control)Owner.GetType().GetField(szButton, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Owner)).Enabled;
        }

        private static Control Field(Form form, string szName)
        {
            return (Control)form.GetType().GetField(szName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        /// <summary>Pumps the UI thread until bDone holds or the time runs out.</summary>
        private static bool PumpUntil(Func<bool> bDone, int nSeconds)
        {
            DateTime end = DateTime.Now.AddSeconds(nSeconds);
            while (!bDone() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
            return bDone();
        }

        [Fact]
        public void MainWindowStartsEngineEnablesButtonsAndClosesIt()
        {
            Exception failure = null;
            Thread ui = new Thread(() =>
            {
                Form form = null;
                try
                {
                    form = Program.CreateMainForm(new string[0]);
                    Control backup = Field(form, "userControl_Backup1"), restore = Field(form, "userControl_Restore1");
                    Assert.False(Enabled(backup, "imageButton_BackupFac"));
                    Assert.False(Enabled(restore, "imageButton_RestoreApp"));
                    form.Show();

                    // U1: the engine window answers and the buttons follow.
                    Assert.True(PumpUntil(() => Enabled(backup, "imageButton_CreateUBK"), 60), "backup buttons never enabled");
                    foreach (string szButton in new[] { "imageButton_BackupFac", "imageButton_BackupApp", "imageButton_ManageUBK" })
                        Assert.True(Enabled(backup, szButton), szButton);
                    Assert.True(Enabled(restore, "imageButton_RestoreApp") && Enabled(restore, "imageButton_Password"));
                    int hwnd = eRyImport.FindWindow(null, "eRecovery Main");
                    bool bD2D = eRyImport.SendMessage(hwnd, 1524, 60020, 0).ToInt32() == 1;   // WP_GET_D2D_STATUS
                    Assert.True(PumpUntil(() => Enabled(restore, "imageButton_RestoreFac") == bD2D, 20), "restore buttons do not follow D2D");
                    PumpUntil(() => false, 1);
                    Assert.Equal(bD2D, Enabled(restore, "imageButton_RestoreFac"));
                    Assert.Equal(bD2D, Enabled(restore, "imageButton_RestoreUBK"));

                    // U11: closing the window ends the engine (its window goes away).
                    form.Close();
                    Assert.True(PumpUntil(() => eRyImport.FindWindow(null, "eRecovery Main") != hwnd, 30), "engine still running");
                }
                catch (Exception e)
                {
                    failure = e;
                }
                finally
                {
                    // A failed run must not leave its engine to the next test.
                    if (form != null && !form.IsDisposed)
                    {
                        form.Close();
                        PumpUntil(() => false, 2);
                    }
                }
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            Assert.True(ui.Join(TimeSpan.FromSeconds(150)), "UI thread hung");
            if (failure != null)
                throw new Exception("UI start failed", failure);
        }

        /// <summary>U1: a second eRecoveryUI exits at once while the first runs.</summary>
        [Fact]
        public void SecondStartExitsWhileTheFirstRuns()
        {
            ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "eRecoveryUI.exe") + "\"") { UseShellExecute = false };
            using (Process First = Process.Start(psi))
            {
                try
                {
                    Assert.True(PumpUntil(() => eRyImport.FindWindow(null, "eRecovery Main") != 0, 60), "the first UI started no engine");
                    using (Process Second = Process.Start(psi))
                        Assert.True(Second.WaitForExit(20000), "the second UI is still running");
                    Assert.False(First.HasExited);
                }
                finally
                {
                    First.Kill();
                    eRyImport.PostMessage(eRyImport.FindWindow(null, "eRecovery Main"), 16, 0, 0);   // WM_CLOSE
                }
            }
        }
    }
}
