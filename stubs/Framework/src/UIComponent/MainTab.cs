// Stand-in for the maker's UI framework: Framework.UIComponent.MainTab, a tab strip over its
// TabPages. It paints one header per page (TabImage and TabName), shows the selected page and
// raises TabPageChangedEvent with the new index when the user picks another tab.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Framework.UIComponent
{
    public delegate void TabPageChangedHandler(object sender, int index);

    public class TabPage : Panel
    {
        private string szTabName = "";
        private Image imgTab;

        public string TabName
        {
            get { return szTabName; }
            set { szTabName = value ?? ""; RepaintHeader(); }
        }

        public Image TabImage
        {
            get { return imgTab; }
            set { imgTab = value; RepaintHeader(); }
        }

        private void RepaintHeader()
        {
            if (Parent != null)
            {
                Parent.Invalidate();
            }
        }
    }

    public class MainTab : Control
    {
        private int nWidthOfTab = 160;
        private int nHeightOfTab = 29;
        private int nSelectedIndex = -1;

        public event TabPageChangedHandler TabPageChangedEvent;

        public MainTab()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
        }

        public int WidthOfTab
        {
            get { return nWidthOfTab; }
            set { nWidthOfTab = value; PerformLayout(); Invalidate(); }
        }

        public int HeightOfTab
        {
            get { return nHeightOfTab; }
            set { nHeightOfTab = value; PerformLayout(); Invalidate(); }
        }

        /// <summary>
        /// The shown page. Setting it from code shows the page without raising the event.
        /// </summary>
        public int SelectedIndex
        {
            get { return nSelectedIndex; }
            set { nSelectedIndex = value; ShowSelected(); }
        }

        private List<TabPage> Pages
        {
            get
            {
                List<TabPage> lstPages = new List<TabPage>();
                foreach (Control objControl in Controls)
                {
                    TabPage objPage = objControl as TabPage;
                    if (objPage != null)
                    {
                        lstPages.Add(objPage);
                    }
                }
                return lstPages;
            }
        }

        private void ShowSelected()
        {
            List<TabPage> lstPages = Pages;
            for (int i = 0; i < lstPages.Count; i++)
            {
                lstPages[i].Visible = i == nSelectedIndex;
            }
            Invalidate();
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            ShowSelected();
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            foreach (TabPage objPage in Pages)
            {
                objPage.Bounds = new Rectangle(1, nHeightOfTab + 1, Width - 2, Height - nHeightOfTab - 2);
            }
        }

        /// <summary>
        /// A click on a header selects its page and tells the owner.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            int nIndex = e.X / Math.Max(1, nWidthOfTab);
            if (e.Button == MouseButtons.Left && e.Y < nHeightOfTab && nIndex < Pages.Count && nIndex != nSelectedIndex)
            {
                SelectedIndex = nIndex;
                if (TabPageChangedEvent != null)
                {
                    TabPageChangedEvent(this, nIndex);
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(Parent != null ? Parent.BackColor : BackColor);
            List<TabPage> lstPages = Pages;
            for (int i = 0; i < lstPages.Count; i++)
            {
                TabPage objPage = lstPages[i];
                Rectangle rcTab = new Rectangle(i * nWidthOfTab, 0, nWidthOfTab, nHeightOfTab + 1);
                Color clrPage = objPage.BackColor;
                Color clrBack = i == nSelectedIndex ? clrPage : Color.FromArgb(clrPage.R * 7 / 8, clrPage.G * 7 / 8, clrPage.B * 7 / 8);
                using (Brush objBack = new SolidBrush(clrBack))
                {
                    g.FillRectangle(objBack, rcTab);
                }
                ControlPaint.DrawBorder(g, rcTab, SystemColors.ControlDark, ButtonBorderStyle.Solid);
                int nTextX = rcTab.X + 6;
                if (objPage.TabImage != null)
                {
                    int nSide = Math.Min(objPage.TabImage.Height, nHeightOfTab - 4);
                    int nW = objPage.TabImage.Width * nSide / Math.Max(1, objPage.TabImage.Height);
                    g.DrawImage(objPage.TabImage, nTextX, (nHeightOfTab - nSide) / 2, nW, nSide);
                    nTextX += nW + 4;
                }
                TextRenderer.DrawText(g, objPage.TabName, Font, new Rectangle(nTextX, 0, rcTab.Right - nTextX, nHeightOfTab),
                    ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            }
        }
    }
}
