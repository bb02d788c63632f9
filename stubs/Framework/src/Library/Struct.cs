// Stand-in for the maker's UI framework: Framework.Library.Struct (only the members the parts use).
using System;
using System.Runtime.InteropServices;

namespace Framework.Library.Struct
{
    public class ProcessParam
    {
        public string WorkingDirectory = "";
        public string FileName = "";
        public string Arguments = "";
    }

    /// <summary>
    /// Windows TOKEN_GROUPS: a DWORD count followed by that many SID_AND_ATTRIBUTES entries, the
    /// first of which is Groups (its offset is 8 in a 64-bit process, 4 in a 32-bit one).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct TOKEN_GROUPS
    {
        public uint GroupCount;
        public SID_AND_ATTRIBUTES Groups;

        [StructLayout(LayoutKind.Sequential)]
        public struct SID_AND_ATTRIBUTES
        {
            public IntPtr Sid;
            public uint Attributes;
        }
    }
}
