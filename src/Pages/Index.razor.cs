/*
 * Renders a FlexGrid at the site root and fills it from an in-memory table of Cell objects.
 * OnInitializedAsync builds GridData. BuildRenderTree gives the grid the custom cell factory and
 * merge manager and captures a reference to it. After the first render, BuildGrid sizes the
 * columns and rows to GridData, and PopulateGrid stores each Cell object as a cell value. The cell
 * factory and merge manager later cast those values back to Cell to choose background colors, text
 * or images, and vertical merges of equal adjacent values.
 */
using C1.Blazor.Core;
using C1.Blazor.Grid;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Drawing;
using Blazor_Server.Data;

namespace Blazor_Server.Pages
{
    [Route("/")]
    public class Index : ComponentBase
    {
        /// <summary>
        /// Reads the Cell objects that PopulateGrid stored in the grid, so its choices of style and
        /// content come from Cell.BackColor, Cell.Image and Cell.Value.
        /// </summary>
        public class CustomCellFactory : GridCellFactory
        {
            public override void PrepareCellStyle(GridCellType cellType, GridCellRange range, C1Style style, C1Thickness internalBorders)
            {
                base.PrepareCellStyle(cellType, range, style, internalBorders);

                // Only data and row-header cells take the stored color; every other cell type
                // keeps the base style.
                if (cellType == GridCellType.Cell || cellType == GridCellType.RowHeader)
                {
                    Cell cell = (Cell)Grid.Cells[range.Row, range.Column];

                    if (cell.BackColor != null)
                    {
                        // Color.FromName resolves a known color name to ARGB; for example, "Green"
                        // gives A=255, R=0, G=128, B=0, which is copied channel by channel into
                        // the grid's color type.
                        Color color = Color.FromName(cell.BackColor);
                        style.BackgroundColor = C1Color.FromARGB(
                              color.A,
                              color.R,
                              color.G,
                              color.B
                        );
                    }
                }
            }

            public override RenderFragment GetCellContentRenderFragment(GridCellType cellType, GridCellRange range)
            {
                // Data cells show their image when Cell.Image is set and their text otherwise, so
                // the Image column's "No Image available" entry appears as text.
                if (cellType == GridCellType.Cell)
                {
                    Cell cell = (Cell)Grid.Cells[range.Row, range.Column];

                    if (string.IsNullOrEmpty(cell.Image))
                    {
                        return builder =>
                        {
                            builder.OpenElement(1, "span");
                            builder.AddContent(2, cell.Value);
                            builder.CloseElement();
                        };
                    }
                    else
                    {
                        return builder =>
                        {
                            builder.OpenElement(1, "img");
                            // Sequence number 2 is skipped here, which is allowed because sequence
                            // numbers only need to stay fixed and increasing within one fragment.
                            builder.AddAttribute(3, "src", cell.Image);
                            builder.CloseElement();
                        };
                    }
                }
                else
                {
                    // Every other cell type reads its Cell from the column header cells at the
                    // same row and column.
                    Cell cell = (Cell)Grid.ColumnHeaders[range.Row, range.Column];

                    return builder =>
                    {
                        builder.OpenElement(1, "span");
                        builder.AddContent(2, cell.Value);
                        builder.CloseElement();
                    };
                }
            }
        }

        /// <summary>
        /// Widens a data cell's range up and down its column over adjacent rows with the same
        /// non-empty Value; other cell types and merge modes fall back to the base behavior.
        /// </summary>
        public class CustomGridMerging : GridMergeManager
        {
            public override GridCellRange GetMergedRange(GridCellType cellType, GridCellRange range)
            {
                if (AllowMerging == GridAllowMerging.Cells && cellType == GridCellType.Cell)
                {
                    // Walks down while the next row matches, moving Row2 to the last match. String
                    // != compares contents, and null or empty values never merge. Starting at row
                    // 1 of Department, rows 2 and 3 hold "Denmark" and row 4 holds "Sweden", so
                    // Row2 becomes 3.
                    for (int i = range.Row; i < Grid.Rows.Count - 1; i++)
                    {
                        Cell cell = (Cell)Grid.Cells[i, range.Column];
                        Cell nextCell = (Cell)Grid.Cells[i + 1, range.Column];

                        if (cell.Value != nextCell.Value || string.IsNullOrEmpty(cell.Value))
                        {
                            break;
                        }
                        else
                        {
                            range.Row2 = i + 1;
                        }
                    }

                    // Walks up the same way from the original start row. In the example, row 0
                    // also holds "Denmark", so Row becomes 0 and the merged range covers rows 0 to
                    // 3; the loop stops at row 0, which has no row above.
                    for (int i = range.Row; i > 0; i--)
                    {
                        Cell cell = (Cell)Grid.Cells[i, range.Column];
                        Cell prevCell = (Cell)Grid.Cells[i - 1, range.Column];

                        if (cell.Value != prevCell.Value || string.IsNullOrEmpty(cell.Value))
                        {
                            break;
                        }
                        else
                        {
                            range.Row = i - 1;
                        }
                    }

                    return range;
                }

                return base.GetMergedRange(cellType, range);
            }
        }

        /// <summary>
        /// Created once per component and passed to the grid on every render.
        /// </summary>
        private GridCellFactory cellFactory = new CustomCellFactory();
        private GridMergeManager mergeManager = new CustomGridMerging();

        /// <summary>
        /// Filled by the reference capture in BuildRenderTree, so it exists only after the first
        /// render; this is why the grid is built in OnAfterRender.
        /// </summary>
        private FlexGrid grid;

        /// <summary>
        /// Reads GridData.FixedColumns, so GridData must already be set when the first render
        /// happens; with FixedColumns = 1, only the Department column is frozen.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<FlexGrid>(0);
            builder.AddAttribute(1, "CellFactory", cellFactory);
            builder.AddAttribute(2, "MergeManager", mergeManager);
            builder.AddAttribute(3, "DefaultColumnWidth", GridLength.Star);
            builder.AddAttribute(4, "MinColumnWidth", 100d);
            builder.AddAttribute(5, "AlternatingRowStyle", (C1Style)"background-color:#e7f6f4");
            builder.AddAttribute(6, "Style", (C1Style)"max-height: 100%; height: 100%; width: 100%; border: 1px solid #C7C7CC; ");
            builder.AddAttribute(7, "FrozenColumns", GridData.FixedColumns);
            builder.AddAttribute(8, "AutoGenerateColumns", false);
            builder.AddAttribute(9, "AllowMerging", GridAllowMerging.Cells);
            builder.AddAttribute(10, "GridLinesVisibility", GridLinesVisibility.All);
            builder.AddAttribute(11, "ColumnHeaderGridLinesVisibility", GridLinesVisibility.All);
            builder.AddComponentReferenceCapture(12, value => grid = (FlexGrid)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Describes the table as a flat list. Rows and Columns count the whole table, including
        /// the FixedRows header rows and the FixedColumns frozen columns. Cells holds Rows times
        /// Columns entries in row-major order, with the header rows first.
        /// </summary>
        public class Data
        {
            public int Rows { get; set; }
            public int Columns { get; set; }
            public int FixedRows { get; set; }
            public int FixedColumns { get; set; }
            public List<Cell> Cells { get; set; }
        }

        /// <summary>
        /// Value is both the shown text and the key for merging. BackColor is a color name for
        /// Color.FromName. A non-empty Image URL replaces the text with a picture.
        /// </summary>
        public class Cell
        {
            public string Value { get; set; }
            public string BackColor { get; set; }
            public string Image { get; set; }
        }

        public Data GridData { get; set; }

        /// <summary>
        /// Rows = 8 includes the single header row, leaving 7 data rows. The list holds 7 header
        /// cells followed by 7 rows of 7 cells, 56 entries in all, which PopulateGrid consumes in
        /// order.
        /// </summary>
        protected override Task OnInitializedAsync()
        {
            GridData = new Data();

            GridData.Columns = 7;
            GridData.FixedColumns = 1;
            GridData.FixedRows = 1;
            GridData.Rows = 8;
            // As the values stand, Total 2021 equals Price times Sold 2021 (5 × 110587 = 552935),
            // and rows whose 2021 sales fell below 2020 are marked Red.
            GridData.Cells = new List<Cell>()
            {
                new Cell() { Value = "Department" } ,
                new Cell() { Value = "Product" },
                new Cell() { Value = "Image" },
                new Cell() { Value = "Price" },
                new Cell() { Value = "Sold 2020" },
                new Cell() { Value = "Sold 2021" },
                new Cell() { Value = "Total 2021" },

                new Cell() { Value = "Denmark" },
                new Cell() { Value = "Soda" },
                new Cell() { Image = Images.Soda },
                new Cell() { Value = "5" },
                new Cell() { Value = "99487" },
                new Cell() { Value = "110587" },
                new Cell() { Value = "552935", BackColor = "Green"  },

                new Cell() { Value = "Denmark" },
                new Cell() { Value = "Milk" },
                new Cell() { Image = Images.Milk },
                new Cell() { Value = "3" },
                new Cell() { Value = "12358" },
                new Cell() { Value = "22357" },
                new Cell() { Value = "67071", BackColor = "Green"  },

                new Cell() { Value = "Denmark" },
                new Cell() { Value = "Corn" },
                new Cell() { Image = Images.Corn },
                new Cell() { Value = "11" },
                new Cell() { Value = "14541" },
                new Cell() { Value = "13520" },
                new Cell() { Value = "148720", BackColor = "Red" },

                new Cell() { Value = "Denmark" },
                new Cell() { Value = "Wheat" },
                new Cell() { Image = Images.Wheat },
                new Cell() { Value = "15" },
                new Cell() { Value = "65312" },
                new Cell() { Value = "87561" },
                new Cell() { Value = "1313415", BackColor = "Green" },

                new Cell() { Value = "Sweden" },
                new Cell() { Value = "Corn" },
                new Cell() { Value = "No Image available" },
                new Cell() { Value = "9" },
                new Cell() { Value = "54321" },
                new Cell() { Value = "85136" },
                new Cell() { Value = "766224", BackColor = "Green" },

                new Cell() { Value = "Sweden" },
                new Cell() { Value = "Beer" },
                new Cell() { Image = Images.Beer },
                new Cell() { Value = "8" },
                new Cell() { Value = "65480" },
                new Cell() { Value = "27086" },
                new Cell() { Value = "216688", BackColor = "Red" },

                new Cell() { Value = "Sweden" },
                new Cell() { Value = "Bread" },
                new Cell() { Image = Images.Bread },
                new Cell() { Value = "15" },
                new Cell() { Value = "23548" },
                new Cell() { Value = "18679" },
                new Cell() { Value = "280185", BackColor = "Red" },
            };

            // The base returns a completed task, so initialization finishes synchronously and the
            // first render never sees GridData as null.
            return base.OnInitializedAsync();
        }

        protected override void OnAfterRender(bool firstRender)
        {
            // The grid is built only once, after the reference exists. BuildGrid must run before
            // PopulateGrid so that the rows and columns indexed there already exist.
            if (firstRender)
            {
                BuildGrid();
                PopulateGrid();
            }
        }

        /// <summary>
        /// Walks GridData.Cells with one running index. The first FixedRows times Columns entries
        /// (7 here) go to the column headers, and the rest fill the data rows. Each grid cell holds
        /// the Cell object itself, which the cell factory and merge manager cast back. The list
        /// must hold at least Rows times Columns entries, or ElementAt throws.
        /// </summary>
        private void PopulateGrid()
        {
            GridRow gridRow;
            GridColumn column;
            GridCellType cellType;

            // Fill col headers
            int position = 0;

            for (int r = 0; r < GridData.FixedRows; r++)
            {
                for (int c = 0; c < GridData.Columns; c++)
                {
                    Cell cell = GridData.Cells.ElementAt(position);
                    grid.ColumnHeaders[r, c] = cell;
                    position++;
                }
            }

            // Fill cells
            var startCells = position;

            // Loops over the data rows only, whose count is Rows minus FixedRows; startCells
            // continues from 7, where the header loop stopped.
            for (int r = 0; r < GridData.Rows - GridData.FixedRows; r++)
            {
                gridRow = grid.Rows[r];

                for (int c = 0; c < GridData.Columns; c++)
                {
                    Cell cell = GridData.Cells.ElementAt(startCells);

                    cellType = GridCellType.Cell;
                    // r counts the data rows only; in the whole grid they stand below the header rows.
                    if (r + GridData.FixedRows < GridData.FixedRows)
                        cellType = GridCellType.ColumnHeader;
                    column = grid.Columns[c];
                    column.SetCellValue(cellType, gridRow, cell);

                    startCells++;
                }
            }

            // Lock the Grid
            grid.IsReadOnly = true;

            // Refresh
            grid.Refresh();
        }


        /// <summary>
        /// Makes the grid's shape match GridData whatever it held before. Extra columns, data rows
        /// and header rows are removed from the end first, and then missing ones are appended. With
        /// this data, the grid ends with 7 columns, 7 data rows and 1 header row.
        /// </summary>
        private void BuildGrid()
        {

            // Prepare Columns.
            if (grid.Columns.Count() > GridData.Columns)
            {
                // Removes the last column once per step until the count falls to GridData.Columns.
                for (int i = grid.Columns.Count; i > GridData.Columns; i--)
                    grid.Columns.Remove(grid.Columns.Last());
            }

            // Prepare Rows.
            if (grid.Rows.Count > GridData.Rows - GridData.FixedRows)
            {
                for (int i = grid.Rows.Count; i > GridData.Rows - GridData.FixedRows; i--)
                    grid.Rows.Remove(grid.Rows.Last());
            }

            // Prepare ColumnHeaders.
            if (grid.ColumnHeaders.Rows.Count > GridData.FixedRows)
            {
                for (int i = grid.ColumnHeaders.Rows.Count; i > GridData.FixedRows; i--)
                    grid.ColumnHeaders.Rows.Remove(grid.ColumnHeaders.Rows.Last());
            }

            // Add needed ColumnHeaders.
            for (int i = grid.ColumnHeaders.Rows.Count(); i < GridData.FixedRows; i++)
                grid.ColumnHeaders.Rows.Add(new GridRow() { AllowMerging = true });

            // Add needed Columns.
            for (int i = grid.Columns.Count(); i < GridData.Columns; i++)
            {
                // The first FixedColumns columns (only Department here) are left-aligned with left
                // headers, and the rest are right-aligned with centered headers. Columns already
                // in the grid keep their settings, since i starts at the current count.
                if (i < GridData.FixedColumns)
                    grid.Columns.Add(new GridColumn() { AllowMerging = true, HorizontalAlignment = C1HorizontalAlignment.Left, HeaderHorizontalAlignment = C1HorizontalAlignment.Left });
                else
                    grid.Columns.Add(new GridColumn() { AllowMerging = true, HorizontalAlignment = C1HorizontalAlignment.Right, HeaderHorizontalAlignment = C1HorizontalAlignment.Center });
            }

            // Add needed Rows.
            for (int i = grid.Rows.Count(); i < GridData.Rows - GridData.FixedRows; i++)
                grid.Rows.Add(new GridRow());
        }
    }
}
