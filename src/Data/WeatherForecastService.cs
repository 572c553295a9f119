/*
 * Builds five forecasts dated one to five days after startDate. Each gets a random Celsius
 * temperature from -20 to 54, because Next excludes 55, and a random summary. The forecasts are
 * returned as an already completed task.
 */
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Blazor_Server.Data
{
    public class WeatherForecastService
    {
        public Task<WeatherForecast[]> GetForecastAsync(DateTime startDate)
        {
            var rng = new Random();
            return Task.FromResult(Enumerable.Range(1, 5).Select(index => new WeatherForecast
            {
                Date = startDate.AddDays(index),
                TemperatureC = rng.Next(-20, 55),
                Summary = Summaries[rng.Next(Summaries.Length)]
            }).ToArray());
        }

        private static readonly string[] Summaries = new[]
        {
            "Freezing", "Bracing", "Chilly", "Cool", "Mild", "Warm", "Balmy", "Hot", "Sweltering", "Scorching"
        };
    }
}
