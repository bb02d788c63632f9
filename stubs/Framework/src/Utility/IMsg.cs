// Stand-in for the maker's UI framework: the message numbers of Framework.Utility that the UI
// speaks with the engine. The numbers are the kernel's (eRyMsg.cs and BackupClass posts).
namespace Framework.Utility
{
    /// <summary>
    /// Message ids.
    /// </summary>
    public enum IMsg
    {
        WM_COPYDATA = 0x004A,
        eRyWM_SYSTEM_INFO_MSG = 1524,   // eRyMsg.SYSTEMINFO_MSG
        eRyWM_BACKUP_MSG = 1525         // eRyMsg.BACKUP_MSG
    }

    /// <summary>
    /// wParam codes of eRyWM_SYSTEM_INFO_MSG. The AC and ACK codes have no kernel counterpart: they
    /// sit in the unused 60031-60034 range, so the engine ignores the ACKs and never sends the ACs.
    /// </summary>
    public enum SystemInfoMsg
    {
        MSG_MY_WND_HANDLE_LPARAM = 60003,                   // WP_REGISTERHANDLE
        MSG_HDD_PARTITION_DATA_UNICODE_STR_LPARAM = 60009,  // WP_GET_PARTITIONINFO
        MSG_AC_POWER_ON_LPARAM = 60031,
        MSG_AC_POWER_OFF_LPARAM = 60032,
        MSG_ACK_MY_WND_HANDLE_LPARAM = 60033,
        MSG_ACK_NO_WND_HANDLE_LPARAM = 60034
    }

    /// <summary>
    /// wParam codes of eRyWM_BACKUP_MSG and of WM_COPYDATA strings.
    /// </summary>
    public enum BackupMsg
    {
        MSG_GET_UBK_HISTORY_LPARAM = 60103,                 // WP_GET_UBKHISTORY
        MSG_DEL_UBK_LPARAM = 60108,                         // WP_BACKUP_DELETE
        MSG_RENAME_UBK_LPARAM = 60109,                      // WP_BACKUP_RENAME
        MSG_RENAME_UBK_INDEX_LPARAM = 60114,                // WP_BACKUP_RENAME_INDEX
        MSG_NO_USER_BACKUP = 60115,                         // WP_RENAME_STATUS (0 = renamed)
        MSG_DEL_UBK_INDEX_LPARAM = 60116,                   // WP_BACKUP_DELETE_INDEX
        MSG_DEL_UBK_FAIL = 60117,                           // WP_BACKUP_DELETE_FAIL
        MSG_DEL_OLD_UBK_FAIL = 60118,                       // WP_DELETE_STATUS (1 = deleted)
        MSG_SET_DEST_ID_LPARAM = 60121,                     // WP_BACKUP_SELECT_PARTITION
        MSG_UBK_HISTORY_INFO_UNICODE_STR_LPARAM = 60601,    // WP_BACKUPPOINT_INFO
        MSG_SET_NEW_NAME_UNICODE_STR_LPARAM = 60803,        // WP_RENAME_POINTNAME
        MSG_PARTITION_DRIVE_INFO_UNICODE_STR_LPARAM = 60804 // WP_PARTITON_INFO
    }

    /// <summary>
    /// Result lParams; the same values as eRyConstants.MSG_RESULT_SUCCESS (1) and MSG_RESULT_FAIL (0).
    /// </summary>
    public enum ResultMsg
    {
        MSG_RESULT_FAIL = 0,
        MSG_RESULT_SUCCESS = 1
    }

    /// <summary>
    /// Backup point type; the same values as the UI's UBKTYPE (Fast = 0, Full = 1).
    /// </summary>
    public enum BKType
    {
        TYPE_FAST = 0,
        TYPE_FULL = 1
    }

    /// <summary>
    /// Partition status as the engine writes it in the 60804 records: the kernel's
    /// PARTITION_STATUS_ENUM number (NORMAL 1, HIDDEN 2, EXTENDED 3, UNKNOWN 4, RAW 5, BITLOCKER 6).
    /// The manage wizard lists every partition except STATUS_DATA ones. STATUS_DATA is the hidden
    /// partition that carries the factory recovery data: it has no drive letter and holds no user
    /// backup. BitLocker partitions stay listed, since the wizard checks them with IsLocked.
    /// </summary>
    public enum DRIVE_STATUS
    {
        STATUS_DATA = 2
    }
}
