using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using eRecoveryUI_V3;
using Microsoft.Win32;
using Xunit;

namespace eRecovery.Tests
{
    /// <summary>
    /// UI jobs U4 (create a user backup) and U5 (manage user backups) from the Backup tab's buttons
    /// (UserControl_Backup) through the engine (eRecoveryMain, a child process), its BackupClass and
    /// BurnUBKClass, the BackupMachine.exe stand-in, the burner and the administrator service (a
    /// child process), on a copy of the sample machine. The dialogs are answered as a user would.
    /// Runs under stubs/run.
    /// </summary>
    public class UserBackupJobTests : IDisposable
    {
        private const string ERECOVERY_KEY = @"SOFTWARE\alririo\Empowering Technology 3.0\eRecovery";
        private readonly string szMachine = Path.Combine(Path.GetTempPath(), "ubk_" + Guid.NewGuid().ToString("N"));
        private readonly string szOldRoot = Environment.GetEnvironmentVariable("WINHOST_ROOT");
        private readonly object OldServiceUrl;
        private readonly Process Service;
        /// <summary>Type names of the modal dialogs the user met, in order.</summary>
        private readonly List<string> Seen = new List<string>();
        private readonly HashSet<Form> SeenForms = new HashSet<Form>();
        /// <summary>Whether the type page offered an incremental backup, each time it went on.</summary>
        private readonly List<bool> IncrementalOffered = new List<bool>();

        private string szImages { get { return szMachine + "/D/erData/erUBK_Folder/IMAGES/"; } }

        public UserBackupJobTests()
        {
            string szSample = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../stubs/machine"));
            Process.Start("cp", "-a " + szSample + " " + szMachine).WaitForExit();
            foreach (string szRun in Directory.GetFileSystemEntries(szMachine + "/CdRom0").Where(s => !s.EndsWith("readme.txt")))
                Process.Start("rm", "-rf " + szRun).WaitForExit();     // discs burned by runs on the sample machine
            Environment.SetEnvironmentVariable("WINHOST_ROOT", szMachine);
            TcpListener Listener = new TcpListener(IPAddress.Loopback, 0);
            Listener.Start();
            int nPort = ((IPEndPoint)Listener.LocalEndpoint).Port;
            Listener.Stop();
            using (RegistryKey Key = Registry.LocalMachine.CreateSubKey(ERECOVERY_KEY))
            {
                OldServiceUrl = Key.GetValue("ServiceUrl");
                Key.SetValue("ServiceUrl", "tcp://localhost:" + nPort + "/eRecoveryService");
            }
            Service = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "eRecoveryService.exe") + "\"") { UseShellExecute = false });
            for (int i = 0; i < 100; i++, Thread.Sleep(100))
                try { new TcpClient("127.0.0.1", nPort).Close(); break; } catch (SocketException) { }
        }

        public void Dispose()
        {
            Service.Kill();
            using (RegistryKey Key = Registry.LocalMachine.CreateSubKey(ERECOVERY_KEY))
            {
                if (OldServiceUrl != null) Key.SetValue("ServiceUrl", OldServiceUrl);
                else Key.DeleteValue("ServiceUrl", false);
            }
            Environment.SetEnvironmentVariable("WINHOST_ROOT", szOldRoot);
            Directory.Delete(szMachine, true);
        }

        #region Driving the Backup tab
        /// <summary>
        /// Starts the engine and runs Body on a UI thread holding the Backup tab joined to it, as
        /// MainForm joins them; every modal dialog that is open is given to Answer every 200 ms
        /// (false: not expected, it is cancelled).
        /// </summary>
        private void OnBackupTab(Func<Form, bool> Answer, Action<UserControl_Backup> Body)
        {
            Exception failure = null;
            int hEngine = 0;
            using (Process Engine = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "eRecoveryMain.exe") + "\"") { UseShellExecute = false }))
            {
                for (int i = 0; i < 300 && hEngine == 0 && !Engine.HasExited; i++, Thread.Sleep(100))
                    hEngine = eRyImport.FindWindow(null, "eRecovery Main");
                Assert.True(hEngine != 0, "no engine window");
                Thread ui = new Thread(() =>
                {
                    try
                    {
                        using (Form Main = new Form())
                        using (System.Windows.Forms.Timer User = new System.Windows.Forms.Timer { Interval = 200 })
                        {
                            UserControl_Backup Backup = new UserControl_Backup();
                            Main.Controls.Add(Backup);
                            Main.Show();
                            Backup.eRyMainHwndValue = hEngine;
                            Backup.BitLockerValue = DISK_STATUS_ENUM.NON_BITLOCKER_DISK;
                            User.Tick += (s, e) =>
                            {
                                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && !f.InvokeRequired).ToList())
                                {
                                    if (SeenForms.Add(f))
                                        Seen.Add(f.GetType().Name);
                                    if (!Answer(f))
                                        f.DialogResult = DialogResult.Cancel;
                                }
                            };
                            User.Start();
                            Body(Backup);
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
                bool bDone = ui.Join(TimeSpan.FromSeconds(180));
                eRyImport.PostMessage(hEngine, 16, 0, 0);                  // WM_CLOSE, as the UI closes it
                if (!Engine.WaitForExit(10000))
                    Engine.Kill();
                Assert.True(bDone, "UI thread hung after " + string.Join(", ", Seen));
            }
            if (failure != null)
                throw new Exception("UI thread failed", failure);
        }

        private static void Click(UserControl_Backup Backup, string szButton)
        {
            typeof(UserControl_Backup).GetMethod(szButton + "_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Backup, new object[] { null, EventArgs.Empty });
        }

        private static Control Find(Form f, string szName)
        {
            return f.Controls.Find(szName, true).First();
        }

        /// <summary>Presses the button once it is enabled.</summary>
        private static bool Press(Form f, string szButton)
        {
            System.Windows.Forms.Button Button = (System.Windows.Forms.Button)Find(f, szButton);
            if (Button.Enabled)
                Button.PerformClick();
            return true;
        }

        /// <summary>
        /// Answers the create-user-backup wizard: the type on D: (once the engine has listed its
        /// backup points), the name, the reminder, and the success dialog.
        /// </summary>
        private bool CreateAnswer(Form f, bool bIncremental, string szName)
        {
            if (f is Wizard_CreateUserBackup)
            {
                if (Find(f, "button_Next").Enabled)
                {
                    IncrementalOffered.Add(Find(f, "radioButton_Incremental").Enabled);
                    ((RadioButton)Find(f, bIncremental ? "radioButton_Incremental" : "radioButton_Full")).Checked = true;
                    Press(f, "button_Next");
                }
                return true;
            }
            if (f is Wizard_NewSnapShot)
            {
                Find(f, "textBox_UBKName").Text = szName;
                return Press(f, "button_Next");
            }
            return f is Wizard_Reminder ? Press(f, "button_Next")
                : f is DLG_Backup_Success ? Press(f, "button_OK")
                : f is Wizard_BackupProgress;
        }

        private void CreateBackups(params string[] aryNames)
        {
            OnBackupTab(f => CreateAnswer(f, File.Exists(szImages + "erUBK30.001"), aryNames[Math.Min(Seen.Count(s => s == "DLG_Backup_Success"), aryNames.Length - 1)]), Backup =>
            {
                foreach (string szName in aryNames)
                    Click(Backup, "imageButton_CreateUBK");
            });
        }

        private static string[] Rows(Form f)
        {
            return ((System.Windows.Forms.ListView)Find(f, "listView_BackupHistory")).Items.Cast<System.Windows.Forms.ListViewItem>()
                .Select(Item => string.Join("|", Item.SubItems.Cast<System.Windows.Forms.ListViewItem.ListViewSubItem>().Select(s => s.Text))).ToArray();
        }

        private static void Select(Form f, int nRow)
        {
            ((System.Windows.Forms.ListView)Find(f, "listView_BackupHistory")).Items[nRow].Selected = true;
        }
        #endregion

        /// <summary>
        /// U4: a full backup named by the user goes to D:, then an incremental one after it; each
        /// runs with progress and ends in the success dialog.
        /// </summary>
        [Fact]
        public void FullThenIncrementalBackupToD()
        {
            CreateBackups("Before update", "After update");
            string[] aryOne = { "Wizard_CreateUserBackup", "Wizard_NewSnapShot", "Wizard_Reminder", "Wizard_BackupProgress", "DLG_Backup_Success" };
            Assert.Equal(aryOne.Concat(aryOne), Seen);
            // an incremental backup is offered only where there is one to build on
            Assert.Equal(new[] { false, true }, IncrementalOffered);
            Assert.True(File.Exists(szImages + "erUBK30.001") && File.Exists(szImages + "erUBK30.002"));
            Assert.True(File.Exists(szImages + "LastBackupTime.ini"));
        }

        /// <summary>U4: with too little free space on D: the name page says so and cannot go on.</summary>
        [Fact]
        public void TooLittleFreeSpaceIsReported()
        {
            string szIni = File.ReadAllText(szMachine + "/machine.ini");
            File.WriteAllText(szMachine + "/machine.ini", szIni.Replace("SizeMB=51200", "SizeMB=1"));
            using (FileStream Big = File.Create(szMachine + "/C/big.dat")) Big.SetLength(5L << 20);
            bool bReported = false;
            OnBackupTab(f =>
            {
                if (f is Wizard_NewSnapShot)
                {
                    bReported = Find(f, "labNotEnoughSpace").Visible && Find(f, "labNotEnoughSpace").Text.Length != 0 && !Find(f, "button_Next").Enabled;
                    return Press(f, "button_Cancel");
                }
                return CreateAnswer(f, false, "Too big");
            }, Backup => Click(Backup, "imageButton_CreateUBK"));
            Assert.True(bReported);
            Assert.Equal(new[] { "Wizard_CreateUserBackup", "Wizard_NewSnapShot" }, Seen);
            Assert.False(Directory.Exists(szImages));
        }

        /// <summary>U4: a backup the imaging engine cannot make ends in the failure dialog.</summary>
        [Fact]
        public void FailedBackupShowsTheFailureDialog()
        {
            CreateBackups("Full");
            Seen.Clear();
            OnBackupTab(f =>
            {
                if (f is Wizard_Reminder)
                    Directory.CreateDirectory(szImages + "erUBK30.002");   // the engine cannot write its next part
                return f is Dlg_BackupFail ? Press(f, "btnOK") : CreateAnswer(f, true, "Doomed");
            }, Backup => Click(Backup, "imageButton_CreateUBK"));
            Assert.Equal(new[] { "Wizard_CreateUserBackup", "Wizard_NewSnapShot", "Wizard_Reminder", "Wizard_BackupProgress", "Dlg_BackupFail" }, Seen);
        }

        /// <summary>
        /// U5: the manage wizard lists D: and its points with time and size; rename changes a name
        /// in the list, delete removes a point.
        /// </summary>
        [Fact]
        public void ManageListsRenamesAndDeletes()
        {
            CreateBackups("First", "Second");
            Seen.Clear();
            List<string[]> Lists = new List<string[]>();
            string szDrive = null;
            OnBackupTab(f =>
            {
                if (f is Wizard_ManageUserBackup)
                {
                    string[] aryRows = Rows(f);
                    if (aryRows.Length == 0 || Lists.Count != 0 && Lists.Last().SequenceEqual(aryRows))
                        return true;                                // the engine has not answered yet
                    Lists.Add(aryRows);
                    szDrive = Find(f, "comboBox_Backup").Text;
                    if (Lists.Count == 3)
                        return false;                               // done: close the wizard
                    Select(f, 1);
                    // pressed after this tick: its dialogs need the next ones
                    string szButton = Lists.Count == 1 ? "button_Rename" : "button_Delete";
                    f.BeginInvoke((Action)(() => Press(f, szButton)));
                    return true;
                }
                if (f is DLG_RenameBackupPoint)
                {
                    Find(f, "textBox_NewName").Text = "Renamed";
                    return Press(f, "button_OK");
                }
                return f is DLG_DeleteBackupPoint ? Press(f, "button_Yes") : f is DLG_DelBKWait;
            }, Backup => Click(Backup, "imageButton_ManageUBK"));

            Assert.Equal(3, Lists.Count);
            Assert.Equal("DATA (D:)", szDrive);
            string[] aryFirst = Lists[0][0].Split('|'), arySecond = Lists[0][1].Split('|');
            Assert.Equal(new[] { "First", "Second" }, Lists[0].Select(s => s.Split('|')[0]));
            Assert.InRange(DateTime.ParseExact(aryFirst[1], "yyyy/MM/dd HH:mm:ss", null), DateTime.Now.AddMinutes(-5), DateTime.Now);
            Assert.Equal(new[] { "0.00GB", "Full" }, aryFirst.Skip(2));
            Assert.Equal(new[] { "0.00GB", "Fast" }, arySecond.Skip(2));
            Assert.Equal(new[] { "First", "Renamed" }, Lists[1].Select(s => s.Split('|')[0]));
            Assert.Equal(new[] { Lists[0][0] }, Lists[2]);
        }

        /// <summary>U5: "Burn disc" burns the user backup of D: to the blank disc of the burner.</summary>
        [Fact]
        public void BurnDiscBurnsTheUserBackup()
        {
            CreateBackups("To disc");
            OnBackupTab(f => f is Wizard_ManageUserBackup ? Rows(f).Length == 0 || Press(f, "button_BurnDisc")
                : f is Wizard_BurnSelection ? Press(f, "button_Next")
                : f is Dlg_BurnSuccess ? Press(f, "button_OK")
                : f is Wizard_BurnProgress, Backup => Click(Backup, "imageButton_ManageUBK"));
            // (Dlg_CheckDisc closes itself as soon as it is shown)
            Assert.Equal(new[] { "Wizard_ManageUserBackup", "Wizard_BurnSelection", "Wizard_BurnProgress", "Dlg_BurnSuccess" }, Seen.Skip(5));
            Assert.Equal(File.ReadAllBytes(szImages + "erUBK30.001"), File.ReadAllBytes(szMachine + "/CdRom0/MyBackup1/erData/erUBK_Folder/IMAGES/erUBK30.001"));
        }

        /// <summary>
        /// U5: an image part larger than a CD, last in the burn order, gets a CD of its own in the
        /// count the burn selection shows.
        /// </summary>
        [Fact]
        public void BurnDiscCountsAPartLargerThanACdOnACdOfItsOwn()
        {
            CreateBackups("Big");
            using (FileStream Part = File.Create(szImages + "erUBK30.002")) Part.SetLength(800L << 20);
            string szCount = null;
            OnBackupTab(f =>
            {
                if (f is Wizard_BurnSelection)
                    szCount = Find(f, "label_CDDVDCount").Text;
                return f is Wizard_ManageUserBackup && szCount == null && (Rows(f).Length == 0 || Press(f, "button_BurnDisc"));
            }, Backup => Click(Backup, "imageButton_ManageUBK"));
            Assert.Equal("You need 2 CD(s) or 1 DVD(s).", szCount);
        }

        /// <summary>U4: the name page takes 1 to 30 characters, not all blank.</summary>
        [Theory]
        [InlineData("", false)]
        [InlineData("   ", false)]
        [InlineData("123456789012345678901234567890", true)]
        [InlineData("1234567890123456789012345678901", false)]
        public void BackupNameMustHave1To30Characters(string szName, bool bAccepted)
        {
            using (Wizard_NewSnapShot Wizard = new Wizard_NewSnapShot(0, Point.Empty, new Size(475, 370), BACKUP_POINT_TYPE_ENUM.FULL_BACKUP, 1024, 2048, "Old"))
            {
                Find(Wizard, "textBox_UBKName").Text = szName;
                Assert.Equal(bAccepted, Find(Wizard, "button_Next").Enabled);
                typeof(Wizard_NewSnapShot).GetMethod("button_Next_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Wizard, new object[] { null, EventArgs.Empty });
                Assert.Equal(bAccepted ? DialogResult.OK : DialogResult.None, Wizard.DialogResult);
                Assert.Equal(bAccepted ? szName : "Old", Wizard.outUserBackupName);
            }
        }
    }
}
