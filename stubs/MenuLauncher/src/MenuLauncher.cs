// Stands in for the framework's launcher, a host program not in this repo: it loads the eRecovery
// slide-menu plug-in (an ISlideMenu) as the launcher does, waits for the plug-in's update event,
// reads its menu and shows it at the launcher's point on the right screen edge, so that the user
// can see the menu and press its button. Run: stubs/run MenuLauncher.exe (it ends when the menu
// window closes, or with Ctrl+C).
using System;
using System.Drawing;
using System.Windows.Forms;
using Framework.PluginInterface;
using Framework.UIComponent;

namespace MenuLauncher
{
    static class MenuLauncher
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            ISlideMenu Plugin = new eRecoveryMenuPlugin.eRecoveryMenuPlugin();
            Plugin.OnUpdateMenu += (sender, e) =>
            {
                if (!Plugin.Ready)
                {
                    return;
                }
                BaseMenu Menu = Plugin.Menu;
                Menu.FormClosed += (s, a) => Application.ExitThread();
                Rectangle rcScreen = Screen.PrimaryScreen.WorkingArea;
                Plugin.ShowMenu(BaseMenu.EDGE_RIGHT, new Point(rcScreen.Right, rcScreen.Top + rcScreen.Height / 3));
            };
            Application.Run();
        }
    }
}
