namespace NorveTor.Functions {
    using System;
    
    public static class General {
        
        /// <summary>
        /// The four bytes of value in machine order (little-endian on x86).
        /// </summary>
        public static byte[] UIntToByteArray(uint value) {
            return BitConverter.GetBytes(value);
        }
    }
}
