/*
 * Holds settings and status codes as mutable static fields, not constants, so each reads zero
 * until some code assigns it, and any assignment is seen by every user in the process.
 */
namespace NorveTor.Compressions.Zlib
{
    public static class ZlibConstants
    {
        public static int WindowBitsMax;
        public static int WindowBitsDefault;
        public static int Z_OK;
        public static int Z_STREAM_END;
        public static int Z_NEED_DICT;
        public static int Z_STREAM_ERROR;
        public static int Z_DATA_ERROR;
        public static int Z_BUF_ERROR;
        public static int WorkingBufferSizeDefault;
        public static int WorkingBufferSizeMin;
    }
}
