/*
 * Defines a callback that reports a message marked as Info, Warning or Error.
 */
namespace PS3FileSystem
{
    public delegate void PS3Action(object sender, string message, MessageType type);

    public enum MessageType
    {
        Info,
        Warning,
        Error
    }
}
