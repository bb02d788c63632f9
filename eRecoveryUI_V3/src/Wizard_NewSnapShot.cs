/*
 * Shows a wizard page where the user names a new backup and sees its estimated size beside the
 * free disk space, and blocks the Next step when the space check fails. The constructor stores the
 * main window handle and backup type, builds the controls, centres the form over its parent, sets
 * default text, layout and theme colours, and only then runs the space check. The space check sets
 * the shared IsBackupAllow flag, which the name box's TextChanged handler reads before it
 * re-enables Next. Next sends the accepted name to the main window and closes with OK, Prev closes
 * with No, and Cancel closes with Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Framework.Utility;
using Framework.UIComponent;

using eRecoveryUI_V3.TextResource;

namespace eRecoveryUI_V3
{
    /// <summary>
    /// Wizard_NewSnapShot Page for add new snapshot
    /// </summary>
    public class Wizard_NewSnapShot : FormEx
    {
        ///the handle of eRecoveryUI MainPage
        private int eRyMainHwndHandle;
        #region variable about my form
        private System.ComponentModel.IContainer components;
        private Framework.UIComponent.Button button_Cancel;
        private Framework.UIComponent.Button button_Next;
        private Framework.UIComponent.Button button_Prev;
        private Framework.UIComponent.Label labNewSnapshot;
        private Framework.UIComponent.Label labEstimatedSize;
        private Framework.UIComponent.Label labAvailableSpace;
        private Framework.UIComponent.Label labNeedSize;
        private Framework.UIComponent.TextBox textBox_UBKName;
        private Framework.UIComponent.Label labName;
        private Framework.UIComponent.Label labMaxNameLength;
        private Framework.UIComponent.Label label_ExternalWarring;
        private System.Windows.Forms.Label labNotEnoughSpace;
        private System.Windows.Forms.Label labFreeSpace;
        #endregion
        ///record backup type
        private BACKUP_POINT_TYPE_ENUM BackupTypeEnum;
        
        /// outUserBackupName User input UBK name
        public string outUserBackupName = "";
        /// define whether a new backup is allowed; when it is false, you can not create new backup   
        private bool IsBackupAllow = true;

        #region Designer

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // The null check is needed because Dispose can run when no component container was
            // ever assigned.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Initialize the controls of the form
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Wizard_NewSnapShot));
            this.button_Prev = new Framework.UIComponent.Button();
            this.button_Next = new Framework.UIComponent.Button();
            this.button_Cancel = new Framework.UIComponent.Button();
            this.labNewSnapshot = new Framework.UIComponent.Label();
            this.labEstimatedSize = new Framework.UIComponent.Label();
            this.labAvailableSpace = new Framework.UIComponent.Label();
            this.labNeedSize = new Framework.UIComponent.Label();
            this.labName = new Framework.UIComponent.Label();
            this.textBox_UBKName = new Framework.UIComponent.TextBox();
            this.labMaxNameLength = new Framework.UIComponent.Label();
            this.label_ExternalWarring = new Framework.UIComponent.Label();
            this.labNotEnoughSpace = new System.Windows.Forms.Label();
            this.labFreeSpace = new System.Windows.Forms.Label();
            this.uiPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // uiPanel
            // 
            this.uiPanel.AccessibleDescription = null;
            this.uiPanel.AccessibleName = null;
            resources.ApplyResources(this.uiPanel, "uiPanel");
            this.uiPanel.BackgroundImage = null;
            this.uiPanel.Controls.Add(this.labFreeSpace);
            this.uiPanel.Controls.Add(this.labNotEnoughSpace);
            this.uiPanel.Controls.Add(this.label_ExternalWarring);
            this.uiPanel.Controls.Add(this.labMaxNameLength);
            this.uiPanel.Controls.Add(this.textBox_UBKName);
            this.uiPanel.Controls.Add(this.labName);
            this.uiPanel.Controls.Add(this.labNeedSize);
            this.uiPanel.Controls.Add(this.labAvailableSpace);
            this.uiPanel.Controls.Add(this.labEstimatedSize);
            this.uiPanel.Controls.Add(this.labNewSnapshot);
            this.uiPanel.Controls.Add(this.button_Cancel);
            this.uiPanel.Controls.Add(this.button_Next);
            this.uiPanel.Controls.Add(this.button_Prev);
            this.uiPanel.Font = null;
            // 
            // button_Prev
            // 
            this.button_Prev.AccessibleDescription = null;
            this.button_Prev.AccessibleName = null;
            resources.ApplyResources(this.button_Prev, "button_Prev");
            this.button_Prev.AutoResizeWithText = true;
            this.button_Prev.BackgroundImage = null;
            this.button_Prev.ButtonIcon = null;
            this.button_Prev.DisableTextColor = Color.FromArgb(90, 90, 90);
            this.button_Prev.DocksOnTranslucentParent = false;
            this.button_Prev.EnabledTextColor = Color.White;
            this.button_Prev.ForeColor = Color.White;
            this.button_Prev.Name = "button_Prev";
            this.button_Prev.SetTransparency = false;
            this.button_Prev.TextRendering = System.Drawing.Text.TextRenderingHint.SystemDefault;
            this.button_Prev.UseVisualStyleBackColor = true;
            this.button_Prev.Click += new EventHandler(this.button_Prev_Click);
            // 
            // button_Next
            // 
            this.button_Next.AccessibleDescription = null;
            this.button_Next.AccessibleName = null;
            resources.ApplyResources(this.button_Next, "button_Next");
            this.button_Next.AutoResizeWithText = true;
            this.button_Next.BackgroundImage = null;
            this.button_Next.ButtonIcon = null;
            this.button_Next.DisableTextColor = Color.FromArgb(90, 90, 90);
            this.button_Next.DocksOnTranslucentParent = false;
            this.button_Next.EnabledTextColor = Color.White;
            this.button_Next.ForeColor = Color.White;
            this.button_Next.Name = "button_Next";
            this.button_Next.SetTransparency = false;
            this.button_Next.TextRendering = System.Drawing.Text.TextRenderingHint.SystemDefault;
            this.button_Next.UseVisualStyleBackColor = true;
            this.button_Next.Click += new EventHandler(this.button_Next_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.AccessibleDescription = null;
            this.button_Cancel.AccessibleName = null;
            resources.ApplyResources(this.button_Cancel, "button_Cancel");
            this.button_Cancel.AutoResizeWithText = true;
            this.button_Cancel.BackgroundImage = null;
            this.button_Cancel.ButtonIcon = null;
            this.button_Cancel.DisableTextColor = Color.FromArgb(90, 90, 90);
            this.button_Cancel.DocksOnTranslucentParent = false;
            this.button_Cancel.EnabledTextColor = Color.White;
            this.button_Cancel.ForeColor = Color.White;
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.SetTransparency = false;
            this.button_Cancel.TextRendering = System.Drawing.Text.TextRenderingHint.SystemDefault;
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new EventHandler(this.button_Cancel_Click);
            // 
            // labNewSnapshot
            // 
            this.labNewSnapshot.AccessibleDescription = null;
            this.labNewSnapshot.AccessibleName = null;
            resources.ApplyResources(this.labNewSnapshot, "labNewSnapshot");
            this.labNewSnapshot.BackColor = Color.FromArgb(246, 246, 246);
            this.labNewSnapshot.DrawLine = false;
            this.labNewSnapshot.EllipsisWord = false;
            this.labNewSnapshot.EnabledTextColor = Color.FromArgb(2, 41, 68);
            this.labNewSnapshot.ForeColor = Color.FromArgb(2, 41, 68);
            this.labNewSnapshot.Image = null;
            this.labNewSnapshot.ImageCount = -1;
            this.labNewSnapshot.Name = "labNewSnapshot";
            this.labNewSnapshot.SecondImage = null;
            this.labNewSnapshot.SetTransparency = false;
            this.labNewSnapshot.Sizable = false;
            this.labNewSnapshot.TextAlignmentLevel = default(Framework.UIComponent.Label.AlignmentLevel);
            this.labNewSnapshot.ThirdImage = null;
            // 
            // labEstimatedSize
            // 
            this.labEstimatedSize.AccessibleDescription = null;
            this.labEstimatedSize.AccessibleName = null;
            resources.ApplyResources(this.labEstimatedSize, "labEstimatedSize");
            this.labEstimatedSize.BackColor = Color.FromArgb(246, 246, 246);
            this.labEstimatedSize.DrawLine = false;
            this.labEstimatedSize.EllipsisWord = false;
            this.labEstimatedSize.EnabledTextColor = Color.FromArgb(2, 41, 68);
            this.labEstimatedSize.ForeColor = Color.FromArgb(2, 41, 68);
            this.labEstimatedSize.Image = null;
            this.labEstimatedSize.ImageCount = -1;
            this.labEstimatedSize.Name = "labEstimatedSize";
            this.labEstimatedSize.SecondImage = null;
            this.labEstimatedSize.SetTransparency = false;
            this.labEstimatedSize.Sizable = false;
            this.labEstimatedSize.TextAlignmentLevel = default(Framework.UIComponent.Label.AlignmentLevel);
            this.labEstimatedSize.ThirdImage = null;
            // 
            // labAvailableSpace
            // 
            this.labAvailableSpace.AccessibleDescription = null;
            this.labAvailableSpace.AccessibleName = null;
            resources.ApplyResources(this.labAvailableSpace, "labAvailableSpace");
            this.labAvailableSpace.BackColor = Color.FromArgb(246, 246, 246);
            this.labAvailableSpace.DrawLine = false;
            this.labAvailableSpace.EllipsisWord = false;
            this.labAvailableSpace.EnabledTextColor = Color.FromArgb(2, 41, 68);
            this.labAvailableSpace.ForeColor = Color.FromArgb(2, 41, 68);
            this.labAvailableSpace.Image = null;
            this.labAvailableSpace.ImageCount = -1;
            this.labAvailableSpace.Name = "labAvailableSpace";
            this.labAvailableSpace.SecondImage = null;
            this.labAvailableSpace.SetTransparency = false;
            this.labAvailableSpace.Sizable = false;
            this.labAvailableSpace.TextAlignmentLevel = default(Framework.UIComponent.Label.AlignmentLevel);
            this.labAvailableSpace.ThirdImage = null;
            // 
            // labNeedSize
            // 
            this.labNeedSize.AccessibleDescription = null;
            this.labNeedSize.AccessibleName = null;
            resources.ApplyResources(this.labNeedSize, "labNeedSize");
            this.labNeedSize.BackColor = Color.FromArgb(246, 246, 246);
            this.labNeedSize.DrawLine = false;
            this.labNeedSize.EllipsisWord = false;
            this.labNeedSize.EnabledTextColor = Color.FromArgb(2, 41, 68);
            this.labNeedSize.ForeColor = Color.FromArgb(2, 41, 68);
            this.labNeedSize.Image = null;
            this.labNeedSize.ImageCount = -1;
            this.labNeedSize.Name = "labNeedSize";
            this.labNeedSize.SecondImage = null;
            this.labNeedSize.SetTransparency = false;
            this.labNeedSize.Sizable = false;
            this.labNeedSize.TextAlignmentLevel = default(Framework.UIComponent.Label.AlignmentLevel);
            this.labNeedSize.ThirdImage = null;
            // 
            // labName
            // 
            this.labName.AccessibleDescription = null;
            this.labName.AccessibleName = null;
            resources.ApplyResources(this.labName, "labName");
            this.labName.BackColor = Color.FromArgb(246, 246, 246);
            this.labName.DrawLine = false;
            this.labName.EllipsisWord = false;
            this.labName.EnabledTextColor = Color.FromArgb(2, 41, 68);
            this.labName.ForeColor = Color.FromArgb(2, 41, 68);
            this.labName.Image = null;
            this.labName.ImageCount = -1;
            this.labName.Name = "labName";
            this.labName.SecondImage = null;
            this.labName.SetTransparency = false;
            this.labName.Sizable = false;
            this.labName.TextAlignmentLevel = default(Framework.UIComponent.Label.AlignmentLevel);
            this.labName.ThirdImage = null;
            // 
            // textBox_UBKName
            // 
            this.textBox_UBKName.AccessibleDescription = null;
            this.textBox_UBKName.AccessibleName = null;
            resources.ApplyResources(this.textBox_UBKName, "textBox_UBKName");
            this.textBox_UBKName.BackgroundImage = null;
            this.textBox_UBKName.ForeColor = Color.FromArgb(2, 41, 68);
            this.textBox_UBKName.Name = "textBox_UBKName";
            this.textBox_UBKName.TextChanged += new EventHandler(this.textBox_UBKName_TextChanged);
            // 
            // labMaxNameLength
            // 
            this.labMaxNameLength.AccessibleDescription = null;
            this.labMaxNameLength.AccessibleName = null;
            resources.ApplyResources(this.labMaxNameLength, "labMaxNameLength");
            this.labMaxNameLength.BackColor = Color.FromArgb(246, 246, 246);
            this.labMaxNameLength.DrawLine = false;
            this.labMaxNameLength.EllipsisWord = false;
            this.labMaxNameLength.EnabledTextColor = Color.FromArgb(2, 41, 68);
            this.labMaxNameLength.ForeColor = Color.FromArgb(2, 41, 68);
            this.labMaxNameLength.Image = null;
            this.labMaxNameLength.ImageCount = -1;
            this.labMaxNameLength.Name = "labMaxNameLength";
            this.labMaxNameLength.SecondImage = null;
            this.labMaxNameLength.SetTransparency = false;
            this.labMaxNameLength.Sizable = false;
            this.labMaxNameLength.TextAlignmentLevel = default(Framework.UIComponent.Label.AlignmentLevel);
            this.labMaxNameLength.ThirdImage = null;
            // 
            // label_ExternalWarring
            // 
            this.label_ExternalWarring.AccessibleDescription = null;
            this.label_ExternalWarring.AccessibleName = null;
            resources.ApplyResources(this.label_ExternalWarring, "label_ExternalWarring");
            this.label_ExternalWarring.BackColor = Color.FromArgb(246, 246, 246);
            this.label_ExternalWarring.DrawLine = false;
            this.label_ExternalWarring.EllipsisWord = false;
            this.label_ExternalWarring.EnabledTextColor = Color.Black;
            this.label_ExternalWarring.ForeColor = Color.Black;
            this.label_ExternalWarring.Image = null;
            this.label_ExternalWarring.ImageCount = -1;
            this.label_ExternalWarring.Name = "label_ExternalWarring";
            this.label_ExternalWarring.SecondImage = null;
            this.label_ExternalWarring.SetTransparency = false;
            this.label_ExternalWarring.Sizable = false;
            this.label_ExternalWarring.TextAlignmentLevel = default(Framework.UIComponent.Label.AlignmentLevel);
            this.label_ExternalWarring.ThirdImage = null;
            // 
            // labNotEnoughSpace
            // 
            this.labNotEnoughSpace.AccessibleDescription = null;
            this.labNotEnoughSpace.AccessibleName = null;
            resources.ApplyResources(this.labNotEnoughSpace, "labNotEnoughSpace");
            this.labNotEnoughSpace.Font = null;
            this.labNotEnoughSpace.ForeColor = Color.Red;
            this.labNotEnoughSpace.Name = "labNotEnoughSpace";
            // 
            // labFreeSpace
            // 
            this.labFreeSpace.AccessibleDescription = null;
            this.labFreeSpace.AccessibleName = null;
            resources.ApplyResources(this.labFreeSpace, "labFreeSpace");
            this.labFreeSpace.Font = null;
            this.labFreeSpace.Name = "labFreeSpace";
            // 
            // Wizard_NewSnapShot
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackgroundImage = null;
            this.Icon = null;
            this.MinimizeBox = false;
            this.Name = "Wizard_NewSnapShot";
            this.ShowInTaskbar = false;
            this.SwitchPanel = true;
            this.uiPanel.ResumeLayout(false);
            this.uiPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="eRyMainHwnd"></param>
        /// <param name="ParentLocation"></param>
        /// <param name="ParentSize"></param>
        /// <param name="BackupEnum"></param>
        /// <param name="EstimateBackupSize"></param>
        /// <param name="PartitionFreeSize"></param>
        /// <param name="UBKName">Default UBK Name</param>
        public Wizard_NewSnapShot(int eRyMainHwnd,Point ParentLocation,Size ParentSize, BACKUP_POINT_TYPE_ENUM BackupEnum, int EstimateBackupSize, int PartitionFreeSize,string UBKName)
        {
            // outUserBackupName must be set before InitialUIStyle, which reads it to fill the name
            // box. CheckSpaceSize must run after InitialUIStyle, because InitialUIStyle hides
            // labNotEnoughSpace and the check may need to show it again.
            eRyMainHwndHandle = eRyMainHwnd;
            BackupTypeEnum = BackupEnum;
            //User Backup name
            outUserBackupName = UBKName;
            InitializeComponent();
            InitialUIStyle(ParentLocation,ParentSize);
            CheckSpaceSize(EstimateBackupSize, PartitionFreeSize);
        }

        #endregion

        /// <summary>
        ///  Check the estimated size and disk free size
        /// </summary>
        /// <param name="EstimateBackupSize"></param>
        /// <param name="PartitionFreeSize"></param>
        private void CheckSpaceSize(int EstimateBackupSize, int PartitionFreeSize)
        {
            Double EstimateSize = 0.0;
            Double FreeSize = 0.0;

            //estimated backup size
            EstimateSize = Double.Parse(EstimateBackupSize.ToString());
            // Both inputs are divided by 1024 and shown with two decimals and a GB suffix. For
            // example, an estimate of 5120 displays as "5.00 GB" and a free size of 4608 displays
            // as "4.50 GB".
            EstimateSize = EstimateSize / (1024);
            labNeedSize.Text = EstimateSize.ToString("0.00") + " GB";
            
            //get disk free size
            FreeSize = Double.Parse(PartitionFreeSize.ToString());
            FreeSize = FreeSize / (1024);
            labFreeSpace.Text = FreeSize.ToString("0.00") + " GB";

            //check estimate size and disk free size
            if (BackupTypeEnum != BACKUP_POINT_TYPE_ENUM.CURRENT_SYSTEM && EstimateSize > FreeSize)
            {
                // For any type other than CURRENT_SYSTEM, the backup is blocked only when the
                // estimate is strictly larger than the free space, so equal sizes still pass. For
                // example, 5.00 GB needed against 4.50 GB free lands here. Clearing IsBackupAllow
                // stops later edits of the name from re-enabling Next.
                labNotEnoughSpace.Visible = true;
                IsBackupAllow = false;
                button_Next.Enabled = false;
                labFreeSpace.ForeColor = Color.Red;
                labNotEnoughSpace.Text = MyTextResource.Not_Enough_Space_Check_Disk;
                labNotEnoughSpace.ForeColor = Color.Red;
            }
            // For CURRENT_SYSTEM the estimate is never compared. Only a free size of exactly zero
            // blocks it, and then the free-space caption and value are hidden and a different
            // message is shown. Because the backup type differs, at most one of the two blocks can
            // run.
            if (BackupTypeEnum == BACKUP_POINT_TYPE_ENUM.CURRENT_SYSTEM && FreeSize == 0)
            {
                labAvailableSpace.Visible = false;
                labFreeSpace.Visible = false;
                labNotEnoughSpace.Visible = true;
                IsBackupAllow = false;
                button_Next.Enabled = false;
                labFreeSpace.ForeColor = Color.Red;
                labNotEnoughSpace.Text = MyTextResource.No_Available_Partition_Exist;
                labNotEnoughSpace.ForeColor = Color.Red;
            }
       }

        /// <summary>
        /// Initial UI style
        /// </summary>
        /// <param name="ParentLocation"></param>
        /// <param name="ParentSize"></param>
        private void InitialUIStyle(Point ParentLocation, Size ParentSize)
        {
            //Set form location
            this.Location = new Point((ParentLocation.X+(ParentSize.Width/2)) - (this.Width / 2), (ParentLocation.Y+(ParentSize.Height/2)) - (this.Height / 2));
            // The header icon and title come from shared resources, and AppTextImage is cleared so
            // that only the text title is used.
            base.AppImage = DPIGraphicResource.IconMakeBackup;
            base.AppTextImage = null;
            base.AppText = MyTextResource.Make_Backup_Image;
            
            //Hide the not enough space alert
            labNotEnoughSpace.Visible = false;

            // When the caller passes an empty name, a default is built from today's year, month
            // and day without zero padding. It is at most 24 characters long, so it stays within
            // the 30-character limit enforced on Next.
            if (this.outUserBackupName.Length == 0)
            {
                string datetime = DateTime.Now.Year.ToString() + "/" + DateTime.Now.Month.ToString() + "/" + DateTime.Now.Day.ToString();
                textBox_UBKName.Text = "User Backup (" + datetime + ")";
            }
            else
            {
                textBox_UBKName.Text = this.outUserBackupName;
            }

            //set location
            button_Next.Location = new Point(button_Cancel.Location.X - button_Next.Width - 10, button_Cancel.Location.Y);
            // Next is placed 10 px left of Cancel, and Prev is placed 10 px left of Next. Next
            // must therefore be moved first, since Prev's position is computed from Next's new
            // location.
            button_Prev.Location = new Point(button_Next.Location.X - button_Prev.Width - 10, button_Next.Location.Y);

            // Only the X coordinate changes: the free-space value is moved to 4 px right of the
            // estimated-size value so the two numbers line up. Its Y position is kept.
            labFreeSpace.Location = new Point(labNeedSize.Location.X + 4, labFreeSpace.Location.Y);
            
            
            // Places the space warning directly beneath label_ExternalWarring, 4 px further right,
            // so it follows that label's height.
            labNotEnoughSpace.Location = new Point(label_ExternalWarring.Location.X + 4, label_ExternalWarring.Location.Y + label_ExternalWarring.Height);
           
            ApplyUIStyle();
        }
        /// <summary>
        /// Apply UI style
        /// </summary>
        private void ApplyUIStyle()
        {
            // Consumer uses black text and any other theme uses the dark blue from the designer.
            // This also overwrites labFreeSpace's color, which is why the space check runs
            // afterwards.
            if (eAPHelper.GetCurrentUITheme() == Framework.Library.Enum.UIStyle.Consumer)
            {
                // The chained assignment gives all eight controls the same colour in a single
                // statement.
                this.labAvailableSpace.ForeColor =
                this.labEstimatedSize.ForeColor =
                this.labFreeSpace.ForeColor =
                this.labMaxNameLength.ForeColor =
                this.labName.ForeColor =
                this.labNeedSize.ForeColor =
                this.labNewSnapshot.ForeColor =
                this.textBox_UBKName.ForeColor =
                    Color.FromArgb(0, 0, 0);
            }
            else
            {
                this.labAvailableSpace.ForeColor =
                this.labEstimatedSize.ForeColor =
                this.labFreeSpace.ForeColor =
                this.labMaxNameLength.ForeColor =
                this.labName.ForeColor =
                this.labNeedSize.ForeColor =
                this.labNewSnapshot.ForeColor =
                this.textBox_UBKName.ForeColor =
                    Color.FromArgb(2, 41, 68);
            }
        }
        #region Event Handle
        /// <summary>
        /// back button click 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_Prev_Click(object sender, EventArgs e)
        {
            //close current dialog
            DialogResult = DialogResult.No;
        }
        /// <summary>
        ///  next button click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_Next_Click(object sender, EventArgs e)
        {
            // The name is accepted only if it is not blank after trimming and is at most 30
            // characters long. Otherwise the click does nothing and the dialog stays open. The
            // length check counts the untrimmed text, so leading and trailing spaces count toward
            // the 30 characters and are kept in the name that is sent.
            if (textBox_UBKName.Text != "" &&
                textBox_UBKName.Text.Trim() != "" &&
                textBox_UBKName.Text.Length > 0 &&
                textBox_UBKName.Text.Length <= 30)
            {
                // The public field holds the final name so the caller can read it after the dialog
                // closes. The message is sent to the stored main window handle before DialogResult
                // is set, and setting DialogResult is what closes the dialog.
                outUserBackupName = this.textBox_UBKName.Text;
                BaseFunction bf = new BaseFunction();
                bf.SendMessageString(this.eRyMainHwndHandle, 60802, outUserBackupName);
                
                //close current dialog
                DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// cancel button click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_Cancel_Click(object sender, EventArgs e)
        {
            //close current dialog
            DialogResult = DialogResult.Cancel;
        }
        /// <summary>
        /// UBK Name changed checking
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBox_UBKName_TextChanged(object sender, EventArgs e)
        {
            //check if backup allow
            if (IsBackupAllow)
            {
                // Uses the same non-blank and at-most-30 rule as the Next handler, so Next is
                // enabled exactly when a click would be accepted. This only happens while
                // IsBackupAllow is true, so after a failed space check no edit of the name can
                // re-enable Next.
                if (textBox_UBKName.Text.Trim() != "" &&
                    textBox_UBKName.Text.Length > 0 &&
                    textBox_UBKName.Text.Length <= 30)
                {
                    button_Next.Enabled = true;
                }
                else
                    button_Next.Enabled = false;
            }
        }

        #endregion
    }
}
