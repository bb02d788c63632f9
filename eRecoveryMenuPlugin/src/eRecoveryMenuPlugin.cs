/*
 * Adapts the recovery menu form to the host's slide-menu plugin interface. A one-shot timer marks
 * the plugin ready about a second after construction and raises OnUpdateMenu once, asking for a UI
 * update. The form is created lazily through Menu, and ShowMenu, HideMenu and CloseMenu act only
 * on a form that already exists.
 */
using System;
using System.Windows.Forms;
using Framework.PluginInterface;
using Framework.Library;
using System.Drawing;
using Framework.UIComponent;

namespace eRecoveryMenuPlugin
{
    /// <summary>
    /// Summary description for eRecoveryMenuPlugin.
    /// </summary>
    public class eRecoveryMenuPlugin : ISlideMenu
    {

		#region Constructor
		public eRecoveryMenuPlugin()
		{
            // A WinForms timer, so the tick runs on the UI thread once its message loop is
            // running.
            timer = new Timer();
            timer.Interval = 1000;
            timer.Tick += new EventHandler(timer_Tick);
            timer.Enabled = true;
		}
		#endregion

        #region Events
        public event UpdateHandler OnUpdateMenu;
        #endregion


        private Timer timer;
        private void timer_Tick(object sender, EventArgs e)
        {
            // Disabled first so the tick happens only once; Ready stays false until then.
            timer.Enabled = false;
            ready = true;
            if (this.OnUpdateMenu != null)
            {
                // The update names this plugin by its ID and asks only for the UI to be updated.
                UpdateEventArgs arg = new UpdateEventArgs(id);
                arg.UpdateObjects.Add(UpdateObject.UI);
                OnUpdateMenu(this, arg);
            }
        }
        

        #region Properties
        private readonly int id = 7000;
        public int ID
        {
            get { return id; }
        }

        UILayoutEnum type = UILayoutEnum.ERECOVER;
        public UILayoutEnum Type
        {
            get
            {
                return type;
            }
        }
        #endregion

        Framework.UIComponent.BaseMenu menu;
        public Framework.UIComponent.BaseMenu Menu
        {
            get
            {
                if (menu == null)
                {
                    menu = new eRecoveryMenu();
                    // Clearing the field on Dispose lets the next Menu access build a fresh form.
                    menu.Disposed += new EventHandler(menu_Disposed);
                }
                return menu;
            }
        }
        void menu_Disposed(object sender, EventArgs e)
        {
            menu = null;
        }

        bool ready;
        public bool Ready
        {
            get
            {
                return ready;
            }
        }


        /// <summary>
        /// Does nothing until Menu has been read at least once; the inside layout is always Left.
        /// </summary>
        public void ShowMenu(uint edge, Point startPostion) 
        {
            if (menu != null)
            {
                menu.Location = startPostion;
                menu.ShowMenu(edge, BaseMenu.InsideLayout.Left);
            }
        }
        public void HideMenu()
        {
            if (menu != null)
            {
                menu.HideMenu();
            }
        }
        public void CloseMenu()
        {
            if (menu != null)
            {
                // Disposing raises menu_Disposed, which clears the field.
                menu.Dispose();
            }
        }
    }

}
