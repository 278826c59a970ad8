using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Dark_Souls_II_Save_Editor;
using Dark_Souls_II_Save_Editor.Controls;
using Dark_Souls_II_Save_Editor.SaveStuff;
using Telerik.WinControls;
using Telerik.WinControls.UI;

/// <summary>
/// The main window: one tab for the file column and one for each page. A page is created the
/// first time its tab is shown; one that stops while being created or filled shows why and stays
/// empty, and the program goes on. Declared outside any namespace, where both Startup and FileMain
/// find it.
/// </summary>
public class MainForm : RadForm
{
    private readonly TabControl tabs = new TabControl { Dock = DockStyle.Fill };
    private readonly FileMain fileMain = new FileMain { Dock = DockStyle.Fill };
    private MainFile file;
    private SaveSlot slot;

    public MainForm()
    {
        Mainpage = this;
        Text = "Dark Souls II Save Editor";
        ClientSize = new Size(900, 640);
        fileMain.OnSlotChange += FileMain_OnSlotChange;
        fileMain.OnMainFileChange += FileMain_OnMainFileChange;
        fileMain.OnResourceCheck += FileMain_OnResourceCheck;
        AddPage("File", () => fileMain);
        AddPage("Character", () => new PlayerStatus());
        AddPage("Equipment", () => new EquipmentUI());
        AddPage("Inventory", () => new InventoryViewer());
        AddPage("Item Parameters", () => new ItemParamProperties());
        AddPage("Spell", () => new SpellProperties());
        AddPage("All Objects", () => new AllObjects());
        AddPage("Add Item", () =>
        {
            AddDBItemControl add = new AddDBItemControl();
            add.OnItemAdded += AddToDatabase;
            return add;
        });
        AddPage("Help", () => new HelpPage());
        tabs.Selected += (sender, e) => ShowPage(e.TabPage);
        Controls.Add(tabs);
        ShowPage(tabs.TabPages[0]);
    }

    /// <summary>
    /// The one main window, set when it is created.
    /// </summary>
    public static MainForm Mainpage { get; private set; }

    /// <summary>
    /// True while the chosen file or character is being handed to the pages.
    /// </summary>
    public bool ShowingProgress { get; private set; }

    /// <summary>
    /// The file the pages work on, or null.
    /// </summary>
    public MainFile OpenFile
    {
        get { return file; }
    }

    /// <summary>
    /// The item chosen in the inventory or equipment page goes to the property pages.
    /// </summary>
    public void ShowItem(ItemEntry item)
    {
        Program.ItemSelect.Item = item;
        HandOnToPages(page => page is ItemParamProperties || page is SpellProperties);
    }

    private void AddPage(string title, Func<Control> create)
    {
        tabs.TabPages.Add(new TabPage(title) { Tag = create });
    }

    private void ShowPage(TabPage tab)
    {
        if (tab == null || tab.Controls.Count > 0)
        {
            return;
        }

        Control page = null;
        try
        {
            page = ((Func<Control>)tab.Tag)();
            page.Dock = DockStyle.Fill;
            tab.Controls.Add(page);
            HandOn(page);
        }
        catch (Exception x)
        {
            if (page != null)
            {
                tab.Controls.Remove(page);
                page.Dispose();
            }
            RadMessageBox.Show(x.Message, "Error", MessageBoxButtons.OK, RadMessageIcon.Error);
        }
    }

    /// <summary>
    /// Gives one page the chosen character and the open file, as far as it shows them.
    /// </summary>
    private void HandOn(Control page)
    {
        ShowingProgress = true;
        try
        {
            if (slot != null)
            {
                if (page is PlayerStatus) ((PlayerStatus)page).SetSlot(slot);
                if (page is EquipmentUI) ((EquipmentUI)page).LoadEquipments(slot);
                if (page is InventoryViewer) ((InventoryViewer)page).CurrentSave = file;
            }
            if (file != null)
            {
                if (page is AllObjects) ((AllObjects)page).ViewBNDS(file.Bnd4, null);
                if (page is AddDBItemControl) ((AddDBItemControl)page).LoadInstance(file);
            }
            // The weapon parameters or the spell of the chosen item; a spell page shows only an
            // item that has a spell.
            ItemEntry item = Program.ItemSelect.Item;
            if (page is ItemParamProperties) ((ItemParamProperties)page).SetProperties(item, item == null ? null : item.Parameters);
            if (page is SpellProperties && item != null && item.SpellParameters != null) ((SpellProperties)page).SetSpellParam(item.SpellParameters, item);
        }
        finally
        {
            ShowingProgress = false;
        }
    }

    private void HandOnToPages(Func<Control, bool> which = null)
    {
        foreach (TabPage tab in tabs.TabPages)
        {
            if (tab.Controls.Count == 0 || (which != null && !which(tab.Controls[0])))
            {
                continue;
            }
            try
            {
                HandOn(tab.Controls[0]);
            }
            catch (Exception x)
            {
                RadMessageBox.Show(x.Message, "Error", MessageBoxButtons.OK, RadMessageIcon.Error);
            }
        }
    }

    private void FileMain_OnSlotChange(object sender, FileMain.FileAction action)
    {
        slot = sender as SaveSlot;
        if (file != null) file.Character = slot;
        HandOnToPages();
    }

    /// <summary>
    /// A loaded file goes to the pages that show it. A closed one empties every page but the
    /// file column and help, so each is created again when next shown.
    /// </summary>
    private void FileMain_OnMainFileChange(object sender, FileMain.FileAction action)
    {
        if (action == FileMain.FileAction.Closed)
        {
            file = null;
            slot = null;
            foreach (TabPage tab in tabs.TabPages)
            {
                if (tab.Controls.Count > 0 && !(tab.Controls[0] is FileMain) && !(tab.Controls[0] is HelpPage))
                {
                    Control page = tab.Controls[0];
                    tab.Controls.Remove(page);
                    page.Dispose();
                }
            }
        }
        else if (action == FileMain.FileAction.Loaded && sender is MainFile)
        {
            file = (MainFile)sender;
            HandOnToPages();
        }
    }

    /// <summary>
    /// An item made in the Add Item page joins the open file's item database.
    /// </summary>
    private void AddToDatabase(ItemEntry item)
    {
        file.Database.Items = file.Database.Items.Concat(new[] { item }).ToArray();
    }

    private void FileMain_OnResourceCheck()
    {
        string[] missing = new[] { "resource1.dat", "resource2.dat" }
            .Where(name => !File.Exists(Application.StartupPath + "\\Data\\" + name))
            .Select(name => "Data\\" + name).ToArray();
        RadMessageBox.Show("Missing next to the program: " + string.Join(", ", missing), "Missing Resources", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
    }
}
