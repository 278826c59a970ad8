/*
 * Callback that receives a log message and returns the text to use instead.
 */
namespace NorveTor.FTP
{
    public delegate string CustomLogMessage(string originalMessage);
}
