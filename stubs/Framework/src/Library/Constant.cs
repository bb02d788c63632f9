// Stand-in for the maker's UI framework: Framework.Library constants and the message numbers of
// the backup progress window. The numbers are the kernel's (eRyMsg.cs, BackupClass posts).
namespace Framework.Library
{
    public class Constant
    {
        public const int WM_CLOSE = 16;
    }

    /// <summary>
    /// Message ids; the same id is used in both directions.
    /// </summary>
    public enum ErData
    {
        WM_eRySOS = 1524,           // eRyMsg.SYSTEMINFO_MSG
        WM_eRyProcessWnd = 1525     // eRyMsg.BACKUP_MSG
    }

    /// <summary>
    /// wParam codes of WM_eRySOS (UI to engine).
    /// </summary>
    public enum ErMainWndWParam
    {
        EWWP_NotifyShowBackupProcessWndHWND = 60003     // WP_REGISTERHANDLE, lParam = window handle
    }

    /// <summary>
    /// wParam codes of WM_eRyProcessWnd: the start request and the replies BackupClass posts.
    /// </summary>
    public enum ErProcessWndWParam
    {
        EPWWP_ExecBackupTask = 60104,           // WP_BACKUP_START
        EPWWP_Backup_Success = 60105,           // WP_BACKUP_FINISH
        EPWWP_Backup_Failed = 60106,            // WP_BACKUP_FAIL, lParam = error code
        EPWWP_Backup_RemainSeconds = 60111,     // WP_BACKUP_REMAINTIME, lParam = seconds
        EPWWP_Backup_Progress = 60113           // WP_BACKUP_PROGRESS, lParam = percent
    }
}
