/*
 * Drives MainForm on an STA thread with a temporary install folder: the registry's InstallPath is
 * pointed at a folder whose HelpFile/ERECOVERY.CHM is a shell script that creates a mark file, so
 * opening the help is seen as that file appearing. The test clicks the second tab by calling
 * Control.OnMouseDown through reflection and checks the raised index, page visibility and swapped
 * image, then presses the help button and waits for the mark. Private fields are read by
 * reflection, and the previous InstallPath is put back in a finally block, or removed if there was
 * none.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Framework.UIComponent;
using eRecoveryUI_V3;
using Microsoft.Win32;
using Xunit;

namespace eRecovery.Tests
{
    /// <summary>
    /// The framework stand-in as the UI uses it: MainForm's tab strip and its help button (U10).
    /// Runs under stubs/run (Xvfb display, registry and machine of the run).
    /// </summary>
    public class FrameworkTests
    {
        /// <summary>
        /// Same key for setting and restoring InstallPath; CreateSubKey creates it if it is
        /// missing.
        /// </summary>
        private const string ERECOVERY_KEY = @"SOFTWARE\alririo\Empowering Technology 3.0\eRecovery";

        /// <summary>
        /// Reads a private instance field by reflection; GetField returns null for an unknown name,
        /// so a misspelt name ends in a NullReferenceException.
        /// </summary>
        private static object Field(object Owner, string szName)
        {
            return Owner.GetType().GetField(szName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Owner);
        }

        /// <summary>
        /// Pumps the calling thread's messages every 50 ms so that handlers and timers of forms on
        /// it run; the final call to bDone lets a condition that turns true at the deadline still
        /// count.
        /// </summary>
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

        /// <summary>
        /// An exception thrown on the UI thread would not fail the test, so it is caught there and
        /// rethrown on the test thread, wrapped; a thread still running after 120 s fails the test
        /// as hung.
        /// </summary>
        private static void OnUiThread(Action Body)
        {
            Exception failure = null;
            Thread ui = new Thread(() =>
            {
                try { Body(); }
                catch (Exception e) { failure = e; }
            });
            // Windows Forms needs a single-threaded apartment for its windows and message loop.
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            Assert.True(ui.Join(TimeSpan.FromSeconds(120)), "UI thread hung");
            if (failure != null)
                throw new Exception("UI thread failed", failure);
        }

        [Fact]
        public void MainFormTabChangeAndHelpButton()
        {
            // The help file is an executable that leaves a mark; InstallPath points at its folder.
            string szInstall = Path.Combine(Path.GetTempPath(), "fwhelp_" + Guid.NewGuid().ToString("N"));
            string szMark = Path.Combine(szInstall, "opened");
            Directory.CreateDirectory(Path.Combine(szInstall, "HelpFile"));
            string szHelp = Path.Combine(szInstall, "HelpFile", "ERECOVERY.CHM");
            // A shebang script, so opening the help file runs it and leaves the mark.
            File.WriteAllText(szHelp, "#!/bin/sh\ntouch '" + szMark + "'\n");
            // Without the execute bit the script could not be run, and the mark would never
            // appear.
            Process.Start("chmod", "+x " + szHelp).WaitForExit();
            object oldInstall;
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(ERECOVERY_KEY))
            {
                // Kept so the finally block can put the machine's value back.
                oldInstall = key.GetValue("InstallPath");
                key.SetValue("InstallPath", szInstall);
            }
            try
            {
                OnUiThread(() =>
                {
                    MainForm form = new MainForm();
                    try
                    {
                        form.Show();
                        MainTab tab = (MainTab)Field(form, "mainTab_MainForm");
                        Framework.UIComponent.TabPage backup = (Framework.UIComponent.TabPage)Field(form, "tabPage_Backup");
                        Framework.UIComponent.TabPage restore = (Framework.UIComponent.TabPage)Field(form, "tabPage_Restore");
                        // -1 tells "no event" apart from a raised index of 0.
                        int nRaised = -1;
                        tab.TabPageChangedEvent += (sender, index) => nRaised = index;
                        // The reference is kept so NotSame can tell whether the handler replaced
                        // the image.
                        Image imgBefore = restore.TabImage;

                        // The user clicks the second tab's header.
                        typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
                            .Invoke(tab, new object[] { new MouseEventArgs(MouseButtons.Left, 1, tab.WidthOfTab * 3 / 2, tab.HeightOfTab / 2, 0) });
                        // The click at x = WidthOfTab * 3 / 2 lies inside the second header when
                        // tabs have equal width: with a width of 100 it is 150, between 100 and
                        // 200, so index 1.
                        Assert.Equal(1, nRaised);
                        Assert.True(restore.Visible && !backup.Visible);
                        Assert.NotSame(imgBefore, restore.TabImage);    // MainForm's handler swapped the tab images

                        // The caption's help button reaches MainForm.OnBtnHelp, which opens the help file.
                        ((System.Windows.Forms.Button)form.Controls.Find("btnHelp", true)[0]).PerformClick();
                        // The script runs in its own process, so the test pumps messages until the
                        // mark exists or 20 s pass.
                        Assert.True(PumpUntil(() => File.Exists(szMark), 20), "help file not opened");

                        // Let the form find the engine it started, so closing the form ends it.
                        PumpUntil(() => (int)Field(form, "eRyMainHwnd") != 0, 60);
                    }
                    finally
                    {
                        // Closed in finally so that a failed assertion still closes the form and,
                        // once eRyMainHwnd was found, the engine with it.
                        form.Close();
                    }
                });
            }
            finally
            {
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(ERECOVERY_KEY))
                {
                    // A value of null means there was none before, so it is deleted instead of
                    // being set.
                    if (oldInstall != null)
                        key.SetValue("InstallPath", oldInstall);
                    else
                        key.DeleteValue("InstallPath", false);
                }
                Directory.Delete(szInstall, true);
            }
        }
    }
}
