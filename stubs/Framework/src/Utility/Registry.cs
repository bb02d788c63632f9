// Stand-in for the maker's UI framework: Framework.Utility.Registry hands on to Microsoft.Win32.Registry.
using Microsoft.Win32;
using Framework.Library.Enum;

namespace Framework.Utility
{
    public class Registry
    {
        private static RegistryKey Root(RegistryRoot Root)
        {
            return Root == RegistryRoot.HKCU ? Microsoft.Win32.Registry.CurrentUser : Microsoft.Win32.Registry.LocalMachine;
        }

        public RegistryKey OpenSubKey(RegistryRoot RootKey, string SubKey, bool Writable)
        {
            return Root(RootKey).OpenSubKey(SubKey, Writable);
        }

        public RegistryKey CreateSubKey(RegistryRoot RootKey, string SubKey)
        {
            return Root(RootKey).CreateSubKey(SubKey);
        }
    }
}
