/*
 * Shared enums, plain data structs and string and number constants for the recovery UI; nothing
 * here runs code or holds state. Each enum here names its zero member UNKNOWN, and members without
 * explicit values count up from it, so a default-initialized enum field reads as UNKNOWN. The
 * structs are mutable value types, so assigning one copies all its fields.
 */
namespace eRecoveryUI_V3
{
    /// <summary>
    /// Members after UNKNOWN take 1, 2 and 3 in order, so inserting one shifts every later value.
    /// </summary>
    public enum BACKUP_POINT_TYPE_ENUM
    {
        UNKNOWN = 0,
        FULL_BACKUP,
        INCREMENTAL_BACKUP,
        CURRENT_SYSTEM,
    }
    
    public enum BURN_FUNC_ENUM
    {
        UNKNOWN = 0, FACTORY, USERBACKUP, APPLICATION, LAUNCH_FACTORY, LAUNCH_USERBACKUP, CURRENT_SYSTEM
    }

    public enum DISK_STATUS_ENUM
    {
        /// <summary>
        /// BITLOCKER_NOT_READY is set equal to UNKNOWN, so both are 0 and compare equal; a status
        /// of 0 cannot tell them apart.
        /// </summary>
        UNKNOWN = 0, NON_BITLOCKER_DISK, BITLOCKER_DISK, BITLOCKER_NOT_READY = UNKNOWN
    }
    
    public enum PARTITION_STATUS_ENUM
    {
        UNKNOWN = 0, HIDDEN_PARTITION, OS_PARTITION, UBK_EXIST, UBK_NONE
    }
    
    /// <summary>
    /// A default instance has null strings, zero numbers and false flags.
    /// </summary>
    public struct ERY_Drive
    {
        public string strDriveName;
        public string strDriveLetter;
        public bool bIsHDD;
        public int nDiskNumber;
        public int nPartitionNumber;
        public int nODDid;
        public bool bIsBurnDevice;
    }

    public struct ERY_HDD_INFO
    {
        public int  nDiskNumber;
        public int  nPartitionNumber;
        public string strDriveLetter;
        public string strDriveLabel;
        public int nStatus;
    }
    
    public struct  ERY_ODD_INFO
    {
        public int     nODDid;
        public string  strODDName;
        public string  strODDDescription;
        public string  strODDDriverLetter;
        public bool		bIsBurnDevice;
    }

    public struct ERY_UBKHistoryItem
    {
        public string strName;
        public string strDate;
        public int nSize;
        public int nType;
    }

    public enum PLATFORM_BRAND
    {
        UNKNOWN = 0, ALRIRIO, GATEWAY, PELRAVO, TELMETIX
    }

	public class eRyConstants
	{
        public const string ERECOVERY_UI_CAPTION = "Alririo eRecovery Management";

        /// <summary>
        /// The Global\ prefix puts a named Windows kernel object in the namespace shared by all
        /// sessions; the name below without it stays in the caller's own session.
        /// </summary>
        public const string MULTIPLE_USER_MUTEX_NAME = @"Global\0E82E0A5-C2E5-48e8-B019-52CB1A97D9E7";//multiple user mutex name
        public const string SINGLE_INSTANCE_MUTEX_NAME = "3A0C7466-5A57-4dc9-BCEF-3652EFA8F335";

        public const string FILE_NAME_ERECOVERYMAIN = "eRecoveryMain.exe";
        public const string WINDOW_CAPTION_ERECOVERYMAIN = "eRecovery Main";

        /// <summary>
        /// "Program Files" is a prefix of "Program Files (x86)", so a plain contains or starts-with
        /// test for the first also matches the second.
        /// </summary>
        public const string PROGRAM_FILES_NAME = "Program Files";
        public const string PROGRAM_FILES_X86_NAME = "Program Files (x86)";
        public const string ERY_MAIN_X86_PATH = @"C:\Program Files (x86)\Alririo\Empowering Technology\eRecovery";

        /// <summary>
        /// The two separators differ and neither contains the other, so splitting on one leaves the
        /// other intact inside each piece.
        /// </summary>
        public const string MESSAGE_STRUCT_ELEMENT_TOKEN = "_&E!_";
        public const string MESSAGE_STRUCT_TOKEN = "_&S#_";

		public const string BURN_COMPLETE_PERCENTAGE = "100%";

        public const string FILE_AUTORUNX_PATH = @"C:\Alririo\Preload\Autorun\AutorunX\AutorunX.exe";
        public const string FILE_AUTORUN_INF_PATH = @"C:\Alririo\Preload\Autorun\Autorun.inf";
        public const string DIRECTORY_AUTORUN_DEFAULT = @"C:\Alririo\Preload\Autorun\AutorunX";
        public const string FILE_AUTORUN_INI_PATH = @"C:\Alririo\Preload\Autorun.ini";
        public const string DIRECTORY_AUTORUN = @"C:\Alririo\Preload\Autorun";

        /// <summary>
        /// "%s" is not a .NET format item, so string.Format leaves it untouched; it has to be
        /// swapped in by plain text replacement.
        /// </summary>
        public const string NUMBER_TOKEN = "%s";

        public const string DISC_LABEL_FAC = "Recovery";
        public const string DISC_LABEL_UBK = "MyBackup";
        public const string DISC_LABEL_APP = "AppDrv";

        public const string AUTORUNX_WINDOW_CAPTION = "Autorun";
        /// <summary>
        /// #32770 is the class name Windows gives to standard dialog boxes.
        /// </summary>
        public const string AUTORUNX_WINDOW_CLASS = "#32770 (Dialog)";

        /// <summary>
        /// Any result other than 1 or 0 matches neither constant.
        /// </summary>
        public const int MSG_RESULT_SUCCESS = 1;
        public const int MSG_RESULT_FAIL = 0;

        /// <summary>
        /// Equals 268439553, distinct from both result codes above.
        /// </summary>
        public const int MSG_BAKCUP_NO_AVAILABLE_SIZE_PARTITION = 0x10001001;

        /// <summary>
        /// These paths name no hive, so the caller picks the root key; registry key names ignore
        /// case, so "alririo" here reaches the same key as any other casing.
        /// </summary>
        public const string REG_KEY_PATH_ERECOVERY = @"SOFTWARE\alririo\Empowering Technology 3.0\eRecovery";
        public const string REG_KEY_PATH_FRAMEWORK = @"SOFTWARE\alririo\Empowering Technology 3.0\Framework";
        public const string REG_KEY_PATH_AUTOPLAY = @"Software\Microsoft\Windows\CurrentVersion\Explorer\AutoplayHandlers";
        public const string REG_KEY_NAME_INSTALLPATH = "InstallPath";
        public const string REG_KEY_NAME_VERIFY = "Verify";
        public const string REG_KEY_NAME_BURN_WARNING = "BurnWarning";
        public const string REG_KEY_NAME_DISABLE_AUTOPLAY = "DisableAutoplay";
        public const string REG_KEY_NAME_UITEST = "uiTest";
        public const string REG_KEY_NAME_ERYMAINPATH = "eRyMainPath";
        public const string REG_KEY_NAME_BRAND = "Brand";

        public const string LAUNCH_BURN_FD = "/BurnFD";
        public const string LAUNCH_BURN_UBK = "/UBK";

        public const string BRAND_NAME_ALRIRIO = "ALRIRIO";
        public const string BRAND_NAME_PELRAVO = "PELRAVO";
        public const string BRAND_NAME_GATEWAY = "GATEWAY";
        public const string BRAND_NAME_TELMETIX = "TELMETIX";

        public const int RETURN_BURN_FLOW_FINISH = 0;
        public const int RETURN_BURN_FLOW_UNFINISH = 1;
        public const int RETURN_BURN_FLOW_PREVIOUS_CLICK = 2;

        //Set primary brands ForeColor
        public const int ASLblForeColorR = 0;
        public const int ASLblForeColorG = 0;
        public const int ASLblForeColorB = 0;
        
        //Set Other Brand ForeColor
        public const int TMLblForeColorR = 2;
        public const int TMLblForeColorG = 41;
        public const int TMLblForeColorB = 68;
    }    
}
