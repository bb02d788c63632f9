/*
 * Gives the main recovery window four backup actions and a factory-burn warning button, and drives
 * each action as a chain of modal dialogs and wizards. Button clicks, and messages the control
 * posts to itself, all lead into two flows: BurnFlow, which burns discs, and CreateUserBackupFlow,
 * which builds a user backup and may then burn it. Both flows read shared fields that the host
 * sets through write-only properties: the main window handle, the parent placement, the disk
 * status, and BurnFuncEnum, which every caller sets before BurnFlow runs. Progress is reported to
 * the main window with SendMessage and PostMessage. Autoplay and sleep settings are switched off
 * around the work and switched back on afterwards.
 */
namespace eRecoveryUI_V3
{
  using System;
  using System.ComponentModel;
  using System.Drawing;
  using System.Drawing.Text;
  using System.Windows.Forms;
  using Framework.Library;
  using Framework.Library.Enum;
  using Framework.Utility;
  using Microsoft.Win32;
  using Registry = Microsoft.Win32.Registry;

  public class UserControl_Backup : Framework.UIComponent.UserControl
  {
    private IContainer components;
    private Framework.UIComponent.ImageButton imageButton_BackupFac;
    private Framework.UIComponent.Label label_BackupFac;
    private Framework.UIComponent.Label label_BackupApp;
    private Framework.UIComponent.Label label_ManageUBK;
    private Framework.UIComponent.ImageButton imageButton_FacWarning;
    private Framework.UIComponent.ImageButton imageButton_ManageUBK;
    private Framework.UIComponent.ImageButton imageButton_CreateUBK;
    private Framework.UIComponent.ImageButton imageButton_BackupApp;
    private Framework.UIComponent.Label label_CreateUBK;
    /// <summary>
    /// Main window handle stored as an int. It is the target of every SendMessage and PostMessage
    /// here and is passed to most dialogs, so it stays 0 until the host sets eRyMainHwndValue.
    /// </summary>
    private int eRyMainHwnd;
    /// <summary>
    /// Parent placement, passed unchanged to each wizard constructor.
    /// </summary>
    private Point ParentLocation;
    private Size ParentSize;
    /// <summary>
    /// Chooses which branches BurnFlow takes. The click handlers set it just before each BurnFlow
    /// call; the host sets the LAUNCH_ values through BurnFuncEnumValue.
    /// </summary>
    private BURN_FUNC_ENUM BurnFuncEnum;
    /// <summary>
    /// BITLOCKER_NOT_READY makes each flow show the wait dialog first. BITLOCKER_DISK makes
    /// CreateUserBackupFlow stop after an info dialog.
    /// </summary>
    private DISK_STATUS_ENUM DiskStatusEnum;
    /// <summary>
    /// Verify choice taken from the burn selection wizard and handed to the progress wizard. It
    /// keeps its value across the disc retries inside one BurnFlow call.
    /// </summary>
    private bool bBurnVerify;

    /// <summary>
    /// Disposes the designer container only when it exists. InitializeComponent never assigns
    /// components, so here it is always null and only the base disposal runs.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (this.components != null))
      {
        this.components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout. ApplyResources supplies position, size and text from the resource file. The
    /// button images assigned here are replaced by InitialUIStyle right after the constructor calls
    /// this method.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControl_Backup));
      label_BackupFac = new Framework.UIComponent.Label();
      label_BackupApp = new Framework.UIComponent.Label();
      label_ManageUBK = new Framework.UIComponent.Label();
      imageButton_FacWarning = new Framework.UIComponent.ImageButton();
      imageButton_ManageUBK = new Framework.UIComponent.ImageButton();
      imageButton_CreateUBK = new Framework.UIComponent.ImageButton();
      imageButton_BackupApp = new Framework.UIComponent.ImageButton();
      imageButton_BackupFac = new Framework.UIComponent.ImageButton();
      label_CreateUBK = new Framework.UIComponent.Label();
      this.SuspendLayout();
      // 
      // label_BackupFac
      // 
      label_BackupFac.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
      label_BackupFac.DrawLine = false;
      label_BackupFac.EllipsisWord = false;
      label_BackupFac.EnabledTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
      resources.ApplyResources(label_BackupFac, "label_BackupFac");
      label_BackupFac.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
      label_BackupFac.Image = null;
      label_BackupFac.ImageCount = -1;
      label_BackupFac.Name = "label_BackupFac";
      label_BackupFac.SecondImage = null;
      label_BackupFac.SetTransparency = false;
      label_BackupFac.Sizable = false;
      label_BackupFac.TextAlignmentLevel = Framework.UIComponent.Label.AlignmentLevel.Left;
      label_BackupFac.ThirdImage = null;
      label_BackupFac.ToolTipEnabled = true;
      // 
      // label_BackupApp
      // 
      label_BackupApp.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
      label_BackupApp.DrawLine = false;
      label_BackupApp.EllipsisWord = false;
      label_BackupApp.EnabledTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
      resources.ApplyResources(label_BackupApp, "label_BackupApp");
      label_BackupApp.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
      label_BackupApp.Image = null;
      label_BackupApp.ImageCount = -1;
      label_BackupApp.Name = "label_BackupApp";
      label_BackupApp.SecondImage = null;
      label_BackupApp.SetTransparency = false;
      label_BackupApp.Sizable = false;
      label_BackupApp.TextAlignmentLevel = Framework.UIComponent.Label.AlignmentLevel.Left;
      label_BackupApp.ThirdImage = null;
      label_BackupApp.ToolTipEnabled = true;
      // 
      // label_ManageUBK
      // 
      label_ManageUBK.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
      label_ManageUBK.DrawLine = false;
      label_ManageUBK.EllipsisWord = false;
      label_ManageUBK.EnabledTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
      resources.ApplyResources(label_ManageUBK, "label_ManageUBK");
      label_ManageUBK.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
      label_ManageUBK.Image = null;
      label_ManageUBK.ImageCount = -1;
      label_ManageUBK.Name = "label_ManageUBK";
      label_ManageUBK.SecondImage = null;
      label_ManageUBK.SetTransparency = false;
      label_ManageUBK.Sizable = false;
      label_ManageUBK.TextAlignmentLevel = Framework.UIComponent.Label.AlignmentLevel.Left;
      label_ManageUBK.ThirdImage = null;
      label_ManageUBK.ToolTipEnabled = true;
      // 
      // imageButton_FacWarning
      // 
      imageButton_FacWarning.AppImage = null;
      imageButton_FacWarning.AppNameImage = null;
      imageButton_FacWarning.AutoResizeWithText = true;
      imageButton_FacWarning.BackColor = System.Drawing.Color.Transparent;
      imageButton_FacWarning.ButtonIcon = null;
      imageButton_FacWarning.DisabledImage = null;
      imageButton_FacWarning.DisableTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
      imageButton_FacWarning.DocksOnTranslucentParent = false;
      imageButton_FacWarning.EnabledTextColor = System.Drawing.Color.White;
      resources.ApplyResources(imageButton_FacWarning, "imageButton_FacWarning");
      imageButton_FacWarning.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
      imageButton_FacWarning.HoverImage = global::eRecoveryUI_V3.eRyGraphicResource.Warning_N;
      imageButton_FacWarning.Name = "imageButton_FacWarning";
      imageButton_FacWarning.NormalImage = global::eRecoveryUI_V3.eRyGraphicResource.Warning_N;
      imageButton_FacWarning.PressedImage = global::eRecoveryUI_V3.eRyGraphicResource.Warning_P;
      imageButton_FacWarning.SetTransparency = false;
      imageButton_FacWarning.TextRendering = System.Drawing.Text.TextRenderingHint.SystemDefault;
      imageButton_FacWarning.TextVisible = false;
      imageButton_FacWarning.UseVisualStyleBackColor = true;
      imageButton_FacWarning.Click += new System.EventHandler(this.imageButton_FacWarning_Click);
      // 
      // imageButton_ManageUBK
      // 
      imageButton_ManageUBK.AppImage = null;
      imageButton_ManageUBK.AppNameImage = null;
      imageButton_ManageUBK.AutoResizeWithText = true;
      imageButton_ManageUBK.BackColor = System.Drawing.Color.Transparent;
      imageButton_ManageUBK.ButtonIcon = null;
      imageButton_ManageUBK.DisabledImage = global::eRecoveryUI_V3.eRyGraphicResource.Icon_ManageUserBackup_D;
      imageButton_ManageUBK.DisableTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
      imageButton_ManageUBK.DocksOnTranslucentParent = false;
      resources.ApplyResources(imageButton_ManageUBK, "imageButton_ManageUBK");
      imageButton_ManageUBK.EnabledTextColor = System.Drawing.Color.White;
      imageButton_ManageUBK.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
      imageButton_ManageUBK.HoverImage = global::eRecoveryUI_V3.eRyGraphicResource.Icon_ManageUserBackup_N;
      imageButton_ManageUBK.Name = "imageButton_ManageUBK";
      imageButton_ManageUBK.NormalImage = global::eRecoveryUI_V3.eRyGraphicResource.Icon_ManageUserBackup_N;
      imageButton_ManageUBK.PressedImage = global::eRecoveryUI_V3.eRyGraphicResource.Icon_ManageUserBackup_P;
      imageButton_ManageUBK.SetTransparency = false;
      imageButton_ManageUBK.TextRendering = System.Drawing.Text.TextRenderingHint.SystemDefault;
      imageButton_ManageUBK.TextVisible = false;
      imageButton_ManageUBK.UseVisualStyleBackColor = true;
      imageButton_ManageUBK.Click += new System.EventHandler(this.imageButton_ManageUBK_Click);
      // 
      // imageButton_CreateUBK
      // 
      imageButton_CreateUBK.AppImage = null;
      imageButton_CreateUBK.AppNameImage = null;
      imageButton_CreateUBK.AutoResizeWithText = true;
      imageButton_CreateUBK.BackColor = System.Drawing.Color.Transparent;
      imageButton_CreateUBK.ButtonIcon = null;
      imageButton_CreateUBK.DisabledImage = global::eRecoveryUI_V3.eRyGraphicResource.Icon_CreateUserBackup_D;
      imageButton_CreateUBK.DisableTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
      imageButton_CreateUBK.DocksOnTranslucentParent = false;
      resources.ApplyResources(imageButton_CreateUBK, "imageButton_CreateUBK");
      imageButton_CreateUBK.EnabledTextColor = System.Drawing.Color.White;
      imageButton_CreateUBK.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
      imageButton_CreateUBK.HoverImage = global::eRecoveryUI_V3.eRyGraphicResource.Icon_CreateUserBackup_N;
      imageButton_CreateUBK.Name = "imageButton_CreateUBK";
      imageButton_CreateUBK.NormalImage = global::eRecoveryUI_V3.eRyGraphicResource.Icon_CreateUserBackup_N;
      imageButton_CreateUBK.PressedImage = global::eRecoveryUI_V3.eRyGraphicResource.Icon_CreateUserBackup_P;
      imageButton_CreateUBK.SetTransparency = false;
      imageButton_CreateUBK.TextRendering = System.Drawing.Text.TextRenderingHint.SystemDefault;
      imageButton_CreateUBK.TextVisible = false;
      imageButton_CreateUBK.UseVisualStyleBackColor = true;
      imageButton_CreateUBK.Click += new System.EventHandler(this.imageButton_CreateUBK_Click);
      // 
      // imageButton_BackupApp
      // 
      imageButton_BackupApp.AppImage = null;
      imageButton_BackupApp.AppNameImage = null;
      imageButton_BackupApp.AutoResizeWithText = true;
      imageButton_BackupApp.BackColor = System.Drawing.Color.Transparent;
      imageButton_BackupApp.ButtonIcon = null;
      imageButton_BackupApp.DisabledImage = global::eRecoveryUI_V3.eRyGraphicResource.Icon_BackupDrivers_D;
      imageButton_BackupApp.DisableTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
      imageButton_BackupApp.DocksOnTranslucentParent = false;
      resources.ApplyResources(imageButton_BackupApp, "imageButton_BackupApp");
      imageButton_BackupApp.EnabledTextColor = System.Drawing.Color.White;
      imageButton_BackupApp.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
      imageButton_BackupApp.HoverImage = global::eRecoveryUI_V3.eRyGraphicResource.Icon_BackupDrivers_N;
      imageButton_BackupApp.Name = "imageButton_BackupApp";
      imageButton_BackupApp.NormalImage = global::eRecoveryUI_V3.eRyGraphicResource.Icon_BackupDrivers_N;
      imageButton_BackupApp.PressedImage = global::eRecoveryUI_V3.eRyGraphicResource.Icon_BackupDrivers_P;
      imageButton_BackupApp.SetTransparency = false;
      imageButton_BackupApp.TextRendering = System.Drawing.Text.TextRenderingHint.SystemDefault;
      imageButton_BackupApp.TextVisible = false;
      imageButton_BackupApp.UseVisualStyleBackColor = true;
      imageButton_BackupApp.Click += new System.EventHandler(this.imageButton_BackupApp_Click);
      // 
      // imageButton_BackupFac
      // 
      imageButton_BackupFac.AppImage = null;
      imageButton_BackupFac.AppNameImage = null;
      imageButton_BackupFac.AutoResizeWithText = true;
      imageButton_BackupFac.BackColor = System.Drawing.Color.Transparent;
      imageButton_BackupFac.ButtonIcon = null;
      imageButton_BackupFac.DisabledImage = global::eRecoveryUI_V3.eRyGraphicResource.Icon_BackupFactoryDefault_D;
      imageButton_BackupFac.DisableTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
      imageButton_BackupFac.DocksOnTranslucentParent = false;
      resources.ApplyResources(imageButton_BackupFac, "imageButton_BackupFac");
      imageButton_BackupFac.EnabledTextColor = System.Drawing.Color.White;
      imageButton_BackupFac.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
      imageButton_BackupFac.HoverImage = global::eRecoveryUI_V3.eRyGraphicResource.Icon_BackupFactoryDefault_N;
      imageButton_BackupFac.Image = global::eRecoveryUI_V3.eRyGraphicResource.Icon_BackupFactoryDefault_N;
      imageButton_BackupFac.Name = "imageButton_BackupFac";
      imageButton_BackupFac.NormalImage = global::eRecoveryUI_V3.eRyGraphicResource.Icon_BackupFactoryDefault_N;
      imageButton_BackupFac.PressedImage = global::eRecoveryUI_V3.eRyGraphicResource.Icon_BackupFactoryDefault_P;
      imageButton_BackupFac.SetTransparency = false;
      imageButton_BackupFac.TextRendering = System.Drawing.Text.TextRenderingHint.SystemDefault;
      imageButton_BackupFac.TextVisible = false;
      imageButton_BackupFac.UseVisualStyleBackColor = true;
      imageButton_BackupFac.Click += new System.EventHandler(this.imageButton_BackupFac_Click);
      // 
      // label_CreateUBK
      // 
      label_CreateUBK.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
      label_CreateUBK.DrawLine = false;
      label_CreateUBK.EllipsisWord = false;
      label_CreateUBK.EnabledTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
      resources.ApplyResources(label_CreateUBK, "label_CreateUBK");
      label_CreateUBK.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(41)))), ((int)(((byte)(68)))));
      label_CreateUBK.Image = null;
      label_CreateUBK.ImageCount = -1;
      label_CreateUBK.Name = "label_CreateUBK";
      label_CreateUBK.SecondImage = null;
      label_CreateUBK.SetTransparency = false;
      label_CreateUBK.Sizable = false;
      label_CreateUBK.TextAlignmentLevel = Framework.UIComponent.Label.AlignmentLevel.Left;
      label_CreateUBK.ThirdImage = null;
      label_CreateUBK.ToolTipEnabled = true;
      // 
      // UserControl_Backup
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.Controls.Add(this.imageButton_FacWarning);
      this.Controls.Add(this.label_ManageUBK);
      this.Controls.Add(this.label_CreateUBK);
      this.Controls.Add(this.label_BackupApp);
      this.Controls.Add(this.label_BackupFac);
      this.Controls.Add(this.imageButton_ManageUBK);
      this.Controls.Add(this.imageButton_CreateUBK);
      this.Controls.Add(imageButton_BackupApp);
      this.Controls.Add(imageButton_BackupFac);
      this.Name = "UserControl_Backup";
      this.ResumeLayout(false);
    }

    public UserControl_Backup()
    {
      // The order matters: InitialUIStyle overwrites the images this call assigns, so swapping the
      // two calls would leave the designer images in place.
      InitializeComponent();
      InitialUIStyle();
    }

    /// <summary>
    /// Write-only setters that store their value with no checks. The value is read only when a flow
    /// later runs, so the host should set these before any button can be used.
    /// </summary>
    public int eRyMainHwndValue
    {
      set
      {
        eRyMainHwnd = value;
      }
    }

    /// <summary>
    /// The host sets LAUNCH_FACTORY or LAUNCH_USERBACKUP here before it sets
    /// UsrCtlBackupButtonValue, which reads this field to decide which flow to post.
    /// </summary>
    public BURN_FUNC_ENUM BurnFuncEnumValue
    {
      set
      {
        BurnFuncEnum = value;
      }
    }

    public Point ParentLocationValue
    {
      set
      {
        ParentLocation = value;
      }
    }

    public Size ParentSizeValue
    {
      set
      {
        ParentSize = value;
      }
    }

    /// <summary>
    /// Replaces every button image with its DPIGraphicResource version, then sets the warning
    /// button's state and applies the theme colours.
    /// </summary>
    private void InitialUIStyle()
    {
      this.imageButton_BackupFac.DisabledImage = DPIGraphicResource.IconBackupFactoryDefaultD;
      this.imageButton_BackupFac.HoverImage = DPIGraphicResource.IconBackupFactoryDefaultH;
      this.imageButton_BackupFac.NormalImage = DPIGraphicResource.IconBackupFactoryDefaultN;
      this.imageButton_BackupFac.PressedImage = DPIGraphicResource.IconBackupFactoryDefaultP;

      this.imageButton_BackupApp.DisabledImage = DPIGraphicResource.IconBackupDriversD;
      this.imageButton_BackupApp.HoverImage = DPIGraphicResource.IconBackupDriversH;
      this.imageButton_BackupApp.NormalImage = DPIGraphicResource.IconBackupDriversN;
      this.imageButton_BackupApp.PressedImage = DPIGraphicResource.IconBackupDriversP;

      this.imageButton_CreateUBK.DisabledImage = DPIGraphicResource.IconCreateUserBackupD;
      this.imageButton_CreateUBK.HoverImage = DPIGraphicResource.IconCreateUserBackupH;
      this.imageButton_CreateUBK.NormalImage = DPIGraphicResource.IconCreateUserBackupN;
      this.imageButton_CreateUBK.PressedImage = DPIGraphicResource.IconCreateUserBackupP;

      this.imageButton_ManageUBK.DisabledImage = DPIGraphicResource.IconManageUserBackupD;
      this.imageButton_ManageUBK.HoverImage = DPIGraphicResource.IconManageUserBackupH;
      this.imageButton_ManageUBK.NormalImage = DPIGraphicResource.IconManageUserBackupN;
      this.imageButton_ManageUBK.PressedImage = DPIGraphicResource.IconManageUserBackupP;

      this.imageButton_FacWarning.NormalImage = DPIGraphicResource.WarningN;
      this.imageButton_FacWarning.HoverImage = DPIGraphicResource.WarningH;
      this.imageButton_FacWarning.PressedImage = DPIGraphicResource.WarningP;
      // The warning button starts disabled until UsrCtlBackupButtonValue enables it. Its
      // visibility comes from the registry once, at construction, and afterwards only a successful
      // factory burn changes it.
      this.imageButton_FacWarning.Enabled = false;
      this.imageButton_FacWarning.Visible = GetBurnWaningStatus();

      ApplyUIStyle();
    }

    private void ApplyUIStyle()
    {
      if (eAPHelper.GetCurrentUITheme() == UIStyle.Consumer)
      {
        // The four labels share one colour: black for Consumer, and the designer's dark blue for any
        // other theme.
        this.label_BackupApp.ForeColor = this.label_BackupFac.ForeColor = this.label_CreateUBK.ForeColor = this.label_ManageUBK.ForeColor = System.Drawing.Color.FromArgb(0x00, 0x00, 0x00);
      }
      else
      {
        this.label_BackupApp.ForeColor = this.label_BackupFac.ForeColor = this.label_CreateUBK.ForeColor = this.label_ManageUBK.ForeColor = System.Drawing.Color.FromArgb(0x02, 0x29, 0x44);
      }
    }

    /// <summary>
    /// Message 1529 is sent to this control's own handle by UsrCtlBackupButtonValue. It is handled
    /// here and then still passed to the base WndProc; all other messages go straight to the base.
    /// </summary>
    protected override void WndProc(ref Message msg)
    {
      switch (msg.Msg)
      {
        case 1529:
          ProcessUISelfMsg((Int32)msg.WParam, (Int32)msg.LParam);
          break;
      }

      base.WndProc(ref msg);
    }

    /// <summary>
    /// Only wParam 61000 and 61001 do anything. Other values, and lParam, are ignored.
    /// </summary>
    private void ProcessUISelfMsg(Int32 WParamValue, Int32 LParamValue)
    {
      switch (WParamValue)
      {
        case 61000: // Launch by main from Busy
          this.BurnFlow();
          break;

        case 61001: // Create UserBackup
          this.CreateUserBackupFlow();
          break;
      }
    }

    /// <summary>
    /// Returns false only when the key exists, BurnWarning exists, and it converts to 0. A missing
    /// key or value gives true, so the warning shows by default. For example, a stored 1 gives true
    /// and a string "0" converts to 0 and gives false. A non-numeric value makes Convert.ToInt32
    /// throw.
    /// </summary>
    public bool GetBurnWaningStatus()
    {
      using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\alririo\Empowering Technology 3.0\eRecovery", false))
      {
        if (key != null)
        {
          object regvalue = key.GetValue("BurnWarning");
          if (regvalue != null)
          {
            int nValue = Convert.ToInt32(regvalue);

            if (nValue == 0)
            {
              return false;
            }
          }
        }
      }

      return true;
    }

    /// <summary>
    /// The assigned bool is ignored. Setting the property enables all five buttons. When
    /// BurnFuncEnum is LAUNCH_FACTORY or LAUNCH_USERBACKUP, it posts message 1529 with wParam 61000
    /// or 61001 to itself, so the flow starts from the message loop after the setter returns. Any
    /// other BurnFuncEnum posts nothing.
    /// </summary>
    public bool UsrCtlBackupButtonValue
    {
      set
      {
        this.imageButton_BackupFac.Enabled = true;
        this.imageButton_BackupApp.Enabled = true;
        this.imageButton_CreateUBK.Enabled = true;
        this.imageButton_ManageUBK.Enabled = true;
        this.imageButton_FacWarning.Enabled = true;

        if (this.BurnFuncEnum == BURN_FUNC_ENUM.LAUNCH_FACTORY)
        {
          eRyImport.PostMessage(this.Handle.ToInt32(), 1529, 61000, 0);
        }
        else if (this.BurnFuncEnum == BURN_FUNC_ENUM.LAUNCH_USERBACKUP)
        {
          eRyImport.PostMessage(base.Handle.ToInt32(), 1529, 61001, 0);
        }
      }
    }

    /// <summary>
    /// Stores the status that every flow checks before showing its dialogs.
    /// </summary>
    public DISK_STATUS_ENUM BitLockerValue
    {
      set
      {
        this.DiskStatusEnum = value;
      }
    }

    /// <summary>
    /// The result of BurnFlow is discarded because nothing follows it here.
    /// </summary>
    private void imageButton_BackupFac_Click(object sender, EventArgs e)
    {
      this.BurnFuncEnum = BURN_FUNC_ENUM.FACTORY;
      this.BurnFlow();
    }

    /// <summary>
    /// DiskStatusEnum is not changed by the wait dialog. If it is still BITLOCKER_NOT_READY,
    /// BurnFlow shows the wait dialog again. The burn starts whether or not extraction was needed;
    /// the check dialog only decides whether Dlg_ExtractApp appears first.
    /// </summary>
    private void imageButton_BackupApp_Click(object sender, EventArgs e)
    {
      if (this.DiskStatusEnum == DISK_STATUS_ENUM.BITLOCKER_NOT_READY)
      {
        Dlg_WaitKernelReady dlg = new Dlg_WaitKernelReady(eRyMainHwnd);
        dlg.ShowDialog(this);
      }

      Dlg_CheckSWCD dlg_CheckSWCD = new Dlg_CheckSWCD(eRyMainHwnd);
      dlg_CheckSWCD.ShowDialog(this);
      if (dlg_CheckSWCD.bNeedExtract == true)
      {
        Dlg_ExtractApp dlgExtractApp = new Dlg_ExtractApp(eRyMainHwnd);
        dlgExtractApp.ShowDialog(this);
        StartBurnApp();
      }
      else
      {
        StartBurnApp();
      }
    }

    /// <summary>
    /// Sets the APPLICATION branch before entering BurnFlow.
    /// </summary>
    private void StartBurnApp()
    {
      this.BurnFuncEnum = BURN_FUNC_ENUM.APPLICATION;
      this.BurnFlow();
    }

    private void imageButton_CreateUBK_Click(object sender, EventArgs e)
    {
      this.CreateUserBackupFlow();
    }

    /// <summary>
    /// Loops so that "previous" in the burn selection wizard returns to the manage wizard. Any
    /// result other than Yes from the manage wizard ends the loop. A Yes runs a USERBACKUP burn,
    /// and the loop repeats only when BurnFlow returns RETURN_BURN_FLOW_PREVIOUS_CLICK.
    /// </summary>
    private void imageButton_ManageUBK_Click(object sender, EventArgs e)
    {
      Int32 burnResult = 0;

      if (this.DiskStatusEnum == DISK_STATUS_ENUM.BITLOCKER_NOT_READY)
      {
        Dlg_WaitKernelReady dlg = new Dlg_WaitKernelReady(eRyMainHwnd);
        dlg.ShowDialog(this);
      }

      while (true)
      {
        Wizard_ManageUserBackup wizard = new Wizard_ManageUserBackup(eRyMainHwnd, ParentLocation, ParentSize);
        wizard.ShowDialog(this);
        if (wizard.DialogResult != DialogResult.Yes)
        {
          // Exit Function
          break;
        }
        else
        {
          this.BurnFuncEnum = BURN_FUNC_ENUM.USERBACKUP;
          burnResult = this.BurnFlow();
          // BurnFlow returns this value only for USERBACKUP when the selection wizard closes with
          // Yes, so that Yes acts as a back step here.
          if (burnResult == eRyConstants.RETURN_BURN_FLOW_PREVIOUS_CLICK)
          {
            // Continue Loop
          }
          else
          {
            // Exit Loop
            break;
          }
        }
      }
    }

    /// <summary>
    /// Called after a successful backup that did not target a hard disk, so the new backup is
    /// burned as CURRENT_SYSTEM.
    /// </summary>
    private void BurnCurrentSystemUBKToCD()
    {
      this.BurnFuncEnum = BURN_FUNC_ENUM.CURRENT_SYSTEM;
      this.BurnFlow();
    }

    private void ExitUBK()
    {

    }

    /// <summary>
    /// The factory burn runs only when the warning dialog closes with Yes.
    /// </summary>
    private void imageButton_FacWarning_Click(object sender, EventArgs e)
    {
      Dlg_BurnFacWarning dlg = new Dlg_BurnFacWarning();
      dlg.ShowDialog(this);
      if (dlg.DialogResult != DialogResult.Yes)
      {
        return;
      }

      this.BurnFuncEnum = BURN_FUNC_ENUM.FACTORY;
      this.BurnFlow();
    }

    /// <summary>
    /// Runs one whole burn job and returns RETURN_BURN_FLOW_FINISH, RETURN_BURN_FLOW_UNFINISH or
    /// RETURN_BURN_FLOW_PREVIOUS_CLICK. It notifies the main window, shows the selection wizard,
    /// then loops once per disc: check the disc, run the progress wizard, then handle the error,
    /// success or next-disc result. Autoplay is disabled before the selection wizard, and each
    /// return path turns it back on.
    /// </summary>
    private Int32 BurnFlow()
    {
      if (this.DiskStatusEnum == DISK_STATUS_ENUM.BITLOCKER_NOT_READY)
      {
        Dlg_WaitKernelReady dlg = new Dlg_WaitKernelReady(eRyMainHwnd);
        dlg.ShowDialog(this);
      }


      // SendMessage blocks until the main window handles the notice. The factory kinds send lParam
      // 1 and the other kinds send 0. A BurnFuncEnum outside the listed values sends nothing.
      if (this.BurnFuncEnum == BURN_FUNC_ENUM.FACTORY || this.BurnFuncEnum == BURN_FUNC_ENUM.LAUNCH_FACTORY)
      {
        eRyImport.SendMessage(eRyMainHwnd, 1528, 60201, 1);
      }
      else if (this.BurnFuncEnum == BURN_FUNC_ENUM.APPLICATION)
      {
        eRyImport.SendMessage(eRyMainHwnd, 1528, 60203, 0);
      }
      else if (this.BurnFuncEnum == BURN_FUNC_ENUM.USERBACKUP || this.BurnFuncEnum == BURN_FUNC_ENUM.CURRENT_SYSTEM || this.BurnFuncEnum == BURN_FUNC_ENUM.LAUNCH_USERBACKUP)
      {
        eRyImport.SendMessage(eRyMainHwnd, 1528, 60202, 0);
      }

      IntPtr nValue = IntPtr.Zero;
      // Launched burns skip the power check. A result of 0 shows the AC notice, and the flow goes
      // on whatever that dialog returns.
      if (this.BurnFuncEnum != BURN_FUNC_ENUM.LAUNCH_FACTORY && this.BurnFuncEnum != BURN_FUNC_ENUM.LAUNCH_USERBACKUP)
      {
        nValue = eRyImport.SendMessage(eRyMainHwnd, 1524, 60005, 0);
        if (nValue.ToInt32() == 0)
        {
          Dlg_ACNotice dlg = new Dlg_ACNotice();
          dlg.ShowDialog(this);
        }
      }

      {
        // The three answers, converted to Int32, are passed to the selection wizard as the CD
        // count, the DVD count and the estimated size.
        nValue = eRyImport.SendMessage(eRyMainHwnd, 1528, 60221, 0);
        Int32 nCDNeed = nValue.ToInt32();
        nValue = eRyImport.SendMessage(eRyMainHwnd, 1528, 60222, 0);
        Int32 nDVDNeed = nValue.ToInt32();
        nValue = eRyImport.SendMessage(eRyMainHwnd, 1528, 60223, 0);
        Int32 nEstimateBurnSize = nValue.ToInt32();
        Boolean bVerify = false;
        // Verification is preset only for USERBACKUP; the wizard may change it.
        if (this.BurnFuncEnum == BURN_FUNC_ENUM.USERBACKUP)
        {
          bVerify = true;
        }

        this.SetAuToPlayEnable(false);
        Wizard_BurnSelection wizardBurnSelection = new Wizard_BurnSelection(eRyMainHwnd, ParentLocation, ParentSize, nCDNeed, nDVDNeed, nEstimateBurnSize, BurnFuncEnum, bVerify);
        wizardBurnSelection.ShowDialog(this);

        // For USERBACKUP, Yes means back. For other kinds, Yes is not OK, so it falls into the
        // next branch and ends as unfinished.
        if (this.BurnFuncEnum == BURN_FUNC_ENUM.USERBACKUP && wizardBurnSelection.DialogResult == DialogResult.Yes)
        {
          this.SetAuToPlayEnable(true);
          return eRyConstants.RETURN_BURN_FLOW_PREVIOUS_CLICK;
        }
        else if (wizardBurnSelection.DialogResult != DialogResult.OK)
        {
          // Each exit posts 1528/60220. The CURRENT_SYSTEM kind also posts 1524/60011 first, and
          // the same pair appears on every later exit.
          if (this.BurnFuncEnum == BURN_FUNC_ENUM.CURRENT_SYSTEM)
          {
            eRyImport.PostMessage(eRyMainHwnd, 1524, 60011, 0);
          }

          eRyImport.PostMessage(eRyMainHwnd, 1528, 60220, 0);
          this.SetAuToPlayEnable(true);
          return eRyConstants.RETURN_BURN_FLOW_UNFINISH;
        }
        else
        {
          this.bBurnVerify = wizardBurnSelection.VerifyValue;
          // For factory burns with the warning visible, 1524/60013 is posted with lParam 2 here, 1
          // on abort or failure, and 0 on success. The success post does not depend on visibility.
          if (this.imageButton_FacWarning.Visible == true)
          {
            if (this.BurnFuncEnum == BURN_FUNC_ENUM.FACTORY || this.BurnFuncEnum == BURN_FUNC_ENUM.LAUNCH_FACTORY)
            {
              eRyImport.PostMessage(eRyMainHwnd, 1524, 60013, 2);
            }
          }

          Boolean IsBurnable;
          Boolean IsSupport = true;
          // Each pass burns one disc. The loop repeats when the error dialog returns Yes, or when
          // the finish dialog returns OK because more discs remain.
          while (true)
          {
            Dlg_CheckDisc dlgCheckDisc = new Dlg_CheckDisc(eRyMainHwnd);
            dlgCheckDisc.ShowDialog(this);
            IsBurnable = dlgCheckDisc.bIsBurnable;
            IsSupport = dlgCheckDisc.bIsSupport;

            // Stays here until the disc check reports a burnable disc. An unsupported disc and a
            // blank-disc request each show their own prompt, and cancelling a prompt asks whether
            // to abort.
            while (IsBurnable == false)
            {
              if (IsSupport == false)
              {
                // Hide the Busy
                eRyImport.PostMessage(eRyMainHwnd, 1528, 60219, 0);

                Dlg_DiscUnSupport dlg = new Dlg_DiscUnSupport();
                dlg.ShowDialog(this);
                if (dlg.DialogResult != DialogResult.OK)
                {
                  Dlg_AbortBurnDisc dlgAbortBurn = new Dlg_AbortBurnDisc();
                  dlgAbortBurn.ShowDialog(this);
                  if (dlgAbortBurn.DialogResult != DialogResult.Yes)
                  {
                    // Declining the abort restarts this inner loop. IsBurnable is unchanged, so
                    // the same prompt shows again without a new disc check.
                    continue;
                  }

                  if (this.BurnFuncEnum == BURN_FUNC_ENUM.CURRENT_SYSTEM)
                  {
                    eRyImport.PostMessage(eRyMainHwnd, 1524, 60011, 0);
                  }

                  eRyImport.PostMessage(eRyMainHwnd, 1528, 60220, 0);
                  this.SetAuToPlayEnable(true);
                  if (this.imageButton_FacWarning.Visible == true)
                  {
                    if (this.BurnFuncEnum == BURN_FUNC_ENUM.FACTORY || this.BurnFuncEnum == BURN_FUNC_ENUM.LAUNCH_FACTORY)
                    {
                      eRyImport.PostMessage(eRyMainHwnd, 1524, 60013, 1);
                    }
                  }

                  return eRyConstants.RETURN_BURN_FLOW_UNFINISH;
                }
              }
              else
              {
                // Hide the Busy
                eRyImport.PostMessage(eRyMainHwnd, 1528, 60219, 0);

                Dlg_BlankDiscRemind dlg = new Dlg_BlankDiscRemind();
                dlg.ShowDialog(this);
                if (dlg.DialogResult != DialogResult.OK)
                {
                  Dlg_AbortBurnDisc dlgAbortBurn = new Dlg_AbortBurnDisc();
                  dlgAbortBurn.ShowDialog(this);
                  if (dlgAbortBurn.DialogResult != DialogResult.Yes)
                  {
                    continue;
                  }

                  if (this.BurnFuncEnum == BURN_FUNC_ENUM.CURRENT_SYSTEM)
                  {
                    eRyImport.PostMessage(eRyMainHwnd, 1524, 60011, 0);
                  }

                  eRyImport.PostMessage(eRyMainHwnd, 1528, 60220, 0);
                  this.SetAuToPlayEnable(true);
                  if (this.imageButton_FacWarning.Visible == true)
                  {
                    if (this.BurnFuncEnum == BURN_FUNC_ENUM.FACTORY || this.BurnFuncEnum == BURN_FUNC_ENUM.LAUNCH_FACTORY)
                    {
                      eRyImport.PostMessage(eRyMainHwnd, 1524, 60013, 1);
                    }
                  }

                  return eRyConstants.RETURN_BURN_FLOW_UNFINISH;
                }
              }

              // Runs only after a prompt closes with OK, so the inserted disc is checked again.
              dlgCheckDisc = new Dlg_CheckDisc(eRyMainHwnd);
              dlgCheckDisc.ShowDialog(this);
              IsBurnable = dlgCheckDisc.bIsBurnable;
              IsSupport = dlgCheckDisc.bIsSupport;
            }

            // Call Menu Disable
            eRyImport.PostMessage(eRyMainHwnd, 1528, 60216, 1);
            // Message 1528 with wParams 60216 and 60224 is posted with 1 before the burn, and the
            // matching 0 is sent after it. APPLICATION skips 60224 both times.
            if (this.BurnFuncEnum != BURN_FUNC_ENUM.APPLICATION)
            {
              eRyImport.PostMessage(eRyMainHwnd, 1528, 60224, 1);
            }

            // Get Verify Setting FirstTime
            nValue = eRyImport.SendMessage(eRyMainHwnd, 1528, 60217, 0);

            if (this.BurnFuncEnum == BURN_FUNC_ENUM.FACTORY || this.BurnFuncEnum == BURN_FUNC_ENUM.LAUNCH_FACTORY)
            {
              eRyImport.PostMessage(eRyMainHwnd, 1528, 60212, 0);
            }
            else if (this.BurnFuncEnum == BURN_FUNC_ENUM.APPLICATION)
            {
              eRyImport.PostMessage(eRyMainHwnd, 1528, 60213, 0);
            }
            else if (this.BurnFuncEnum == BURN_FUNC_ENUM.USERBACKUP || this.BurnFuncEnum == BURN_FUNC_ENUM.CURRENT_SYSTEM || this.BurnFuncEnum == BURN_FUNC_ENUM.LAUNCH_USERBACKUP)
            {
              eRyImport.PostMessage(eRyMainHwnd, 1528, 60214, 0);
            }

            // These calls run with 0 and ES_SYSTEM_REQUIRED before the modal progress wizard, and
            // are undone with 1 and ES_CONTINUOUS alone afterwards, so the system stays awake only
            // while the burn runs.
            eRyImport.SystemParametersInfo(17u, 0u, 0, 0u);
            eRyImport.SetThreadExecutionState(eRyImport.EXECUTION_STATE.ES_SYSTEM_REQUIRED | eRyImport.EXECUTION_STATE.ES_CONTINUOUS);

            Int32 nErrorCode = 0;

            Wizard_BurnProgress wizardBurnProgress = new Wizard_BurnProgress(this.eRyMainHwnd, bBurnVerify, ParentLocation, ParentSize, BurnFuncEnum, nValue.ToInt32() + 1);
            wizardBurnProgress.ShowDialog(this);
            nErrorCode = wizardBurnProgress.nErrorCode;

            eRyImport.SystemParametersInfo(17u, 1u, 0, 0u);
            eRyImport.SetThreadExecutionState(eRyImport.EXECUTION_STATE.ES_CONTINUOUS);

            if (this.BurnFuncEnum != BURN_FUNC_ENUM.APPLICATION)
            {
              // This one uses SendMessage, so the main window handles it before the posts that
              // follow.
              eRyImport.SendMessage(eRyMainHwnd, 1528, 60224, 0);
            }

            eRyImport.PostMessage(eRyMainHwnd, 1528, 60216, 0);

            eRyImport.PostMessage(eRyMainHwnd, 1528, 60219, 0);

            // A non-zero code shows the error dialog. Yes posts 1528/60225 and restarts the outer
            // loop from the disc check; any other answer ends the job as unfinished.
            if (nErrorCode != 0)
            {
              Dlg_BurnError Dlg = new Dlg_BurnError(nErrorCode);
              Dlg.ShowDialog(this);
              if (Dlg.DialogResult == DialogResult.Yes)
              {
                eRyImport.PostMessage(eRyMainHwnd, 1528, 60225, 0);
                continue;
              }

              if (this.BurnFuncEnum == BURN_FUNC_ENUM.CURRENT_SYSTEM)
              {
                eRyImport.PostMessage(eRyMainHwnd, 1524, 60011, 0);
              }

              eRyImport.PostMessage(eRyMainHwnd, 1528, 60220, 0);
              if (this.imageButton_FacWarning.Visible == true)
              {
                if (this.BurnFuncEnum == BURN_FUNC_ENUM.FACTORY || this.BurnFuncEnum == BURN_FUNC_ENUM.LAUNCH_FACTORY)
                {
                  eRyImport.PostMessage(eRyMainHwnd, 1524, 60013, 1);
                }
              }

              this.SetAuToPlayEnable(true);
              return eRyConstants.RETURN_BURN_FLOW_UNFINISH;
            }
            else
            {
              // An answer of 1 means the job is complete. Any other answer shows the finish
              // dialog, whose OK falls through to the next pass of the outer loop for another
              // disc.
              nValue = eRyImport.SendMessage(eRyMainHwnd, 1528, 60218, 0);
              if (nValue.ToInt32() == 1)
              {
                nValue = eRyImport.SendMessage(eRyMainHwnd, 1528, 60217, 0);
                Dlg_BurnSuccess dlgBurnSuccess = new Dlg_BurnSuccess(nValue.ToInt32(), BurnFuncEnum);
                dlgBurnSuccess.ShowDialog(this);

                if (this.BurnFuncEnum == BURN_FUNC_ENUM.CURRENT_SYSTEM)
                {
                  eRyImport.PostMessage(eRyMainHwnd, 1524, 60011, 0);
                }

                eRyImport.PostMessage(eRyMainHwnd, 1528, 60220, 0);
                // A successful factory burn hides the warning button for the rest of this
                // control's life, so later factory burns skip the 60013 posts that check
                // visibility.
                if (this.BurnFuncEnum == BURN_FUNC_ENUM.FACTORY || this.BurnFuncEnum == BURN_FUNC_ENUM.LAUNCH_FACTORY)
                {
                  eRyImport.PostMessage(eRyMainHwnd, 1524, 60013, 0);
                  this.imageButton_FacWarning.Visible = false;
                }
                this.SetAuToPlayEnable(true);

                return eRyConstants.RETURN_BURN_FLOW_FINISH;
              }
              else
              {
                nValue = eRyImport.SendMessage(eRyMainHwnd, 1528, 60217, 0);
                Dlg_DiscFinish dlg = new Dlg_DiscFinish(nValue.ToInt32(), BurnFuncEnum);
                dlg.ShowDialog(this);
                if (dlg.DialogResult != DialogResult.OK)
                {
                  if (this.BurnFuncEnum == BURN_FUNC_ENUM.CURRENT_SYSTEM)
                  {
                    eRyImport.PostMessage(eRyMainHwnd, 1524, 60011, 0);
                  }

                  eRyImport.PostMessage(eRyMainHwnd, 1528, 60220, 0);
                  if (this.imageButton_FacWarning.Visible == true)
                  {
                    if (this.BurnFuncEnum == BURN_FUNC_ENUM.FACTORY || this.BurnFuncEnum == BURN_FUNC_ENUM.LAUNCH_FACTORY)
                    {
                      eRyImport.PostMessage(eRyMainHwnd, 1524, 60013, 1);
                    }
                  }

                  this.SetAuToPlayEnable(true);
                  return eRyConstants.RETURN_BURN_FLOW_UNFINISH;
                }
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Always returns 0. Three nested loops let the user step back. Setting bCheckAC repeats the
    /// whole flow from the AC check when the chosen drive is locked. Setting bSelectType reopens
    /// the type wizard when the snapshot wizard returns No. The do-while reopens the snapshot
    /// wizard when the reminder returns No.
    /// </summary>
    private int CreateUserBackupFlow()
    {
      String UBKName = "";
      Boolean bIsHDD = false;
      String DriveLetter = "";

      if (this.DiskStatusEnum == DISK_STATUS_ENUM.BITLOCKER_NOT_READY)
      {
        Dlg_WaitKernelReady waitdlg = new Dlg_WaitKernelReady(eRyMainHwnd);
        waitdlg.ShowDialog(this);
      }

      // A BitLocker disk stops the flow before any wizard opens.
      if (this.DiskStatusEnum == DISK_STATUS_ENUM.BITLOCKER_DISK)
      {
        Dlg_BitLockerShowInfo bitlocker = new Dlg_BitLockerShowInfo();
        bitlocker.ShowDialog(this);
        return 0;
      }

      Boolean bCheckAC = true;
      while (bCheckAC)
      {
        bCheckAC = false;
        IntPtr nValue = eRyImport.SendMessage(eRyMainHwnd, 1524, 60005, 0);
        // Any answer other than 1 shows the AC notice, but only as information; the flow
        // continues.
        if (nValue.ToInt32() != 1)
        {
          Dlg_ACNotice dacn = new Dlg_ACNotice();
          dacn.ShowDialog(this);
        }

        Boolean bSelectType = true;
        while (bSelectType)
        {
          bSelectType = false;
          BACKUP_POINT_TYPE_ENUM BackupPointType = BACKUP_POINT_TYPE_ENUM.UNKNOWN;
          Wizard_CreateUserBackup CreateUserBackupWizard = new Wizard_CreateUserBackup(eRyMainHwnd, ParentLocation, ParentSize);
          CreateUserBackupWizard.ShowDialog(this);
          // A result other than Cancel or OK still continues. BackupPointType then stays UNKNOWN,
          // and bIsHDD and DriveLetter keep their values from the previous pass.
          if (CreateUserBackupWizard.DialogResult != DialogResult.Cancel)
          {
            if (CreateUserBackupWizard.DialogResult == DialogResult.OK)
            {
              BackupPointType = CreateUserBackupWizard.BackupTypeEnum;
              bIsHDD = CreateUserBackupWizard.bIsHDD;
              DriveLetter = CreateUserBackupWizard.strDriveLetter;
            }

            Wizard_Reminder wizReminder = null;
            Boolean bAbort = false;
            do
            {
              nValue = IntPtr.Zero;

              // Get Extra and Desktop Size Setting 
              Int32 nExtra;
              Int32 nDesktop;
              nValue = eRyImport.SendMessage(eRyMainHwnd, 1525, 60119, 0);
              nExtra = nValue.ToInt32();
              nValue = eRyImport.SendMessage(eRyMainHwnd, 1525, 60120, 0);
              nDesktop = nValue.ToInt32();

              // UBKName carries the last entered name back into each new snapshot wizard, so
              // stepping back keeps it.
              Wizard_NewSnapShot NewSnapShotWizard = new Wizard_NewSnapShot(eRyMainHwnd, ParentLocation, ParentSize, BackupPointType, nExtra, nDesktop, UBKName);
              NewSnapShotWizard.ShowDialog(this);

              //Set Current String
              UBKName = NewSnapShotWizard.outUserBackupName;

              // No returns to type selection and Cancel aborts the flow. Any other result goes on
              // to the reminder with the name already captured.
              if (NewSnapShotWizard.DialogResult == DialogResult.No)
              {
                bSelectType = true;
                break;
              }
              else if (NewSnapShotWizard.DialogResult == DialogResult.OK)
              {
                UBKName = NewSnapShotWizard.outUserBackupName;
              }
              else if (NewSnapShotWizard.DialogResult == DialogResult.Cancel)
              {
                bAbort = true;
                break;
              }

              wizReminder = new Wizard_Reminder(eRyMainHwnd, ParentLocation, ParentSize);
              wizReminder.ShowDialog(this);

              BaseFunction baseFunc = new BaseFunction();
              // The lock check runs after the reminder only for hard-disk targets. It sets
              // bCheckAC so that the continue below ends the type loop, whose flag is false, and
              // the outer loop repeats from the AC check.
              if (bIsHDD == true && baseFunc.IsLocked(DriveLetter))
              {
                Dlg_DeviceNotAvailable dlg = new Dlg_DeviceNotAvailable();
                dlg.ShowDialog(this);
                bCheckAC = true;
                break;
              }
            } while (wizReminder.DialogResult == DialogResult.No);

            if (bAbort)
            {
              this.ExitUBK();
              return 0;
            }

            if (bSelectType || bCheckAC)
            {
              continue;
            }

            // Cancel from the reminder ends without a backup. Otherwise the backup runs with sleep
            // suppressed, in the same way as BurnFlow. A failed backup shows its error code, and a
            // successful backup not on a hard disk is burned to disc.
            if (wizReminder.DialogResult != DialogResult.Cancel)
            {
              eRyImport.SystemParametersInfo(17u, 0u, 0, 0u);
              eRyImport.SetThreadExecutionState(eRyImport.EXECUTION_STATE.ES_SYSTEM_REQUIRED | eRyImport.EXECUTION_STATE.ES_CONTINUOUS);

              Wizard_BackupProgress progressWizard = new Wizard_BackupProgress(eRyMainHwnd, UBKName, ParentLocation, ParentSize, BackupPointType);
              progressWizard.ShowDialog(this);

              eRyImport.SystemParametersInfo(17u, 1u, 0, 0u);
              eRyImport.SetThreadExecutionState(eRyImport.EXECUTION_STATE.ES_CONTINUOUS);

              if (progressWizard.DialogResult != DialogResult.OK)
              {
                Int32 ErrorCode = progressWizard.nErrorCode;
                Dlg_BackupFail dlgBackupFail = new Dlg_BackupFail(ErrorCode);
                dlgBackupFail.ShowDialog(this);
              }
              else
              {
                if (bIsHDD == false)
                {
                  this.BurnCurrentSystemUBKToCD();
                }
              }
            }
          }
        }
      }

      this.ExitUBK();
      return 0;
    }

    /// <summary>
    /// Opens the current user's AutoplayHandlers key for writing and does nothing if the key is
    /// missing. Disabling writes DisableAutoplay as DWORD 1. Enabling deletes that value without
    /// throwing when it is absent, so no earlier value is restored.
    /// </summary>
    private void SetAuToPlayEnable(Boolean Enable)
    {
      using (RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Explorer\AutoplayHandlers", true))
      {
        if (Enable)
        {
          if (key != null)
          {
            key.DeleteValue("DisableAutoplay", false);
          }
        }
        else
        {
          if (key != null)
          {
            key.SetValue("DisableAutoplay", 0x0001, RegistryValueKind.DWord);
          }
        }
      }
    }

    /// <summary>
    /// Writes one entry through WritePrivateProfileString. The current local time text is the
    /// section name, so calls in different seconds land in separate sections.
    /// </summary>
    private void Log(String KeyName, String KeyValue)
    {
      eRyImport.WritePrivateProfileString(DateTime.Now.ToString(), KeyName, KeyValue, @"C:\Alririo\log.ini");
    }
  }
}
