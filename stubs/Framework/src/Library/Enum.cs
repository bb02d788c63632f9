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
}
