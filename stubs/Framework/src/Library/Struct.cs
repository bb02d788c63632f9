// Stand-in for the maker's UI framework: Framework.Library.Struct (only the members the parts use).
namespace Framework.Library.Struct
{
    public class ProcessParam
    {
        public string WorkingDirectory = "";
        public string FileName = "";
        public string Arguments = "";
    }
}
