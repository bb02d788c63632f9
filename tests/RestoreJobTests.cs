/*
 * Tests drive the Restore tab against a separately started engine process. The constructor copies
 * the sample machine, removes files an earlier run left, points WINHOST_ROOT at the copy, serves
 * the remoting service once per process, writes its URL to the registry and clears any password;
 * Dispose undoes each of these. OnRestoreTab starts the engine, waits for its window, and runs the
 * test body on an STA thread that holds a UserControl_Restore, while a 200 ms timer hands each
 * visible modal dialog to the test's Answer and records it in Seen. Tests then compare SeenTypes
 * with the expected dialog order and read the files the engine wrote.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Threading;
using System.Windows.Forms;
using Framework.PasswordCenter;
using Framework.PasswordCenter.Dialog;
using eRecoveryUI_V3;
using Microsoft.Win32;
using Xunit;

namespace eRecovery.Tests
{
    /// <summary>
    /// UI jobs U6-U9 from the Restore tab's buttons (UserControl_Restore) to the engine
    /// (eRecoveryMain, a child process) and its RestoreClass, with the administrator service
    /// stand-in served here, on a copy of the sample machine. The dialogs are answered as a user
    /// would. Runs under stubs/run, as root (the non-administrator case lowers the user).
    /// </summary>
    public class RestoreJobTests : IDisposable
    {
        /// <summary>
        /// Key holding the ServiceUrl value that the constructor sets and Dispose restores.
        /// </summary>
        private const string ERECOVERY_KEY = @"SOFTWARE\alririo\Empowering Technology 3.0\eRecovery";
        /// <summary>
        /// Static, so the channel is registered once per process; registering another channel under
        /// the same name would be refused.
        /// </summary>
        private static string s_szServiceUrl;
        private readonly string szMachine = Path.Combine(Path.GetTempPath(), "restore_" + Guid.NewGuid().ToString("N"));
        private readonly string szOldRoot = Environment.GetEnvironmentVariable("WINHOST_ROOT");
        /// <summary>
        /// The value before the constructor replaced it, or null if there was none.
        /// </summary>
        private readonly object OldServiceUrl;
        /// <summary>Type names of the dialogs the user met, in order.</summary>
        private readonly List<string> Seen = new List<string>();

        /// <summary>
        /// Changes the effective user of the whole process; returns 0 on success.
        /// </summary>
        [DllImport("libc")]
        private static extern int seteuid(uint uid);

        public RestoreJobTests()
        {
            string szSample = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../stubs/machine"));
            Process.Start("cp", "-a " + szSample + " " + szMachine).WaitForExit();
            // The restore test waits for shutdown.log and reads the other two files, so copies
            // from the sample would satisfy it before anything ran; File.Delete does nothing when
            // a file is absent.
            foreach (string szRunFile in new[] { "/shutdown.log", "/boot.ini", "/Harddisk0/Partition1/Restore.dat" })
                File.Delete(szMachine + szRunFile);          // left by runs on the sample machine
            Environment.SetEnvironmentVariable("WINHOST_ROOT", szMachine);
            if (s_szServiceUrl == null)
            {
                // the administrator service stand-in, served once per test run on a free port
                TcpServerChannel Channel = new TcpServerChannel("RestoreJobTests", 0);
                ChannelServices.RegisterChannel(Channel, false);
                // Singleton: one service object answers every call made during the run.
                RemotingConfiguration.RegisterWellKnownServiceType(typeof(eRecoveryService.eRecoveryService), "eRecoveryService", WellKnownObjectMode.Singleton);
                s_szServiceUrl = Channel.GetUrlsForUri("eRecoveryService")[0];
            }
            using (RegistryKey Key = Registry.LocalMachine.CreateSubKey(ERECOVERY_KEY))
            {
                OldServiceUrl = Key.GetValue("ServiceUrl");
                Key.SetValue("ServiceUrl", s_szServiceUrl);
            }
            // Passing false makes a missing key no error; each test starts without a password, so
            // the first press of the password button sets one rather than changing it.
            Registry.LocalMachine.DeleteSubKeyTree(PasswordFunctions.PASSWORD_KEY, false);
        }

        public void Dispose()
        {
            // Cleared again so a password set here does not reach the next test.
            Registry.LocalMachine.DeleteSubKeyTree(PasswordFunctions.PASSWORD_KEY, false);
            using (RegistryKey Key = Registry.LocalMachine.CreateSubKey(ERECOVERY_KEY))
            {
                if (OldServiceUrl != null)
                    Key.SetValue("ServiceUrl", OldServiceUrl);
                else
                    Key.DeleteValue("ServiceUrl", false);
            }
            Environment.SetEnvironmentVariable("WINHOST_ROOT", szOldRoot);
            Directory.Delete(szMachine, true);
        }

        #region Driving the Restore tab
        /// <summary>
        /// Starts the engine (eRecoveryMain) and runs Body on a UI thread holding the Restore tab,
        /// joined to the engine as MainForm joins them; every modal dialog that opens is given to
        /// Answer.
        /// </summary>
        private void OnRestoreTab(Func<Form, bool> Answer, Action<UserControl_Restore> Body)
        {
            Exception failure = null;
            int hEngine = 0;
            // Waits up to 100 × 100 ms = 10 s for an engine from an earlier test to close, since a
            // lookup by window title cannot tell two engines apart.
            for (int i = 0; i < 100 && eRyImport.FindWindow(null, "eRecovery Main") != 0; i++)
                Thread.Sleep(100);
            Assert.True(eRyImport.FindWindow(null, "eRecovery Main") == 0, "another engine is open on this display");
            // Started through mono from the test binary folder, without the shell, so HasExited
            // and ExitCode refer to the engine itself.
            using (Process Engine = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "eRecoveryMain.exe") + "\"") { UseShellExecute = false }))
            {
                // Polls up to 300 × 100 ms = 30 s, stopping early if the engine exits so its exit
                // code can be reported.
                for (int i = 0; i < 300 && hEngine == 0 && !Engine.HasExited; i++, Thread.Sleep(100))
                    hEngine = eRyImport.FindWindow(null, "eRecovery Main");
                Assert.True(hEngine != 0, Engine.HasExited ? "the engine exited with " + Engine.ExitCode : "no engine window");
                Thread ui = new Thread(() =>
                {
                    try
                    {
                        // The form and timer are disposed as soon as Body returns, which also
                        // stops the timer.
                        using (Form Main = new Form())
                        using (System.Windows.Forms.Timer User = new System.Windows.Forms.Timer { Interval = 200 })
                        {
                            UserControl_Restore Restore = new UserControl_Restore();
                            Main.Controls.Add(Restore);
                            Main.Show();
                            // The tab talks to the engine window found above; the other two
                            // settings are fixed for every test here.
                            Restore.eRyMainHwndValue = hEngine;
                            Restore.UsrCtlRestoreValue = true;
                            Restore.BitLockerValue = DISK_STATUS_ENUM.NON_BITLOCKER_DISK;
                            // Ticks run on this thread; while a button handler waits inside
                            // ShowDialog, the modal loop keeps pumping messages, so the timer
                            // still fires and answers that dialog.
                            User.Tick += (s, e) =>
                            {
                                // Snapshot with ToList, because answering can close forms and
                                // change OpenForms while it is walked.
                                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
                                {
                                    // An entry is added only when it differs from the last one, so
                                    // a dialog staying open over several ticks counts once.
                                    if (Seen.LastOrDefault() != f.GetType().Name + "#" + f.GetHashCode())
                                        Seen.Add(f.GetType().Name + "#" + f.GetHashCode());
                                    // Answer returns false for a dialog the test does not expect.
                                    if (!Answer(f))
                                        f.DialogResult = DialogResult.Cancel;   // not expected: the test's lists will tell
                                }
                            };
                            User.Start();
                            // Runs synchronously here; each Click blocks in ShowDialog until the
                            // timer's answer closes the dialog.
                            Body(Restore);
                        }
                    }
                    catch (Exception e)
                    {
                        failure = e;
                    }
                });
                ui.SetApartmentState(ApartmentState.STA);
                ui.IsBackground = true;
                ui.Start();
                bool bDone = ui.Join(TimeSpan.FromSeconds(120));
                // Posted before bDone is checked, so the engine is asked to close even when the UI
                // thread hung.
                eRyImport.PostMessage(hEngine, 16, 0, 0);                  // WM_CLOSE, as the UI closes it
                // Waits 10 s for the engine to exit on its own, then kills it.
                if (!Engine.WaitForExit(10000))
                    Engine.Kill();
                Assert.True(bDone, "UI thread hung");
            }
            // Rethrown only after the engine is gone, so a failed test does not leave an engine
            // behind.
            if (failure != null)
                throw new Exception("UI thread failed", failure);
        }

        private static void Click(UserControl_Restore Restore, string szButton)
        {
            // Calls the private handler named after the button with a null sender; e.g.
            // "imageButton_Password" invokes imageButton_Password_Click, and an exception from the
            // handler arrives wrapped in TargetInvocationException.
            typeof(UserControl_Restore).GetMethod(szButton + "_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Restore, new object[] { null, EventArgs.Empty });
        }

        private static Control Find(Form f, string szName)
        {
            // Searches every nested control and returns null when there is no match.
            return f.Controls.Find(szName, true).FirstOrDefault();
        }

        private static bool Press(Form f, string szButton)
        {
            // A missing control gives null here and an exception on the next line.
            System.Windows.Forms.Button Button = (System.Windows.Forms.Button)Find(f, szButton);
            // A disabled button is left alone, but the dialog still counts as answered.
            if (Button.Enabled)
                Button.PerformClick();
            // Returns true in every case, so Press can serve directly as an Answer result.
            return true;
        }

        private static bool Type(Form f, params string[] aryFields)
        {
            // Expects name and text pairs; e.g. ("textBox_Password", "second") fills one field,
            // and an odd count runs past the end.
            for (int i = 0; i < aryFields.Length; i += 2)
                Find(f, aryFields[i]).Text = aryFields[i + 1];
            return Press(f, "button_OK");
        }

        private static void PumpUntil(Func<bool> bDone, int nSeconds)
        {
            DateTime End = DateTime.Now.AddSeconds(nSeconds);
            while (!bDone() && DateTime.Now < End)
            {
                // DoEvents lets timer ticks and other window messages run while the test waits.
                Application.DoEvents();
                Thread.Sleep(50);
            }
        }

        private List<string> SeenTypes()
        {
            // Drops the hash part, leaving only the type names in the order they were met.
            return Seen.Select(s => s.Split('#')[0]).ToList();
        }

        /// <summary>INI file as "Section/Key" -> value.</summary>
        private static Dictionary<string, string> ReadIni(string szFile)
        {
            Dictionary<string, string> Values = new Dictionary<string, string>();
            string szSection = "";
            foreach (string szLine in File.ReadAllLines(szFile).Select(s => s.TrimEnd('\r')))
            {
                // Keys before any section header are stored under an empty section, as "/Key".
                if (szLine.StartsWith("["))
                    szSection = szLine.Trim('[', ']');
                else if (szLine.Contains("="))
                    Values[szSection + "/" + szLine.Substring(0, szLine.IndexOf('='))] = szLine.Substring(szLine.IndexOf('=') + 1);
            }
            return Values;
        }
        #endregion

        /// <summary>U9: the first press sets the password, the next one changes it.</summary>
        [Fact]
        public void PasswordSettingsSetThenChange()
        {
            // A setup dialog without an old-password field is the first-time form and sets
            // "first"; one with that field changes "first" to "second"; every CheckPassword gets
            // "second"; any other dialog is cancelled.
            OnRestoreTab(f => f is CheckPassword ? Type(f, "textBox_Password", "second")
                : f is PasswordSetupDialog && (Find(f, "textBox_OldPassword") == null
                ? Type(f, "textBox_NewPassword", "first", "textBox_ConfirmPassword", "first")
                : Type(f, "textBox_OldPassword", "first", "textBox_NewPassword", "second", "textBox_ConfirmPassword", "second")), Restore =>
            {
                Click(Restore, "imageButton_Password");
                Assert.True(new PasswordFunctions().PasswordExisted());
                Click(Restore, "imageButton_Password");
                // A separate check after the change: the timer types "second", so OK proves the
                // new password took effect.
                CheckPassword Check = new CheckPassword();
                Assert.Equal(DialogResult.OK, Check.ShowDialog());
            });
            Assert.Equal(new[] { "PasswordSetupDialog", "PasswordSetupDialog", "CheckPassword" }, SeenTypes());
        }

        /// <summary>U9 for a user who is not an administrator (the UI runs as nobody meanwhile).</summary>
        [Fact]
        public void PasswordSettingsNeedAnAdministrator()
        {
            OnRestoreTab(f => f is DLG_AccountError && Press(f, "button_OK"), Restore =>
            {
                // The call must succeed before the click, so the handler runs with the lowered
                // effective user.
                Assert.Equal(0, seteuid(65534));
                try
                {
                    Click(Restore, "imageButton_Password");
                }
                finally
                {
                    // Restored in finally, so the remaining code and later tests run as root even
                    // if the click throws.
                    seteuid(0);
                }
            });
            Assert.Equal(new[] { "DLG_AccountError" }, SeenTypes());
            // Refused for a non-administrator, no password was stored.
            Assert.False(new PasswordFunctions().PasswordExisted());
        }

        /// <summary>
        /// U6 and U7: a wrong password stops before anything is asked; the right one leads through
        /// the confirmation and the partition shown to the engine's restore: Restore.dat on the
        /// hidden partition, the boot set to it and a restart requested.
        /// </summary>
        [Theory]
        [InlineData("imageButton_RestoreFac", "FD_Info")]
        [InlineData("imageButton_RestoreUBK", "UBK_Info")]
        public void RestoreWritesRestoreDatSetsBootAndRestarts(string szButton, string szSource)
        {
            // Captured by Answer, so changing it mid-body changes how later dialogs are answered.
            string szPassword = "wrong", szPartition = null;
            OnRestoreTab(f =>
            {
                if (f is PasswordSetupDialog)
                    return Type(f, "textBox_NewPassword", "right", "textBox_ConfirmPassword", "right");
                if (f is CheckPassword)
                    return szPassword == "wrong" && Find(f, "label_Message").Text.Length != 0 ? Press(f, "button_Cancel") : Type(f, "textBox_Password", szPassword);
                if (f is Dlg_ConfirmRestore)
                    return Press(f, "button_OK");
                if (f is Dlg_RestorePartitionInfo)
                {
                    // Kept to check which partition the dialog offered.
                    szPartition = Find(f, "label_PartitionInfo").Text;
                    return Press(f, "button_OK");
                }
                // Anything else is cancelled and shows up in the dialog list.
                return false;
            }, Restore =>
            {
                Click(Restore, "imageButton_Password");
                Click(Restore, szButton);
                // After the wrong password nothing further was asked: only the setup and a single
                // CheckPassword.
                Assert.Equal(new[] { "PasswordSetupDialog", "CheckPassword" }, SeenTypes());
                szPassword = "right";
                Click(Restore, szButton);
                // Waits up to 30 s for shutdown.log, the last of the engine's steps.
                PumpUntil(() => File.Exists(szMachine + "/shutdown.log"), 30);
            });
            Assert.Equal(new[] { "PasswordSetupDialog", "CheckPassword", "CheckPassword", "Dlg_ConfirmRestore", "Dlg_RestorePartitionInfo" }, SeenTypes());
            Assert.Equal("Drive C: (OS)\nDisk 0, partition 2", szPartition);

            Dictionary<string, string> RestoreDat = ReadIni(szMachine + "/Harddisk0/Partition1/Restore.dat");
            // The source depends on the button pressed: FD_Info for the factory restore, UBK_Info
            // for the user backup.
            Assert.Equal(szSource, RestoreDat["eRecovery/Source"]);
            Assert.Equal("Yes", RestoreDat["Action/DirectRestore"]);
            Dictionary<string, string> Boot = ReadIni(szMachine + "/boot.ini");
            Assert.Equal("Harddisk0", Boot["Boot/BootDevice"]);
            Assert.Equal(@"\Device\Harddisk0\Partition1", Boot["Boot/ActivePartition"]);
            Assert.StartsWith("Win32Shutdown Flags=2 ", File.ReadAllLines(szMachine + "/shutdown.log").Single());
            Assert.False(Directory.Exists(szMachine + "/F"), "the hidden partition keeps its letter");
        }

        /// <summary>
        /// U6-U8 wait in Dlg_WaitKernelReady until the engine is ready; it ends then, also when its
        /// first poll comes before it is shown.
        /// </summary>
        [Fact]
        public void WaitForTheEngineEndsWhenItIsReady()
        {
            // Answer accepts the dialog without pressing anything, so only the dialog itself can
            // close it.
            OnRestoreTab(f => f is Dlg_WaitKernelReady, Restore =>
            {
                Dlg_WaitKernelReady Wait = new Dlg_WaitKernelReady(eRyImport.FindWindow(null, "eRecovery Main"));
                Thread.Sleep(1000);
                Wait.ShowDialog(Restore);
                // Reaching this line at all shows ShowDialog returned; a disposed dialog shows it
                // closed itself.
                Assert.True(Wait.IsDisposed);
            });
        }

        /// <summary>
        /// U8: the software disc is checked with the engine, the missing AutorunX extracted from the
        /// hidden partition, then AutorunX starts with Autorun.inf's open line.
        /// </summary>
        [Fact]
        public void ReinstallApplicationsStartsAutorunX()
        {
            string szLog = szMachine + "/C/ALRIRIO/Preload/AutoRun/AutorunX/AutorunX.log";
            // With the AutorunX folder gone, its log can only appear after extraction and start.
            Directory.Delete(Path.GetDirectoryName(szLog), true);
            OnRestoreTab(f => f is Dlg_CheckSWCD || f is Dlg_ExtractApp, Restore =>
            {
                Click(Restore, "imageButton_RestoreApp");
                // Waits up to 20 s for AutorunX to write its log.
                PumpUntil(() => File.Exists(szLog), 20);
            });
            Assert.EndsWith(@"AutorunX started: AutorunX\AutorunX.exe /Menu", File.ReadAllText(szLog).Trim());
        }
    }
}
