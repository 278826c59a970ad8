namespace Dark_Souls_II_Save_Editor.Controls
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using App.Holders;
    using Telerik.WinControls;
    using Telerik.WinControls.Primitives;
    using Telerik.WinControls.UI;

    public partial class EquipmentUI : UserControl
    {
        private void InitializeComponent()
        {
            this.tableLayoutRoot = new TableLayoutPanel();
            this.ammoPanorama = new RadPanorama();
            this.ammoTile1 = new RadTileElement();
            this.ammoTile2 = new RadTileElement();
            this.ammoTile3 = new RadTileElement();
            this.ammoTile4 = new RadTileElement();
            this.talismanPanorama = new RadPanorama();
            this.talismanTile1 = new RadTileElement();
            this.talismanTile2 = new RadTileElement();
            this.talismanTile3 = new RadTileElement();
            this.talismanTile4 = new RadTileElement();
            this.panorama = new RadPanorama();
            this.weaponTile1 = new RadTileElement();
            this.weaponTile2 = new RadTileElement();
            this.weaponTile3 = new RadTileElement();
            this.weaponTile4 = new RadTileElement();
            this.weaponTile5 = new RadTileElement();
            this.weaponTile6 = new RadTileElement();
            this.weaponTile7 = new RadTileElement();
            this.weaponTile8 = new RadTileElement();
            this.weaponTile9 = new RadTileElement();
            this.weaponTile10 = new RadTileElement();
            this.weaponTile11 = new RadTileElement();
            this.weaponTile12 = new RadTileElement();
            this.weaponTile13 = new RadTileElement();
            this.weaponTile14 = new RadTileElement();
            this.weaponPanel = new RadPanel();
            this.weaponLayout = new TableLayoutPanel();
            this.weaponPicture = new PictureBox();
            this.primaryGearPanorama = new RadPanorama();
            this.primaryGearTile1 = new RadTileElement();
            this.primaryGearTile2 = new RadTileElement();
            this.primaryGearTile3 = new RadTileElement();
            this.primaryGearTile4 = new RadTileElement();
            this.primaryGearTile5 = new RadTileElement();
            this.primaryGearTile6 = new RadTileElement();
            this.gearPicture = new PictureBox();
            this.armorPanorama = new RadPanorama();
            this.armorTile1 = new RadTileElement();
            this.armorTile2 = new RadTileElement();
            this.armorTile3 = new RadTileElement();
            this.armorTile4 = new RadTileElement();
            this.armorTile5 = new RadTileElement();
            this.armorTile6 = new RadTileElement();
            this.armorTile7 = new RadTileElement();
            this.armorTile8 = new RadTileElement();
            this.armorTile9 = new RadTileElement();
            this.armorTile10 = new RadTileElement();
            this.quickItemPanorama = new RadPanorama();
            this.quickItemTile1 = new RadTileElement();
            this.quickItemTile2 = new RadTileElement();
            this.quickItemTile3 = new RadTileElement();
            this.quickItemTile4 = new RadTileElement();
            this.tableLayoutRoot.SuspendLayout();
            ((ISupportInitialize)(this.ammoPanorama)).BeginInit();
            ((ISupportInitialize)(this.talismanPanorama)).BeginInit();
            ((ISupportInitialize)(this.panorama)).BeginInit();
            ((ISupportInitialize)(this.weaponPanel)).BeginInit();
            this.weaponPanel.SuspendLayout();
            this.weaponLayout.SuspendLayout();
            ((ISupportInitialize)(this.weaponPicture)).BeginInit();
            ((ISupportInitialize)(this.primaryGearPanorama)).BeginInit();
            ((ISupportInitialize)(this.gearPicture)).BeginInit();
            ((ISupportInitialize)(this.armorPanorama)).BeginInit();
            ((ISupportInitialize)(this.quickItemPanorama)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutRoot
            // 
            this.tableLayoutRoot.ColumnCount = ResourceReader.ReadInt32(1400);
            this.tableLayoutRoot.ColumnStyles.Add(new ColumnStyle((SizeType)ResourceReader.ReadInt32(1404), ResourceReader.ReadSingle(1408)));
            this.tableLayoutRoot.ColumnStyles.Add(new ColumnStyle((SizeType)ResourceReader.ReadInt32(1412), ResourceReader.ReadSingle(1416)));
            this.tableLayoutRoot.ColumnStyles.Add(new ColumnStyle((SizeType)ResourceReader.ReadInt32(1420), ResourceReader.ReadSingle(1424)));
            this.tableLayoutRoot.Controls.Add(this.ammoPanorama, ResourceReader.ReadInt32(1428), ResourceReader.ReadInt32(1432));
            this.tableLayoutRoot.Controls.Add(this.talismanPanorama, ResourceReader.ReadInt32(1436), ResourceReader.ReadInt32(1440));
            this.tableLayoutRoot.Controls.Add(this.panorama, ResourceReader.ReadInt32(1444), ResourceReader.ReadInt32(1448));
            this.tableLayoutRoot.Controls.Add(this.weaponPanel, ResourceReader.ReadInt32(1452), ResourceReader.ReadInt32(1456));
            this.tableLayoutRoot.Controls.Add(this.armorPanorama, ResourceReader.ReadInt32(1460), ResourceReader.ReadInt32(1464));
            this.tableLayoutRoot.Controls.Add(this.quickItemPanorama, ResourceReader.ReadInt32(1468), ResourceReader.ReadInt32(1472));
            this.tableLayoutRoot.Dock = (DockStyle)ResourceReader.ReadInt32(1476);
            this.tableLayoutRoot.Location = new Point(ResourceReader.ReadInt32(1480), ResourceReader.ReadInt32(1484));
            this.tableLayoutRoot.Name = StringTable.ReadString(1496);
            this.tableLayoutRoot.RowCount = ResourceReader.ReadInt32(1488);
            this.tableLayoutRoot.RowStyles.Add(new RowStyle((SizeType)ResourceReader.ReadInt32(1492), ResourceReader.ReadSingle(1496)));
            this.tableLayoutRoot.RowStyles.Add(new RowStyle((SizeType)ResourceReader.ReadInt32(1500), ResourceReader.ReadSingle(1504)));
            this.tableLayoutRoot.RowStyles.Add(new RowStyle((SizeType)ResourceReader.ReadInt32(1508), ResourceReader.ReadSingle(1512)));
            this.tableLayoutRoot.RowStyles.Add(new RowStyle((SizeType)ResourceReader.ReadInt32(1516), ResourceReader.ReadSingle(1520)));
            this.tableLayoutRoot.RowStyles.Add(new RowStyle((SizeType)ResourceReader.ReadInt32(1524), ResourceReader.ReadSingle(1528)));
            this.tableLayoutRoot.Size = new Size(ResourceReader.ReadInt32(1532), ResourceReader.ReadInt32(1536));
            this.tableLayoutRoot.TabIndex = ResourceReader.ReadInt32(1540);
            // 
            // ammoPanorama
            // 
            this.ammoPanorama.AllowDragDrop = ResourceReader.ReadInt32(1544) != 0;
            this.ammoPanorama.Dock = (DockStyle)ResourceReader.ReadInt32(1548);
            this.ammoPanorama.Items.AddRange(new RadItem[] {
            this.ammoTile1,
            this.ammoTile2,
            this.ammoTile3,
            this.ammoTile4});
            this.ammoPanorama.Location = new Point(ResourceReader.ReadInt32(1572), ResourceReader.ReadInt32(1576));
            this.ammoPanorama.Name = StringTable.ReadString(1793);
            this.ammoPanorama.RowsCount = ResourceReader.ReadInt32(1580);
            this.tableLayoutRoot.SetRowSpan(this.ammoPanorama, ResourceReader.ReadInt32(1584));
            this.ammoPanorama.Size = new Size(ResourceReader.ReadInt32(1588), ResourceReader.ReadInt32(1592));
            this.ammoPanorama.TabIndex = ResourceReader.ReadInt32(1596);
            this.ammoPanorama.Text = StringTable.ReadString(1808);
            this.ammoPanorama.ThemeName = StringTable.ReadString(625);
            // 
            // ammoTile1
            // 
            this.ammoTile1.AccessibleDescription = StringTable.ReadString(1833);
            this.ammoTile1.AccessibleName = StringTable.ReadString(1833);
            this.ammoTile1.Name = StringTable.ReadString(1844);
            this.ammoTile1.Text = StringTable.ReadString(1833);
            this.ammoTile1.Visibility = (ElementVisibility)ResourceReader.ReadInt32(1600);
            // 
            // ammoTile2
            // 
            this.ammoTile2.AccessibleDescription = StringTable.ReadString(1833);
            this.ammoTile2.AccessibleName = StringTable.ReadString(1833);
            this.ammoTile2.Name = StringTable.ReadString(1877);
            this.ammoTile2.Row = ResourceReader.ReadInt32(1604);
            this.ammoTile2.Text = StringTable.ReadString(1833);
            this.ammoTile2.Visibility = (ElementVisibility)ResourceReader.ReadInt32(1608);
            // 
            // ammoTile3
            // 
            this.ammoTile3.AccessibleDescription = StringTable.ReadString(1833);
            this.ammoTile3.AccessibleName = StringTable.ReadString(1833);
            this.ammoTile3.Column = ResourceReader.ReadInt32(1612);
            this.ammoTile3.Name = StringTable.ReadString(1910);
            this.ammoTile3.Text = StringTable.ReadString(1833);
            this.ammoTile3.Visibility = (ElementVisibility)ResourceReader.ReadInt32(1616);
            // 
            // ammoTile4
            // 
            this.ammoTile4.AccessibleDescription = StringTable.ReadString(1833);
            this.ammoTile4.AccessibleName = StringTable.ReadString(1833);
            this.ammoTile4.Column = ResourceReader.ReadInt32(1620);
            this.ammoTile4.Name = StringTable.ReadString(1943);
            this.ammoTile4.Row = ResourceReader.ReadInt32(1624);
            this.ammoTile4.Text = StringTable.ReadString(1833);
            this.ammoTile4.Visibility = (ElementVisibility)ResourceReader.ReadInt32(1628);
            // 
            // talismanPanorama
            // 
            this.talismanPanorama.AllowDragDrop = ResourceReader.ReadInt32(1632) != 0;
            this.talismanPanorama.Dock = (DockStyle)ResourceReader.ReadInt32(1636);
            this.talismanPanorama.Items.AddRange(new RadItem[] {
            this.talismanTile1,
            this.talismanTile2,
            this.talismanTile3,
            this.talismanTile4});
            this.talismanPanorama.Location = new Point(ResourceReader.ReadInt32(1660), ResourceReader.ReadInt32(1664));
            this.talismanPanorama.Name = StringTable.ReadString(1976);
            this.talismanPanorama.RowsCount = ResourceReader.ReadInt32(1668);
            this.talismanPanorama.Size = new Size(ResourceReader.ReadInt32(1672), ResourceReader.ReadInt32(1676));
            this.talismanPanorama.TabIndex = ResourceReader.ReadInt32(1680);
            this.talismanPanorama.Text = StringTable.ReadString(1989);
            this.talismanPanorama.ThemeName = StringTable.ReadString(625);
            // 
            // talismanTile1
            // 
            this.talismanTile1.AccessibleDescription = StringTable.ReadString(1833);
            this.talismanTile1.AccessibleName = StringTable.ReadString(1833);
            this.talismanTile1.Name = StringTable.ReadString(2014);
            this.talismanTile1.Text = StringTable.ReadString(1833);
            this.talismanTile1.Visibility = (ElementVisibility)ResourceReader.ReadInt32(1684);
            // 
            // talismanTile2
            // 
            this.talismanTile2.AccessibleDescription = StringTable.ReadString(1833);
            this.talismanTile2.AccessibleName = StringTable.ReadString(1833);
            this.talismanTile2.Name = StringTable.ReadString(2047);
            this.talismanTile2.Row = ResourceReader.ReadInt32(1688);
            this.talismanTile2.Text = StringTable.ReadString(1833);
            this.talismanTile2.Visibility = (ElementVisibility)ResourceReader.ReadInt32(1692);
            // 
            // talismanTile3
            // 
            this.talismanTile3.AccessibleDescription = StringTable.ReadString(1833);
            this.talismanTile3.AccessibleName = StringTable.ReadString(1833);
            this.talismanTile3.Column = ResourceReader.ReadInt32(1696);
            this.talismanTile3.Name = StringTable.ReadString(2080);
            this.talismanTile3.Text = StringTable.ReadString(1833);
            this.talismanTile3.Visibility = (ElementVisibility)ResourceReader.ReadInt32(1700);
            // 
            // talismanTile4
            // 
            this.talismanTile4.AccessibleDescription = StringTable.ReadString(1833);
            this.talismanTile4.AccessibleName = StringTable.ReadString(1833);
            this.talismanTile4.Column = ResourceReader.ReadInt32(1704);
            this.talismanTile4.Name = StringTable.ReadString(2113);
            this.talismanTile4.Row = ResourceReader.ReadInt32(1708);
            this.talismanTile4.Text = StringTable.ReadString(1833);
            this.talismanTile4.Visibility = (ElementVisibility)ResourceReader.ReadInt32(1712);
            // 
            // panorama
            // 
            this.panorama.AllowDragDrop = ResourceReader.ReadInt32(1716) != 0;
            this.panorama.AutoArrangeNewTiles = ResourceReader.ReadInt32(1720) != 0;
            this.panorama.BackColor = Color.Transparent;
            this.panorama.BackgroundImageLayout = (System.Windows.Forms.ImageLayout)ResourceReader.ReadInt32(1724);
            this.tableLayoutRoot.SetColumnSpan(this.panorama, ResourceReader.ReadInt32(1728));
            this.panorama.Dock = (DockStyle)ResourceReader.ReadInt32(1732);
            this.panorama.Items.AddRange(new RadItem[] {
            this.weaponTile1,
            this.weaponTile2,
            this.weaponTile3,
            this.weaponTile4,
            this.weaponTile5,
            this.weaponTile6,
            this.weaponTile7,
            this.weaponTile8,
            this.weaponTile9,
            this.weaponTile10,
            this.weaponTile11,
            this.weaponTile12,
            this.weaponTile13,
            this.weaponTile14});
            this.panorama.Location = new Point(ResourceReader.ReadInt32(1796), ResourceReader.ReadInt32(1800));
            this.panorama.MouseWheelBehavior = (PanoramaMouseWheelBehavior)ResourceReader.ReadInt32(1804);
            this.panorama.Name = StringTable.ReadString(2146);
            this.panorama.RowsCount = ResourceReader.ReadInt32(1808);
            this.panorama.ScrollBarThickness = ResourceReader.ReadInt32(1812);
            this.panorama.Size = new Size(ResourceReader.ReadInt32(1816), ResourceReader.ReadInt32(1820));
            this.panorama.TabIndex = ResourceReader.ReadInt32(1824);
            this.panorama.Text = StringTable.ReadString(2161);
            this.panorama.ThemeName = StringTable.ReadString(625);
            // 
            // weaponTile1
            // 
            this.weaponTile1.AccessibleDescription = StringTable.ReadString(2196);
            this.weaponTile1.AccessibleName = StringTable.ReadString(2196);
            this.weaponTile1.Name = StringTable.ReadString(2196);
            this.weaponTile1.Text = StringTable.ReadString(1833);
            this.weaponTile1.ToolTipText = StringTable.ReadString(2227);
            this.weaponTile1.Visibility = (ElementVisibility)ResourceReader.ReadInt32(1828);
            // 
            // weaponTile2
            // 
            this.weaponTile2.AccessibleDescription = StringTable.ReadString(2260);
            this.weaponTile2.AccessibleName = StringTable.ReadString(2260);
            this.weaponTile2.Column = ResourceReader.ReadInt32(1832);
            this.weaponTile2.Name = StringTable.ReadString(2260);
            this.weaponTile2.Text = StringTable.ReadString(1833);
            this.weaponTile2.ToolTipText = StringTable.ReadString(2227);
            this.weaponTile2.Visibility = (ElementVisibility)ResourceReader.ReadInt32(1836);
            // 
            // weaponTile3
            // 
            this.weaponTile3.AccessibleDescription = StringTable.ReadString(2291);
            this.weaponTile3.AccessibleName = StringTable.ReadString(2291);
            this.weaponTile3.Column = ResourceReader.ReadInt32(1840);
            this.weaponTile3.Name = StringTable.ReadString(2291);
            this.weaponTile3.Text = StringTable.ReadString(1833);
            this.weaponTile3.ToolTipText = StringTable.ReadString(2227);
            this.weaponTile3.Visibility = (ElementVisibility)ResourceReader.ReadInt32(1844);
            // 
            // weaponTile4
            // 
            this.weaponTile4.AccessibleDescription = StringTable.ReadString(2322);
            this.weaponTile4.AccessibleName = StringTable.ReadString(2322);
            this.weaponTile4.Column = ResourceReader.ReadInt32(1848);
            this.weaponTile4.Name = StringTable.ReadString(2322);
            this.weaponTile4.Text = StringTable.ReadString(1833);
            this.weaponTile4.ToolTipText = StringTable.ReadString(2227);
            this.weaponTile4.Visibility = (ElementVisibility)ResourceReader.ReadInt32(1852);
            // 
            // weaponTile5
            // 
            this.weaponTile5.AccessibleDescription = StringTable.ReadString(2353);
            this.weaponTile5.AccessibleName = StringTable.ReadString(2353);
            this.weaponTile5.Column = ResourceReader.ReadInt32(1856);
            this.weaponTile5.Name = StringTable.ReadString(2353);
            this.weaponTile5.Text = StringTable.ReadString(1833);
            this.weaponTile5.ToolTipText = StringTable.ReadString(2227);
            this.weaponTile5.Visibility = (ElementVisibility)ResourceReader.ReadInt32(1860);
            // 
            // weaponTile6
            // 
            this.weaponTile6.AccessibleDescription = StringTable.ReadString(2384);
            this.weaponTile6.AccessibleName = StringTable.ReadString(2384);
            this.weaponTile6.Column = ResourceReader.ReadInt32(1864);
            this.weaponTile6.Name = StringTable.ReadString(2384);
            this.weaponTile6.Text = StringTable.ReadString(1833);
            this.weaponTile6.ToolTipText = StringTable.ReadString(2227);
            this.weaponTile6.Visibility = (ElementVisibility)ResourceReader.ReadInt32(1868);
            // 
            // weaponTile7
            // 
            this.weaponTile7.AccessibleDescription = StringTable.ReadString(2415);
            this.weaponTile7.AccessibleName = StringTable.ReadString(2415);
            this.weaponTile7.Column = ResourceReader.ReadInt32(1872);
            this.weaponTile7.Name = StringTable.ReadString(2415);
            this.weaponTile7.Text = StringTable.ReadString(1833);
            this.weaponTile7.ToolTipText = StringTable.ReadString(2227);
            this.weaponTile7.Visibility = (ElementVisibility)ResourceReader.ReadInt32(1876);
            // 
            // weaponTile8
            // 
            this.weaponTile8.AccessibleDescription = StringTable.ReadString(2446);
            this.weaponTile8.AccessibleName = StringTable.ReadString(2446);
            this.weaponTile8.Column = ResourceReader.ReadInt32(1880);
            this.weaponTile8.Name = StringTable.ReadString(2446);
            this.weaponTile8.Text = StringTable.ReadString(1833);
            this.weaponTile8.ToolTipText = StringTable.ReadString(2227);
            this.weaponTile8.Visibility = (ElementVisibility)ResourceReader.ReadInt32(1884);
            // 
            // weaponTile9
            // 
            this.weaponTile9.AccessibleDescription = StringTable.ReadString(2477);
            this.weaponTile9.AccessibleName = StringTable.ReadString(2477);
            this.weaponTile9.Column = ResourceReader.ReadInt32(1888);
            this.weaponTile9.Name = StringTable.ReadString(2477);
            this.weaponTile9.Text = StringTable.ReadString(1833);
            this.weaponTile9.ToolTipText = StringTable.ReadString(2227);
            this.weaponTile9.Visibility = (ElementVisibility)ResourceReader.ReadInt32(1892);
            // 
            // weaponTile10
            // 
            this.weaponTile10.AccessibleDescription = StringTable.ReadString(2508);
            this.weaponTile10.AccessibleName = StringTable.ReadString(2508);
            this.weaponTile10.Column = ResourceReader.ReadInt32(1896);
            this.weaponTile10.Name = StringTable.ReadString(2508);
            this.weaponTile10.Text = StringTable.ReadString(1833);
            this.weaponTile10.ToolTipText = StringTable.ReadString(2227);
            this.weaponTile10.Visibility = (ElementVisibility)ResourceReader.ReadInt32(1900);
            // 
            // weaponTile11
            // 
            this.weaponTile11.AccessibleDescription = StringTable.ReadString(2541);
            this.weaponTile11.AccessibleName = StringTable.ReadString(2541);
            this.weaponTile11.Column = ResourceReader.ReadInt32(1904);
            this.weaponTile11.Name = StringTable.ReadString(2541);
            this.weaponTile11.Text = StringTable.ReadString(1833);
            this.weaponTile11.ToolTipText = StringTable.ReadString(2227);
            this.weaponTile11.Visibility = (ElementVisibility)ResourceReader.ReadInt32(1908);
            // 
            // weaponTile12
            // 
            this.weaponTile12.AccessibleDescription = StringTable.ReadString(2574);
            this.weaponTile12.AccessibleName = StringTable.ReadString(2574);
            this.weaponTile12.Column = ResourceReader.ReadInt32(1912);
            this.weaponTile12.Name = StringTable.ReadString(2574);
            this.weaponTile12.Text = StringTable.ReadString(1833);
            this.weaponTile12.ToolTipText = StringTable.ReadString(2227);
            this.weaponTile12.Visibility = (ElementVisibility)ResourceReader.ReadInt32(1916);
            // 
            // weaponTile13
            // 
            this.weaponTile13.AccessibleDescription = StringTable.ReadString(2607);
            this.weaponTile13.AccessibleName = StringTable.ReadString(2607);
            this.weaponTile13.Column = ResourceReader.ReadInt32(1920);
            this.weaponTile13.Name = StringTable.ReadString(2607);
            this.weaponTile13.Text = StringTable.ReadString(1833);
            this.weaponTile13.ToolTipText = StringTable.ReadString(2227);
            this.weaponTile13.Visibility = (ElementVisibility)ResourceReader.ReadInt32(1924);
            // 
            // weaponTile14
            // 
            this.weaponTile14.AccessibleDescription = StringTable.ReadString(2640);
            this.weaponTile14.AccessibleName = StringTable.ReadString(2640);
            this.weaponTile14.Column = ResourceReader.ReadInt32(1928);
            this.weaponTile14.Name = StringTable.ReadString(2640);
            this.weaponTile14.Text = StringTable.ReadString(1833);
            this.weaponTile14.ToolTipText = StringTable.ReadString(2227);
            this.weaponTile14.Visibility = (ElementVisibility)ResourceReader.ReadInt32(1932);
            // 
            // weaponPanel
            // 
            this.weaponPanel.Controls.Add(this.weaponLayout);
            this.weaponPanel.Dock = (DockStyle)ResourceReader.ReadInt32(1936);
            this.weaponPanel.Location = new Point(ResourceReader.ReadInt32(1940), ResourceReader.ReadInt32(1944));
            this.weaponPanel.Name = StringTable.ReadString(897);
            this.weaponPanel.Size = new Size(ResourceReader.ReadInt32(1948), ResourceReader.ReadInt32(1952));
            this.weaponPanel.TabIndex = ResourceReader.ReadInt32(1956);
            this.weaponPanel.ThemeName = StringTable.ReadString(1377);
            // 
            // weaponLayout
            // 
            this.weaponLayout.ColumnCount = ResourceReader.ReadInt32(1960);
            this.weaponLayout.ColumnStyles.Add(new ColumnStyle((SizeType)ResourceReader.ReadInt32(1964), ResourceReader.ReadSingle(1968)));
            this.weaponLayout.ColumnStyles.Add(new ColumnStyle((SizeType)ResourceReader.ReadInt32(1972), ResourceReader.ReadSingle(1976)));
            this.weaponLayout.Controls.Add(this.weaponPicture, ResourceReader.ReadInt32(1980), ResourceReader.ReadInt32(1984));
            this.weaponLayout.Controls.Add(this.primaryGearPanorama, ResourceReader.ReadInt32(1988), ResourceReader.ReadInt32(1992));
            this.weaponLayout.Controls.Add(this.gearPicture, ResourceReader.ReadInt32(1996), ResourceReader.ReadInt32(2000));
            this.weaponLayout.Dock = (DockStyle)ResourceReader.ReadInt32(2004);
            this.weaponLayout.Location = new Point(ResourceReader.ReadInt32(2008), ResourceReader.ReadInt32(2012));
            this.weaponLayout.Name = StringTable.ReadString(2673);
            this.weaponLayout.RowCount = ResourceReader.ReadInt32(2016);
            this.weaponLayout.RowStyles.Add(new RowStyle((SizeType)ResourceReader.ReadInt32(2020), ResourceReader.ReadSingle(2024)));
            this.weaponLayout.RowStyles.Add(new RowStyle((SizeType)ResourceReader.ReadInt32(2028), ResourceReader.ReadSingle(2032)));
            this.weaponLayout.Size = new Size(ResourceReader.ReadInt32(2036), ResourceReader.ReadInt32(2040));
            this.weaponLayout.TabIndex = ResourceReader.ReadInt32(2044);
            // 
            // weaponPicture
            // 
            this.weaponPicture.BackColor = Color.Black;
            this.weaponPicture.Dock = (DockStyle)ResourceReader.ReadInt32(2048);
            this.weaponPicture.Image = Properties.Resources.WeaponSlots;
            this.weaponPicture.Location = new Point(ResourceReader.ReadInt32(2052), ResourceReader.ReadInt32(2056));
            this.weaponPicture.Name = StringTable.ReadString(2708);
            this.weaponPicture.Size = new Size(ResourceReader.ReadInt32(2060), ResourceReader.ReadInt32(2064));
            this.weaponPicture.SizeMode = (PictureBoxSizeMode)ResourceReader.ReadInt32(2068);
            this.weaponPicture.TabIndex = ResourceReader.ReadInt32(2072);
            this.weaponPicture.TabStop = ResourceReader.ReadInt32(2076) != 0;
            // 
            // primaryGearPanorama
            // 
            this.primaryGearPanorama.AllowDragDrop = ResourceReader.ReadInt32(2080) != 0;
            this.primaryGearPanorama.BackColor = Color.Transparent;
            this.primaryGearPanorama.BackgroundImageLayout = (System.Windows.Forms.ImageLayout)ResourceReader.ReadInt32(2084);
            this.primaryGearPanorama.Dock = (DockStyle)ResourceReader.ReadInt32(2088);
            this.primaryGearPanorama.Items.AddRange(new RadItem[] {
            this.primaryGearTile1,
            this.primaryGearTile2,
            this.primaryGearTile3,
            this.primaryGearTile4,
            this.primaryGearTile5,
            this.primaryGearTile6});
            this.primaryGearPanorama.Location = new Point(ResourceReader.ReadInt32(2120), ResourceReader.ReadInt32(2124));
            this.primaryGearPanorama.MouseWheelBehavior = (PanoramaMouseWheelBehavior)ResourceReader.ReadInt32(2128);
            this.primaryGearPanorama.Name = StringTable.ReadString(2731);
            this.primaryGearPanorama.RowsCount = ResourceReader.ReadInt32(2132);
            this.weaponLayout.SetRowSpan(this.primaryGearPanorama, ResourceReader.ReadInt32(2136));
            this.primaryGearPanorama.ScrollBarThickness = ResourceReader.ReadInt32(2140);
            this.primaryGearPanorama.Size = new Size(ResourceReader.ReadInt32(2144), ResourceReader.ReadInt32(2148));
            this.primaryGearPanorama.TabIndex = ResourceReader.ReadInt32(2152);
            this.primaryGearPanorama.Text = StringTable.ReadString(2746);
            this.primaryGearPanorama.ThemeName = StringTable.ReadString(625);
            ((RadPanoramaElement)(this.primaryGearPanorama.GetChildAt(ResourceReader.ReadInt32(2156)))).AnimationFrames = ResourceReader.ReadInt32(2160);
            ((ImagePrimitive)(this.primaryGearPanorama.GetChildAt(ResourceReader.ReadInt32(2164)).GetChildAt(ResourceReader.ReadInt32(2168)))).BackColor = Color.Empty;
            ((ImagePrimitive)(this.primaryGearPanorama.GetChildAt(ResourceReader.ReadInt32(2172)).GetChildAt(ResourceReader.ReadInt32(2176)))).ForeColor = Color.Black;
            ((ImagePrimitive)(this.primaryGearPanorama.GetChildAt(ResourceReader.ReadInt32(2180)).GetChildAt(ResourceReader.ReadInt32(2184)))).TransparentColor = Color.Transparent;
            ((ImagePrimitive)(this.primaryGearPanorama.GetChildAt(ResourceReader.ReadInt32(2188)).GetChildAt(ResourceReader.ReadInt32(2192)))).Opacity = ResourceReader.ReadDouble(2196);
            ((ImagePrimitive)(this.primaryGearPanorama.GetChildAt(ResourceReader.ReadInt32(2204)).GetChildAt(ResourceReader.ReadInt32(2208)))).ShouldPaint = ResourceReader.ReadInt32(2212) != 0;
            // 
            // primaryGearTile1
            // 
            this.primaryGearTile1.AccessibleDescription = StringTable.ReadString(2771);
            this.primaryGearTile1.AccessibleName = StringTable.ReadString(2771);
            this.primaryGearTile1.TextAlignment = (ContentAlignment)ResourceReader.ReadInt32(2216);
            this.primaryGearTile1.BackColor = Color.Empty;
            this.primaryGearTile1.ImageAlignment = (ContentAlignment)ResourceReader.ReadInt32(2220);
            this.primaryGearTile1.Opacity = ResourceReader.ReadDouble(2224);
            this.primaryGearTile1.ForeColor = Color.Black;
            this.primaryGearTile1.Name = StringTable.ReadString(2771);
            this.primaryGearTile1.Text = StringTable.ReadString(1833);
            this.primaryGearTile1.ToolTipText = StringTable.ReadString(2804);
            this.primaryGearTile1.Visibility = (ElementVisibility)ResourceReader.ReadInt32(2232);
            // 
            // primaryGearTile2
            // 
            this.primaryGearTile2.AccessibleDescription = StringTable.ReadString(2829);
            this.primaryGearTile2.AccessibleName = StringTable.ReadString(2829);
            this.primaryGearTile2.Name = StringTable.ReadString(2829);
            this.primaryGearTile2.Row = ResourceReader.ReadInt32(2236);
            this.primaryGearTile2.Text = StringTable.ReadString(1833);
            this.primaryGearTile2.ToolTipText = StringTable.ReadString(2862);
            this.primaryGearTile2.Visibility = (ElementVisibility)ResourceReader.ReadInt32(2240);
            // 
            // primaryGearTile3
            // 
            this.primaryGearTile3.AccessibleDescription = StringTable.ReadString(2885);
            this.primaryGearTile3.AccessibleName = StringTable.ReadString(2885);
            this.primaryGearTile3.Column = ResourceReader.ReadInt32(2244);
            this.primaryGearTile3.Name = StringTable.ReadString(2885);
            this.primaryGearTile3.Text = StringTable.ReadString(1833);
            this.primaryGearTile3.ToolTipText = StringTable.ReadString(2804);
            this.primaryGearTile3.Visibility = (ElementVisibility)ResourceReader.ReadInt32(2248);
            // 
            // primaryGearTile4
            // 
            this.primaryGearTile4.AccessibleDescription = StringTable.ReadString(2918);
            this.primaryGearTile4.AccessibleName = StringTable.ReadString(2918);
            this.primaryGearTile4.Column = ResourceReader.ReadInt32(2252);
            this.primaryGearTile4.Name = StringTable.ReadString(2918);
            this.primaryGearTile4.Row = ResourceReader.ReadInt32(2256);
            this.primaryGearTile4.Text = StringTable.ReadString(1833);
            this.primaryGearTile4.ToolTipText = StringTable.ReadString(2862);
            this.primaryGearTile4.Visibility = (ElementVisibility)ResourceReader.ReadInt32(2260);
            // 
            // primaryGearTile5
            // 
            this.primaryGearTile5.AccessibleDescription = StringTable.ReadString(2951);
            this.primaryGearTile5.AccessibleName = StringTable.ReadString(2951);
            this.primaryGearTile5.Column = ResourceReader.ReadInt32(2264);
            this.primaryGearTile5.Name = StringTable.ReadString(2951);
            this.primaryGearTile5.Text = StringTable.ReadString(1833);
            this.primaryGearTile5.ToolTipText = StringTable.ReadString(2804);
            this.primaryGearTile5.Visibility = (ElementVisibility)ResourceReader.ReadInt32(2268);
            // 
            // primaryGearTile6
            // 
            this.primaryGearTile6.AccessibleDescription = StringTable.ReadString(2984);
            this.primaryGearTile6.AccessibleName = StringTable.ReadString(2984);
            this.primaryGearTile6.Column = ResourceReader.ReadInt32(2272);
            this.primaryGearTile6.Name = StringTable.ReadString(2984);
            this.primaryGearTile6.Row = ResourceReader.ReadInt32(2276);
            this.primaryGearTile6.Text = StringTable.ReadString(1833);
            this.primaryGearTile6.ToolTipText = StringTable.ReadString(2862);
            this.primaryGearTile6.Visibility = (ElementVisibility)ResourceReader.ReadInt32(2280);
            // 
            // gearPicture
            // 
            this.gearPicture.BackColor = Color.Black;
            this.gearPicture.Dock = (DockStyle)ResourceReader.ReadInt32(2284);
            this.gearPicture.Image = Properties.Resources.GearSlots;
            this.gearPicture.Location = new Point(ResourceReader.ReadInt32(2288), ResourceReader.ReadInt32(2292));
            this.gearPicture.Name = StringTable.ReadString(3017);
            this.gearPicture.Size = new Size(ResourceReader.ReadInt32(2296), ResourceReader.ReadInt32(2300));
            this.gearPicture.SizeMode = (PictureBoxSizeMode)ResourceReader.ReadInt32(2304);
            this.gearPicture.TabIndex = ResourceReader.ReadInt32(2308);
            this.gearPicture.TabStop = ResourceReader.ReadInt32(2312) != 0;
            // 
            // armorPanorama
            // 
            this.armorPanorama.AllowDragDrop = ResourceReader.ReadInt32(2316) != 0;
            this.armorPanorama.BackColor = Color.Transparent;
            this.armorPanorama.BackgroundImageLayout = (System.Windows.Forms.ImageLayout)ResourceReader.ReadInt32(2320);
            this.armorPanorama.Dock = (DockStyle)ResourceReader.ReadInt32(2324);
            this.armorPanorama.Items.AddRange(new RadItem[] {
            this.armorTile1,
            this.armorTile2,
            this.armorTile3,
            this.armorTile4,
            this.armorTile5,
            this.armorTile6,
            this.armorTile7,
            this.armorTile8,
            this.armorTile9,
            this.armorTile10});
            this.armorPanorama.Location = new Point(ResourceReader.ReadInt32(2372), ResourceReader.ReadInt32(2376));
            this.armorPanorama.MouseWheelBehavior = (PanoramaMouseWheelBehavior)ResourceReader.ReadInt32(2380);
            this.armorPanorama.Name = StringTable.ReadString(3040);
            this.armorPanorama.RowsCount = ResourceReader.ReadInt32(2384);
            this.tableLayoutRoot.SetRowSpan(this.armorPanorama, ResourceReader.ReadInt32(2388));
            this.armorPanorama.ScrollBarThickness = ResourceReader.ReadInt32(2392);
            this.armorPanorama.Size = new Size(ResourceReader.ReadInt32(2396), ResourceReader.ReadInt32(2400));
            this.armorPanorama.TabIndex = ResourceReader.ReadInt32(2404);
            this.armorPanorama.Text = StringTable.ReadString(3051);
            this.armorPanorama.ThemeName = StringTable.ReadString(625);
            // 
            // armorTile1
            // 
            this.armorTile1.AccessibleDescription = StringTable.ReadString(3076);
            this.armorTile1.AccessibleName = StringTable.ReadString(3076);
            this.armorTile1.Name = StringTable.ReadString(3076);
            this.armorTile1.Text = StringTable.ReadString(1833);
            this.armorTile1.ToolTipText = StringTable.ReadString(3109);
            this.armorTile1.Visibility = (ElementVisibility)ResourceReader.ReadInt32(2408);
            // 
            // armorTile2
            // 
            this.armorTile2.AccessibleDescription = StringTable.ReadString(3128);
            this.armorTile2.AccessibleName = StringTable.ReadString(3128);
            this.armorTile2.Name = StringTable.ReadString(3128);
            this.armorTile2.Row = ResourceReader.ReadInt32(2412);
            this.armorTile2.Text = StringTable.ReadString(1833);
            this.armorTile2.ToolTipText = StringTable.ReadString(3109);
            this.armorTile2.Visibility = (ElementVisibility)ResourceReader.ReadInt32(2416);
            // 
            // armorTile3
            // 
            this.armorTile3.AccessibleDescription = StringTable.ReadString(3161);
            this.armorTile3.AccessibleName = StringTable.ReadString(3161);
            this.armorTile3.Column = ResourceReader.ReadInt32(2420);
            this.armorTile3.Name = StringTable.ReadString(3161);
            this.armorTile3.Text = StringTable.ReadString(1833);
            this.armorTile3.ToolTipText = StringTable.ReadString(3109);
            this.armorTile3.Visibility = (ElementVisibility)ResourceReader.ReadInt32(2424);
            // 
            // armorTile4
            // 
            this.armorTile4.AccessibleDescription = StringTable.ReadString(3194);
            this.armorTile4.AccessibleName = StringTable.ReadString(3194);
            this.armorTile4.Column = ResourceReader.ReadInt32(2428);
            this.armorTile4.Name = StringTable.ReadString(3194);
            this.armorTile4.Row = ResourceReader.ReadInt32(2432);
            this.armorTile4.Text = StringTable.ReadString(1833);
            this.armorTile4.ToolTipText = StringTable.ReadString(3109);
            this.armorTile4.Visibility = (ElementVisibility)ResourceReader.ReadInt32(2436);
            // 
            // armorTile5
            // 
            this.armorTile5.AccessibleDescription = StringTable.ReadString(3227);
            this.armorTile5.AccessibleName = StringTable.ReadString(3227);
            this.armorTile5.Column = ResourceReader.ReadInt32(2440);
            this.armorTile5.Name = StringTable.ReadString(3227);
            this.armorTile5.Text = StringTable.ReadString(1833);
            this.armorTile5.ToolTipText = StringTable.ReadString(3109);
            this.armorTile5.Visibility = (ElementVisibility)ResourceReader.ReadInt32(2444);
            // 
            // armorTile6
            // 
            this.armorTile6.AccessibleDescription = StringTable.ReadString(3260);
            this.armorTile6.AccessibleName = StringTable.ReadString(3260);
            this.armorTile6.Column = ResourceReader.ReadInt32(2448);
            this.armorTile6.Name = StringTable.ReadString(3260);
            this.armorTile6.Row = ResourceReader.ReadInt32(2452);
            this.armorTile6.Text = StringTable.ReadString(1833);
            this.armorTile6.ToolTipText = StringTable.ReadString(3109);
            this.armorTile6.Visibility = (ElementVisibility)ResourceReader.ReadInt32(2456);
            // 
            // armorTile7
            // 
            this.armorTile7.AccessibleDescription = StringTable.ReadString(3293);
            this.armorTile7.AccessibleName = StringTable.ReadString(3293);
            this.armorTile7.Column = ResourceReader.ReadInt32(2460);
            this.armorTile7.Name = StringTable.ReadString(3293);
            this.armorTile7.Text = StringTable.ReadString(1833);
            this.armorTile7.ToolTipText = StringTable.ReadString(3109);
            this.armorTile7.Visibility = (ElementVisibility)ResourceReader.ReadInt32(2464);
            // 
            // armorTile8
            // 
            this.armorTile8.AccessibleDescription = StringTable.ReadString(3326);
            this.armorTile8.AccessibleName = StringTable.ReadString(3326);
            this.armorTile8.Column = ResourceReader.ReadInt32(2468);
            this.armorTile8.Name = StringTable.ReadString(3326);
            this.armorTile8.Row = ResourceReader.ReadInt32(2472);
            this.armorTile8.Text = StringTable.ReadString(1833);
            this.armorTile8.ToolTipText = StringTable.ReadString(3109);
            this.armorTile8.Visibility = (ElementVisibility)ResourceReader.ReadInt32(2476);
            // 
            // armorTile9
            // 
            this.armorTile9.AccessibleDescription = StringTable.ReadString(3359);
            this.armorTile9.AccessibleName = StringTable.ReadString(3359);
            this.armorTile9.Column = ResourceReader.ReadInt32(2480);
            this.armorTile9.Name = StringTable.ReadString(3359);
            this.armorTile9.Text = StringTable.ReadString(1833);
            this.armorTile9.ToolTipText = StringTable.ReadString(3109);
            this.armorTile9.Visibility = (ElementVisibility)ResourceReader.ReadInt32(2484);
            // 
            // armorTile10
            // 
            this.armorTile10.AccessibleDescription = StringTable.ReadString(3392);
            this.armorTile10.AccessibleName = StringTable.ReadString(3392);
            this.armorTile10.Column = ResourceReader.ReadInt32(2488);
            this.armorTile10.Name = StringTable.ReadString(3392);
            this.armorTile10.Row = ResourceReader.ReadInt32(2492);
            this.armorTile10.Text = StringTable.ReadString(1833);
            this.armorTile10.ToolTipText = StringTable.ReadString(3109);
            this.armorTile10.Visibility = (ElementVisibility)ResourceReader.ReadInt32(2496);
            // 
            // quickItemPanorama
            // 
            this.quickItemPanorama.AllowDragDrop = ResourceReader.ReadInt32(2500) != 0;
            this.quickItemPanorama.Dock = (DockStyle)ResourceReader.ReadInt32(2504);
            this.quickItemPanorama.Items.AddRange(new RadItem[] {
            this.quickItemTile1,
            this.quickItemTile2,
            this.quickItemTile3,
            this.quickItemTile4});
            this.quickItemPanorama.Location = new Point(ResourceReader.ReadInt32(2528), ResourceReader.ReadInt32(2532));
            this.quickItemPanorama.Name = StringTable.ReadString(3425);
            this.quickItemPanorama.RowsCount = ResourceReader.ReadInt32(2536);
            this.tableLayoutRoot.SetRowSpan(this.quickItemPanorama, ResourceReader.ReadInt32(2540));
            this.quickItemPanorama.Size = new Size(ResourceReader.ReadInt32(2544), ResourceReader.ReadInt32(2548));
            this.quickItemPanorama.TabIndex = ResourceReader.ReadInt32(2552);
            this.quickItemPanorama.Text = StringTable.ReadString(3438);
            this.quickItemPanorama.ThemeName = StringTable.ReadString(625);
            // 
            // quickItemTile1
            // 
            this.quickItemTile1.AccessibleDescription = StringTable.ReadString(1833);
            this.quickItemTile1.AccessibleName = StringTable.ReadString(1833);
            this.quickItemTile1.Name = StringTable.ReadString(3463);
            this.quickItemTile1.Text = StringTable.ReadString(1833);
            this.quickItemTile1.Visibility = (ElementVisibility)ResourceReader.ReadInt32(2556);
            // 
            // quickItemTile2
            // 
            this.quickItemTile2.AccessibleDescription = StringTable.ReadString(1833);
            this.quickItemTile2.AccessibleName = StringTable.ReadString(1833);
            this.quickItemTile2.Name = StringTable.ReadString(3496);
            this.quickItemTile2.Row = ResourceReader.ReadInt32(2560);
            this.quickItemTile2.Text = StringTable.ReadString(1833);
            this.quickItemTile2.Visibility = (ElementVisibility)ResourceReader.ReadInt32(2564);
            // 
            // quickItemTile3
            // 
            this.quickItemTile3.AccessibleDescription = StringTable.ReadString(1833);
            this.quickItemTile3.AccessibleName = StringTable.ReadString(1833);
            this.quickItemTile3.Name = StringTable.ReadString(3529);
            this.quickItemTile3.Row = ResourceReader.ReadInt32(2568);
            this.quickItemTile3.Text = StringTable.ReadString(1833);
            this.quickItemTile3.Visibility = (ElementVisibility)ResourceReader.ReadInt32(2572);
            // 
            // quickItemTile4
            // 
            this.quickItemTile4.AccessibleDescription = StringTable.ReadString(1833);
            this.quickItemTile4.AccessibleName = StringTable.ReadString(1833);
            this.quickItemTile4.Name = StringTable.ReadString(3562);
            this.quickItemTile4.Row = ResourceReader.ReadInt32(2576);
            this.quickItemTile4.Text = StringTable.ReadString(1833);
            this.quickItemTile4.Visibility = (ElementVisibility)ResourceReader.ReadInt32(2580);
            // 
            // EquipmentUI
            // 
            this.AutoScaleDimensions = new SizeF(ResourceReader.ReadSingle(2584), ResourceReader.ReadSingle(2588));
            this.AutoScaleMode = (AutoScaleMode)ResourceReader.ReadInt32(2592);
            this.BackColor = Color.Transparent;
            this.Controls.Add(this.tableLayoutRoot);
            this.DoubleBuffered = ResourceReader.ReadInt32(2596) != 0;
            this.Name = StringTable.ReadString(3595);
            this.Size = new Size(ResourceReader.ReadInt32(2600), ResourceReader.ReadInt32(2604));
            this.tableLayoutRoot.ResumeLayout(ResourceReader.ReadInt32(2608) != 0);
            ((ISupportInitialize)(this.ammoPanorama)).EndInit();
            ((ISupportInitialize)(this.talismanPanorama)).EndInit();
            ((ISupportInitialize)(this.panorama)).EndInit();
            ((ISupportInitialize)(this.weaponPanel)).EndInit();
            this.weaponPanel.ResumeLayout(ResourceReader.ReadInt32(2612) != 0);
            this.weaponLayout.ResumeLayout(ResourceReader.ReadInt32(2616) != 0);
            ((ISupportInitialize)(this.weaponPicture)).EndInit();
            ((ISupportInitialize)(this.primaryGearPanorama)).EndInit();
            ((ISupportInitialize)(this.gearPicture)).EndInit();
            ((ISupportInitialize)(this.armorPanorama)).EndInit();
            ((ISupportInitialize)(this.quickItemPanorama)).EndInit();
            this.ResumeLayout(ResourceReader.ReadInt32(2620) != 0);
        }
    }
}
