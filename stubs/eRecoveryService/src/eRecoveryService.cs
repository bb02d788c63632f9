// Stand-in for the eRecovery administrator service, a Windows service of the product (not in this
// repo) that the kernel reaches through .NET Remoting as IeRecoveryService. It serves the object at
// the URL in HKLM\SOFTWARE\alririo\Empowering Technology 3.0\eRecovery\ServiceUrl (the kernel reads
// the same value; default tcp://localhost:9321/eRecoveryService) and does the work on the machine
// folder: INI writes, folder and image sizes from the files, boot settings recorded in
// $WINHOST_ROOT/boot.ini. Run it before the engine: stubs/run eRecoveryService.exe &
using System;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Threading;
using eRecovery.RemoteServerInterface;
using Microsoft.Win32;

namespace eRecoveryService
{
    public class eRecoveryService : MarshalByRefObject, IeRecoveryService
    {
        public const string DEFAULT_URL = "tcp://localhost:9321/eRecoveryService";

        [DllImport("kernel32.dll")]
        private static extern bool WritePrivateProfileString(string lpAppName, string lpKeyName, string lpString, string lpFileName);

        static void Main()
        {
            RegistryKey RegKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\alririo\\Empowering Technology 3.0\\eRecovery", false);
            Uri ServiceUri = new Uri((RegKey == null ? null : RegKey.GetValue("ServiceUrl") as string) ?? DEFAULT_URL);

            IDictionary Props = new Hashtable();
            Props["port"] = ServiceUri.Port;
            Props["bindTo"] = "127.0.0.1";
            try
            {
                ChannelServices.RegisterChannel(new TcpServerChannel(Props, null), false);
            }
            catch (System.Net.Sockets.SocketException e)
            {
                // One service a machine: the port is taken when it already runs.
                Console.Error.WriteLine("eRecoveryService: " + ServiceUri + ": " + e.Message);
                return;
            }
            RemotingConfiguration.RegisterWellKnownServiceType(typeof(eRecoveryService), ServiceUri.AbsolutePath.TrimStart('/'), WellKnownObjectMode.Singleton);
            Console.WriteLine("eRecoveryService listening at " + ServiceUri);
            Thread.Sleep(Timeout.Infinite);
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }

        public bool AdminWritePrivateProfileString(string szSection, string szKey, string szValue, string szFileName)
        {
            return WritePrivateProfileString(szSection, szKey, szValue, szFileName);
        }

        public long GetFolderSize(string szFolderPath)
        {
            long nSize = 0;
            if (Directory.Exists(szFolderPath))
            {
                foreach (string szFile in Directory.GetFiles(szFolderPath, "*", SearchOption.AllDirectories))
                    nSize += new FileInfo(szFile).Length;
            }
            return nSize;
        }

        /// <summary>
        /// The image of a user backup is every file of the folder whose name starts with the image
        /// name (parts, index and lists).
        /// </summary>
        public long GetUBKDataSize(string szImagePath, string szImageName)
        {
            long nSize = 0;
            if (Directory.Exists(szImagePath))
            {
                foreach (string szFile in Directory.GetFiles(szImagePath, szImageName + "*"))
                    nSize += new FileInfo(szFile).Length;
            }
            return nSize;
        }

        public bool SetBootFromHDD(int nDiskNumber)
        {
            if (!Directory.Exists(MachinePath("Harddisk" + nDiskNumber)))
                return false;
            return WritePrivateProfileString("Boot", "BootDevice", "Harddisk" + nDiskNumber, MachinePath("boot.ini"));
        }

        public bool SetBootFormHiddenPartition(int nDiskNumber, int nPartitionNumber)
        {
            string szPartition = "Harddisk" + nDiskNumber + "/Partition" + nPartitionNumber;
            if (!Directory.Exists(MachinePath(szPartition)))
                return false;
            return WritePrivateProfileString("Boot", "ActivePartition", "\\Device\\" + szPartition.Replace('/', '\\'), MachinePath("boot.ini"));
        }

        private static string MachinePath(string szName)
        {
            return Path.Combine(Environment.GetEnvironmentVariable("WINHOST_ROOT") ?? ".", szName);
        }
    }
}
