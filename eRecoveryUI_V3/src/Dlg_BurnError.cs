/*
 * Shows a warning dialog for a failed disc burn, turning a numeric burn error code into a label
 * and a two-line code-and-description text looked up from a fixed table. Both constructors build
 * the designer layout first and then restyle it, so the theme colors, the warning icon and the Yes
 * button's position are laid over what InitializeComponent and the resource file produce. The Yes
 * button sets a Yes result at once, while the No button sets No only after a second confirmation
 * dialog agrees. A link switches the dialog between a short and a taller height, enabling the
 * description text box only in the taller state.
 */
namespace eRecoveryUI_V3
{
  using System;
  using System.Windows.Forms;
  using System.Drawing;
  using Framework.UIComponent;
  using Framework.Library.Enum;
  using Framework.Utility;

  /// <summary>
  /// Display the burning error and error code description
  /// </summary>
  public class Dlg_BurnError : Dialog
  {
    /// <summary>
    /// Tracks whether the detail area is expanded; it starts false, so the first link click expands
    /// the dialog and each later click flips it back.
    /// </summary>
    private bool bShowDescription;
    /// <summary>
    /// Never assigned in the shown code, so it stays null and Dispose skips it.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.PictureBox pictureBox1;
    /// <summary>
    /// Shows the bare numeric code as text; for example, code 1019 appears as "1019".
    /// </summary>
    private Framework.UIComponent.Label label_ShowError;
    private Framework.UIComponent.Button button_Yes;
    private Framework.UIComponent.Button button_No;
    private Framework.UIComponent.Label label_Desp1;
    /// <summary>
    /// Keeps the designer's navy text under every theme, because ApplyUIStyle recolors the other
    /// two labels but not this one.
    /// </summary>
    private Framework.UIComponent.Label label_ErrorCode;
    /// <summary>
    /// Receives the code and description lines in the int constructor, and is enabled only while
    /// the detail view is expanded.
    /// </summary>
    private System.Windows.Forms.TextBox textBox1;
    private System.Windows.Forms.LinkLabel linkLabel_Detail;

    //Constructor
    public Dlg_BurnError()
    {
      // Designer setup has to come first, because InitialUIStyle reads button_No's location and
      // both buttons' sizes, which ApplyResources fills in during InitializeComponent.
      InitializeComponent();
      InitialUIStyle();
    }
    /// <summary>
    /// Places Yes directly left of No on the same row, leaving a 10-pixel gap; for example, No at
    /// X=330 and Yes 90 wide puts Yes at X=230.
    /// </summary>
    private void InitialUIStyle()
    {
      //Adjust button position
      button_Yes.Location = new Point(button_No.Location.X - button_Yes.Width - 10, button_No.Location.Y);

      //Apply UI Style
      ApplyUIStyle();
    }
    /// <summary>
    /// Chooses the text color from the theme reported by eAPHelper, then sets the picture to the
    /// warning icon from DPIGraphicResource.
    /// </summary>
    private void ApplyUIStyle()
    {
      if (eAPHelper.GetCurrentUITheme() == UIStyle.Consumer)
      {
        // The chained assignment gives all three controls one color, black under Consumer.
        label_Desp1.ForeColor = label_ShowError.ForeColor = this.linkLabel_Detail.LinkColor = Color.FromArgb(0, 0, 0);
      }
      else
      {
        // Any theme other than Consumer uses this navy, the same color the designer assigns by
        // default.
        label_Desp1.ForeColor = label_ShowError.ForeColor = this.linkLabel_Detail.LinkColor = Color.FromArgb(2, 41, 68);
      }
      // Runs after InitializeComponent, so this image replaces the one the designer assigned to
      // pictureBox1; calling ApplyUIStyle earlier would leave the designer image showing.
      this.pictureBox1.Image = DPIGraphicResource.InfoIconWarning;
      return;
    }
    /// <summary>
    /// Construct with burning error code
    /// </summary>
    /// <param name="ErrorCode">Burning error code</param>
    public Dlg_BurnError(int ErrorCode)
    {
      // Same order as the parameterless constructor: layout and styling first, then the error text
      // is filled in on top.
      InitializeComponent();
      InitialUIStyle();

      //Set error code to label
      label_ShowError.Text = ErrorCode.ToString();

      //Set error description to text box
      string[] error_code = new string[2];
      // For code 19 this entry reads "Error code: 19" with a trailing newline, and the description
      // follows as the second array entry.
      error_code[0] = "Error code: " + ErrorCode.ToString().ToUpper() + "\n";
      // Codes missing from the lookup table still produce a line, reading "Description: Undefined
      // error".
      error_code[1] = "Description: " + ErrorCodeToString(ErrorCode);

      // Assigning Lines replaces the whole text box content with the two entries as separate
      // lines.
      textBox1.Lines = error_code;
    }
    //Yes button event handler
    private void button_Yes_Click(object sender, EventArgs e)
    {
      // Only the result is set here; the caller sees Yes as the outcome of the dialog.
      DialogResult = DialogResult.Yes;
    }

    /// <summary>
    /// Asks for confirmation through Dlg_AbortBurnDisc before giving up; if that dialog returns
    /// anything other than Yes, this handler leaves this dialog's result unchanged.
    /// </summary>
    private void button_No_Click(object sender, EventArgs e)
    {
      Dlg_AbortBurnDisc Dlg = new Dlg_AbortBurnDisc();
      // Passing this as owner keeps the confirmation dialog tied to, and in front of, the error
      // dialog while it is shown.
      Dlg.ShowDialog(this);
      if (Dlg.DialogResult == DialogResult.Yes)
      {
        DialogResult = DialogResult.No;
      }
      // A form shown with ShowDialog is not disposed when it closes, so it is released here once
      // its result has been read.
      Dlg.Dispose();
    }
    /// <summary>
    /// Maps a burn error code to a fixed English description with a direct switch. The table has
    /// gaps, for example 35 to 49 and 241 to 242, and every value outside the listed cases takes
    /// the default branch. Some codes share a text, such as 232 and 235 or 247 and 248, so the
    /// description alone does not always identify the code, which is why the dialog shows the
    /// number as well.
    /// </summary>
    private string ErrorCodeToString(int ErrorCode)
    {
      // Every branch, the default included, assigns a value, so this empty initial string is never
      // returned.
      string Description = "";

      switch (ErrorCode)
      {
        // -1 gives the same text as the default branch, so its description cannot be told apart
        // from that of an unlisted code.
        case -1:
          Description = "Undefined error";
          break;
        // 0 still gets a description; if the dialog is built with code 0 it shows "No error".
        case 0:
          Description = "No error";
          break;
        case 1:
          Description = "Out of memory";
          break;
        case 2:
          Description = "Out of disk space";
          break;
        case 3:
          Description = "The file already exists";
          break;
        case 4:
          Description = "There is a duplicate copy";
          break;
        case 5:
          Description = "The OpenSession is not called";
          break;
        case 6:
          Description = "Exceed CD size of the demo version";
          break;
        case 7:
          Description = "Exceed the maximum number of file nodes";
          break;
        case 8:
          Description = "Exceed the maximum directory level of ISO 9660";
          break;
        case 9:
          Description = "Failed to open a file (HD)";
          break;
        case 10:
          Description = "Failed to read a file";
          break;
        case 11:
          Description = "Failed to write a file";
          break;
        case 12:
          Description = "File IO error";
          break;
        case 13:
          Description = "Invalid PVD";
          break;
        case 14:
          Description = "Incompatible session (e.g. try to mix with Joliet & Romeo sessions)";
          break;
        case 15:
          Description = "The directory cannot be found";
          break;
        case 16:
          Description = "Exceed the maximum number of tracks";
          break;
        case 17:
          Description = "No CD-R/RW drive found";
          break;
        case 18:
          Description = "Failed to open a device";
          break;
        case 19:
          Description = "Device IO error";
          break;
        case 20:
          Description = "CISO32Doc::MountFS() is not called";
          break;
        case 21:
          Description = "CISO32Doc::OpenFile() is not called";
          break;
        case 22:
          Description = "CISO32Doc::SeekFile() error";
          break;
        case 23:
          Description = "Time out";
          break;
        case 24:
          Description = "The file not exists";
          break;
        case 25:
          Description = "Failed to lock memory";
          break;
        case 26:
          Description = "Get geometry fail";
          break;
        case 27:
          Description = "Error lock volume";
          break;
        case 28:
          Description = "Error unlock volume";
          break;
        case 29:
          Description = "Error integrity";
          break;
        case 30:
          Description = "Error write MBR";
          break;
        case 31:
          Description = "Error max romeo file name";
          break;
        case 32:
          Description = "Error max joliet file name";
          break;
        case 33:
          Description = "Error invalid udf format";
          break;
        case 34:
          Description = "Get Operating System version fail";
          break;
        case 50:
          Description = "Array index is out of bound";
          break;
        case 51:
          Description = "Invalid pointer";
          break;
        case 52:
          Description = "Software internal error while preparing TOC";
          break;
        // Codes 100 to 113 carry ASPI and SRB status texts.
        case 100:
          Description = "SRB being processed";
          break;
        case 101:
          Description = "SRB completed without error";
          break;
        case 102:
          Description = "SRB aborted";
          break;
        case 103:
          Description = "Unable to abort SRB";
          break;
        case 104:
          Description = "SRB completed with error";
          break;
        case 105:
          Description = "ASPI time out";
          break;
        case 106:
          Description = "Invalid ASPI command";
          break;
        case 107:
          Description = "Invalid host adapter number";
          break;
        case 108:
          Description = "SCSI device not installed";
          break;
        case 109:
          Description = "Invalid parameter set in SRB";
          break;
        case 110:
          Description = "ASPI for windows failed init";
          break;
        case 111:
          Description = "No resources available to execute cmd";
          break;
        case 112:
          Description = "Buffer size to big to handle!";
          break;
        case 113:
          Description = "ASPI for windows failed";
          break;
        case 200:
          Description = "Invalid parameter for API functions";
          break;
        // Codes 201 and 205 to 209 describe user choices rather than device or file failures.
        case 201:
          Description = "User cancelled";
          break;
        case 202:
          Description = "Compression error";
          break;
        case 203:
          Description = "Decompression error";
          break;
        case 204:
          Description = "Two file not the same";
          break;
        case 205:
          Description = "User abort";
          break;
        case 206:
          Description = "User skip";
          break;
        case 207:
          Description = "User said Yes";
          break;
        case 208:
          Description = "User said Yes To All";
          break;
        case 209:
          Description = "User said No";
          break;
        case 210:
          Description = "Invalid Wave file";
          break;
        case 211:
          Description = "Specified chunk not found";
          break;
        case 212:
          Description = "Invalid format for CDDA recording";
          break;
        case 220:
          Description = "Invalid .CDA file";
          break;
        case 230:
          Description = "Invalid Video file";
          break;
        case 231:
          Description = "Invalid Video track";
          break;
        case 232:
          Description = "Encoding AVI to MPEG aborted";
          break;
        case 233:
          Description = "Encoding AVI to MPEG failed";
          break;
        case 234:
          Description = "Encoding AVI to MPEG canceled";
          break;
        case 235:
          Description = "Encoding AVI to MPEG aborted";
          break;
        case 236:
          Description = "Invalid AVI file";
          break;
        case 237:
          Description = "Create temp file for AVI encoding";
          break;
        case 238:
          Description = "No audio in the AVI file.";
          break;
        case 239:
          Description = "Invalid image format.";
          break;
        case 240:
          Description = "Cannot convert image to DIB.";
          break;
        case 243:
          Description = "Cannot make AVI file.";
          break;
        case 244:
          Description = "No audio for making AVI.";
          break;
        case 245:
          Description = "No images for making AVI.";
          break;
        case 246:
          Description = "Invalid audio for making AVI.";
          break;
        case 247:
          Description = "Invalid video format for making AVI.";
          break;
        case 248:
          Description = "Invalid video format for making AVI.";
          break;
        case 250:
          Description = "Not CD-RW";
          break;
        case 251:
          Description = "Erase CD-RW failed";
          break;
        case 300:
          Description = "Track < 300 blocks";
          break;
        case 301:
          Description = "Path Table is too big for memory allocation";
          break;
        case 302:
          Description = "Some source CDDA tracks are in CD in Disc-At-Once";
          break;
        case 303:
          Description = "Two tracks are not compared";
          break;
        case 308:
          Description = "Out of Last Seesion";
          break;
        case 309:
          Description = "No Data Session found on CD";
          break;
        case 400:
          Description = "LBA out of order";
          break;
        case 401:
          Description = "Error in creating tree nodes";
          break;
        case 402:
          Description = "Invalid mode for operation";
          break;
        case 403:
          Description = "The source CD is multisession disc";
          break;
        case 404:
          Description = "Invalid block size";
          break;
        case 405:
          Description = "Function not supported (yet)";
          break;
        case 406:
          Description = "Target CD-Recorder not support Disc-At-Once";
          break;
        case 407:
          Description = "CD-ROM drive not support CD audio extraction";
          break;
        case 408:
          Description = "Protection key not found";
          break;
        case 409:
          Description = "Protection key not found during recording";
          break;
        case 410:
          Description = "Cannot find the CD drive";
          break;
        case 411:
          Description = "The source format is not supported";
          break;
        case 412:
          Description = "API functions calling out of sequence";
          break;
        case 413:
          Description = "A string is too long to fit into a buffer.";
          break;
        case 414:
          Description = "Invalid License ID";
          break;
        case 415:
          Description = "Source and target drives are the same";
          break;
        case 416:
          Description = "The function/feature/operation not supported yet";
          break;
        case 417:
          Description = "The speed (read or write) is not supported.";
          break;
        case 418:
          Description = "Unknown Cue Sheet format";
          break;
        case 419:
          Description = "Wrong media type for the current recording.";
          break;
        case 420:
          Description = "Failed to read copy protected disc (DVD)";
          break;
        case 421:
          Description = "The drive and media are incompatible";
          break;
        case 422:
          Description = "The drive is not a DVD writer";
          break;
        case 430:
          Description = "Error wrong media type DVD-R";
          break;
        case 431:
          Description = "Error wrong media type DVD+R";
          break;
        case 432:
          Description = "Error wrong media type CD";
          break;
        case 433:
          Description = "Error wrong media type DVD";
          break;
        case 434:
          Description = "Error cannot copy multisession to DVD R DL";
          break;
        case 435:
          Description = "Error medium not formatted";
          break;
        case 500:
          Description = "Error autoloader unknown";
          break;
        case 501:
          Description = "Error autoloader jam";
          break;
        case 502:
          Description = "Error autoloader hopper empty";
          break;
        case 503:
          Description = "Error autoloader out of seq";
          break;
        case 504:
          Description = "Error autoloader calibration error";
          break;
        case 505:
          Description = "Error autoloader hopper cd stuck";
          break;
        case 506:
          Description = "Error autoloader insert failure";
          break;
        case 600:
          Description = "Error mpeg start code";
          break;
        case 601:
          Description = "Error mpeg stream id";
          break;
        case 602:
          Description = "Error not mpeg file";
          break;
        case 603:
          Description = "Error invalid big sector size";
          break;
        case 604:
          Description = "Error bad startcode";
          break;
        case 605:
          Description = "Error bad packetheader";
          break;
        case 606:
          Description = "Error no audio";
          break;
        case 607:
          Description = "Error no video";
          break;
        case 650:
          Description = "Error DVD video invalid format";
          break;
        case 700:
          Description = "Error mmsystem open";
          break;
        // Codes from 1000 upward cover drive, medium, database, rights and file-size conditions.
        case 1000:
          Description = "Unknown error";
          break;
        case 1001:
          Description = "Recovered error";
          break;
        case 1002:
          Description = "CD drive is not ready";
          break;
        case 1003:
          Description = "Medium error";
          break;
        case 1004:
          Description = "Hardware error";
          break;
        case 1005:
          Description = "Illegal request";
          break;
        case 1006:
          Description = "Unit attention";
          break;
        case 1007:
          Description = "Blank check";
          break;
        case 1008:
          Description = "Vendor specific";
          break;
        case 1009:
          Description = "Aborted command";
          break;
        case 1010:
          Description = "Volume overflow";
          break;
        case 1011:
          Description = "Miscompare";
          break;
        case 1012:
          Description = "Data buffer under run";
          break;
        case 1013:
          Description = "The CD is incompatible with the current writing";
          break;
        case 1014:
          Description = "CD Writing error";
          break;
        case 1015:
          Description = "Medium not present";
          break;
        case 1016:
          Description = "Error during reading disc";
          break;
        case 1017:
          Description = "Medium changed";
          break;
        case 1018:
          Description = "Out of free disc space";
          break;
        case 1019:
          Description = "Disc is full";
          break;
        case 1020:
          Description = "Database file not found";
          break;
        case 1021:
          Description = "Header is corrupt";
          break;
        case 1022:
          Description = "Checksum incorrect";
          break;
        case 1030:
          Description = "Error not admin rights";
          break;
        case 1031:
          Description = "Error not backup rights";
          break;
        case 1032:
          Description = "Error not restore rights";
          break;
        case 1040:
          Description = "Error large file on 32 bit";
          break;
        // Any code without a case, for example 42 or 9999, lands here.
        default:
          Description = "Undefined error";
          break;

      }
      // Single exit point, so the one variable set in the switch is always what the caller gets.
      return Description;
    }

    /// <summary>
    /// Toggles the detail area. The first click sets the flag, enables the text box and resizes the
    /// dialog to 438 by 360; the next click reverses all three and resizes it to 438 by 210. Only
    /// the height differs between the two states, and the flag and the Enabled state always change
    /// together.
    /// </summary>
    private void linkLabel_Detail_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      if (!this.bShowDescription)
      {
        this.bShowDescription = true;
        // Tying Enabled to the expanded state keeps the text box from taking focus or input while
        // collapsed.
        this.textBox1.Enabled = true;
        this.Size = new Size(438, 360);
      }
      else
      {
        this.bShowDescription = false;
        this.textBox1.Enabled = false;
        this.Size = new Size(438, 210);

      }
    }

    /// <summary>
    /// Releases the components container only when disposing from code, not from a finalizer;
    /// base.Dispose runs in both cases.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // components is never created in InitializeComponent, so this check keeps the call from
      // dereferencing null.
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Creates the controls, lets ApplyResources set each one's properties from the resource file
    /// under its name, and wires the Yes, No and link handlers. Layout is suspended while the
    /// controls are configured and added, then resumed once at the end with a single layout pass.
    /// The colors and picture image set here are defaults that ApplyUIStyle partly overrides
    /// afterwards.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Dlg_BurnError));
      this.pictureBox1 = new System.Windows.Forms.PictureBox();
      this.label_ShowError = new Framework.UIComponent.Label();
      this.button_Yes = new Framework.UIComponent.Button();
      this.button_No = new Framework.UIComponent.Button();
      this.label_Desp1 = new Framework.UIComponent.Label();
      this.label_ErrorCode = new Framework.UIComponent.Label();
      this.textBox1 = new System.Windows.Forms.TextBox();
      this.linkLabel_Detail = new System.Windows.Forms.LinkLabel();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
      this.SuspendLayout();
      // 
      // pictureBox1
      // 
      this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
      resources.ApplyResources(this.pictureBox1, "pictureBox1");
      this.pictureBox1.Image = eRyGraphicResource.Warning_pictureBox1_Image;
      this.pictureBox1.Name = "pictureBox1";
      this.pictureBox1.TabStop = false;
      // 
      // label_ShowError
      // 
      this.label_ShowError.BackColor = System.Drawing.Color.FromArgb(246, 246, 246);
      this.label_ShowError.DrawLine = false;
      this.label_ShowError.EllipsisWord = false;
      this.label_ShowError.EnabledTextColor = System.Drawing.Color.FromArgb(2, 41, 68);
      resources.ApplyResources(this.label_ShowError, "label_ShowError");
      this.label_ShowError.ForeColor = System.Drawing.Color.FromArgb(2, 41, 68);
      this.label_ShowError.Image = null;
      this.label_ShowError.ImageCount = -1;
      this.label_ShowError.Name = "label_ShowError";
      this.label_ShowError.SecondImage = null;
      this.label_ShowError.SetTransparency = false;
      this.label_ShowError.Sizable = false;
      this.label_ShowError.TextAlignmentLevel = Framework.UIComponent.Label.AlignmentLevel.Normal;
      this.label_ShowError.ThirdImage = null;
      this.label_ShowError.ToolTipEnabled = true;
      // 
      // button_Yes
      // 
      this.button_Yes.AutoResizeWithText = true;
      this.button_Yes.ButtonIcon = null;
      this.button_Yes.DisableTextColor = System.Drawing.Color.FromArgb(90, 90, 90);
      this.button_Yes.DocksOnTranslucentParent = false;
      this.button_Yes.EnabledTextColor = System.Drawing.Color.White;
      resources.ApplyResources(this.button_Yes, "button_Yes");
      this.button_Yes.ForeColor = System.Drawing.Color.White;
      this.button_Yes.Name = "button_Yes";
      this.button_Yes.SetTransparency = false;
      this.button_Yes.TextRendering = System.Drawing.Text.TextRenderingHint.SystemDefault;
      this.button_Yes.UseVisualStyleBackColor = true;
      this.button_Yes.Click += new System.EventHandler(this.button_Yes_Click);
      // 
      // button_No
      // 
      this.button_No.AutoResizeWithText = true;
      this.button_No.ButtonIcon = null;
      this.button_No.DisableTextColor = System.Drawing.Color.FromArgb(90, 90, 90);
      this.button_No.DocksOnTranslucentParent = false;
      this.button_No.EnabledTextColor = System.Drawing.Color.White;
      resources.ApplyResources(this.button_No, "button_No");
      this.button_No.ForeColor = System.Drawing.Color.White;
      this.button_No.Name = "button_No";
      this.button_No.SetTransparency = false;
      this.button_No.TextRendering = System.Drawing.Text.TextRenderingHint.SystemDefault;
      this.button_No.UseVisualStyleBackColor = true;
      this.button_No.Click += new System.EventHandler(this.button_No_Click);
      // 
      // label_Desp1
      // 
      this.label_Desp1.BackColor = System.Drawing.Color.FromArgb(246, 246, 246);
      this.label_Desp1.DrawLine = false;
      this.label_Desp1.EllipsisWord = false;
      this.label_Desp1.EnabledTextColor = System.Drawing.Color.FromArgb(2, 41, 68);
      resources.ApplyResources(this.label_Desp1, "label_Desp1");
      this.label_Desp1.ForeColor = System.Drawing.Color.FromArgb(2, 41, 68);
      this.label_Desp1.Image = null;
      this.label_Desp1.ImageCount = -1;
      this.label_Desp1.Name = "label_Desp1";
      this.label_Desp1.SecondImage = null;
      this.label_Desp1.SetTransparency = false;
      this.label_Desp1.Sizable = false;
      this.label_Desp1.TextAlignmentLevel = Framework.UIComponent.Label.AlignmentLevel.Normal;
      this.label_Desp1.ThirdImage = null;
      this.label_Desp1.ToolTipEnabled = true;
      // 
      // label_ErrorCode
      // 
      this.label_ErrorCode.BackColor = System.Drawing.Color.FromArgb(246, 246, 246);
      this.label_ErrorCode.DrawLine = false;
      this.label_ErrorCode.EllipsisWord = false;
      this.label_ErrorCode.EnabledTextColor = System.Drawing.Color.FromArgb(2, 41, 68);
      resources.ApplyResources(this.label_ErrorCode, "label_ErrorCode");
      this.label_ErrorCode.ForeColor = System.Drawing.Color.FromArgb(2, 41, 68);
      this.label_ErrorCode.Image = null;
      this.label_ErrorCode.ImageCount = -1;
      this.label_ErrorCode.Name = "label_ErrorCode";
      this.label_ErrorCode.SecondImage = null;
      this.label_ErrorCode.SetTransparency = false;
      this.label_ErrorCode.Sizable = false;
      this.label_ErrorCode.TextAlignmentLevel = Framework.UIComponent.Label.AlignmentLevel.Normal;
      this.label_ErrorCode.ThirdImage = null;
      this.label_ErrorCode.ToolTipEnabled = true;
      // 
      // textBox1
      // 
      resources.ApplyResources(this.textBox1, "textBox1");
      this.textBox1.Name = "textBox1";
      // 
      // linkLabel_Detail
      // 
      resources.ApplyResources(this.linkLabel_Detail, "linkLabel_Detail");
      this.linkLabel_Detail.Name = "linkLabel_Detail";
      this.linkLabel_Detail.TabStop = true;
      this.linkLabel_Detail.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_Detail_LinkClicked);
      // 
      // Dlg_BurnError
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.Controls.Add(this.linkLabel_Detail);
      this.Controls.Add(this.textBox1);
      this.Controls.Add(this.label_ErrorCode);
      this.Controls.Add(this.label_Desp1);
      this.Controls.Add(this.button_No);
      this.Controls.Add(this.button_Yes);
      this.Controls.Add(this.label_ShowError);
      this.Controls.Add(this.pictureBox1);
      this.MinimizeBox = false;
      this.Name = "Dlg_BurnError";
      this.ShowInTaskbar = false;
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
