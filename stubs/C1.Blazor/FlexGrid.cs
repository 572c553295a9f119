// Stand-in for the grid library that Pages/Index.razor.cs names (C1.Blazor.Grid), which no registry
// here serves. It renders an HTML table and holds only the members that the page calls.
using System.Collections.Generic;
using System.Globalization;
using C1.Blazor.Core;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace C1.Blazor.Grid
{
    /// <summary>
    /// A table of column-header rows over data rows. Each slot asks the MergeManager for its range,
    /// and the CellFactory for its style and content.
    /// </summary>
    public class FlexGrid : ComponentBase
    {
        public FlexGrid()
        {
            Columns = new GridColumnCollection(this);
            Cells = new GridPanel(this);
            ColumnHeaders = new GridPanel(this);
        }

        [Parameter] public GridCellFactory CellFactory { get; set; }
        [Parameter] public GridMergeManager MergeManager { get; set; }
        [Parameter] public GridLength DefaultColumnWidth { get; set; }
        [Parameter] public double MinColumnWidth { get; set; }
        [Parameter] public C1Style AlternatingRowStyle { get; set; }
        [Parameter] public C1Style Style { get; set; }
        [Parameter] public int FrozenColumns { get; set; }
        /// <summary>
        /// This stand-in has no items source, so it never generates columns.
        /// </summary>
        [Parameter] public bool AutoGenerateColumns { get; set; }
        [Parameter] public GridAllowMerging AllowMerging { get; set; }
        [Parameter] public GridLinesVisibility GridLinesVisibility { get; set; }
        [Parameter] public GridLinesVisibility ColumnHeaderGridLinesVisibility { get; set; }

        public GridColumnCollection Columns { get; }
        public GridPanel Cells { get; }
        public GridPanel ColumnHeaders { get; }
        public List<GridRow> Rows => Cells.Rows;

        /// <summary>
        /// This stand-in has no editing, so the grid is read-only either way.
        /// </summary>
        public bool IsReadOnly { get; set; }

        public void Refresh() => StateHasChanged();

        protected override void OnParametersSet()
        {
            CellFactory.Grid = this;
            MergeManager.Grid = this;
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            var outer = new C1Style("overflow: auto");
            if (Style != null)
                outer.Merge(Style);

            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "style", outer.ToString());
            builder.OpenElement(2, "table");
            builder.AddAttribute(3, "style", "border-collapse: separate; border-spacing: 0;" + (DefaultColumnWidth == GridLength.Star ? " width: 100%;" : ""));
            builder.OpenElement(4, "thead");
            builder.OpenRegion(5);
            RenderRows(builder, GridCellType.ColumnHeader, ColumnHeaders, ColumnHeaderGridLinesVisibility);
            builder.CloseRegion();
            builder.CloseElement();
            builder.OpenElement(6, "tbody");
            builder.OpenRegion(7);
            RenderRows(builder, GridCellType.Cell, Cells, GridLinesVisibility);
            builder.CloseRegion();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        private void RenderRows(RenderTreeBuilder builder, GridCellType cellType, GridPanel panel, GridLinesVisibility lines)
        {
            string minWidth = MinColumnWidth.ToString(CultureInfo.InvariantCulture) + "px";
            string starWidth = (100d / (Columns.Count - FrozenColumns)).ToString(CultureInfo.InvariantCulture) + "%";

            for (int r = 0; r < panel.Rows.Count; r++)
            {
                builder.OpenElement(0, "tr");
                for (int c = 0; c < Columns.Count; c++)
                {
                    // A slot inside a range that starts above it is covered by that range's top slot.
                    var range = MergeManager.GetMergedRange(cellType, new GridCellRange(r, c));
                    if (range.Row < r)
                        continue;

                    var style = new C1Style();
                    CellFactory.PrepareCellStyle(cellType, range, style, new C1Thickness());
                    var alignment = cellType == GridCellType.Cell ? Columns[c].HorizontalAlignment : Columns[c].HeaderHorizontalAlignment;
                    style["text-align"] = alignment.ToString().ToLowerInvariant();
                    style["min-width"] = minWidth;
                    if (lines == GridLinesVisibility.All)
                    {
                        style["border-right"] = "1px solid #c7c7cc";
                        style["border-bottom"] = "1px solid #c7c7cc";
                    }

                    // Frozen columns keep the minimum width, so each one's offset is known; the
                    // others share what is left when the width is Star.
                    if (c < FrozenColumns)
                    {
                        style["position"] = "sticky";
                        style["left"] = (c * MinColumnWidth).ToString(CultureInfo.InvariantCulture) + "px";
                        style["width"] = minWidth;
                        style["z-index"] = "1";
                        style["background-color"] = style["background-color"] ?? "white";
                    }
                    else if (DefaultColumnWidth == GridLength.Star)
                    {
                        style["width"] = starWidth;
                    }

                    builder.OpenElement(1, cellType == GridCellType.Cell ? "td" : "th");
                    if (range.Row2 > range.Row)
                        builder.AddAttribute(2, "rowspan", range.Row2 - range.Row + 1);
                    builder.AddAttribute(3, "style", style.ToString());
                    builder.AddContent(4, CellFactory.GetCellContentRenderFragment(cellType, range));
                    builder.CloseElement();
                }
                builder.CloseElement();
            }
        }
    }
}
