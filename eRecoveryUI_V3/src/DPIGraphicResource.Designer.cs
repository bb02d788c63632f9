namespace eRecoveryUI_V3
{
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Alririo.CodeGenerators.Tools.StronglyTypedResourceBuilderEx", "2.0.0.1")]
    public sealed class DPIGraphicResource
    {
        private static global::System.Resources.ResourceManager _resourceManager;
        private static global::System.Globalization.CultureInfo _resourceCulture;
        private static string uiStyle;
        private static string dpiSetting;
        private static string prepend;

        private DPIGraphicResource()
        {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(_resourceManager, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("eRecoveryUI_V3.DPIGraphicResource", typeof(DPIGraphicResource).Assembly);
                    _resourceManager = temp;
                }
                return _resourceManager;
            }
        }

        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return _resourceCulture;
            }
            set
            {
                _resourceCulture = value;
            }
        }

        private static string UIStyle
        {
            get
            {
                if (uiStyle == null)
                {
                    uiStyle = "Consumer";
                    if (Framework.Library.Enum.UIStyle.Commercial == Framework.Utility.eAPHelper.GetCurrentUITheme())
                    {
                        uiStyle = "Commercial";
                    }
                }
                return uiStyle;
            }
        }

        private static string DPISetting
        {
            get
            {
                if (dpiSetting == null)
                {
                    dpiSetting = "D96";
                    if (Framework.Library.Enum.DPISetting.D120 == Framework.Utility.eAPHelper.GetDPISetting())
                    {
                        dpiSetting = "D120";
                    }
                }
                return dpiSetting;
            }
        }

        private static string Prepend
        {
            get
            {
                if (prepend == null)
                {
                    prepend = string.Format("{0}_{1}_", UIStyle, DPISetting);
                }
                return prepend;
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap BackupD
        {
            get
            {
                object obj = ResourceManager.GetObject(switchResObj("BackupD"), _resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap BackupF
        {
            get
            {
                object obj = ResourceManager.GetObject(switchResObj("BackupF"), _resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap BackupH
        {
            get
            {
                object obj = ResourceManager.GetObject(switchResObj("BackupH"), _resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap BackupN
        {
            get
            {
                object obj = ResourceManager.GetObject(switchResObj("BackupN"), _resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap BackupP
        {
            get
            {
                object obj = ResourceManager.GetObject(switchResObj("BackupP"), _resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap IconBackupDriversD
        {
            get
            {
                object obj = ResourceManager.GetObject(switchResObj("IconBackupDriversD"), _resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap IconBackupDriversH
        {
            get
            {
                object obj = ResourceManager.GetObject(switchResObj("IconBackupDriversH"), _resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap IconBackupDriversN
        {
            get
            {
                object obj = ResourceManager.GetObject(switchResObj("IconBackupDriversN"), _resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap IconBackupDriversP
        {
            get
            {
                object obj = ResourceManager.GetObject(switchResObj("IconBackupDriversP"), _resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap IconBackupFactoryDefaultD
        {
            get
            {
                object obj = ResourceManager.GetObject(switchResObj("IconBackupFactoryDefaultD"), _resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap IconBackupFactoryDefaultH
        {
            get
            {
                object obj = ResourceManager.GetObject(switchResObj("IconBackupFactoryDefaultH"), _resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap IconBackupFactoryDefaultN
        {
            get
            {
                object obj = ResourceManager.GetObject(switchResObj("IconBackupFactoryDefaultN"), _resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap IconBackupFactoryDefaultP
        {
            get
            {
                object obj = ResourceManager.GetObject(switchResObj("IconBackupFactoryDefaultP"), _resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap IconCreateUserBackupD
        {
            get
            {
                object obj = ResourceManager.GetObject(switchResObj("IconCreateUserBackupD"), _resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap IconCreateUserBackupH
        {
            get
            {
                object obj = ResourceManager.GetObject(switchResObj("IconCreateUserBackupH"), _resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap IconCreateUserBackupN
        {
            get
            {
                object obj = ResourceManager.GetObject(switchResObj("IconCreateUserBackupN"), _resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap IconCreateUserBackupP
        {
            get
            {
                object obj = ResourceManager.GetObject(switchResObj("IconCreateUserBackupP"), _resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap IconManageUserBackupD
        {
            get
            {
                object obj = ResourceManager.GetObject(switchResObj("IconManageUserBackupD"), _resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap IconManageUserBackupH
        {
            get
            {
                object obj = ResourceManager.GetObject(switchResObj("IconManageUserBackupH"), _resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap IconManageUserBackupN
        {
            get
            {
                object obj = ResourceManager.GetObject(switchResObj("IconManageUserBackupN"), _resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap IconManageUserBackupP
        {
            get
            {
                object obj = ResourceManager.GetObject(switchResObj("IconManageUserBackupP"), _resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap IconPasswordSettingsD
        {
            get
            {
                object obj = ResourceManager.GetObject(switchResObj("IconPasswordSettingsD"), _resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap IconPasswordSettingsH
        {
            get
            {
                object obj = ResourceManager.GetObject(switchResObj("IconPasswordSettingsH"), _resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap IconPasswordSettingsN
        {
            get
            {
                object obj = ResourceManager.GetObject(switchResObj("IconPasswordSettingsN"), _resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap IconPasswordSettingsP
        {
            get
            {
                object obj = ResourceManager.GetObject(switchResObj("IconPasswordSettingsP"), _resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap IconReinstallApplicationD
        {
            get
            {
                object obj = ResourceManager.GetObject(switchResObj("IconReinstallApplicationD"), _resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap IconReinstallApplicationH
        {
            get
            {
                object obj = ResourceManager.GetObject(switchResObj("IconReinstallApplicationH"), _resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap IconReinstallApplicationN
        {
            get
            {
                object obj = ResourceManager.GetObject(switchResObj("IconReinstallApplicationN"), _resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap IconReinstallApplicationP
        {
            get
            {
                object obj = ResourceManager.GetObject(switchResObj("IconReinstallApplicationP"), _resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap IconRestoreSystemFormUserBackupD
        {
            get
            {
                object obj = ResourceManager.GetObject(switchResObj("IconRestoreSystemFormUserBackupD"), _resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap IconRestoreSystemFormUserBackupH
        {
            get
            {
                object obj = ResourceManager.GetObject(switchResObj("IconRestoreSystemFormUserBackupH"), _resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap IconRestoreSystemFormUserBackupN
        {
            get
            {
                object obj = ResourceManager.GetObject(switchResObj("IconRestoreSystemFormUserBackupN"), _resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap IconRestoreSystemFormUserBackupP
        {
            get
            {
                object obj = ResourceManager.GetObject(switchResObj("IconRestoreSystemFormUserBackupP"), _resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap IconRestoreSystemToFactoryDefaultD
        {
            get
            {
                object obj = ResourceManager.GetObject(switchResObj("IconRestoreSystemToFactoryDefaultD"), _resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap IconRestoreSystemToFactoryDefaultH
        {
            get
            {
                object obj = ResourceManager.GetObject(switchResObj("IconRestoreSystemToFactoryDefaultH"), _resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap IconRestoreSystemToFactoryDefaultN
        {
            get
            {
                object obj = ResourceManager.GetObject(switchResObj("IconRestoreSystemToFactoryDefaultN"), _resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap IconRestoreSystemToFactoryDefaultP
        {
            get
            {
                object obj = ResourceManager.GetObject(switchResObj("IconRestoreSystemToFactoryDefaultP"), _resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap RestoreD
        {
            get
            {
                object obj = ResourceManager.GetObject(switchResObj("RestoreD"), _resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap RestoreF
        {
            get
            {
                object obj = ResourceManager.GetObject(switchResObj("RestoreF"), _resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap RestoreH
        {
            get
            {
                object obj = ResourceManager.GetObject(switchResObj("RestoreH"), _resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap RestoreN
        {
            get
            {
                object obj = ResourceManager.GetObject(switchResObj("RestoreN"), _resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap RestoreP
        {
            get
            {
                object obj = ResourceManager.GetObject(switchResObj("RestoreP"), _resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap RestroreD
        {
            get
            {
                object obj = ResourceManager.GetObject(switchResObj("RestroreD"), _resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap RestroreF
        {
            get
            {
                object obj = ResourceManager.GetObject(switchResObj("RestroreF"), _resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap RestroreH
        {
            get
            {
                object obj = ResourceManager.GetObject(switchResObj("RestroreH"), _resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap RestroreN
        {
            get
            {
                object obj = ResourceManager.GetObject(switchResObj("RestroreN"), _resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap RestroreP
        {
            get
            {
                object obj = ResourceManager.GetObject(switchResObj("RestroreP"), _resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Analyzing
        {
            get
            {
                object obj = ResourceManager.GetObject(switchResObjDPISetting("Analyzing"), _resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap DataDrive
        {
            get
            {
                object obj = ResourceManager.GetObject(switchResObjDPISetting("DataDrive"), _resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap DVDDrive
        {
            get
            {
                object obj = ResourceManager.GetObject(switchResObjDPISetting("DVDDrive"), _resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap eRecoveryAp
        {
            get
            {
                object obj = ResourceManager.GetObject(switchResObjDPISetting("eRecoveryAp"), _resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap eRecoveryTitle
        {
            get
            {
                object obj = ResourceManager.GetObject(switchResObjDPISetting("eRecoveryTitle"), _resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap IconMakeBackup
        {
            get
            {
                object obj = ResourceManager.GetObject(switchResObjDPISetting("IconMakeBackup"), _resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap InfoIconCheck
        {
            get
            {
                object obj = ResourceManager.GetObject(switchResObjDPISetting("InfoIconCheck"), _resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap InfoIconInfo
        {
            get
            {
                object obj = ResourceManager.GetObject(switchResObjDPISetting("InfoIconInfo"), _resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap InfoIconQuestion
        {
            get
            {
                object obj = ResourceManager.GetObject(switchResObjDPISetting("InfoIconQuestion"), _resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap InfoIconUser
        {
            get
            {
                object obj = ResourceManager.GetObject(switchResObjDPISetting("InfoIconUser"), _resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap InfoIconWarning
        {
            get
            {
                object obj = ResourceManager.GetObject(switchResObjDPISetting("InfoIconWarning"), _resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap WarningH
        {
            get
            {
                object obj = ResourceManager.GetObject(switchResObjDPISetting("WarningH"), _resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap WarningN
        {
            get
            {
                object obj = ResourceManager.GetObject(switchResObjDPISetting("WarningN"), _resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap WarningP
        {
            get
            {
                object obj = ResourceManager.GetObject(switchResObjDPISetting("WarningP"), _resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        private static string switchResObj(string s)
        {
            return string.Format("{0}_{1}", Prepend, s);
        }

        private static string switchResObjUIStyle(string s)
        {
            return string.Format("{0}__{1}", UIStyle, s);
        }

        private static string switchResObjDPISetting(string s)
        {
            return string.Format("{0}__{1}", DPISetting, s);
        }

    }
}
