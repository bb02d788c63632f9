// Stand-in for the maker's UI framework: the Framework.UIComponent windows. FormEx and ComForm put
// a caption strip at the top of the client area (application image, title image or text, help
// button) and give subclasses uiPanel, which fills the rest; Dialog is a plain fixed dialog.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Framework.UIComponent
{
    public class FormEx : Form
    {
        public const int WM_COPYDATA = 0x004A;

        /// <summary>
        /// Height of the caption strip above uiPanel.
        /// </summary>
        public const int CAPTION_HEIGHT = 40;

        /// <summary>
        /// Holds the window's content; it fills the client area below the caption strip.
        /// </summary>
        protected Panel uiPanel;

        private readonly Panel panelCaption;
        private readonly Button btnHelp;
        private Image imgApp;
        private Image imgAppText;
        private string szAppText = "";
        private bool bSwitchPanel = true;
        private readonly Font fontCaption = new Font(FontFamily.GenericSansSerif, 11f, FontStyle.Bold);

        public FormEx()
        {
            uiPanel = new Panel();
            uiPanel.Name = "uiPanel";
            uiPanel.Dock = DockStyle.Fill;

            btnHelp = new Button();
            btnHelp.Name = "btnHelp";
            btnHelp.Text = "?";
            btnHelp.AccessibleName = "Help";
            btnHelp.Size = new Size(28, 24);
            btnHelp.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnHelp.Visible = false;
            btnHelp.TabStop = false;
            btnHelp.Click += new EventHandler(btnHelp_Click);

            panelCaption = new Panel();
            panelCaption.Name = "panelCaption";
            panelCaption.Dock = DockStyle.Top;
            panelCaption.Height = CAPTION_HEIGHT;
            panelCaption.Controls.Add(btnHelp);
            panelCaption.Paint += new PaintEventHandler(panelCaption_Paint);
            panelCaption.Resize += new EventHandler(panelCaption_Resize);

            // uiPanel first, so the caption docks first and uiPanel fills what is left.
            Controls.Add(uiPanel);
            Controls.Add(panelCaption);
        }

        /// <summary>
        /// Shows the help button, which calls OnBtnHelp.
        /// </summary>
        public bool ButtonHelp
        {
            get { return btnHelp.Visible; }
            set { btnHelp.Visible = value; }
        }

        /// <summary>
        /// Application image at the left of the caption.
        /// </summary>
        public Image AppImage
        {
            get { return imgApp; }
            set { imgApp = value; panelCaption.Invalidate(); }
        }

        /// <summary>
        /// Title drawn as an image after AppImage; when null, AppText is drawn instead.
        /// </summary>
        public Image AppTextImage
        {
            get { return imgAppText; }
            set { imgAppText = value; panelCaption.Invalidate(); }
        }

        /// <summary>
        /// Caption text; it is also the window title.
        /// </summary>
        public string AppText
        {
            get { return szAppText; }
            set { szAppText = value ?? ""; Text = szAppText; panelCaption.Invalidate(); }
        }

        /// <summary>
        /// Shows uiPanel (the content) below the caption.
        /// </summary>
        public bool SwitchPanel
        {
            get { return bSwitchPanel; }
            set { bSwitchPanel = value; uiPanel.Visible = value; }
        }

        /// <summary>
        /// Called when the user presses the help button.
        /// </summary>
        protected virtual void OnBtnHelp()
        {
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            OnBtnHelp();
        }

        private void panelCaption_Resize(object sender, EventArgs e)
        {
            btnHelp.Location = new Point(panelCaption.Width - btnHelp.Width - 8, (panelCaption.Height - btnHelp.Height) / 2);
        }

        private void panelCaption_Paint(object sender, PaintEventArgs e)
        {
            int nX = 8;
            int nMax = panelCaption.Height - 8;
            if (imgApp != null)
            {
                nX += DrawFitted(e.Graphics, imgApp, nX, nMax) + 6;
            }
            if (imgAppText != null)
            {
                DrawFitted(e.Graphics, imgAppText, nX, nMax);
            }
            else if (szAppText.Length > 0)
            {
                TextRenderer.DrawText(e.Graphics, szAppText, fontCaption,
                    new Rectangle(nX, 0, btnHelp.Left - nX, panelCaption.Height), Color.FromArgb(2, 41, 68),
                    TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            }
        }

        /// <summary>
        /// A modal window that ends itself with Dispose gives its owner back, as on Windows
        /// (Mono's ShowDialog would otherwise keep the owner disabled).
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && Modal)
                OnFormClosed(new FormClosedEventArgs(CloseReason.None));
            base.Dispose(disposing);
        }

        private int DrawFitted(Graphics g, Image img, int nX, int nMax)
        {
            int nH = Math.Min(img.Height, nMax);
            int nW = img.Width * nH / Math.Max(1, img.Height);
            g.DrawImage(img, nX, (panelCaption.Height - nH) / 2, nW, nH);
            return nW;
        }
    }

    /// <summary>
    /// Commercial-style window: the system caption carries Text and the icon; the strip above
    /// uiPanel holds the help button.
    /// </summary>
    public class ComForm : FormEx
    {
        public bool ISHelpEnabled
        {
            get { return ButtonHelp; }
            set { ButtonHelp = value; }
        }
    }

    /// <summary>
    /// Fixed-size modal dialog; the content goes straight into Controls.
    /// </summary>
    public class Dialog : Form
    {
        public Dialog()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
        }

        /// <summary>
        /// A modal window that ends itself with Dispose gives its owner back, as on Windows
        /// (Mono's ShowDialog would otherwise keep the owner disabled).
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && Modal)
                OnFormClosed(new FormClosedEventArgs(CloseReason.None));
            base.Dispose(disposing);
        }
    }
}
