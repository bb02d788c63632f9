// Stand-in for the maker's UI framework: Framework.UIComponent.BaseMenu, the borderless pop-up
// window of a launcher slide menu. The launcher sets Location to the point it starts from and
// calls ShowMenu with the screen edge it is docked to.
using System.Drawing;
using System.Windows.Forms;

namespace Framework.UIComponent
{
    public class BaseMenu : Form
    {
        /// <summary>
        /// Screen edges (as the Windows ABE_ values) a launcher can be docked to.
        /// </summary>
        public const uint EDGE_LEFT = 0, EDGE_TOP = 1, EDGE_RIGHT = 2, EDGE_BOTTOM = 3;

        /// <summary>
        /// Side of the start point the menu opens towards, along the docked edge.
        /// </summary>
        public enum InsideLayout
        {
            Left,
            Right,
            Up,
            Down
        }

        public BaseMenu()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            TopMost = true;
            BackColor = Color.FromArgb(2, 41, 68);
        }

        /// <summary>
        /// Name of the application the menu belongs to (the window title).
        /// </summary>
        public string AppName
        {
            get { return Text; }
            set { Text = value; }
        }

        /// <summary>
        /// Opens the menu beside the start point: away from the docked edge, and towards
        /// insideLayout along it; kept on the screen.
        /// </summary>
        public virtual void ShowMenu(uint edge, InsideLayout insideLayout)
        {
            Point ptStart = Location;
            int nX = ptStart.X, nY = ptStart.Y;
            if (edge == EDGE_RIGHT || ((edge == EDGE_TOP || edge == EDGE_BOTTOM) && insideLayout == InsideLayout.Left))
            {
                nX -= Width;
            }
            if (edge == EDGE_BOTTOM || ((edge == EDGE_LEFT || edge == EDGE_RIGHT) && insideLayout == InsideLayout.Up))
            {
                nY -= Height;
            }
            Rectangle rcScreen = Screen.FromPoint(ptStart).WorkingArea;
            nX = System.Math.Max(rcScreen.Left, System.Math.Min(nX, rcScreen.Right - Width));
            nY = System.Math.Max(rcScreen.Top, System.Math.Min(nY, rcScreen.Bottom - Height));
            Location = new Point(nX, nY);
            Show();
        }

        public virtual void HideMenu()
        {
            Hide();
        }
    }
}
