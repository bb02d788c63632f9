/*
 * Provides shared helpers for the kernel. One pair of methods passes a string to another window
 * through WM_COPYDATA and reads it back on the receiving side. The rest return byte counts for a
 * file, a folder tree and a disk volume. The receiver expects the BinaryFormatter payload that the
 * sender builds, and it limits which types it will bind. The size helpers return 0 instead of
 * throwing when the path is missing or the volume query fails.
 */
using System;
using System.Runtime.InteropServices;
using System.Management;
using System.IO;
using System.Security.Cryptography;

namespace eRecoveryKernel
{
    public class BaseFunctionClass
    {
        // Methods

        public BaseFunctionClass()
        {
        }

        /// <summary>
        /// Blocks in SendMessage until the target window has handled the message, which is why both
        /// pinned handles can be freed straight after the call. Returns 1 whatever SendMessage
        /// yields.
        /// </summary>
        public int SendMessageString(int Hwnd, int wParamValue, string szSendString)
        {
            // Starts as an unallocated handle, so the outer finally can tell whether Serialize or
            // Alloc threw before any pinning happened.
            GCHandle hBytes = new GCHandle();


            try
            {



                byte[] bytes;

                eRyImport.COPYDATASTRUCT_WIN32 MyCopyDataStruct = new eRyImport.COPYDATASTRUCT_WIN32();
                bytes = Serialize(szSendString);

                hBytes = GCHandle.Alloc(bytes, GCHandleType.Pinned);

                MyCopyDataStruct.dwData = 0;
                MyCopyDataStruct.cbData = bytes.Length;
                MyCopyDataStruct.lpData = hBytes.AddrOfPinnedObject();

                // Pinning a struct boxes a copy of it, so all three fields must be set before this
                // Alloc; later changes to MyCopyDataStruct would not reach the receiver.
                GCHandle hMsg = GCHandle.Alloc(MyCopyDataStruct, GCHandleType.Pinned);


                try
                {
                    eRyImport.SendMessage(Hwnd, eRyImport.WM_COPYDATA, wParamValue, hMsg.AddrOfPinnedObject());
                }
                finally
                {
                    hMsg.Free();
                }
            }
            finally
            {
                if (hBytes.IsAllocated)
                {
                    hBytes.Free();
                }
            }

            return 1;
        }

        /// <summary>
        /// Expects the lParam of a WM_COPYDATA message and must run while that message is being
        /// handled, because lpData stays valid only until the sender's SendMessage returns.
        /// </summary>
        public string ReceiveMessageString(IntPtr LParamValue)
        {

            eRyImport.COPYDATASTRUCT_WIN32 CopyDataStruct = new eRyImport.COPYDATASTRUCT_WIN32();
            CopyDataStruct = (eRyImport.COPYDATASTRUCT_WIN32)Marshal.PtrToStructure(LParamValue, typeof(eRyImport.COPYDATASTRUCT_WIN32));

            object ob = null;

            // An empty payload or a zero data pointer skips deserialization and leaves ob as null.
            if ((CopyDataStruct.cbData > 0) && CopyDataStruct.lpData != IntPtr.Zero)
            {
                byte[] bytes = new byte[CopyDataStruct.cbData];
                Marshal.Copy(CopyDataStruct.lpData, bytes, 0, bytes.Length);
                ob = Deserialize(bytes);
            }

            return ob.ToString();
        }

        #region Methods
        private static byte[] Serialize(object obj)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                bf.Serialize(ms, obj);
                return ms.ToArray();
            }
        }

        private static object Deserialize(byte[] buffer)
        {
            using (MemoryStream ms = new MemoryStream(buffer))
            {
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                // The binder throws SerializationException for any type name it is asked to
                // resolve, so deserialization fails for any payload that needs a type bound
                // through it.
                bf.Binder = new StringOnlyBinder();
                return bf.Deserialize(ms);
            }
        }

        // 只允許字串，拒絕其他任何型別
        private sealed class StringOnlyBinder : System.Runtime.Serialization.SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                throw new System.Runtime.Serialization.SerializationException("Unexpected type: " + typeName);
            }
        }


        /// <summary>
        /// 取得檔案大小，包含子階層
        /// </summary>
        /// <param name="szFolderPath"></param>
        /// <returns>size(byte)</returns>
        public Int64 GetFolderSize(string szFolderPath)
        {

            // Adds the file lengths in this folder and, recursively, in every subfolder; a path
            // that does not exist gives 0. Example: files of 10 and 20 bytes plus a subfolder
            // holding a 5-byte file give 35.
            Int64 nFolderSize = 0;

            if (Directory.Exists(szFolderPath))
            {
                DirectoryInfo objDirectoryInfo = new DirectoryInfo(szFolderPath);
                
                //計算入口目錄下所有檔案大小
                System.IO.FileInfo[] fileInfos = objDirectoryInfo.GetFiles();
                foreach (System.IO.FileInfo tmp in fileInfos)
                {
                    nFolderSize += tmp.Length;
                }

                //處理入檔目錄下所有的子目錄
                string[] szsubFolderPath = Directory.GetDirectories(szFolderPath);
                foreach (string tmp in szsubFolderPath)
                {
                    //以遞迴方式計算檔案大小
                    nFolderSize += GetFolderSize(tmp);
                }
            }

            return nFolderSize;
        }

        /// <summary>
        /// 取得磁碟空間大小
        /// </summary>
        /// <param name="szDrive"></param>
        /// <returns></returns>
        public void GetDiskSize(string szDrive, ref Int64 FreeSpace, ref Int64 TotalSpace, ref Int64 TotalFreeSpace)
        {
            UInt64 FreeBytesAvailable, TotalNumberOfBytes, TotalNumberOfFreeBytes;
            // FreeBytesAvailable is the space open to the calling user and can be smaller than
            // TotalNumberOfFreeBytes when quotas apply.
            Boolean Results = eRyImport.GetDiskFreeSpaceEx(szDrive, out FreeBytesAvailable, out TotalNumberOfBytes, out TotalNumberOfFreeBytes);

            // If the call fails, all three outputs are set to 0 rather than left unchanged.
            if (!Results)
            {
                FreeSpace = 0;
                TotalSpace = 0;
                TotalFreeSpace = 0;
                return;
            }

            // Convert.ToInt64 throws OverflowException for a UInt64 value above Int64.MaxValue.
            FreeSpace = Convert.ToInt64(FreeBytesAvailable);
            TotalSpace = Convert.ToInt64(TotalNumberOfBytes);
            TotalFreeSpace = Convert.ToInt64(TotalNumberOfFreeBytes);
        }
        #endregion

        /// <summary>
        /// 取得檔案大小
        /// </summary>
        /// <param name="FilePath"></param>
        /// <returns></returns>
        public Int64 GetFileSize(string FilePath)
        {

            // A missing file returns 0, the same as an empty file, so the result alone cannot tell
            // the two apart.
            if (File.Exists(FilePath))
            {
                System.IO.FileInfo objFileInfo = new FileInfo(FilePath);
                return objFileInfo.Length;
            }

            return 0;
        }

    }
}
