using System.Drawing;
using System.IO;
using Dark_Souls_II_Save_Editor.Parameters;
using NorveTor.IOPackage;

namespace Dark_Souls_II_Save_Editor.SaveStuff
{
    /// <summary>
    /// An item: a line of the item database (Data\resource1.dat), or a record of a character's
    /// equipment or inventory, which carries its database line's texts. A record's ID and Quantity
    /// are written straight into the character's entry when set.
    /// </summary>
    public class ItemEntry
    {
        private StreamIO record;
        private int recordOffset;
        private uint id;
        private int quantity;
        private Image image;

        public uint ID
        {
            get { return id; }
            set
            {
                id = value;
                if (record != null)
                {
                    record.GoTo(recordOffset);
                    record.Write(value);
                }
            }
        }

        public int Quantity
        {
            get { return quantity; }
            set
            {
                quantity = value;
                if (record != null)
                {
                    record.GoTo(recordOffset + 4);
                    record.Write(value);
                }
            }
        }

        /// <summary>
        /// Null on a record whose ID the database does not hold.
        /// </summary>
        public string Name { get; set; }

        public string ItemDescription { get; set; }

        public uint Category { get; set; }

        public int MaxCount { get; set; }

        /// <summary>
        /// The line's position in the database.
        /// </summary>
        public uint Index { get; set; }

        public ItemTypeInstance TypeInstance { get; set; }

        /// <summary>
        /// The icon as image file bytes, or null when the item has none.
        /// </summary>
        public Stream ImageStream { get; set; }

        public Image ItemImage
        {
            get
            {
                if (image == null && ImageStream != null)
                {
                    ImageStream.Position = 0;
                    image = Image.FromStream(ImageStream);
                }
                return image;
            }
        }

        public ItemParameter Parameters { get; set; }

        /// <summary>
        /// A spell's parameters as the spell page shows them; the save model does not read them.
        /// </summary>
        public SpellParameter SpellParameters { get; set; }

        public bool Equipped { get; set; }

        public bool Selected { get; set; }

        public ItemEntry Previous { get; set; }

        public bool IsWeapon
        {
            get { return TypeInstance != null && TypeInstance.Type == ItemType.Weapon; }
        }

        public string DisplayName
        {
            get { return GetDisplayName(true); }
        }

        /// <summary>
        /// The name, or the ID when the database does not hold it; with withQuantity, a stack of
        /// more than one gets " x" and its quantity.
        /// </summary>
        public string GetDisplayName(bool withQuantity)
        {
            string name = Name ?? ID.ToString();
            return withQuantity && Quantity > 1 ? name + " x" + Quantity : name;
        }

        /// <summary>
        /// The name of the item's type, shown above its parameters.
        /// </summary>
        public string GetGame()
        {
            return TypeInstance == null ? "" : TypeInstance.Type.ToString();
        }

        public void SetDefaultQuantity()
        {
            Quantity = 1;
        }

        /// <summary>
        /// A record of a character's entry at offset: four bytes of ID, four of quantity. It takes
        /// this database line's texts, icon and type.
        /// </summary>
        internal ItemEntry ToRecord(StreamIO io, int offset, uint recordId, int recordQuantity)
        {
            ItemEntry entry = (ItemEntry)MemberwiseClone();
            entry.record = io;
            entry.recordOffset = offset;
            entry.id = recordId;
            entry.quantity = recordQuantity;
            return entry;
        }
    }
}
