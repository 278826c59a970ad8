namespace NorveTor.Functions {
    using System.IO;
    using System.Text;
    
    public partial class WriteBookmark {
        
        /// <summary>
        /// Collects bookmark records in memory; Close writes them to a file named from
        /// HeaderLocation and HCLocation.
        /// </summary>
        public WriteBookmark(string HeaderLocation, string HCLocation) {
            HeaderLoc = HeaderLocation;
            this.HCLocation = HCLocation;
            EntryData = new MemoryStream();
        }
        
        /// <summary>
        /// One record as ASCII text: the name followed by the offset, length and count fields.
        /// </summary>
        private byte[] GenerateEntry(string name, string offset, string length, string count) {
            return Encoding.ASCII.GetBytes(string.Concat(name, offset, length, count));
        }
    }
}
