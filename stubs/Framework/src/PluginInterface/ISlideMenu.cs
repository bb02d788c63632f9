// Stand-in for the maker's UI framework: Framework.PluginInterface, the contract between the
// launcher (host) and a slide-menu plug-in.
using System;
using System.Collections.Generic;
using System.Drawing;
using Framework.UIComponent;

namespace Framework.PluginInterface
{
    /// <summary>
    /// Launcher area a plug-in belongs to.
    /// </summary>
    public enum UILayoutEnum
    {
        ERECOVER
    }

    /// <summary>
    /// What the host must refresh for an update.
    /// </summary>
    public enum UpdateObject
    {
        UI
    }

    public class UpdateEventArgs : EventArgs
    {
        public readonly int ID;
        public readonly List<UpdateObject> UpdateObjects = new List<UpdateObject>();

        public UpdateEventArgs(int id)
        {
            ID = id;
        }
    }

    public delegate void UpdateHandler(object sender, UpdateEventArgs e);

    /// <summary>
    /// A launcher slide menu: the host reads Menu once Ready, then shows it at a point of the
    /// docked edge, hides and closes it; the plug-in raises OnUpdateMenu when the host must refresh.
    /// </summary>
    public interface ISlideMenu
    {
        int ID { get; }
        UILayoutEnum Type { get; }
        BaseMenu Menu { get; }
        bool Ready { get; }
        void ShowMenu(uint edge, Point startPostion);
        void HideMenu();
        void CloseMenu();
        event UpdateHandler OnUpdateMenu;
    }
}
