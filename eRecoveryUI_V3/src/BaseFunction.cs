/*
 * Provides helpers for drive writability, passing strings between processes, checking preload
 * files, checking group membership, process bitness and a registry test flag. SendMessageString
 * and ConvertMsgToString are the two ends of one channel. The sender serializes a string with
 * BinaryFormatter, pins the bytes, and wraps their address in a COPYDATASTRUCT whose layout
 * follows the current process's pointer size. It then sends WM_COPYDATA. The receiver reads that
 * struct from lParam, copies the bytes out, and parses them with a hand-written reader that
 * accepts only a header followed by one string record. No state is kept between calls; IsX64System
 * only selects the struct layout.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Principal;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters.Binary;

using Framework.Library.Enum;
using Framework.Library.Struct;

namespace eRecoveryUI_V3
{
    public class BaseFunction
    {
        public BaseFunction()
        {

		}

        /// <summary>
        /// A drive counts as writable when a probe file at its root can be created and deleted, so
        /// "D:" probes "D:\" plus the fixed file name. Any exception leaves the result true. If the
        /// probe file already exists, nothing is written and the method returns false.
        /// </summary>
        public bool IsLocked(string strDriveLetter)
        {
	        bool blnIsLocked = true;
	        string TestString = strDriveLetter + "\\e1_R2_e3_c4_o5_v6e_7r_8y.tmp";
	        try
	        {
		        if (!File.Exists(TestString))
		        {
                    // The using block closes the writer's handle at once. An open handle would
                    // make the following Delete throw, and the drive would be reported as locked.
                    using (File.CreateText(TestString)) { }
			        if ( File.Exists(TestString) )
                    {
                        File.Delete(TestString);
                    }
		        }

		        blnIsLocked = false;
	        }
	        catch (Exception)
	        {
		        blnIsLocked = true;
	        }

	        return blnIsLocked;
        }

        /// <summary>
        /// Sends a string to Hwnd as WM_COPYDATA, with a COPYDATASTRUCT pointer in lParam. The text
        /// goes out as a BinaryFormatter stream of one string, the layout Deserialize parses.
        /// Always returns 1, whatever the target replies.
        /// </summary>
        public int SendMessageString(int Hwnd, int wParamValue, string szSendString)
        {
	        if (!this.IsX64System())
	        {
		        GCHandle gHandle = new GCHandle();
		        try
		        {
			        eRyImport.COPYDATASTRUCT_WIN32 cds_Win32 = new eRyImport.COPYDATASTRUCT_WIN32();
			        byte[] sarr = BaseFunction.Serialize(szSendString);
			        // Pinning keeps the payload's address fixed while it is in lpData. SendMessage
			        // returns only after the target has handled the message, so the handle can be
			        // freed in the finally block.
			        gHandle = GCHandle.Alloc(sarr, GCHandleType.Pinned);
			        cds_Win32.dwData = 0;
			        // cbData is the byte length of the whole serialized stream, not the character
			        // count of the string.
			        cds_Win32.cbData = sarr.Length;
			        cds_Win32.lpData = gHandle.AddrOfPinnedObject();
			        // The struct is boxed and pinned, and lParam points at that boxed copy rather
			        // than at the local variable.
			        GCHandle cds_gh = GCHandle.Alloc(cds_Win32, GCHandleType.Pinned);
			        try
			        {
				        eRyImport.SendMessage(Hwnd, (int)Framework.Utility.IMsg.WM_COPYDATA, wParamValue, cds_gh.AddrOfPinnedObject());
			        }
			        finally
			        {
				        cds_gh.Free();
			        }
		        }
		        finally
		        {
			        // If Serialize or Alloc throws, gHandle is still the default handle, so it is
			        // freed only when it was actually allocated.
			        if ( gHandle.IsAllocated )
			        {
				        gHandle.Free();
			        }
		        }
	        }
	        else
	        { 
		        GCHandle gHandle = new GCHandle();
		        try
		        {
			        eRyImport.COPYDATASTRUCT_X64 cds_x64 = new eRyImport.COPYDATASTRUCT_X64();
			        byte[] sarr = BaseFunction.Serialize(szSendString);
			        gHandle = GCHandle.Alloc(sarr, GCHandleType.Pinned);
			        cds_x64.dwData = 0;
			        cds_x64.cbData = sarr.Length;
			        cds_x64.lpData = gHandle.AddrOfPinnedObject();
			        GCHandle cds_gh = GCHandle.Alloc(cds_x64, GCHandleType.Pinned);
			        try
			        {
				        eRyImport.SendMessage(Hwnd, (int)Framework.Utility.IMsg.WM_COPYDATA, wParamValue, cds_gh.AddrOfPinnedObject());
			        }
			        finally
			        {
				        cds_gh.Free();
			        }
		        }
		        finally
		        {
			        if ( gHandle.IsAllocated )
			        {
				        gHandle.Free();
			        }
		        }
	        }
	        return 1; 
        }

        /// <summary>
        /// For a string, BinaryFormatter writes a stream header, a string record and an end marker.
        /// Deserialize reads only the first two of these.
        /// </summary>
        private static byte[] Serialize(object obj)
        {
            using(MemoryStream ms = new MemoryStream())
            {
                (new BinaryFormatter()).Serialize(ms, obj);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// lParam must point to a COPYDATASTRUCT in the current process's layout, such as the one
        /// received by a WM_COPYDATA handler. The bytes are copied into a managed array because the
        /// sender's data is valid only while the message is being handled.
        /// </summary>
        public string ConvertMsgToString(IntPtr LParam)
        {
	        string lpString = "";
	        if (!this.IsX64System())
	        {
		        eRyImport.COPYDATASTRUCT_WIN32 cs_Win32 = (eRyImport.COPYDATASTRUCT_WIN32)Marshal.PtrToStructure(LParam, typeof(eRyImport.COPYDATASTRUCT_WIN32));
		        object sarr = null;
		        // Parsing runs only when the struct carries a nonzero byte count and a non-null
		        // pointer.
		        if (cs_Win32.cbData > 0 && cs_Win32.lpData != IntPtr.Zero)
		        {
			        byte[] bArr = new byte[cs_Win32.cbData];
			        Marshal.Copy(cs_Win32.lpData, bArr, 0, bArr.Length);
			        sarr = BaseFunction.Deserialize(bArr);
		        }
		        lpString = sarr.ToString();
	        }
	        else
	        {
		        eRyImport.COPYDATASTRUCT_X64 cs_x64 = (eRyImport.COPYDATASTRUCT_X64)Marshal.PtrToStructure(LParam, typeof(eRyImport.COPYDATASTRUCT_X64));
		        object sarr =null;
		        if (cs_x64.cbData > 0 && cs_x64.lpData != IntPtr.Zero)
		        {
			        byte[] bArr = new byte[cs_x64.cbData];
			        Marshal.Copy(cs_x64.lpData, bArr, 0, bArr.Length);
			        sarr = BaseFunction.Deserialize(bArr);
		        }
		        lpString = sarr.ToString();
	        }
	        return lpString;
        }

        /// <summary>
        /// Accepts exactly the layout Serialize produces for a single string. Any other first or
        /// second record type throws InvalidDataException instead of being interpreted.
        /// </summary>
        private static object Deserialize(byte[] buffer)
        {
            using(MemoryStream ms = new MemoryStream(buffer))
            using(BinaryReader reader = new BinaryReader(ms, Encoding.UTF8))
            {
                // SerializedStreamHeader: record type, root id, header id, major and minor version
                if (reader.ReadByte() != 0)
                {
                    throw new InvalidDataException();
                }
                // The root id, header id and both version numbers are skipped without being
                // checked.
                reader.ReadInt32();
                reader.ReadInt32();
                reader.ReadInt32();
                reader.ReadInt32();

                // BinaryObjectString: record type, object id, length-prefixed UTF-8 text
                if (reader.ReadByte() != 6)
                {
                    throw new InvalidDataException();
                }
                // The object id is skipped. BinaryReader.ReadString then reads a 7-bit-encoded
                // length followed by that many UTF-8 bytes, so "abc" arrives as 0x03 followed by
                // three bytes. The trailing end marker is left unread.
                reader.ReadInt32();
                return reader.ReadString();
            }
        }

        /// <summary>
        /// Returns true when Autorun.ini is missing, or at the first numbered section whose file is
        /// missing, has no Size entry, or differs in length from that Size. Returns false when the
        /// sections run out with every file matching. For example, if sections 1 and 2 match and
        /// section 3 has no Filename, the loop stops at 3 with false.
        /// </summary>
        public bool IsNeedToExtractSWCD()
        {
            bool Result = false;
            if (!File.Exists(@"C:\Alririo\Preload\Autorun.ini"))
            {
                return true;
            }

            // Capacities of 4096 and 32 characters cap what GetPrivateProfileString copies for the
            // path and the size text.
            StringBuilder sb = new StringBuilder(4096);
            StringBuilder sb1 = new StringBuilder(32);
            UInt32 SetupFileSize = 0;

            int KeyValue = 1;
            string FilePath = "";
            FileInfo fi;

            try
            {
                KeyValue = 1;
                while (true)
                {
                    // "xfail" is the default returned for a missing key. A Filename whose text
                    // equals it, ignoring case, also ends the loop.
                    eRyImport.GetPrivateProfileString(KeyValue.ToString(), "Filename", "xfail", sb, (uint)sb.Capacity, @"C:\Alririo\Preload\Autorun.ini");
                    if (string.Compare(sb.ToString(), "xfail", StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        break;
                    }

                    FilePath = sb.ToString();
                    if (!File.Exists(FilePath))
                    {
                        Result = true;
                        break;
                    }

                    eRyImport.GetPrivateProfileString(KeyValue.ToString(), "Size", "xfail", sb1, (uint)sb1.Capacity, @"C:\Alririo\Preload\Autorun.ini");
                    if (string.Compare(sb1.ToString(), "xfail", StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        Result = true;
                        break;
                    }
                    // Text that is not a non-negative number within UInt32 range throws, and the
                    // catch below turns that into true.
                    SetupFileSize = Convert.ToUInt32(sb1.ToString());

                    fi = new FileInfo(FilePath);
                    if (fi.Length != SetupFileSize)
                    {
                        Result = true;
                        break;
                    }

                    KeyValue++;
                }
            }
            catch
            {
                // Any exception, such as unparsable size text or a file whose length cannot be
                // read, counts as needing extraction.
                Result = true;
            }

            return Result;
        }

        /// <summary>
        /// Returns true only when some entry in the current identity's token groups is equal to the
        /// SID built below.
        /// </summary>
        public bool IsAdmin
        {
	        get 
	        {
		        AppDomain.CurrentDomain.SetPrincipalPolicy(PrincipalPolicy.WindowsPrincipal);

		        using (WindowsIdentity identity = WindowsIdentity.GetCurrent()) //Returns a WindowsIdentity object that represents the current Microsoft Windows user
		        {
			        WindowsPrincipal principal = new WindowsPrincipal(identity);

			        uint dwSize = 0;
			        bool r = false;

                    // This first call passes no buffer and serves only to learn the required size
                    // in dwSize. Its return value is overwritten later.
                    r = eRyImport.GetTokenInformation(identity.Token,
                                                      TOKEN_INFORMATION_CLASS.TokenGroups,
                                                      IntPtr.Zero,
                                                      dwSize,
                                                      out dwSize                                                       
                                                      );

			        IntPtr ptrGroupInfo = Marshal.AllocHGlobal((int)dwSize);

			        //SECURITY_NT_AUTHORITY
			        eRyImport.SID_IDENTIFIER_AUTHORITY authority = new eRyImport.SID_IDENTIFIER_AUTHORITY();
			        authority.value = new byte[6];

			        // The six-byte authority is big-endian, so only the last byte is set.
			        authority.value[5] = 5;
			
			        IntPtr sid = IntPtr.Zero;
			        // The SID has two sub-authorities, 0x20 and 0x220; the remaining six slots are
			        // zero.
			        eRyImport.AllocateAndInitializeSid(ref authority, 2, 0x20, 0x220, 0,0, 0, 0, 0, 0, out sid);

			        if (eRyImport.IsValidSid(sid))
			        {
				        r = eRyImport.GetTokenInformation(identity.Token,
                                                          TOKEN_INFORMATION_CLASS.TokenGroups,
                                                          ptrGroupInfo, 
                                                          dwSize, 
                                                          out dwSize  
                                                          );

				        if (r == true)
				        {
					        // TOKEN_GROUPS starts with a 32-bit group count. The array start is
					        // taken from Marshal.OffsetOf, so any padding in the declared layout
					        // is honored.
					        uint iGroupCount = (uint)Marshal.ReadInt32(ptrGroupInfo);

					        IntPtr ptr = new IntPtr(ptrGroupInfo.ToInt64() + (long)Marshal.OffsetOf(typeof(TOKEN_GROUPS), "Groups"));
					        uint i;
					        for (i = 0; i < iGroupCount; i++)
					        {
                                eRyImport.SID_AND_ATTRIBUTES saa = (eRyImport.SID_AND_ATTRIBUTES)Marshal.PtrToStructure(ptr, typeof(eRyImport.SID_AND_ATTRIBUTES));

						        if (eRyImport.IsValidSid(saa.Sid) && eRyImport.EqualSid(saa.Sid, sid))
						        {
							        //administrator
							        eRyImport.FreeSid(sid);
							        Marshal.FreeHGlobal(ptrGroupInfo);

							        return true;
						        }
						        // Each step advances by the marshaled size of one
						        // SID_AND_ATTRIBUTES entry.
						        ptr = new IntPtr(ptr.ToInt64() + Marshal.SizeOf(typeof(eRyImport.SID_AND_ATTRIBUTES)));
					        }
				        }
			        }

		        }

		        // Reached when no group matches, the built SID is invalid, or the second query
		        // fails.
		        return false;
	        }
	     }

        /// <summary>
        /// 檢查系統是否為 64-bit
        /// </summary>
        /// <returns></returns>
        public bool IsX64System() // Checking if the system is 64-bit 
        {
            // IntPtr.Size reflects the bitness of the process, not the OS. A 32-bit process on
            // 64-bit Windows therefore gets false and uses the Win32 struct layout.
            if (IntPtr.Size == 8)
                return true;
            else
                return false;
        }

        public static void StartLog(string LogString)
        {
        }

        /// <summary>
        /// Returns true only when the uiTest value converts to 1. A missing key or value gives
        /// false, while non-numeric text makes Convert.ToInt32 throw out of this method.
        /// </summary>
        public static bool IsTestUIVersion()
        {
            string RegValue = "";
            Microsoft.Win32.RegistryKey RyKey;
            object ValueObj;

            using (RyKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\alririo\Empowering Technology 3.0\eRecovery", false))
            {
                if (RyKey != null)
                {
                    if (null != (ValueObj = RyKey.GetValue("uiTest")))
                    {
                        RegValue = ValueObj.ToString();
                        if (Convert.ToInt32(RegValue) == 1)
                        {
                            return true;
                        }

                    }
                }
            }

            return false;
        }
    }
}
