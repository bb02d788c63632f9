// Stand-in for the maker's UI framework: Framework.Utility.eAPHelper reads the display settings
// (DPI, theme, culture) from HKLM\SOFTWARE\alririo\Empowering Technology 3.0\Framework.
using System;
using System.Globalization;
using Framework.Library.Enum;

namespace Framework.Utility
{
    public static class eAPHelper
    {
        public const string FRAMEWORK_KEY = @"SOFTWARE\alririo\Empowering Technology 3.0\Framework";

        /// <summary>
        /// Value "DPI": dots per inch (96, 120, 144); absent or other values give 96.
        /// </summary>
        public static DPISetting GetDPISetting()
        {
            int nDPI;
            if (!int.TryParse(Convert.ToString(GetValue("DPI")), out nDPI))
            {
                nDPI = 96;
            }
            if (nDPI >= 144)
            {
                return DPISetting.DPISetting_144DPI;
            }
            return nDPI >= 120 ? DPISetting.D120 : DPISetting.D96;
        }

        /// <summary>
        /// Value "UITheme": a UIStyle name or number ("Consumer" = 0, "Commercial" = 1);
        /// absent or unknown gives Consumer.
        /// </summary>
        public static UIStyle GetCurrentUITheme()
        {
            UIStyle Style;
            string szTheme = Convert.ToString(GetValue("UITheme"));
            if (Enum.TryParse(szTheme, true, out Style) && Enum.IsDefined(typeof(UIStyle), Style))
            {
                return Style;
            }
            return UIStyle.Consumer;
        }

        /// <summary>
        /// Value "UICulture": a culture name such as "en-US"; absent or unknown gives the
        /// system's UI culture.
        /// </summary>
        public static CultureInfo GetCurrentUICulture()
        {
            string szCulture = Convert.ToString(GetValue("UICulture"));
            if (!string.IsNullOrEmpty(szCulture))
            {
                try
                {
                    return new CultureInfo(szCulture);
                }
                catch (ArgumentException)
                {
                }
            }
            return CultureInfo.InstalledUICulture;
        }

        private static object GetValue(string szName)
        {
            using (Microsoft.Win32.RegistryKey Key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(FRAMEWORK_KEY, false))
            {
                return Key == null ? null : Key.GetValue(szName);
            }
        }
    }
}
