// Stand-in for WMI (the Windows management service): answers the Win32_* classes the parts query from
// $WINHOST_ROOT/machine.ini and the machine folder (drive letters are links beside machine.ini), and records
// Win32_OperatingSystem.Win32Shutdown in $WINHOST_ROOT/shutdown.log instead of shutting anything down.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;

namespace System.Management
{
    internal static class WmiMachine
    {
        internal const string DefaultNamespace = @"root\cimv2";
        private const string BitLockerNamespace = @"root\cimv2\Security\MicrosoftVolumeEncryption";
        private const ulong MB = 1024UL * 1024UL;

        #region Queries

        // WQL subset: SELECT * | a, b FROM Class [WHERE Prop = 'value']
        private static readonly Regex s_Query = new Regex(
            @"^\s*SELECT\s+(?<props>\*|\w+(\s*,\s*\w+)*)\s+FROM\s+(?<class>\w+)" +
            @"(\s+WHERE\s+(?<wprop>\w+)\s*=\s*('(?<wval>[^']*)'|""(?<wval>[^""]*)""|(?<wval>[^\s'""]+)))?\s*$",
            RegexOptions.IgnoreCase);

        /// <summary>
        /// Only this WQL subset is understood, with at most one WHERE equality, so AND, LIKE, other
        /// operators or ASSOCIATORS OF queries throw Invalid query here, where WMI accepts them.
        /// </summary>
        internal static ManagementObjectCollection Select(ManagementScope scope, string szQuery)
        {
            Match m = s_Query.Match(szQuery ?? "");
            if (!m.Success)
                throw new ManagementException("Invalid query");
            string szClass = m.Groups["class"].Value;
            ManagementObjectCollection result = new ManagementObjectCollection();
            foreach (ManagementObject obj in Instances(scope, szClass))
            {
                if (m.Groups["wprop"].Success)
                {
                    if (!obj.m_Properties.ContainsKey(m.Groups["wprop"].Value))
                        throw new ManagementException("Invalid query");
                    string szValue = Convert.ToString(obj.m_Properties[m.Groups["wprop"].Value], CultureInfo.InvariantCulture);
                    if (!string.Equals(szValue, m.Groups["wval"].Value, StringComparison.OrdinalIgnoreCase))
                        continue;
                }
                if (m.Groups["props"].Value != "*")
                {
                    string[] props = m.Groups["props"].Value.Split(',').Select(s => s.Trim()).ToArray();
                    foreach (string szProp in obj.m_Properties.Keys.ToArray())
                        if (!props.Contains(szProp, StringComparer.OrdinalIgnoreCase))
                            obj.m_Properties.Remove(szProp);
                }
                result.Add(obj);
            }
            return result;
        }

        internal static ManagementObjectCollection Instances(ManagementScope scope, string szClass)
        {
            // A scope whose namespace differs from the class's throws Invalid class here, even
            // when that namespace does not exist, where WMI reports Invalid namespace.
            string szNamespace = string.Equals(szClass, "Win32_EncryptableVolume", StringComparison.OrdinalIgnoreCase)
                ? BitLockerNamespace : DefaultNamespace;
            string szScope = Regex.Replace(scope.m_szPath.Replace('/', '\\'), @"^\\\\[^\\]+\\", "");
            if (!string.Equals(szScope, szNamespace, StringComparison.OrdinalIgnoreCase))
                throw new ManagementException("Invalid class");

            ManagementObjectCollection result = new ManagementObjectCollection();
            foreach (Dictionary<string, object> row in Rows(szClass))
                result.Add(new ManagementObject(szClass, row, scope));
            return result;
        }

        #endregion

        #region Classes

        private static List<Dictionary<string, object>> Rows(string szClass)
        {
            Dictionary<string, Dictionary<string, string>> ini = ReadIni();
            List<Dictionary<string, object>> rows = new List<Dictionary<string, object>>();
            // Each class carries only the properties named below, read from machine.ini and the
            // drive links, and reading any other property throws Not found, unlike WMI;
            // Win32_OperatingSystem has no properties at all.
            switch (szClass.ToLowerInvariant())
            {
                case "win32_computersystem":
                    rows.Add(Row("Manufacturer", IniValue(ini, "System", "Manufacturer")));
                    break;
                case "win32_computersystemproduct":
                    rows.Add(Row("Vendor", IniValue(ini, "System", "Vendor")));
                    break;
                case "win32_operatingsystem":
                    rows.Add(Row());
                    break;
                case "win32_diskpartition":
                    foreach (string szSection in ini.Keys)
                    {
                        Match m = Regex.Match(szSection, @"^Harddisk(\d+)\\Partition(\d+)$", RegexOptions.IgnoreCase);
                        if (!m.Success)
                            continue;
                        uint nDisk = uint.Parse(m.Groups[1].Value), nIndex = uint.Parse(m.Groups[2].Value) - 1;
                        rows.Add(Row("DeviceID", PartitionID(szSection), "DiskIndex", nDisk, "Index", nIndex,
                                     "Size", Bytes(IniValue(ini, szSection, "SizeMB"))));
                    }
                    break;
                case "win32_logicaldisk":
                    foreach (KeyValuePair<string, string> letter in Letters())
                    {
                        string szFolder = Path.Combine(Root(), letter.Key);
                        if (IsCdRom(letter.Value))
                        {
                            // A CD-ROM letter has a Size only when its section says Disc=Written,
                            // and then it is the bytes under its folder with FreeSpace 0;
                            // VolumeName is always null, where WMI gives the disc label.
                            bool bWritten = string.Equals(IniValue(ini, letter.Value, "Disc"), "Written", StringComparison.OrdinalIgnoreCase);
                            rows.Add(Row("DeviceID", letter.Key + ":", "Name", letter.Key + ":", "DriveType", 5u, "VolumeName", null,
                                         "Size", bWritten ? (object)UsedBytes(szFolder) : null, "FreeSpace", bWritten ? (object)0UL : null));
                            continue;
                        }
                        // Size comes from SizeMB in the section the letter links to, and FreeSpace
                        // is that size minus the bytes of unlinked files under the letter's
                        // folder, floored at 0; e.g. SizeMB=100 with 30 MB of files gives 70 MB
                        // free. A missing or unparsable SizeMB leaves both null.
                        object size = Bytes(IniValue(ini, letter.Value, "SizeMB"));
                        object free = size == null ? null : (object)(ulong)Math.Max(0L, (long)(ulong)size - (long)UsedBytes(szFolder));
                        rows.Add(Row("DeviceID", letter.Key + ":", "Name", letter.Key + ":", "DriveType", 3u,
                                     "VolumeName", IniValue(ini, letter.Value, "Label"), "Size", size, "FreeSpace", free));
                    }
                    break;
                case "win32_logicaldisktopartition":
                    foreach (KeyValuePair<string, string> letter in Letters().Where(l => !IsCdRom(l.Value)))
                        rows.Add(Row("Antecedent", @"\\.\root\cimv2:Win32_DiskPartition.DeviceID=""" + PartitionID(letter.Value) + @"""",
                                     "Dependent", @"\\.\root\cimv2:Win32_LogicalDisk.DeviceID=""" + letter.Key + @":"""));
                    break;
                case "win32_cdromdrive":
                    foreach (string szSection in ini.Keys.Where(IsCdRom))
                    {
                        string szDrive = Letters().Where(l => string.Equals(l.Value, szSection, StringComparison.OrdinalIgnoreCase))
                                                  .Select(l => l.Key + ":").FirstOrDefault();
                        string szDisc = IniValue(ini, szSection, "Disc");
                        // Capabilities include 4 (writing) only when Burner=1, and MediaLoaded is
                        // true for any Disc value except an empty one or None; a CD section that
                        // no letter links to gets a null Drive and Id.
                        rows.Add(Row("Drive", szDrive, "Id", szDrive, "Name", IniValue(ini, szSection, "Name"),
                                     "Caption", IniValue(ini, szSection, "Name"), "Description", IniValue(ini, szSection, "Description"),
                                     // 3 random access, 4 supports writing, 7 removable media
                                     "Capabilities", IniValue(ini, szSection, "Burner") == "1" ? new ushort[] { 3, 4, 7 } : new ushort[] { 3, 7 },
                                     "MediaLoaded", !string.IsNullOrEmpty(szDisc) && !string.Equals(szDisc, "None", StringComparison.OrdinalIgnoreCase)));
                    }
                    break;
                case "win32_encryptablevolume":
                    // ProtectionStatus here is 1 for BitLocker=1 and 0 otherwise; WMI also reports
                    // 2 when the status is unknown.
                    foreach (KeyValuePair<string, string> letter in Letters().Where(l => !IsCdRom(l.Value)))
                        rows.Add(Row("DriveLetter", letter.Key + ":",
                                     "ProtectionStatus", IniValue(ini, letter.Value, "BitLocker") == "1" ? 1u : 0u));
                    break;
                default:
                    throw new ManagementException("Invalid class");
            }
            return rows;
        }

        private static Dictionary<string, object> Row(params object[] nameValues)
        {
            Dictionary<string, object> row = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            for (int i = 0; i < nameValues.Length; i += 2)
                row[(string)nameValues[i]] = nameValues[i + 1];
            return row;
        }

        // "Harddisk0\Partition2" -> "Disk #0, Partition #1" (WMI counts partitions from 0).
        private static string PartitionID(string szSection)
        {
            Match m = Regex.Match(szSection, @"^Harddisk(\d+)\\Partition(\d+)$", RegexOptions.IgnoreCase);
            return string.Format("Disk #{0}, Partition #{1}", m.Groups[1].Value, int.Parse(m.Groups[2].Value) - 1);
        }

        private static bool IsCdRom(string szSection) { return Regex.IsMatch(szSection, @"^CdRom\d+$", RegexOptions.IgnoreCase); }

        private static object Bytes(string szMB)
        {
            ulong nMB;
            return ulong.TryParse(szMB, out nMB) ? (object)(nMB * MB) : null;
        }

        #endregion

        #region Methods

        internal static ManagementBaseObject MethodParameters(string szClass, string szMethod)
        {
            if (!string.Equals(szClass, "Win32_OperatingSystem", StringComparison.OrdinalIgnoreCase) ||
                !string.Equals(szMethod, "Win32Shutdown", StringComparison.OrdinalIgnoreCase))
                throw new ManagementException("Method not found");
            return new ManagementBaseObject("__PARAMETERS", Row("Flags", null, "Reserved", null));
        }

        // Win32Shutdown is only written down in the machine folder; like Windows it needs the
        // shutdown privilege (Scope.Options.EnablePrivileges), else it returns 1314.
        internal static ManagementBaseObject Invoke(ManagementObject obj, string szMethod, ManagementBaseObject inParams)
        {
            MethodParameters(obj.m_szClass, szMethod);
            uint nResult = 1314;
            if (obj.Scope.Options.EnablePrivileges)
            {
                StringBuilder line = new StringBuilder(szMethod);
                foreach (KeyValuePair<string, object> p in inParams.m_Properties.Where(p => p.Value != null))
                    line.AppendFormat(" {0}={1}", p.Key, p.Value);
                line.Append(" " + DateTime.Now.ToString("s"));
                File.AppendAllText(Path.Combine(Root(), "shutdown.log"), line + Environment.NewLine);
                nResult = 0;
            }
            return new ManagementBaseObject("__PARAMETERS", Row("ReturnValue", nResult));
        }

        #endregion

        #region Machine folder

        private static string Root()
        {
            string szRoot = Environment.GetEnvironmentVariable("WINHOST_ROOT");
            if (string.IsNullOrEmpty(szRoot))
                throw new ManagementException("WINHOST_ROOT is not set");
            return szRoot;
        }

        // machine.ini: [Section] / Key=Value / ; comments. Sections and keys are case-insensitive.
        private static Dictionary<string, Dictionary<string, string>> ReadIni()
        {
            var ini = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);
            string szFile = Path.Combine(Root(), "machine.ini");
            Dictionary<string, string> section = null;
            foreach (string szRaw in File.Exists(szFile) ? File.ReadAllLines(szFile) : new string[0])
            {
                string szLine = szRaw.Trim();
                if (szLine.StartsWith("[") && szLine.EndsWith("]"))
                {
                    string szName = szLine.Substring(1, szLine.Length - 2).Trim();
                    if (!ini.TryGetValue(szName, out section))
                        ini[szName] = section = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                }
                else if (section != null && !szLine.StartsWith(";") && szLine.IndexOf('=') > 0)
                    section[szLine.Substring(0, szLine.IndexOf('=')).Trim()] = szLine.Substring(szLine.IndexOf('=') + 1).Trim();
            }
            return ini;
        }

        private static string IniValue(Dictionary<string, Dictionary<string, string>> ini, string szSection, string szKey)
        {
            Dictionary<string, string> section;
            string szValue;
            return ini.TryGetValue(szSection, out section) && section.TryGetValue(szKey, out szValue) ? szValue : null;
        }

        // Drive letters: one-letter links beside machine.ini, e.g. C -> Harddisk0/Partition2.
        // Returns letter -> linked section name ("Harddisk0\Partition2", "CdRom0"), sorted by letter.
        private static SortedDictionary<string, string> Letters()
        {
            SortedDictionary<string, string> letters = new SortedDictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string szEntry in Directory.GetFileSystemEntries(Root()))
            {
                string szName = Path.GetFileName(szEntry), szTarget = ReadLink(szEntry);
                if (szName.Length == 1 && char.IsLetter(szName[0]) && szTarget != null)
                {
                    string[] parts = szTarget.TrimEnd('/').Split('/');
                    // the last one or two parts name the section: CdRom0 or Harddisk0/Partition2
                    string szSection = IsCdRom(parts[parts.Length - 1]) || parts.Length < 2
                        ? parts[parts.Length - 1] : parts[parts.Length - 2] + "\\" + parts[parts.Length - 1];
                    letters[szName.ToUpperInvariant()] = szSection;
                }
            }
            return letters;
        }

        // Bytes of the files under a folder; linked folders (e.g. the install link) are not counted.
        private static ulong UsedBytes(string szFolder)
        {
            ulong nBytes = 0;
            foreach (string szFile in Directory.GetFiles(szFolder))
                if (ReadLink(szFile) == null)
                    nBytes += (ulong)new FileInfo(szFile).Length;
            foreach (string szDir in Directory.GetDirectories(szFolder))
                if (ReadLink(szDir) == null)
                    nBytes += UsedBytes(szDir);
            return nBytes;
        }

        [DllImport("libc", EntryPoint = "readlink")]
        private static extern int readlink(string path, byte[] buf, int bufsiz);

        private static string ReadLink(string szPath)
        {
            byte[] buf = new byte[4096];
            int n = readlink(szPath.TrimEnd('/'), buf, buf.Length);
            return n < 0 ? null : Encoding.UTF8.GetString(buf, 0, n);
        }

        #endregion
    }
}
