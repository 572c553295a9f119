/*
 * Carries one day's forecast: a date, a Celsius temperature with a derived Fahrenheit value, and a
 * summary.
 */
using System;

namespace Blazor_Server.Data
{
    public class WeatherForecast
    {
        public DateTime Date { get; set; }

        public int TemperatureC { get; set; }

        /// <summary>
        /// Divides by 0.5556 (about 5/9) and truncates toward zero; for example, 20 gives 32 + 35 =
        /// 67.
        /// </summary>
        public int TemperatureF => 32 + (int)(TemperatureC / 0.5556);

        public string Summary { get; set; }
    }
}
