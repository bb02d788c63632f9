// Stand-in for the maker's UI framework: Framework.UIComponent.ProgressBar and SearchBar, painted
// bars. Value drives the painted fill; Percentage is a separate number the owner keeps on the bar.
// SearchBar runs its own back-and-forth animation.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Framework.UIComponent
{
    public class ProgressBar : Control
    {
        private int nValue;
        private int nMaximum = 100;
        private Color clrBorder = Color.Empty;

        public ProgressBar()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            ForeColor = Color.FromArgb(78, 193, 251);
            Step = 10;
        }

        public int Maximum
        {
            get { return nMaximum; }
            set { nMaximum = Math.Max(1, value); Value = nValue; }
        }

        public int Value
        {
            get { return nValue; }
            set { nValue = Math.Max(0, Math.Min(nMaximum, value)); Invalidate(); }
        }

        public int Step { get; set; }

        /// <summary>
        /// Percent done as the owner reports it (independent of Value).
        /// </summary>
        public int Percentage { get; set; }

        public Color BorderColor
        {
            get { return clrBorder; }
            set { clrBorder = value; Invalidate(); }
        }

        /// <summary>
        /// Filled part of the inner rectangle; SearchBar moves a block instead.
        /// </summary>
        protected virtual Rectangle FillRectangle(Rectangle rcInner)
        {
            return new Rectangle(rcInner.X, rcInner.Y, rcInner.Width * nValue / nMaximum, rcInner.Height);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle rc = ClientRectangle;
            using (Brush objBack = new SolidBrush(BackColor))
            {
                e.Graphics.FillRectangle(objBack, rc);
            }
            Rectangle rcInner = Rectangle.Inflate(rc, -1, -1);
            using (Brush objFill = new SolidBrush(ForeColor))
            {
                e.Graphics.FillRectangle(objFill, FillRectangle(rcInner));
            }
            ControlPaint.DrawBorder(e.Graphics, rc, clrBorder.IsEmpty ? SystemColors.ControlDark : clrBorder, ButtonBorderStyle.Solid);
        }
    }

    /// <summary>
    /// Busy bar: while visible, a block of a fifth of the width moves by Step every
    /// UpdateInterval ms (Value runs 0..Maximum, back to 0; Reverse runs right to left).
    /// </summary>
    public class SearchBar : ProgressBar
    {
        private readonly Timer timerMove = new Timer();

        public SearchBar()
        {
            Step = 5;
            timerMove.Interval = 35;
            timerMove.Tick += new EventHandler(timerMove_Tick);
        }

        public bool Reverse { get; set; }

        public int UpdateInterval
        {
            get { return timerMove.Interval; }
            set { timerMove.Interval = Math.Max(1, value); }
        }

        private void timerMove_Tick(object sender, EventArgs e)
        {
            Value = Value >= Maximum ? 0 : Value + Step;
        }

        protected override Rectangle FillRectangle(Rectangle rcInner)
        {
            int nBlock = rcInner.Width / 5;
            int nX = (rcInner.Width + nBlock) * Value / Maximum - nBlock;
            if (Reverse)
            {
                nX = rcInner.Width - nBlock - nX;
            }
            return Rectangle.Intersect(rcInner, new Rectangle(rcInner.X + nX, rcInner.Y, nBlock, rcInner.Height));
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            timerMove.Enabled = Visible;
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            timerMove.Enabled = Visible && IsHandleCreated;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                timerMove.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
