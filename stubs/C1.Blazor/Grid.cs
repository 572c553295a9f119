// Stand-in for the grid library that Pages/Index.razor.cs names (C1.Blazor.Grid), which no registry
// here serves. It holds only the members that the page calls, and what FlexGrid needs to run them.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using C1.Blazor.Core;
using Microsoft.AspNetCore.Components;

namespace C1.Blazor.Grid
{
    public enum GridCellType
    {
        Cell,
        ColumnHeader,
        RowHeader
    }

    public enum GridAllowMerging
    {
        None,
        Cells
    }

    public enum GridLinesVisibility
    {
        None,
        All
    }

    /// <summary>
    /// A column width. Star shares the grid's width between the columns.
    /// </summary>
    public sealed class GridLength
    {
        public static readonly GridLength Star = new GridLength();

        private GridLength()
        {
        }
    }

    /// <summary>
    /// The slots from (Row, Column) down to Row2 in one column.
    /// </summary>
    public class GridCellRange
    {
        public GridCellRange(int row, int column)
        {
            Row = row;
            Row2 = row;
            Column = column;
        }

        public int Row { get; set; }
        public int Row2 { get; set; }
        public int Column { get; set; }
    }

    /// <summary>
    /// A row holds its own values, one for each column.
    /// </summary>
    public class GridRow
    {
        internal readonly Dictionary<GridColumn, object> Values = new Dictionary<GridColumn, object>();

        public bool AllowMerging { get; set; }
    }

    public class GridColumn
    {
        public bool AllowMerging { get; set; }
        public C1HorizontalAlignment HorizontalAlignment { get; set; }
        public C1HorizontalAlignment HeaderHorizontalAlignment { get; set; }

        internal FlexGrid Grid { get; set; }

        /// <summary>
        /// Stores the value for this column in the panel that the cell type names, in the row at the
        /// place that the row given has among the data rows.
        /// </summary>
        public void SetCellValue(GridCellType cellType, GridRow row, object value)
        {
            var panel = cellType == GridCellType.ColumnHeader ? Grid.ColumnHeaders : Grid.Cells;
            panel[Grid.Rows.IndexOf(row), Grid.Columns.IndexOf(this)] = value;
        }
    }

    /// <summary>
    /// The grid's columns; each column added knows its grid.
    /// </summary>
    public class GridColumnCollection : Collection<GridColumn>
    {
        private readonly FlexGrid grid;

        internal GridColumnCollection(FlexGrid grid)
        {
            this.grid = grid;
        }

        protected override void InsertItem(int index, GridColumn item)
        {
            item.Grid = grid;
            base.InsertItem(index, item);
        }
    }

    /// <summary>
    /// The rows of one part of the grid, read and written as [row, column].
    /// </summary>
    public class GridPanel
    {
        private readonly FlexGrid grid;

        internal GridPanel(FlexGrid grid)
        {
            this.grid = grid;
        }

        public List<GridRow> Rows { get; } = new List<GridRow>();

        public object this[int row, int column]
        {
            get => Rows[row].Values.TryGetValue(grid.Columns[column], out var value) ? value : null;
            set => Rows[row].Values[grid.Columns[column]] = value;
        }
    }

    public class GridCellFactory
    {
        public FlexGrid Grid { get; set; }

        /// <summary>
        /// Data cells on every second row take the grid's AlternatingRowStyle.
        /// </summary>
        public virtual void PrepareCellStyle(GridCellType cellType, GridCellRange range, C1Style style, C1Thickness internalBorders)
        {
            if (cellType == GridCellType.Cell && range.Row % 2 == 1 && Grid.AlternatingRowStyle != null)
                style.Merge(Grid.AlternatingRowStyle);
        }

        /// <summary>
        /// Shows the slot's value as text.
        /// </summary>
        public virtual RenderFragment GetCellContentRenderFragment(GridCellType cellType, GridCellRange range)
        {
            var panel = cellType == GridCellType.ColumnHeader ? Grid.ColumnHeaders : Grid.Cells;
            var value = panel[range.Row, range.Column];
            return builder => builder.AddContent(0, value?.ToString());
        }
    }

    public class GridMergeManager
    {
        public FlexGrid Grid { get; set; }

        public GridAllowMerging AllowMerging => Grid.AllowMerging;

        public virtual GridCellRange GetMergedRange(GridCellType cellType, GridCellRange range)
        {
            return range;
        }
    }
}
