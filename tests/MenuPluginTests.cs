/*
 * Tests drive the menu plug-in on a private copy of the sample machine. The constructor copies the
 * machine into a temp folder, adds a drive B and points WINHOST_ROOT at the copy; Dispose restores
 * the variable and deletes the copy. SetLastBackup plants LastBackupTime.ini files, with DaysAgo
 * supplying Unix-second timestamps. ShowMenu runs the plug-in on its own STA thread with a message
 * loop, shows the menu when the plug-in reports an update, and returns the title text or rethrows
 * whatever failed on that thread.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Framework.PluginInterface;
using Framework.UIComponent;
using Microsoft.Win32;
using Xunit;

namespace eRecovery.Tests
{
    /// <summary>
    /// Plug-in job M1 through eRecoveryMenuPlugin as the launcher drives it (ready and update event,
    /// Menu, ShowMenu), on a copy of the sample machine with LastBackupTime.ini files on its drives.
    /// Runs under stubs/run.
    /// </summary>
    public class MenuPluginTests : IDisposable
    {
        /// <summary>
        /// Registry key whose BaseFolder value the button test replaces and then puts back.
        /// </summary>
        private const string FRAMEWORK_KEY = @"SOFTWARE\alririo\Empowering Technology 3.0\Framework";
        /// <summary>
        /// A fresh folder name per test instance, so tests never share or inherit a machine copy.
        /// </summary>
        private readonly string szMachine = Path.Combine(Path.GetTempPath(), "menu_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Captured before the constructor overrides it; it may be null, in which case Dispose
        /// removes the variable again.
        /// </summary>
        private readonly string szOldRoot = Environment.GetEnvironmentVariable("WINHOST_ROOT");

        public MenuPluginTests()
        {
            // The sample machine lies two folders above the test binaries.
            string szSample = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../stubs/machine"));
            // Waiting for cp matters: WINHOST_ROOT must not point at a half-copied tree.
            Process.Start("cp", "-a " + szSample + " " + szMachine).WaitForExit();
            Directory.CreateDirectory(szMachine + "/B");          // one more drive, scanned before D:
            Environment.SetEnvironmentVariable("WINHOST_ROOT", szMachine);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("WINHOST_ROOT", szOldRoot);
            Directory.Delete(szMachine, true);
        }

        private void SetLastBackup(string szDrive, string szValue)
        {
            string szFolder = szMachine + "/" + szDrive + "/erData/erUBK_Folder/IMAGES";
            Directory.CreateDirectory(szFolder);
            // CRLF lines with a [Backup] section; the value is written verbatim, so non-numeric
            // text can be planted too.
            File.WriteAllText(szFolder + "/LastBackupTime.ini", "[Backup]\r\nLastBackup=" + szValue + "\r\n");
        }

        private static string DaysAgo(int nDays)
        {
            // nDays whole days plus one more minute before now; e.g. nDays 3 at now T gives T -
            // 259260.
            return (DateTimeOffset.UtcNow.ToUnixTimeSeconds() - nDays * 86400L - 60).ToString();
        }

        /// <summary>
        /// Loads the plug-in and, on its update, shows its menu as the launcher does; returns the
        /// menu's title. Pressed runs with the menu shown.
        /// </summary>
        private static string ShowMenu(Action<BaseMenu> Pressed = null)
        {
            // Both are written on the UI thread and read only after Join has returned.
            string szTitle = null;
            Exception failure = null;
            Thread ui = new Thread(() =>
            {
                Form Host = new Form();        // the launcher's own window, whose loop the plug-in's timer needs
                ISlideMenu Plugin = new eRecoveryMenuPlugin.eRecoveryMenuPlugin();
                // The handler does the whole job and then closes Host, which ends Application.Run
                // and with it the thread.
                Plugin.OnUpdateMenu += (sender, e) =>
                {
                    try
                    {
                        // The event must carry this plug-in's own ID, and the plug-in must be
                        // ready before Menu is read.
                        Assert.True(e.ID == Plugin.ID && Plugin.Ready);
                        BaseMenu Menu = Plugin.Menu;
                        Plugin.ShowMenu(BaseMenu.EDGE_RIGHT, new System.Drawing.Point(800, 200));
                        Assert.True(Menu.Visible);
                        // Searched by control name through all nested controls; if none is found,
                        // [0] throws and the catch keeps the failure.
                        szTitle = Menu.Controls.Find("titleLabel", true)[0].Text;
                        if (Pressed != null)
                            Pressed(Menu);
                        Plugin.CloseMenu();
                    }
                    catch (Exception ex)
                    {
                        // Kept rather than thrown into the message loop, then rethrown on the test
                        // thread once the UI thread has ended.
                        failure = ex;
                    }
                    // Runs after a failure too, so the loop always ends and Join does not wait out
                    // the full minute.
                    Host.Close();
                };
                Application.Run(Host);
            });
            // Windows Forms needs a single-threaded apartment.
            ui.SetApartmentState(ApartmentState.STA);
            // A hung UI thread then cannot keep the test process alive after the 60-second Join
            // gives up.
            ui.IsBackground = true;
            ui.Start();
            Assert.True(ui.Join(TimeSpan.FromSeconds(60)), "UI thread hung");
            if (failure != null)
                throw new Exception("UI thread failed", failure);
            return szTitle;
        }

        [Fact]
        public void NoBackupAndTheButtonStartsTheUserBackup()
        {
            // BaseFolder points at a folder of the machine whose eRecoveryUI.exe notes how it was started
            string szUI = szMachine + "/C/Launch/eRecovery/eRecoveryUI.exe", szMark = szMachine + "/C/Launch/started";
            Directory.CreateDirectory(Path.GetDirectoryName(szUI));
            // The script writes its working directory and arguments into the mark file, which the
            // last assertion reads.
            File.WriteAllText(szUI, "#!/bin/sh\necho \"$PWD $*\" > '" + szMark + "'\n");
            Process.Start("chmod", "+x '" + szUI + "'").WaitForExit();
            object OldBase;
            using (RegistryKey Key = Registry.LocalMachine.CreateSubKey(FRAMEWORK_KEY))
            {
                // May be null when the value did not exist; the finally block then deletes it
                // instead of restoring it.
                OldBase = Key.GetValue("BaseFolder");
                Key.SetValue("BaseFolder", @"C:\Launch");
            }
            try
            {
                Assert.Equal("No Backup", ShowMenu(Menu =>
                {
                    ((System.Windows.Forms.Button)Menu.Controls.Find("button", true)[0]).PerformClick();
                    // Waits up to 200 × 50 ms = 10 s for the launch, while the menu is still
                    // shown.
                    for (int i = 0; i < 200 && !File.Exists(szMark); i++)
                        Thread.Sleep(50);
                }));
            }
            finally
            {
                using (RegistryKey Key = Registry.LocalMachine.CreateSubKey(FRAMEWORK_KEY))
                {
                    if (OldBase != null)
                        Key.SetValue("BaseFolder", OldBase);
                    else
                        Key.DeleteValue("BaseFolder", false);
                }
            }
            Assert.EndsWith("/Launch/eRecovery /UBK", File.ReadAllText(szMark).Trim());      // in its folder, with /UBK
        }

        [Fact]
        public void DaysSinceTheNewestBackupOfAllDrives()
        {
            // Three drives, with drive B scanned first but not the newest; the expected title
            // takes the smallest age, 3 days from D, rather than the first or last drive read.
            SetLastBackup("B", DaysAgo(10));
            SetLastBackup("D", DaysAgo(3));
            SetLastBackup("E", DaysAgo(5));
            Assert.Equal("It has been 3 days since your last eRecovery backup", ShowMenu());
        }

        [Fact]
        public void NonNumericLastBackupShowsNoBackup()
        {
            // An unparsable value gives the same title as having no file at all.
            SetLastBackup("D", "yesterday");
            Assert.Equal("No Backup", ShowMenu());
        }
    }
}
