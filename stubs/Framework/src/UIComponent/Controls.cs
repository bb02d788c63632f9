// Stand-in for the maker's UI framework: the plain Framework.UIComponent controls (CheckBox,
// ComboBox, TextBox, ListView, ListViewItem, UserControl, Utility.ImageItem), WinForms controls
// that paint their text and images.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Framework.UIComponent.Utility
{
    /// <summary>
    /// A combo box entry with an image before its text.
    /// </summary>
    public class ImageItem
    {
        public string Text;
        public Image Image;

        public ImageItem(string text, Image image)
        {
            Text = text;
            Image = image;
        }

        public override string ToString()
        {
            return Text;
        }
    }
}

namespace Framework.UIComponent
{
    public class CheckBox : System.Windows.Forms.CheckBox
    {
        public bool AutoResize
        {
            get { return AutoSize; }
            set { AutoSize = value; }
        }

        /// <summary>
        /// Colour of the text while enabled (sets ForeColor; a later ForeColor wins).
        /// </summary>
        public Color EnabledTextColor
        {
            get { return ForeColor; }
            set { ForeColor = value; }
        }
    }

    /// <summary>
    /// Drop-down list that draws ImageItem entries (image, then text) and plain strings.
    /// </summary>
    public class ComboBox : System.Windows.Forms.ComboBox
    {
        private Color clrSelectedBack = SystemColors.Highlight;

        public ComboBox()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
            DrawMode = DrawMode.OwnerDrawFixed;
            ItemHeight = 20;
        }

        /// <summary>
        /// Number of extra image states of the entries (1 = normal and selected).
        /// </summary>
        public int ImageCount { get; set; }

        public bool MouseEntered { get; set; }

        public Color SelectedBackColor
        {
            get { return clrSelectedBack; }
            set { clrSelectedBack = value; Invalidate(); }
        }

        protected override void OnMouseEnter(EventArgs e) { MouseEntered = true; base.OnMouseEnter(e); }
        protected override void OnMouseLeave(EventArgs e) { MouseEntered = false; base.OnMouseLeave(e); }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            Rectangle rc = e.Bounds;
            bool bSelected = (e.State & DrawItemState.Selected) != 0;
            using (Brush objBack = new SolidBrush(bSelected ? clrSelectedBack : BackColor))
            {
                e.Graphics.FillRectangle(objBack, rc);
            }
            if (e.Index >= 0 && e.Index < Items.Count)
            {
                object objItem = Items[e.Index];
                Utility.ImageItem objImage = objItem as Utility.ImageItem;
                int nTextX = rc.X + 2;
                if (objImage != null && objImage.Image != null)
                {
                    int nSide = rc.Height - 2;
                    e.Graphics.DrawImage(objImage.Image, rc.X + 2, rc.Y + 1, nSide, nSide);
                    nTextX += nSide + 4;
                }
                TextRenderer.DrawText(e.Graphics, objItem.ToString(), Font,
                    new Rectangle(nTextX, rc.Y, rc.Right - nTextX, rc.Height),
                    Enabled ? ForeColor : SystemColors.GrayText, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            }
            base.OnDrawItem(e);
        }
    }

    public class TextBox : System.Windows.Forms.TextBox
    {
    }

    /// <summary>
    /// A WinForms ListViewItem, so it goes straight into ListView.Items.
    /// </summary>
    public class ListViewItem : System.Windows.Forms.ListViewItem
    {
        public ListViewItem(string text) : base(text)
        {
        }
    }

    /// <summary>
    /// Details list whose rows can alternate two background colours.
    /// </summary>
    public class ListView : System.Windows.Forms.ListView
    {
        private bool bCustomBackground;

        public Color CustomBackgroundColor1 { get; set; }
        public Color CustomBackgroundColor2 { get; set; }

        /// <summary>
        /// Lets the user resize the columns.
        /// </summary>
        public bool ColumnSplitter { get; set; }

        /// <summary>
        /// Rows are drawn in CustomBackgroundColor1 and 2 by turns.
        /// </summary>
        public bool IsCustomBackground
        {
            get { return bCustomBackground; }
            set { bCustomBackground = value; OwnerDraw = value; Invalidate(); }
        }

        protected override void OnColumnWidthChanging(ColumnWidthChangingEventArgs e)
        {
            if (!ColumnSplitter)
            {
                e.Cancel = true;
                e.NewWidth = Columns[e.ColumnIndex].Width;
            }
            base.OnColumnWidthChanging(e);
        }

        protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e)
        {
            e.DrawDefault = true;
            base.OnDrawColumnHeader(e);
        }

        protected override void OnDrawItem(DrawListViewItemEventArgs e)
        {
            e.DrawDefault = View != View.Details;
            base.OnDrawItem(e);
        }

        protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
        {
            bool bSelected = e.Item.Selected;
            Color clrBack = bSelected ? SystemColors.Highlight : (e.ItemIndex % 2 == 0 ? CustomBackgroundColor1 : CustomBackgroundColor2);
            using (Brush objBack = new SolidBrush(clrBack))
            {
                e.Graphics.FillRectangle(objBack, e.Bounds);
            }
            TextRenderer.DrawText(e.Graphics, e.SubItem.Text, Font, e.Bounds,
                bSelected ? SystemColors.HighlightText : (Enabled ? ForeColor : SystemColors.GrayText),
                TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.Left);
            base.OnDrawSubItem(e);
        }
    }

    /// <summary>
    /// User control with an optional one-pixel border.
    /// </summary>
    public class UserControl : System.Windows.Forms.UserControl
    {
        private Color clrBorder = Color.Empty;

        public Color BorderColor
        {
            get { return clrBorder; }
            set { clrBorder = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!clrBorder.IsEmpty)
            {
                ControlPaint.DrawBorder(e.Graphics, ClientRectangle, clrBorder, ButtonBorderStyle.Solid);
            }
        }
    }
}
