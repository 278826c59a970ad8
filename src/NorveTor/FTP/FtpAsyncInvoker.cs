/*
 * Parameterless void callback, suited to queueing work for asynchronous invocation.
 */
namespace NorveTor.FTP
{
    public delegate void FtpAsyncInvoker();
}
