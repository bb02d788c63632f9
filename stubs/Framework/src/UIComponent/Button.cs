// Stand-in for the maker's UI framework: Framework.UIComponent.Button and ImageButton, WinForms
// buttons that paint their text in the enabled/disabled colours; ImageButton paints one image per
// state (normal, hover, pressed, disabled).
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace Framework.UIComponent
{
    public class Button : System.Windows.Forms.Button
    {
        private Color clrEnabledText = SystemColors.ControlText;
        private Color clrDisableText = SystemColors.GrayText;

        public Button()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }

        public Color EnabledTextColor
        {
            get { return clrEnabledText; }
            set { clrEnabledText = value; Invalidate(); }
        }

        public Color DisableTextColor
        {
            get { return clrDisableText; }
            set { clrDisableText = value; Invalidate(); }
        }

        /// <summary>
        /// Icon drawn left of the text.
        /// </summary>
        public Image ButtonIcon
        {
            get { return Image; }
            set { Image = value; }
        }

        /// <summary>
        /// Widens the button to its text.
        /// </summary>
        public bool AutoResizeWithText
        {
            get { return AutoSize; }
            set { AutoSize = value; }
        }

        public bool SetTransparency
        {
            get { return BackColor == Color.Transparent; }
            set { if (value) BackColor = Color.Transparent; }
        }

        public bool DocksOnTranslucentParent { get; set; }

        public TextRenderingHint TextRendering { get; set; }

        protected bool bPushed;

        protected override void OnMouseDown(MouseEventArgs e) { bPushed = e.Button == MouseButtons.Left; Invalidate(); base.OnMouseDown(e); }
        protected override void OnMouseUp(MouseEventArgs e) { bPushed = false; Invalidate(); base.OnMouseUp(e); }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(BackColor == Color.Transparent && Parent != null ? Parent.BackColor : BackColor);
            ControlPaint.DrawBorder3D(g, ClientRectangle, bPushed ? Border3DStyle.SunkenOuter : Border3DStyle.RaisedInner);
            if (Image != null)
            {
                g.DrawImage(Image, 4, (Height - Image.Height) / 2, Image.Width, Image.Height);
            }
            DrawText(g, ClientRectangle);
            if (Focused && ShowFocusCues)
            {
                ControlPaint.DrawFocusRectangle(g, new Rectangle(3, 3, Width - 6, Height - 6));
            }
        }

        protected void DrawText(Graphics g, Rectangle rcText)
        {
            if (Image != null && !(this is ImageButton))
            {
                rcText = new Rectangle(rcText.X + Image.Width + 4, rcText.Y, rcText.Width - Image.Width - 4, rcText.Height);
            }
            g.TextRenderingHint = TextRendering;
            TextRenderer.DrawText(g, Text, Font, rcText, Enabled ? clrEnabledText : clrDisableText,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
        }
    }

    public class ImageButton : Button
    {
        private Image imgNormal, imgHover, imgPressed, imgDisabled;
        private bool bHover;

        public ImageButton()
        {
            TextVisible = true;
            FlatStyle = FlatStyle.Flat;
            FlatAppearance.BorderSize = 0;
        }

        public Image NormalImage { get { return imgNormal; } set { imgNormal = value; Invalidate(); } }
        public Image HoverImage { get { return imgHover; } set { imgHover = value; Invalidate(); } }
        public Image PressedImage { get { return imgPressed; } set { imgPressed = value; Invalidate(); } }
        public Image DisabledImage { get { return imgDisabled; } set { imgDisabled = value; Invalidate(); } }

        /// <summary>
        /// Application icon and name image drawn over the state image.
        /// </summary>
        public Image AppImage { get; set; }
        public Image AppNameImage { get; set; }

        public bool TextVisible { get; set; }

        /// <summary>
        /// The image of the current state: disabled, pressed, hover, normal (falling back to
        /// NormalImage, then Image).
        /// </summary>
        private Image CurrentImage
        {
            get
            {
                Image img = !Enabled ? imgDisabled : bPushed ? imgPressed : bHover ? imgHover : null;
                return img ?? imgNormal ?? Image;
            }
        }

        protected override void OnMouseEnter(EventArgs e) { bHover = true; Invalidate(); base.OnMouseEnter(e); }
        protected override void OnMouseLeave(EventArgs e) { bHover = false; bPushed = false; Invalidate(); base.OnMouseLeave(e); }
        protected override void OnEnabledChanged(EventArgs e) { bHover = bPushed = false; Invalidate(); base.OnEnabledChanged(e); }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Color clrBack = BackColor == Color.Transparent && Parent != null ? Parent.BackColor : BackColor;
            g.Clear(clrBack);
            Image img = CurrentImage;
            if (img != null)
            {
                // Drawn at its own size (shrunk to fit), centred.
                float fScale = Math.Min(1f, Math.Min((float)Width / img.Width, (float)Height / img.Height));
                int nW = (int)(img.Width * fScale), nH = (int)(img.Height * fScale);
                g.DrawImage(img, (Width - nW) / 2, (Height - nH) / 2, nW, nH);
            }
            if (AppImage != null)
            {
                g.DrawImage(AppImage, 2, 2);
            }
            if (AppNameImage != null)
            {
                g.DrawImage(AppNameImage, 2, Height - AppNameImage.Height - 2);
            }
            if (TextVisible && Text.Length > 0)
            {
                DrawText(g, ClientRectangle);
            }
            if (Focused && ShowFocusCues)
            {
                ControlPaint.DrawFocusRectangle(g, new Rectangle(1, 1, Width - 2, Height - 2));
            }
        }
    }
}
