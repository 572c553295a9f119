using Blazor_Server.Data;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.DependencyInjection;

namespace Blazor_Server
{
    public class Program
    {
        public static void Main(string[] args)
        {
            var builder = WebApplication.CreateBuilder(args);

            // dotnet run starts the build output, where blazor.web.js is served from the
            // static web assets manifest in every environment, not only in Development.
            builder.WebHost.UseStaticWebAssets();

            builder.Services.AddRazorComponents().AddInteractiveServerComponents();
            AddServices(builder.Services);

            var app = builder.Build();

            app.UseAntiforgery();
            app.MapStaticAssets();
            app.MapRazorComponents<App>().AddInteractiveServerRenderMode();

            app.Run();
        }

        /// <summary>
        /// The services that the pages inject.
        /// </summary>
        public static void AddServices(IServiceCollection services)
        {
            services.AddSingleton<WeatherForecastService>();
        }
    }
}
