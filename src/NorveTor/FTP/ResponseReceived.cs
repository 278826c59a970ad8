/*
 * Callback that receives a status string together with the full response text.
 */
using System;

namespace NorveTor.FTP
{
    public delegate void ResponseReceived(String status, String response);
}
