// TEMPORARY placeholders until the dialog's helper lands
namespace eRecoveryUI_V3
{
    public class Dlg_BitLockerShowInfo : System.Windows.Forms.Form {  }
    public class Wizard_CreateUserBackup : System.Windows.Forms.Form { public BACKUP_POINT_TYPE_ENUM BackupTypeEnum; public bool bIsHDD; public string strDriveLetter; public Wizard_CreateUserBackup(int h, System.Drawing.Point p, System.Drawing.Size s) { } }
    public class Wizard_Reminder : System.Windows.Forms.Form { public Wizard_Reminder(int h, System.Drawing.Point p, System.Drawing.Size s) { } }
    public class Dlg_DeviceNotAvailable : System.Windows.Forms.Form {  }
    public class Dlg_ConfirmRestore : System.Windows.Forms.Form {  }
    public class Dlg_RestorePartitionInfo : System.Windows.Forms.Form { public Dlg_RestorePartitionInfo(int h) { } }
    public class DLG_Backup_Success : System.Windows.Forms.Form { public DLG_Backup_Success(string s) { } }
    public class DLG_AccountError : System.Windows.Forms.Form {  }
    public class DLG_DelBKWait : System.Windows.Forms.Form { public bool bClose; }
    public class DLG_DeleteBackupPoint : System.Windows.Forms.Form {  }
}
