// Stand-in for the maker's UI framework: Framework.UIComponent.Label, a WinForms label that paints
// its text (and image) with the framework's alignment levels.
using System.Drawing;
using System.Windows.Forms;

namespace Framework.UIComponent
{
    public class Label : System.Windows.Forms.Label
    {
        /// <summary>
        /// Text placement.
        /// </summary>
        public enum AlignmentLevel
        {
            // text from the top-left corner, as a plain label
            Normal = 0,
            // left edge, vertically centred
            Left = 1,
            // centred
            Center = 2
        }

        private AlignmentLevel eAlignment;
        private bool bDrawLine;
        private ToolTip objToolTip;

        public Label()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            ImageCount = -1;
        }

        public AlignmentLevel TextAlignmentLevel
        {
            get { return eAlignment; }
            set
            {
                eAlignment = value;
                TextAlign = value == AlignmentLevel.Center ? ContentAlignment.MiddleCenter
                    : value == AlignmentLevel.Left ? ContentAlignment.MiddleLeft : ContentAlignment.TopLeft;
            }
        }

        /// <summary>
        /// Draws a line under the text.
        /// </summary>
        public bool DrawLine
        {
            get { return bDrawLine; }
            set { bDrawLine = value; Invalidate(); }
        }

        /// <summary>
        /// Ends text that does not fit with "...".
        /// </summary>
        public bool EllipsisWord
        {
            get { return AutoEllipsis; }
            set { AutoEllipsis = value; }
        }

        /// <summary>
        /// Colour of the text while enabled (sets ForeColor; a later ForeColor wins).
        /// </summary>
        public Color EnabledTextColor
        {
            get { return ForeColor; }
            set { ForeColor = value; }
        }

        /// <summary>
        /// Shows the whole text as a tooltip.
        /// </summary>
        public bool ToolTipEnabled
        {
            get { return objToolTip != null; }
            set
            {
                if (value && objToolTip == null)
                {
                    objToolTip = new ToolTip();
                    objToolTip.SetToolTip(this, Text);
                }
                else if (!value && objToolTip != null)
                {
                    objToolTip.Dispose();
                    objToolTip = null;
                }
            }
        }

        /// <summary>
        /// Transparent background over the parent.
        /// </summary>
        public bool SetTransparency
        {
            get { return BackColor == Color.Transparent; }
            set { if (value) BackColor = Color.Transparent; }
        }

        /// <summary>
        /// Grows with its text.
        /// </summary>
        public bool Sizable
        {
            get { return AutoSize; }
            set { AutoSize = value; }
        }

        public int ImageCount { get; set; }
        public Image SecondImage { get; set; }
        public Image ThirdImage { get; set; }

        protected override void OnTextChanged(System.EventArgs e)
        {
            base.OnTextChanged(e);
            if (objToolTip != null)
            {
                objToolTip.SetToolTip(this, Text);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (bDrawLine)
            {
                using (Pen objPen = new Pen(ForeColor))
                {
                    e.Graphics.DrawLine(objPen, 0, Height - 1, Width, Height - 1);
                }
            }
        }
    }
}
