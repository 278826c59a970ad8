namespace Dark_Souls_II_Save_Editor.Properties {
    using System.Drawing;
    using System.Globalization;

    /// <summary>
    /// The program's pictures are not in this source, so every picture asked for is a blank
    /// placeholder drawn here, and no text entry exists.
    /// </summary>
    internal sealed partial class Resources {
        /// <summary>
        /// Set before the first lookup, so ResourceManager never builds a manager over the
        /// missing embedded resources.
        /// </summary>
        static Resources() {
            resourceMan = new PlaceholderManager();
        }

        internal static Bitmap DefaultIcon {
            get { return ((Bitmap)(ResourceManager.GetObject("DefaultIcon", resourceCulture))); }
        }

        internal static Bitmap NoItem {
            get { return ((Bitmap)(ResourceManager.GetObject("NoItem", resourceCulture))); }
        }

        internal static Bitmap WeaponSlots {
            get { return ((Bitmap)(ResourceManager.GetObject("WeaponSlots", resourceCulture))); }
        }

        internal static Bitmap GearSlots {
            get { return ((Bitmap)(ResourceManager.GetObject("GearSlots", resourceCulture))); }
        }

        internal static Bitmap signature {
            get { return ((Bitmap)(ResourceManager.GetObject("signature", resourceCulture))); }
        }

        internal static Bitmap signature_key {
            get { return ((Bitmap)(ResourceManager.GetObject("signature_key", resourceCulture))); }
        }

        internal static Bitmap Equipment_EmptySlot {
            get { return ((Bitmap)(ResourceManager.GetObject("Equipment_EmptySlot", resourceCulture))); }
        }

        internal static Bitmap _lock27 {
            get { return ((Bitmap)(ResourceManager.GetObject("_lock27", resourceCulture))); }
        }

        internal static Bitmap PapersNotes {
            get { return ((Bitmap)(ResourceManager.GetObject("PapersNotes", resourceCulture))); }
        }

        /// <summary>
        /// Answers every object lookup with a new transparent 48x48 bitmap and every text lookup
        /// with null, as a missing text entry does.
        /// </summary>
        private sealed class PlaceholderManager : global::System.Resources.ResourceManager {
            public override object GetObject(string name, CultureInfo culture) {
                return new Bitmap(48, 48);
            }

            public override string GetString(string name, CultureInfo culture) {
                return null;
            }
        }
    }
}
