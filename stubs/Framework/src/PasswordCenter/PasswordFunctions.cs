// Stand-in for the maker's UI framework: Framework.PasswordCenter, a plain password store. The
// password is kept as a salted SHA-256 hash under
// HKLM\SOFTWARE\alririo\Empowering Technology 3.0\Framework\PasswordCenter:
//   Salt (base64), PasswordHash (base64 of SHA-256(salt + UTF-8 password)),
//   eRNeedPassword (DWORD, 1 = eRecovery asks for the password before a restore; absent = 1).
using System;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Win32;

namespace Framework.PasswordCenter
{
    public enum eRNeedPassword
    {
        NO = 0,
        YES = 1
    }

    public enum PasswordOperation
    {
        SettingPassword,
        ChangePassword
    }

    public class PasswordFunctions
    {
        public const string PASSWORD_KEY = @"SOFTWARE\alririo\Empowering Technology 3.0\Framework\PasswordCenter";

        /// <summary>
        /// Whether eRecovery must ask for the password (value eRNeedPassword, default YES).
        /// </summary>
        public static eRNeedPassword eRNeedPassword()
        {
            using (RegistryKey Key = Registry.LocalMachine.OpenSubKey(PASSWORD_KEY, false))
            {
                object objValue = Key == null ? null : Key.GetValue("eRNeedPassword");
                return objValue != null && Convert.ToInt32(objValue) == 0 ? PasswordCenter.eRNeedPassword.NO : PasswordCenter.eRNeedPassword.YES;
            }
        }

        internal static void SetNeedPassword(bool bNeed)
        {
            using (RegistryKey Key = Registry.LocalMachine.CreateSubKey(PASSWORD_KEY))
            {
                Key.SetValue("eRNeedPassword", bNeed ? 1 : 0, RegistryValueKind.DWord);
            }
        }

        public bool PasswordExisted()
        {
            return !string.IsNullOrEmpty(ReadValue("PasswordHash"));
        }

        /// <summary>
        /// True when szPassword is the stored password.
        /// </summary>
        internal bool IsPasswordRight(string szPassword)
        {
            string szSalt = ReadValue("Salt");
            string szHash = ReadValue("PasswordHash");
            if (string.IsNullOrEmpty(szSalt) || string.IsNullOrEmpty(szHash) || szPassword == null)
            {
                return false;
            }
            return Hash(Convert.FromBase64String(szSalt), szPassword) == szHash;
        }

        /// <summary>
        /// Stores szPassword with a new salt.
        /// </summary>
        internal void SetPassword(string szPassword)
        {
            byte[] arySalt = new byte[16];
            using (RNGCryptoServiceProvider objRandom = new RNGCryptoServiceProvider())
            {
                objRandom.GetBytes(arySalt);
            }
            using (RegistryKey Key = Registry.LocalMachine.CreateSubKey(PASSWORD_KEY))
            {
                Key.SetValue("Salt", Convert.ToBase64String(arySalt));
                Key.SetValue("PasswordHash", Hash(arySalt, szPassword));
            }
        }

        private static string Hash(byte[] arySalt, string szPassword)
        {
            byte[] aryPassword = Encoding.UTF8.GetBytes(szPassword);
            byte[] aryData = new byte[arySalt.Length + aryPassword.Length];
            arySalt.CopyTo(aryData, 0);
            aryPassword.CopyTo(aryData, arySalt.Length);
            using (SHA256 objSha = SHA256.Create())
            {
                return Convert.ToBase64String(objSha.ComputeHash(aryData));
            }
        }

        private static string ReadValue(string szName)
        {
            using (RegistryKey Key = Registry.LocalMachine.OpenSubKey(PASSWORD_KEY, false))
            {
                return Key == null ? null : Convert.ToString(Key.GetValue(szName));
            }
        }
    }
}
