using System;

namespace eRecovery.RemoteServerInterface
{
    /// <summary>
    /// The eRecovery administrator service, reached through .NET Remoting on this machine. It does
    /// the work that needs administrator rights: INI writes into protected files, folder and image
    /// sizes, and the boot settings for a restore.
    /// </summary>
    public interface IeRecoveryService
    {
        /// <summary>
        /// Writes one INI value, as WritePrivateProfileString does, with administrator rights.
        /// </summary>
        bool AdminWritePrivateProfileString(string szSection, string szKey, string szValue, string szFileName);

        /// <summary>
        /// Size in bytes of every file under the folder, subfolders included.
        /// </summary>
        long GetFolderSize(string szFolderPath);

        /// <summary>
        /// Size in bytes of the user backup image files named szImageName in szImagePath.
        /// </summary>
        long GetUBKDataSize(string szImagePath, string szImageName);

        /// <summary>
        /// Makes the hard disk nDiskNumber the first boot device.
        /// </summary>
        bool SetBootFromHDD(int nDiskNumber);

        /// <summary>
        /// Makes partition nPartitionNumber (1-based) of disk nDiskNumber the one booted next.
        /// </summary>
        bool SetBootFormHiddenPartition(int nDiskNumber, int nPartitionNumber);
    }
}
