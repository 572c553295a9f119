using System.Collections.Generic;
using System.Linq;
using AngleSharp.Dom;
using Blazor_Server.Data;
using Bunit;
using Xunit;
using IndexPage = Blazor_Server.Pages.Index;

namespace Blazor_Server.Tests
{
    public class IndexTests : BunitContext
    {
        /// <summary>
        /// Rows whose country is merged into a row above have one cell fewer, so columns are
        /// counted from the right.
        /// </summary>
        private static IElement Cell(IReadOnlyList<IElement> rows, int row, int column)
        {
            var cells = rows[row].Children;
            return cells[cells.Length - 7 + column];
        }

        [Fact]
        public void HomePageShowsTheSalesGridMergedAndColoured()
        {
            var page = Render<IndexPage>();

            Assert.Equal(
                new[] { "Department", "Product", "Image", "Price", "Sold 2020", "Sold 2021", "Total 2021" },
                page.FindAll("thead th").Select(header => header.TextContent));

            var rows = page.FindAll("tbody tr");
            Assert.Equal(7, rows.Count);

            // Only the two countries merge: image-only cells next to each other stay apart, and so
            // do the two "Corn" rows, which are not neighbours.
            Assert.Equal(new[] { 7, 6, 6, 6, 7, 6, 6 }, rows.Select(row => row.Children.Length));
            Assert.Equal(2, page.FindAll("td[rowspan]").Count);
            Assert.Equal("Denmark", Cell(rows, 0, 0).TextContent);
            Assert.Equal("4", Cell(rows, 0, 0).GetAttribute("rowspan"));
            Assert.Equal("Sweden", Cell(rows, 4, 0).TextContent);
            Assert.Equal("3", Cell(rows, 4, 0).GetAttribute("rowspan"));
            Assert.Equal("Corn", Cell(rows, 2, 1).TextContent);
            Assert.Equal("Corn", Cell(rows, 4, 1).TextContent);

            Assert.Equal(Images.Soda, Cell(rows, 0, 2).QuerySelector("img").GetAttribute("src"));
            Assert.Null(Cell(rows, 4, 2).QuerySelector("img"));
            Assert.Equal("No Image available", Cell(rows, 4, 2).TextContent);

            Assert.Contains("background-color: rgba(0, 128, 0, 1);", Cell(rows, 0, 6).GetAttribute("style"));
            Assert.Contains("background-color: rgba(255, 0, 0, 1);", Cell(rows, 2, 6).GetAttribute("style"));

            // A cell with no colour of its own takes the alternating colour on every second row.
            Assert.DoesNotContain("background-color", Cell(rows, 0, 3).GetAttribute("style"));
            Assert.Contains("background-color: #e7f6f4;", Cell(rows, 1, 3).GetAttribute("style"));
            Assert.DoesNotContain("background-color", Cell(rows, 2, 3).GetAttribute("style"));
            Assert.Contains("background-color: #e7f6f4;", Cell(rows, 3, 3).GetAttribute("style"));
        }
    }
}
