namespace eRecoveryKernel
{
    /// <summary>
    /// 燒錄元件 (BurnManager) 的回傳值；0 為成功，其他值為燒錄元件的錯誤碼
    /// </summary>
    public enum DISC_BURN_MANAGER_ERROR_CODE_ENUM
    {
        DISC_BM_SUCCEEDED = 0
    }

    /// <summary>
    /// BurnClass.GetDiscInfo 的結果。4100 (DVD-R DL 不支援) is returned as a literal beside
    /// these, so the error codes stay below it.
    /// </summary>
    public enum DISC_ERROR_CODE_ENUM
    {
        /// <summary>光碟可以燒錄</summary>
        COPY_TO_CD_SUCCESS = 0,
        /// <summary>不是空白光碟</summary>
        DISC_ERROR_NOT_BLANK = 4097,
        /// <summary>不能燒錄的光碟</summary>
        DISC_ERROR_UNBURNABLE = 4098,
        /// <summary>讀不到光碟資訊 (沒有光碟或燒錄元件不正常)</summary>
        DISC_ERROR_GET_DISC_MEDIA = 4099
    }
}
