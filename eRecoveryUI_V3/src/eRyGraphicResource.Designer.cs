namespace eRecoveryUI_V3
{
    /// <summary>
    ///   A strongly-typed resource class for the images the designers assign before
    ///   InitialUIStyle replaces them with the DPIGraphicResource set.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class eRyGraphicResource
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal eRyGraphicResource()
        {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("eRecoveryUI_V3.eRyGraphicResource", typeof(eRyGraphicResource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static System.Drawing.Bitmap Icon_BackupDrivers_D
        {
            get
            {
                object obj = ResourceManager.GetObject("Icon_BackupDrivers_D", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Icon_BackupDrivers_N
        {
            get
            {
                object obj = ResourceManager.GetObject("Icon_BackupDrivers_N", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Icon_BackupDrivers_P
        {
            get
            {
                object obj = ResourceManager.GetObject("Icon_BackupDrivers_P", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Icon_BackupFactoryDefault_D
        {
            get
            {
                object obj = ResourceManager.GetObject("Icon_BackupFactoryDefault_D", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Icon_BackupFactoryDefault_N
        {
            get
            {
                object obj = ResourceManager.GetObject("Icon_BackupFactoryDefault_N", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Icon_BackupFactoryDefault_P
        {
            get
            {
                object obj = ResourceManager.GetObject("Icon_BackupFactoryDefault_P", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Icon_CreateUserBackup_D
        {
            get
            {
                object obj = ResourceManager.GetObject("Icon_CreateUserBackup_D", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Icon_CreateUserBackup_N
        {
            get
            {
                object obj = ResourceManager.GetObject("Icon_CreateUserBackup_N", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Icon_CreateUserBackup_P
        {
            get
            {
                object obj = ResourceManager.GetObject("Icon_CreateUserBackup_P", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Icon_ManageUserBackup_D
        {
            get
            {
                object obj = ResourceManager.GetObject("Icon_ManageUserBackup_D", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Icon_ManageUserBackup_N
        {
            get
            {
                object obj = ResourceManager.GetObject("Icon_ManageUserBackup_N", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Icon_ManageUserBackup_P
        {
            get
            {
                object obj = ResourceManager.GetObject("Icon_ManageUserBackup_P", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Icon_PasswordSettings_D
        {
            get
            {
                object obj = ResourceManager.GetObject("Icon_PasswordSettings_D", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Icon_PasswordSettings_N
        {
            get
            {
                object obj = ResourceManager.GetObject("Icon_PasswordSettings_N", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Icon_PasswordSettings_P
        {
            get
            {
                object obj = ResourceManager.GetObject("Icon_PasswordSettings_P", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Icon_ReinstallApplication_D
        {
            get
            {
                object obj = ResourceManager.GetObject("Icon_ReinstallApplication_D", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Icon_ReinstallApplication_N
        {
            get
            {
                object obj = ResourceManager.GetObject("Icon_ReinstallApplication_N", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Icon_ReinstallApplication_P
        {
            get
            {
                object obj = ResourceManager.GetObject("Icon_ReinstallApplication_P", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Icon_RestoreSystemFormUserBackup_D
        {
            get
            {
                object obj = ResourceManager.GetObject("Icon_RestoreSystemFormUserBackup_D", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Icon_RestoreSystemFormUserBackup_N
        {
            get
            {
                object obj = ResourceManager.GetObject("Icon_RestoreSystemFormUserBackup_N", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Icon_RestoreSystemFormUserBackup_P
        {
            get
            {
                object obj = ResourceManager.GetObject("Icon_RestoreSystemFormUserBackup_P", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Icon_RestoreSystemToFactoryDefault_D
        {
            get
            {
                object obj = ResourceManager.GetObject("Icon_RestoreSystemToFactoryDefault_D", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Icon_RestoreSystemToFactoryDefault_N
        {
            get
            {
                object obj = ResourceManager.GetObject("Icon_RestoreSystemToFactoryDefault_N", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Icon_RestoreSystemToFactoryDefault_P
        {
            get
            {
                object obj = ResourceManager.GetObject("Icon_RestoreSystemToFactoryDefault_P", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Warning_N
        {
            get
            {
                object obj = ResourceManager.GetObject("Warning_N", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Warning_P
        {
            get
            {
                object obj = ResourceManager.GetObject("Warning_P", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Warning_pictureBox1_Image
        {
            get
            {
                object obj = ResourceManager.GetObject("Warning_pictureBox1_Image", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
