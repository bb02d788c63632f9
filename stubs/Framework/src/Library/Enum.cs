// Stand-in for the maker's UI framework: Framework.Library.Enum (only the members the parts use).
namespace Framework.Library.Enum
{
    public enum LogSeverityLevel
    {
        Debug = 0,
        INFO = 1
    }

    public enum RegistryRoot
    {
        HKLM = 0,
        HKCU = 1
    }

    public enum ProcessRunType
    {
        Create = 0
    }

    /// <summary>
    /// Screen DPI as eAPHelper.GetDPISetting reports it.
    /// </summary>
    public enum DPISetting
    {
        // 96 DPI (100 %)
        D96 = 0,
        // 120 DPI (125 %)
        D120 = 1,
        // 144 DPI (150 %)
        DPISetting_144DPI = 2
    }

    /// <summary>
    /// UI theme as eAPHelper.GetCurrentUITheme reports it. Consumer is the theme that gives black
    /// text; Commercial is the other theme (Commercial_ images, dark blue text).
    /// </summary>
    public enum UIStyle
    {
        Consumer = 0,
        Commercial = 1
    }

    /// <summary>
    /// Windows TOKEN_INFORMATION_CLASS (GetTokenInformation).
    /// </summary>
    public enum TOKEN_INFORMATION_CLASS
    {
        TokenGroups = 2
    }
}
