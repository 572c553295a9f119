/*
 * Renders the FetchData page with the app's own service registrations and checks its table: five
 * body rows, dated one to five days after today, with Fahrenheit derived from each row's Celsius
 * cell and a summary from a fixed list.
 */
using System;
using System.Linq;
using Blazor_Server.Pages;
using Bunit;
using Xunit;

namespace Blazor_Server.Tests
{
    public class FetchDataTests : BunitContext
    {
        private static readonly string[] Summaries =
        {
            "Freezing", "Bracing", "Chilly", "Cool", "Mild", "Warm", "Balmy", "Hot", "Sweltering", "Scorching"
        };

        [Fact]
        public void FetchDataShowsFiveForecastsForTheDaysAfterToday()
        {
            Program.AddServices(Services);

            var rows = Render<FetchData>().FindAll("tbody tr");

            Assert.Equal(5, rows.Count);
            for (int i = 0; i < rows.Count; i++)
            {
                var cells = rows[i].Children.Select(cell => cell.TextContent).ToArray();
                int celsius = int.Parse(cells[1]);

                Assert.Equal(DateTime.Today.AddDays(i + 1).ToShortDateString(), cells[0]);
                // Fahrenheit is truncated before adding 32, e.g. 20 °C gives 20 / 0.5556 ≈ 35.997,
                // truncated to 35, so "67".
                Assert.Equal((32 + (int)(celsius / 0.5556)).ToString(), cells[2]);
                Assert.Contains(cells[3], Summaries);
            }
        }
    }
}
