using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Dark_Souls_II_Save_Editor.Controls;
using Dark_Souls_II_Save_Editor.Parameters;
using NorveTor.IOPackage;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Xunit;

namespace DarkSoulsIISaveEditor.Tests
{
    public class StartTests
    {
        /// <summary>Answers every message box without showing it and returns the texts shown.</summary>
        static List<string> CatchMessages()
        {
            var shown = new List<string>();
            RadMessageBox.ShowHandler = (text, caption, buttons, icon) => { shown.Add(text); return DialogResult.OK; };
            return shown;
        }

        [Fact]
        public void OpenFileWithoutTheDataFilesSaysSoAndRaisesOnResourceCheck()
        {
            // Precondition: the data files are absent next to the application. Otherwise the tile
            // would go on to open a file.
            Assert.False(File.Exists(Application.StartupPath + "\\Data\\resource1.dat") && File.Exists(Application.StartupPath + "\\Data\\resource2.dat"));
            var shown = CatchMessages();
            var main = new FileMain();
            bool raised = false;
            main.OnResourceCheck += () => raised = true;
            var tile = (RadTileElement)typeof(FileMain).GetField("openFileTile", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main);
            tile.PerformClick();
            Assert.True(raised);
            Assert.Equal(new[] { "Required resource files are missing." }, shown);
        }

        [Fact]
        public void APageThatStopsAtAHiddenValueShowsWhyAndTheOthersStillOpen()
        {
            var shown = CatchMessages();
            using (var form = new MainForm())
            {
                form.Show();
                var tabs = form.Controls.OfType<TabControl>().Single();
                TabPage character = tabs.TabPages.Cast<TabPage>().Single(t => t.Text == "Character");
                TabPage help = tabs.TabPages.Cast<TabPage>().Single(t => t.Text == "Help");
                tabs.SelectedTab = character;
                // Opening the Character page fails with this message and leaves the page empty.
                Assert.Equal(new[] { "Hidden value 36122 is not in this source." }, shown);
                Assert.Empty(character.Controls);
                tabs.SelectedTab = help;
                Assert.StartsWith("Open a save", help.Controls[0].Controls[0].Controls[0].Text);
                // The Help page adds no message.
                Assert.Single(shown);
                // The help page lays out its text again each time it is resized.
                foreach (int width in new[] { 700, 800, 1000 })
                {
                    form.ClientSize = new System.Drawing.Size(width, 600);
                    // The innermost panel matches its container's client area at every width.
                    Assert.Equal(help.Controls[0].ClientSize, help.Controls[0].Controls[0].Size);
                }
            }
        }

        [Fact]
        public void SpellUsesLevelReadsAndWritesItsByteThroughStreamIO()
        {
            byte[] data = { 1, 2, 3, 4 };
            // true selects big-endian.
            var io = new StreamIO(new MemoryStream(data), true);
            var uses = new SpellUsesLevel(io, 2, 7);
            io.GoTo(0);
            // The value is read from offset 2 wherever the stream stands, so byte 3 comes back.
            Assert.Equal(3, uses.SpellUses);
            io.GoTo(3);
            // Written from position 3, the value still lands at index 2.
            uses.SpellUses = 200;
            Assert.Equal(new byte[] { 1, 2, 200, 4 }, data);
            Assert.Equal(7, uses.Level);
        }
    }
}
