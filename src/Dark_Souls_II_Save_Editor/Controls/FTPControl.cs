using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dark_Souls_II_Save_Editor.SaveStuff;
using NorveTor.FTP;
using Telerik.WinControls.UI;

namespace Dark_Souls_II_Save_Editor.Controls
{
    /// <summary>
    /// The FTP page: the server settings (anonymous when the user name is empty), a connect button
    /// and one FTPSaveFile row per save in the remote folder. A row's Load Selected Save is passed
    /// on through OnFinish. Failures are shown in the status line, not in a box.
    /// </summary>
    public class FTPControl : UserControl
    {
        public FTPControl()
        {
            InitializeComponent();
        }

        public event FTPSave.FTPSaveChanged OnFinish;

        /// <summary>
        /// Trimmed, so spaces around the typed host never reach the connection.
        /// </summary>
        public string Host { get { return textHost.Text.Trim(); } set { textHost.Text = value; } }
        /// <summary>
        /// Text that does not parse as an int, an empty box included, falls back to 21.
        /// </summary>
        public int Port { get { int port; return int.TryParse(textPort.Text, out port) ? port : 21; } set { textPort.Text = value.ToString(); } }
        public string UserName { get { return textUser.Text; } set { textUser.Text = value; } }
        public string Password { get { return textPassword.Text; } set { textPassword.Text = value; } }
        public string RemoteFolder { get { return textFolder.Text; } set { textFolder.Text = value; } }

        private FtpChannel Client;

        /// <summary>
        /// Removes the save rows; closeConnection also drops the connection. The settings stay.
        /// </summary>
        public void ResetData(bool closeConnection)
        {
            panelSaves.Controls.Clear();
            labelStatus.Text = "";
            if (closeConnection && Client != null)
            {
                // Client is set to null after disposing, so Dispose and a later reset never
                // dispose it twice.
                Client.Dispose();
                Client = null;
            }
        }

        /// <summary>
        /// Connects with the settings and lists the saves of the remote folder. Each save's local
        /// copy goes under Temp\ beside the program: a folder save into Temp\&lt;Name&gt;, a file
        /// save to Temp\&lt;Name&gt;.
        /// </summary>
        public void Connect()
        {
            // Drops the rows and any connection from an earlier attempt first. A Client whose
            // Connect throws is kept until the next reset or Dispose.
            ResetData(true);
            string temp = System.IO.Path.Combine(Application.StartupPath, "Temp");
            try
            {
                Client = new FtpChannel(Host, Port, UserName, Password);
                Client.Connect();
                FTPSaveInfo[] saves = FTPSaveInfo.List(Client, RemoteFolder);
                foreach (FTPSaveInfo save in saves)
                {
                    // A folder save gets the Temp folder itself; a file save gets a path inside it
                    // named after the save.
                    save.LocalPath = save.IsFolder ? temp : System.IO.Path.Combine(temp, save.Name);
                    FTPSaveFile row = new FTPSaveFile(save) { Dock = DockStyle.Top };
                    // Rows that are not valid are left out, but the status count below still
                    // includes them.
                    if (!row.IsValid)
                        continue;
                    row.OnSaveLoaded += Row_OnSaveLoaded;
                    panelSaves.Controls.Add(row);
                }
                labelStatus.Text = saves.Length + " save(s) found in " + RemoteFolder + ".";
            }
            catch (FtpException ex)
            {
                // Only FtpException ends up here; any other exception leaves Connect with the rows
                // added so far.
                labelStatus.Text = ex.Message;
            }
        }

        private void Row_OnSaveLoaded(object sender, bool isFtp)
        {
            if (OnFinish != null)
                OnFinish(sender, isFtp);
        }

        private void buttonConnect_Click(object sender, EventArgs e)
        {
            buttonConnect.Text = "Connecting...";
            // Connect runs on the UI thread, so the form does not respond until the listing ends.
            Connect();
            buttonConnect.Text = "Connect";
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
                if (Client != null)
                    Client.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer
        private IContainer components = null;
        private RadPanel panelSettings;
        private RadTextBox textHost;
        private RadTextBox textPort;
        private RadTextBox textUser;
        private RadTextBox textPassword;
        private RadTextBox textFolder;
        private RadButton buttonConnect;
        private RadLabel labelStatus;
        private Panel panelSaves;

        /// <summary>
        /// Setting i sits in column i % 2 and row i / 2. Password (i = 3) has its label at (298,
        /// 38) and its box at (430, 38). The button takes the free second column of the third row.
        /// panelSaves is added first so its Fill dock gets the space left by the two Top docks.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelSettings = new RadPanel();
            this.textHost = new RadTextBox();
            this.textPort = new RadTextBox { Text = "21" };
            this.textUser = new RadTextBox();
            this.textPassword = new RadTextBox();
            this.textFolder = new RadTextBox { Text = "/" };
            this.buttonConnect = new RadButton();
            this.labelStatus = new RadLabel();
            this.panelSaves = new Panel();
            this.SuspendLayout();
            // 
            // panelSettings: one label and box per setting, two per row
            // 
            string[] names = { "Host", "Port", "User (empty: anonymous)", "Password", "Remote folder" };
            RadTextBox[] boxes = { textHost, textPort, textUser, textPassword, textFolder };
            for (int i = 0; i < boxes.Length; i++)
            {
                RadLabel label = new RadLabel { Text = names[i], Location = new Point(8 + i % 2 * 290, 8 + i / 2 * 30), Size = new Size(130, 24) };
                boxes[i].Location = new Point(140 + i % 2 * 290, 8 + i / 2 * 30);
                boxes[i].Size = new Size(140, 24);
                this.panelSettings.Controls.Add(label);
                this.panelSettings.Controls.Add(boxes[i]);
            }
            this.buttonConnect.Location = new Point(430, 68);
            this.buttonConnect.Size = new Size(140, 24);
            this.buttonConnect.Text = "Connect";
            this.buttonConnect.Click += new EventHandler(this.buttonConnect_Click);
            this.panelSettings.Controls.Add(this.buttonConnect);
            this.panelSettings.Dock = DockStyle.Top;
            this.panelSettings.Size = new Size(582, 100);
            // 
            // labelStatus
            // 
            this.labelStatus.AutoSize = false;
            this.labelStatus.Dock = DockStyle.Top;
            this.labelStatus.Size = new Size(582, 24);
            // 
            // panelSaves
            // 
            this.panelSaves.AutoScroll = true;
            this.panelSaves.Dock = DockStyle.Fill;
            // 
            // FTPControl
            // 
            this.Controls.Add(this.panelSaves);
            this.Controls.Add(this.labelStatus);
            this.Controls.Add(this.panelSettings);
            this.DoubleBuffered = true;
            this.Name = "FTPControl";
            this.Size = new Size(582, 638);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
