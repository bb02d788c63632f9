/*
 * Collects integer constants used as message codes. Each group opens with a *_MSG number between
 * 0x5F4 and 0x5FB. That number is followed by WP_ codes in their own block of the 60000s or
 * 61000s, with LP_ values listed under the WP_ code they go with. WM_COPYDATA, WM_CLOSE,
 * WM_DEVICECHANGE and the two DBT_ names carry the standard Windows values of the same names. The
 * class holds only constants, so nothing here runs.
 */
using System;

namespace eRecoveryKernel
{
    public class eRyMsg
    {

        // SYSTEMINFO
        public const Int32 SYSTEMINFO_MSG = 0x5F4;
        /// <summary>
        /// SYSTEMINFO codes fill 60001 through 60022 with no gaps or repeats.
        /// </summary>
        public const Int32 WP_ERECOVERY_LAUNCH = 60001;
        public const Int32 WP_SERVICE_ERROR = 60002;
        public const Int32 WP_REGISTERHANDLE = 60003;
        public const Int32 WP_UNREGISTERHANDLE = 60004;
        public const Int32 WP_SYSTEM_POWERSTATUS = 60005;
        /// <summary>
        /// LP_ values reuse small numbers across codes, so a 1 here and a 1 under WP_LOG_STATUS are
        /// told apart only by the WP_ code sent with them.
        /// </summary>
        public const Int32 LP_POWER_AC = 1;
        public const Int32 LP_POWER_DC = 0;

        public const Int32 WP_LOG_STATUS = 60006;
        public const Int32 LP_LOG_ENABLE = (1);
        public const Int32 LP_LOG_DISABLE = (0);



        public const Int32 WP_GET_ODDCOUNT = 60007;



        public const Int32 WP_GET_ODDINFO = 60008;

        public const Int32 WP_GET_PARTITIONINFO = 60009;
        public const Int32 WP_GET_RESTORE_PARTITIONINFO = 60010;

        
        public const Int32 WP_DELETE_CURRENT_SYSTEM_UBK = 60011;

        public const Int32 WP_SET_VERIFY_REG = 60012;
        public const Int32 LP_VERIFY_REG_ENABLE = (1);
        public const Int32 LP_VERIFY_REG_DISABLE = (0);

        public const Int32 WP_SET_BURN_WARNING_REG = 60013;
        /// <summary>
        /// Finish is 0 here, while under WP_RESTORE_SWCD finish is 2 and under WP_DELETE_STATUS it
        /// is 1, so check each pair rather than assume a pattern.
        /// </summary>
        public const Int32 LP_FAC_BURN_FINISH = (0);
        public const Int32 LP_FAC_BURN_UNFINISH = (1);
        public const Int32 LP_FAC_BURN_PROGRESSING = (2);


        public const Int32 WP_ODD_CHANGE = 60014;
        public const Int32 WP_DISK_PARTITION_CHANGE = 60015;

        public const Int32 WP_REFRESH_ODDINFO = 60016;
        public const Int32 WP_REFRESH_DISK_PARTITION = 60017;

        public const Int32 WP_GET_BITLOCKER_PARTITION_STATUS = 60018;

        public const Int32 WP_RESTORE_SWCD = 60019;
        public const Int32 LP_RESTORE_SWCD_START = 1;
        public const Int32 LP_RESTORE_SWCD_FINISH = 2;

        public const Int32 WP_GET_D2D_STATUS = 60020;

        public const Int32 WP_GET_SOFTWARE_DISC_STATUS = 60021;

        public const Int32 WP_SOFTWARE_DISC_STATUS = 60022;

        /// <summary>
        /// These values start at 1, so 0 matches neither constant.
        /// </summary>
        public const Int32 LP_NEED_EXTRACTION = (1);
        public const Int32 LP_NO_EXTRACTION = (2);

        //BACKUP

        public const Int32 BACKUP_MSG = 0x5F5;
        /// <summary>
        /// BACKUP codes use the 601xx block but not in source order: 60107 is followed by 60111 to
        /// 60113, then 60108, 60116 and 60117. All 21 values from 60101 to 60121 appear once each.
        /// </summary>
        public const Int32 WP_UPDATE_UBKHISTORY = 60101;

        public const Int32 WP_UPDATE_UBKHISTORY_FINISH = 60102;
        public const Int32 WP_GET_UBKHISTORY = 60103;

        public const Int32 WP_BACKUP_START = 60104;
        public const Int32 WP_BACKUP_FINISH = 60105;
        public const Int32 WP_BACKUP_FAIL = 60106;


        public const Int32 WP_BACKUP_TYPE = 60107;
        /// <summary>
        /// The LP_BACKUP_ values run 1 to 3, with no 0.
        /// </summary>
        public const Int32 LP_BACKUP_FULL = (1);
        public const Int32 LP_BACKUP_INCREMENTAL = (2);
        public const Int32 LP_BACKUP_CURRENT_SYSTEM = (3);

        public const Int32 WP_BACKUP_REMAINTIME = 60111;

        public const Int32 WP_BAKCUP_ELAPSETIME = 60112;

        public const Int32 WP_BACKUP_PROGRESS = 60113;

        public const Int32 WP_BACKUP_DELETE = 60108;
        public const Int32 WP_BACKUP_DELETE_INDEX = 60116;
        public const Int32 WP_BACKUP_DELETE_FAIL = 60117;

        public const Int32 WP_DELETE_STATUS = 60118;
        /// <summary>
        /// Processing is 0 and finish 1 here, the opposite of LP_RENAME_PROCESSING = 1 and
        /// LP_RENAME_FINISH = 0 below.
        /// </summary>
        public const Int32 LP_DELETE_PROCESSING = (0);
        public const Int32 LP_DELETE_FINISH = (1);

        public const Int32 WP_BACKUP_RENAME = 60109;

        public const Int32 WP_BACKUP_RENAME_INDEX = 60114;
        public const Int32 WP_RENAME_STATUS = 60115;
        public const Int32 LP_RENAME_PROCESSING = (1);
        public const Int32 LP_RENAME_FINISH = (0);

        public const Int32 WP_CHECK_CHANGE = 60110;

        public const Int32 WP_GET_ESTIMATE_BACKUP_SIZE = 60119;

        public const Int32 WP_GET_HDD_PARTITION_FREE_SIZE = 60120;

        public const Int32 WP_BACKUP_SELECT_PARTITION = 60121;

        //BURN

        public const Int32 BURN_MSG = 0x5F8;
        /// <summary>
        /// BURN codes take 60201 to 60225, each once, with 60212 to 60214 listed beside
        /// WP_BURN_FACTORY, WP_BURN_APPLICATION and WP_BURN_USERBACKUP.
        /// </summary>
        public const Int32 WP_BURN_FACTORY = 60201;
        public const Int32 LP_BURN_FACTORY_FULL = (1);
        public const Int32 LP_BURN_FACTORY_HALF = (2);


        public const Int32 WP_BURN_FACTORY_START = 60212;
        /// <summary>
        /// These three values run 0 to 2, unlike the 1-based LP_BURN_FACTORY_FULL and
        /// LP_BURN_FACTORY_HALF above.
        /// </summary>
        public const Int32 LP_BURN_PREPARE_DATA = (0);
        public const Int32 LP_BURN_START = (1);
        public const Int32 LP_BURN_FAKE_START = (2);

        public const Int32 WP_BURN_USERBACKUP = 60202;

        public const Int32 WP_BURN_USERBACKUP_START = 60214;

        public const Int32 WP_BURN_APPLICATION = 60203;
        public const Int32 WP_BURN_APPLICATION_START = 60213;

        public const Int32 WP_BURN_DISCNUMBER = 60204;
        public const Int32 WP_BURN_DISCABORT = 60205;

        public const Int32 WP_BURN_DRIVEID = 60206;

        public const Int32 WP_BURN_DRIVECHANGE = 60207;

        public const Int32 WP_BURN_DRIVEIFNO = 60208;
        /// <summary>
        /// LP_DRIVE_ values run 0 to 4 and LP_DISC_ values 1 to 6, so a 0 under WP_BURN_DISCINFO
        /// matches no constant.
        /// </summary>
        public const Int32 LP_DRIVE_NONE = 0;
        public const Int32 LP_DRIVE_CDDRIVE = 1;
        public const Int32 LP_DRIVE_DVDDRIVE = 2;
        public const Int32 LP_DRIVE_HDDVDDRIVE = 3;
        public const Int32 LP_DRIVE_BDDRIVE = 4;

        public const Int32 WP_BURN_DISCINFO = 60209;
        public const Int32 LP_DISC_UNBLANK = 1;
        public const Int32 LP_DISC_UNREAD = 2;
        public const Int32 LP_DISC_UNBURNABLE = 3;
        public const Int32 LP_DISC_UNKNOWN = 4;
        public const Int32 LP_DISC_ACCEPT = 5;
        public const Int32 LP_DISC_UNSUPPORT = 6;


        public const Int32 WP_BURN_PROGRESS = 60210;
        public const Int32 WP_VERIFY_PROGRESS = 60211;

        public const Int32 WP_SET_VERIFY = 60215;

        public const Int32 LP_VERIFY_ENABLE = (1);
        public const Int32 LP_VERIFY_DISABLE = (0);

        public const Int32 WP_ODD_CONTROL = 60216;
        public const Int32 LP_ODD_LOCK = (1);
        public const Int32 LP_ODD_UNLOCK = (0);

        public const Int32 WP_GET_BURNED_DISC_NUM = 60217;

        public const Int32 WP_GET_BURN_FLOW_STATUS = 60218;
        public const Int32 LP_BURN_FLOW_PROCEEDING = (0);
        public const Int32 LP_BURN_FLOW_FINISH = (1);

        public const Int32 WP_EJECT_ODD = 60219;

        public const Int32 WP_BURN_CLEAR = 60220;


        public const Int32 WP_CD_NEED = 60221;

        public const Int32 WP_DVD_NEED = 60222;

        public const Int32 WP_ESTIMATE_BURN_SIZE = 60223;

        public const Int32 WP_MOUNT_CONTROL = 60224;
        public const Int32 LP_MOUNT = (1);
        public const Int32 LP_UNMOUNT = (0);

        public const Int32 WP_BURN_PREVIOUS_DISC = 60225;

        //RESTORE
        public const Int32 RESTORE_MSG = 0x5F7;
        /// <summary>
        /// RESTORE codes use 60301 to 60305 in order.
        /// </summary>
        public const Int32 WP_RESTORE_APPSTART = 60301;
        public const Int32 WP_RESTORE_APPFINISH = 60302;
        public const Int32 WP_RESTORE_FACTORY = 60303;
        public const Int32 WP_RESTORE_USERBACKUP = 60304;
        public const Int32 WP_RESTORE_DISC = 60305;

        //BURN MODULE
        public const Int32 BURN_MODULE_MSG = 0x5F6;


        /// <summary>
        /// BURN MODULE codes sit in 605xx but not in order: 60500 to 60502, then 60510, 60503,
        /// 60511, 60504 and 60505.
        /// </summary>
        public const Int32 WP_DISC_BURN_PROGRESS = 60500;
        public const Int32 WP_DISC_BURN_ELAPSED_TIME = 60501;
        public const Int32 WP_DISC_BURN_REMAINING_TIME = 60502;

        public const Int32 WP_DISC_VERIFY_PROGRESS = 60510;
        public const Int32 WP_DISC_BURN_ERROR = 60503;
        public const Int32 WP_DISC_VERIFY_ERROR = 60511;

        public const Int32 WP_DISC_BURN_MACHINE_FINISH = 60504;
        public const Int32 WP_TEST = 60505;
        public const Int32 LP_TEST = 1;

        /// <summary>
        /// The codes after it, 60601 through 60805, use the 606xx, 607xx and 608xx blocks.
        /// </summary>
        public const Int32 WM_COPYDATA = 0x004A;

        public const Int32 WP_BACKUPPOINT_INFO = 60601;


        public const Int32 WP_ODD_INFO = 60701;

        public const Int32 WP_SELECT_PARTITION = 60801;
        public const Int32 WP_BACKUP_POINTNAME = 60802;
        public const Int32 WP_RENAME_POINTNAME = 60803;
        public const Int32 WP_PARTITON_INFO = 60804;

        public const Int32 WP_RESTORE_PARTITION_DETAIL = 60805;

        //From Kernel Self.

        public const Int32 KERNEL_SELF_MSG = 0x5FA;

        /// <summary>
        /// Codes from the program itself use 611xx.
        /// </summary>
        public const Int32 WP_ODD_UPDATE = 61100;
        public const Int32 WP_DISK_UPDATE = 61101;

        //other
        public const Int32 OTHER_MSG = 0x5FB;
        public const Int32 WP_KERNELSTATUS = 61200;
        /// <summary>
        /// Declared as int, which is the same type as the Int32 used elsewhere.
        /// </summary>
        public const int LP_KERNEL_NOTREADY = 0;
        public const int LP_KERNEL_READY = 1;

        /// <summary>
        /// These keep the standard Windows values for the message and device-change events of the
        /// same names.
        /// </summary>
        public const Int32 WM_CLOSE = 0x0010;
        public const Int32 WM_DEVICECHANGE = 0x0219;
        public const Int32 DBT_DEVICEARRIVAL = 0x8000;
        public const Int32 DBT_DEVICEREMOVECOMPLETE = 0x8004;



    }
}
