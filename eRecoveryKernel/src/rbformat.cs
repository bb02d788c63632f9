namespace eRecoveryKernel
{
    /// <summary>
    /// 备份点类型，目前有全备份、增量备份、当前系统
    /// </summary>
    public enum BACKUP_POINT_TYPE_ENUM
    {
        /// <summary>
        /// 未知类型
        /// </summary>
        UNKNOWN = 0,

        /// <summary>
        /// 全备份
        /// </summary>
        FULL_BACKUP = 1,

        /// <summary>
        /// 增量备份
        /// </summary>
        INCREMENTAL_BACKUP = 2,

        /// <summary>
        /// 首次升级，当前系统
        /// </summary>
        CURRENT_SYSTEM = 3,
    }

    /// <summary>
    /// 光盘制作的类型，目前有Factory和User-Backup，前者表示出厂光盘制作，后者表示用户备份制作光盘
    /// </summary>
    public enum BURN_FUNC_ENUM
    {
        /// <summary>
        /// Zero marks a mode not yet chosen, so an uninitialized field reads as unknown.
        /// </summary>
        UNKNOWN = 0,
        FACTORY = 1,
        USERBACKUP = 2,
        APPLICATION = 3,
    }

    /// <summary> 光盘的类型，分为工具光盘或映像光盘
    /// </summary>
    public enum DISC_KIND_ENUM
    {
        /// <summary>
        /// 未知类型
        /// </summary>
        UNKNOWN = 0,
        TOOL_DISC = 1,
        /// <summary>
        /// Values are distinct bits, so a disc's contents can be combined with bitwise OR and
        /// tested with a mask; a new kind needs the next unused power of two.
        /// </summary>
        IMAGE_DISC = 1 << 1,
        PATCH_DISC = 1 << 2,
        APP_DISC = 1<<3
    }

    /// <summary> 制作映像的光盘类型，分为CD、DVD、DVD_DL、HD_DVD、BLU_RAY
    /// </summary>
    public enum DISC_TYPE_ENUM
    {
        UNKNOWN = 0,
        /// <summary>
        /// Ordered by capacity class; the integers are plain ordinals, not flags, so they must not
        /// be combined.
        /// </summary>
        CD = 1,
        DVD = 2,
        DVD_DL = 3,
        HD_DVD = 4,
        BLU_RAY = 5
    }

    /// <summary> 光盘工厂的类型，发送给硬件的二级启动的类型
    /// </summary>
    public enum BURN_FACTORY_TYPE
    {
        UNKNOWN = 0,
        /// <summary>
        /// Bit flags like DISC_KIND_ENUM; this value is sent to the hardware for the second-stage
        /// boot, so the numbers must stay as they are.
        /// </summary>
        DISC_TOOL_IMAGE_PATCH = 1,
        DISC_IMAGE_PATCH = 1<<1
    }

    /// <summary>
    /// 生产商的品牌类型
    /// </summary>
    public enum PLATFORM_BRAND
    {
        /// <summary>
        /// 未知类型
        /// </summary>
        UNKNOWN = 0,

        ALRIRIO = 1,

        GATEWAY = 2,

        PELRAVO = 3,

        TELMETIX = 4
    }

    /// <summary>
    /// 备份类型
    /// </summary>
    public enum BURN_UBK_TYPE
    {
        /// <summary>
        /// 未知类型
        /// </summary>
        UNKNOWN = 0,
        /// <summary>
        /// 用户备份
        /// </summary>
        USER_BACKUP = 1,
        /// <summary>
        /// 自带备份
        /// </summary>
        CURRENT_SYSTEM = 2
    }

    /// <summary>
    /// d2d恢复的类型，主要有出场恢复和备份恢复
    /// </summary>
    public enum D2D_RESTORE_TYPE_ENUM
    {
        /// <summary>
        /// 未知类型，出错情况
        /// </summary>
        UNKNOWN = 0,

        /// <summary>
        /// 出厂恢复
        /// </summary>
        FACTORY_DEFAULT,

        /// <summary>
        /// 备份恢复
        /// </summary>
        USER_BACKUP
    }
} // end of namespace eRecoveryKernel
