namespace Dark_Souls_II_Save_Editor.Properties {

    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    internal sealed partial class Resources {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        /// <summary>
        /// Every member is static, so an instance is never needed for lookups.
        /// </summary>
        internal Resources() {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // Created on first use with no lock. If two threads race, each builds an
                // equivalent manager and the last assignment wins, so lookups still agree.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name is the manifest name of the embedded resources, not this
                    // class's namespace. Renaming or moving this class does not change the lookup,
                    // but renaming the resource file would.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dark_Souls_II_Save_Editor.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                // Null means lookups use the current thread's CurrentUICulture.
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static System.Drawing.Bitmap FileSaveAs {
            get {
                // The key differs from the property name and must match the resource entry
                // exactly. A missing key makes GetObject return null, and the cast passes null
                // through. An entry of another type throws InvalidCastException.
                object obj = ((object)(ResourceManager.GetObject("_1364784228_filesaveas", resourceCulture)));
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ChevronUp {
            get {
                object obj = ((object)(ResourceManager.GetObject("_1397693748_chevron_up", resourceCulture)));
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ChevronDown {
            get {
                object obj = ((object)(ResourceManager.GetObject("_1397693761_chevron_down", resourceCulture)));
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ChevronRight {
            get {
                object obj = ((object)(ResourceManager.GetObject("_1397693777_chevron_right", resourceCulture)));
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ChevronLeft {
            get {
                object obj = ((object)(ResourceManager.GetObject("_1397693786_chevron_left", resourceCulture)));
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap AboutBG {
            get {
                object obj = ((object)(ResourceManager.GetObject("AboutBG", resourceCulture)));
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Accept_icon {
            get {
                object obj = ((object)(ResourceManager.GetObject("Accept_icon", resourceCulture)));
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap BG4 {
            get {
                object obj = ((object)(ResourceManager.GetObject("BG4", resourceCulture)));
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap box_empty_icon {
            get {
                object obj = ((object)(ResourceManager.GetObject("box_empty_icon", resourceCulture)));
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string CharacterBaseStats {
            get {
                // GetString returns null for a missing key and throws InvalidOperationException if
                // the entry is not a string.
                return ResourceManager.GetString("CharacterBaseStats", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap darksouls2 {
            get {
                object obj = ((object)(ResourceManager.GetObject("darksouls2", resourceCulture)));
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Delete_icon {
            get {
                object obj = ((object)(ResourceManager.GetObject("Delete_icon", resourceCulture)));
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string DownloaderBusy {
            get {
                return ResourceManager.GetString("DownloaderBusy", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Exclamation_icon {
            get {
                object obj = ((object)(ResourceManager.GetObject("Exclamation_icon", resourceCulture)));
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Icon {
            get {
                object obj = ((object)(ResourceManager.GetObject("Icon", resourceCulture)));
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap item_Param_icon {
            get {
                object obj = ((object)(ResourceManager.GetObject("item_Param_icon", resourceCulture)));
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Byte[].
        /// </summary>
        internal static byte[] KvData {
            get {
                // Read under the key "KV", not the property name. Null is returned when the entry
                // is absent.
                object obj = ((object)(ResourceManager.GetObject("KV", resourceCulture)));
                return ((byte[])(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap move_icon {
            get {
                object obj = ((object)(ResourceManager.GetObject("move_icon", resourceCulture)));
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap noImage {
            get {
                object obj = ((object)(ResourceManager.GetObject("noImage", resourceCulture)));
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Right_Right {
            get {
                object obj = ((object)(ResourceManager.GetObject("Right_Right", resourceCulture)));
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Spells_icon {
            get {
                object obj = ((object)(ResourceManager.GetObject("Spells_icon", resourceCulture)));
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string ToolBusy {
            get {
                return ResourceManager.GetString("ToolBusy", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap unknown {
            get {
                object obj = ((object)(ResourceManager.GetObject("unknown", resourceCulture)));
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap UsbIcon {
            get {
                // Read under the key "usb", not the property name.
                object obj = ((object)(ResourceManager.GetObject("usb", resourceCulture)));
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Weapon_Right {
            get {
                object obj = ((object)(ResourceManager.GetObject("Weapon_Right", resourceCulture)));
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
