// Stand-in for the maker's UI framework: Framework.Utility.CommonFunctions.ProcessCtrl starts a process.
using System.Diagnostics;
using Framework.Library.Enum;
using Framework.Library.Struct;

namespace Framework.Utility.CommonFunctions
{
    public class ProcessCtrl
    {
        public Process ExecuteProcess(ProcessRunType RunType, ProcessParam Param)
        {
            ProcessStartInfo objStartInfo = new ProcessStartInfo(Param.FileName, Param.Arguments);
            objStartInfo.WorkingDirectory = Param.WorkingDirectory;
            objStartInfo.UseShellExecute = false;
            return Process.Start(objStartInfo);
        }
    }
}
