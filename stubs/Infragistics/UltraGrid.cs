// Stand-in for the Infragistics WinForms controls, written for OBDANEX from how its Form1 uses them.
// The grid: a DataGridView showing the rows of its DataSource, with the layout members Form1 sets.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
    public enum CellClickAction { EditAndSelectText, RowSelect }
    public enum HeaderClickAction { SortMulti }
    public enum ScrollBounds { ScrollToFill }
    public enum ScrollStyle { Immediate }
    public enum ViewStyle { SingleBand }
    public enum ViewStyleBand { OutlookGroupBy }
    public enum ColumnAutoSizeMode { AllRowsInBand }
    public enum Scrollbars { None }
    public enum AutoFitStyle { ResizeAllColumns }

    public delegate void InitializeLayoutEventHandler(object sender, InitializeLayoutEventArgs e);
    public class InitializeLayoutEventArgs : EventArgs { }

    public class UltraGrid : DataGridView
    {
        bool raised;
        public UltraGrid() { AllowUserToAddRows = false; DisplayLayout = new UltraGridLayout(this); }

        // Raised once per bound data source, when its rows are in Rows.
        public event InitializeLayoutEventHandler InitializeLayout;
        public UltraGridLayout DisplayLayout { get; }
        /// <summary>
        /// UseOsThemes and UseFlatMode are only stored in this stub, while the Infragistics grid
        /// changes how it draws with them.
        /// </summary>
        public DefaultableBoolean UseOsThemes { get; set; }
        public DefaultableBoolean UseFlatMode { get; set; }

        // Binds anew even when the same list comes again, so rows added to it since show up; only another list is a new layout.
        public new object DataSource
        {
            get => base.DataSource;
            set { raised &= ReferenceEquals(value, base.DataSource); base.DataSource = null; base.DataSource = value; }
        }

        protected override void OnDataBindingComplete(DataGridViewBindingCompleteEventArgs e)
        {
            base.OnDataBindingComplete(e);
            if (raised || DataSource == null) return;
            raised = true;
            InitializeLayout?.Invoke(this, new InitializeLayoutEventArgs());
        }
    }

    public class UltraGridLayout
    {
        readonly UltraGrid g;
        Appearance a; Scrollbars sb; AutoFitStyle fit;
        internal UltraGridLayout(UltraGrid grid) { g = grid; Bands = new[] { new UltraGridBand(grid) }; Reset(); }

        public Appearance Appearance { get => a; set { a = value; if (value != null && !value.BackColor.IsEmpty) g.BackgroundColor = value.BackColor; } }
        public UIElementBorderStyle BorderStyle { get; set; }
        public DefaultableBoolean CaptionVisible { get; set; }
        public GroupByBox GroupByBox { get; private set; }
        public int MaxColScrollRegions { get; set; }
        public int MaxRowScrollRegions { get; set; }
        public UltraGridOverride Override { get; private set; }
        public ScrollBounds ScrollBounds { get; set; }
        public ScrollStyle ScrollStyle { get; set; }
        public ViewStyle ViewStyle { get; set; }
        public ViewStyleBand ViewStyleBand { get; set; }
        public UltraGridBand[] Bands { get; }
        public Scrollbars Scrollbars { get => sb; set { sb = value; if (value == Scrollbars.None) g.ScrollBars = ScrollBars.None; } }
        public AutoFitStyle AutoFitStyle
        {
            get => fit;
            set { fit = value; if (value == AutoFitStyle.ResizeAllColumns) g.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill; }
        }

        // Back to a fresh layout, on the grid too.
        public void Reset()
        {
            a = new Appearance(); GroupByBox = new GroupByBox(); Override = new UltraGridOverride(g);
            BorderStyle = 0; CaptionVisible = 0; MaxColScrollRegions = MaxRowScrollRegions = 0;
            ScrollBounds = 0; ScrollStyle = 0; ViewStyle = 0; ViewStyleBand = 0; sb = 0; fit = 0;
            g.ColumnHeadersVisible = g.RowHeadersVisible = true;
            g.ScrollBars = ScrollBars.Both;
            g.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
            g.BackgroundColor = SystemColors.Window;
        }
    }

    public class UltraGridBand
    {
        readonly UltraGrid g;
        internal UltraGridBand(UltraGrid grid) => g = grid;
        public bool ColHeadersVisible { get => g.ColumnHeadersVisible; set => g.ColumnHeadersVisible = value; }
    }

    public class GroupByBox
    {
        public Appearance Appearance { get; set; }
        public Appearance BandLabelAppearance { get; set; }
        public Appearance PromptAppearance { get; set; }
        public UIElementBorderStyle BorderStyle { get; set; }
        public bool Hidden { get; set; }
    }

    public class UltraGridOverride
    {
        readonly UltraGrid g;
        DefaultableBoolean rs;
        internal UltraGridOverride(UltraGrid grid) => g = grid;

        /// <summary>
        /// These appearances, border styles, padding and click actions are kept but never applied
        /// to the grid here, unlike Infragistics, where they style the cells, rows and headers and
        /// decide what a click does.
        /// </summary>
        public Appearance ActiveCellAppearance { get; set; }
        public Appearance ActiveRowAppearance { get; set; }
        public Appearance CardAreaAppearance { get; set; }
        public Appearance CellAppearance { get; set; }
        public Appearance GroupByRowAppearance { get; set; }
        public Appearance HeaderAppearance { get; set; }
        public Appearance RowAppearance { get; set; }
        public Appearance TemplateAddRowAppearance { get; set; }
        public UIElementBorderStyle BorderStyleCell { get; set; }
        public UIElementBorderStyle BorderStyleRow { get; set; }
        public CellClickAction CellClickAction { get; set; }
        public int CellPadding { get; set; }
        public HeaderClickAction HeaderClickAction { get; set; }
        public HeaderStyle HeaderStyle { get; set; }
        public ColumnAutoSizeMode ColumnAutoSizeMode { get; set; }
        // False hides the row headers.
        public DefaultableBoolean RowSelectors { get => rs; set { rs = value; g.RowHeadersVisible = value != DefaultableBoolean.False; } }
    }
}
