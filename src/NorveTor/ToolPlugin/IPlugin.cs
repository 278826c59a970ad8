/*
 * Sets the contract between a host and a tool plugin. The plugin gives descriptive metadata and a
 * Windows Forms Control. It gets an IPluginHost through which it can set status text and progress,
 * fetch files and check requirements. It can load input from a path or a stream.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace NorveTor.ToolPlugin
{
    public interface IPlugin 
    {
        string Name { get; }
        string Description { get; }
        string Author { get; }
        string Email { get; }
        Version Version { get; }
        PluginType Type { get; }
        PlatFormType Platform { get; }
        String Require { get; }
        Version IVersion { get; }
        string[] TitelIDs { get; }
        Image PluginImage { get; }
        Control ToolControl { get; }
        IPluginHost Host { get; set; }
        string ErrorMessage { get; }
        void LoadFile(string filepath);
        void LoadFile(Stream inputstream);
    }

    public interface IPluginHost
    {
        void ChangeStatusBarText(string StatusBarText, IPlugin Plugin);
        string GetFile(string filename);
        System.IO.Stream GetFileStream(string filename);
        void ChangeStatusProgressBar(int value, int max, IPlugin Plugin);
        bool checkRequirements(IPlugin plugin);
    }
}
